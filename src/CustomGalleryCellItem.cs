using UnityEngine;

/// <summary>
/// Gallery card that can show its photo alone, for the kids' gallery.
/// </summary>
public class CustomGalleryCellItem : GalleryScrollDataCellItem
{
    #region Methods

    /// <summary>
    /// In thumbnail-only mode the title is hidden and only the photo shows.
    /// </summary>
    public void SetThumbnailOnly(bool isThumbnailOnly)
    {
        m_TitleText.gameObject.SetActive(!isThumbnailOnly);
    }

    #endregion
}
