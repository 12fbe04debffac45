using System;
using System.Collections.Generic;
using UnityEngine;

public class IngredientAnimation
{
    public enum eAddIngredientState
    {
        PREPARE_ADDING,
        ADDING,
        BACK_TO_IDLE,
    }

    public Action m_OnAnimationSequenceEnded;
    public Action m_OnAddAnimationStarted;
    public Action m_OnAddAnimationEnded;
    public eAddIngredientState AddIngredientState { get { throw new NotImplementedException(); } }
    public bool IsAddingCompleted { set { } }
    public void StartAnimation() { }
    public void StartNextAnimation() { }
}
