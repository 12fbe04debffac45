using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuRecipeCard : MonoBehaviour
{
    /// Only .Count used; element type unknown.
    public List<GameObject> m_Stars;
    public int NbStarsCompleted { get { throw new NotImplementedException(); } }
    public void ShowLastStarAnimation(Action onCompleted) { }
}
