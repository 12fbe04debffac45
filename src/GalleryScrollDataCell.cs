using System.Collections.Generic;

/// <summary>
/// One row of the gallery: the cell items shown side by side.
/// </summary>
public class GalleryScrollDataCell
{
    #region Members

    private List<GalleryScrollDataCellItem> m_CellItems = new List<GalleryScrollDataCellItem>();

    #endregion

    #region Properties

    public List<GalleryScrollDataCellItem> CellItems
    {
        get { return m_CellItems; }
    }

    #endregion
}
