/*
 * An icing step view that tags its items as icing objects and, when a tray item is picked, gives
 * every canvas that item's colors.
 */
using UnityEngine;

public class IcingStepView : IcingStepView<IcingRecipeStep>
{

}

public class IcingStepView<T> : RevealingStepView<T>, ITrayListener where T : RevealingRecipeStep
{
    protected override void Start()
    {
        base.Start();
        m_ItemTag = "IcingObject";
    }

    protected override void SetCanvasColor(ScrollDataItem scrollDataItem)
    {
        base.SetCanvasColor(scrollDataItem);

        // The item must be an IcingScrollDataItem; its id is kept as the current reveal color.
        Color inline = (scrollDataItem as IcingScrollDataItem).m_InlineColor;
        Color outline = (scrollDataItem as IcingScrollDataItem).m_OutlineColor;

        this.m_CurrentRevealColor = scrollDataItem.m_ItemId;

        foreach (RevealingCanvas c in m_Canvas)
        {
            c.SetColors(inline, outline);
        }
    }
}
