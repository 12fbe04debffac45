using System;
using UnityEngine;

public class TouchableComponent
{
    /// NOTE: used under two naming styles: TouchBegan/TouchMoved/TouchEnded
    /// (TouchableObject, Assemblable, CuttingTool, MixingTool) and
    /// TAPPED/TOUCH_BEGAN/TOUCH_ENDED (RevealingStepView).
    public enum TouchableComponentState
    {
        TouchBegan,
        TouchMoved,
        TouchEnded,
        TAPPED,
        TOUCH_BEGAN,
        TOUCH_ENDED,
    }

    public TouchableComponent(ITouchable touchable) { }
    public void RegisterTouchComponent(TouchHandler.Priority priority) { }
    public void UnregisterTouchComponent() { }
    public TouchHandler getTouchHandler() { throw new NotImplementedException(); }
}
