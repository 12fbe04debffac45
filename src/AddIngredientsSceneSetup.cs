using System;
using System.Collections.Generic;
using UnityEngine;

public class AddIngredientsSceneSetup : MonoBehaviour
{
    public IngredientPositioner m_IngredientPositioner;
    public Transform m_IngredientAnchor;
    public Transform m_BowlAnchor;
    public bool m_SlideBowlInOut;
}
