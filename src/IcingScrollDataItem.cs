/*
 * Tray item carrying the inline and outline colors that picking it applies.
 */
using UnityEngine;

public class IcingScrollDataItem : DraggableScrollDataItem
{
    public Color m_InlineColor;
    public Color m_OutlineColor;
}
