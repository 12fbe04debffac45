using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the gallery's saved cards as rows (cells) of cell items, each a copy of m_CellItemPrefab
/// placed under this object, and opens a card through its gallery view when its button fires.
/// </summary>
public class GalleryScrollData : SubjectObserver
{
    #region Editor

    public GalleryScrollDataCellItem m_CellItemPrefab;

    /// <summary>
    /// Number of cards side by side in a row.
    /// </summary>
    public int m_ItemsPerCell = 3;

    /// <summary>
    /// x: distance between two cards of a row; y: distance between two rows (rows go downward).
    /// </summary>
    public Vector2 m_ItemSpacing;

    /// <summary>
    /// The view that opens a card; set by the view when it loads.
    /// </summary>
    public GalleryView m_GalleryView;

    #endregion

    #region Members

    private List<GalleryScrollDataCell> m_Cells = new List<GalleryScrollDataCell>();

    #endregion

    #region Properties

    public List<GalleryScrollDataCell> Cells
    {
        get { return m_Cells; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Replaces the cells with one cell item per saved card, oldest first.
    /// </summary>
    public void RefreshCells()
    {
        ClearCells();

        List<GalleryItemManager.GalleryItem> galleryItems = GalleryItemManager.Instance.GalleryItems;
        List<string> titles = new List<string>();
        GalleryScrollDataCell cell = null;

        for (int i = 0; i < galleryItems.Count; i++)
        {
            int column = i % m_ItemsPerCell;
            if (column == 0)
            {
                cell = new GalleryScrollDataCell();
                m_Cells.Add(cell);
            }

            GalleryScrollDataCellItem cellItem = (GalleryScrollDataCellItem)Instantiate(m_CellItemPrefab);
            cellItem.transform.parent = transform;
            cellItem.transform.localPosition = new Vector3(column * m_ItemSpacing.x, -(m_Cells.Count - 1) * m_ItemSpacing.y, 0);
            cellItem.gameObject.SetActive(true);
            cellItem.SetGalleryItem(galleryItems[i]);
            cellItem.m_Button.RegisterObserver(this);

            cell.CellItems.Add(cellItem);
            titles.Add(galleryItems[i].Recipe.RecipeTitle);
        }

        Debug.Log("Gallery: " + galleryItems.Count + " cards" + (titles.Count > 0 ? ": " + string.Join(", ", titles.ToArray()) : string.Empty));
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        foreach (GalleryScrollDataCell cell in m_Cells)
        {
            foreach (GalleryScrollDataCellItem cellItem in cell.CellItems)
            {
                if (cellItem.m_Button.IsFired(subject, args))
                {
                    m_GalleryView.OpenGalleryItem(cellItem.GalleryItem);
                    return;
                }
            }
        }
    }

    private void ClearCells()
    {
        foreach (GalleryScrollDataCell cell in m_Cells)
        {
            foreach (GalleryScrollDataCellItem cellItem in cell.CellItems)
            {
                DestroyImmediate(cellItem.gameObject);
            }
        }

        m_Cells.Clear();
    }

    #endregion
}
