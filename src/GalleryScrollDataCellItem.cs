using UnityEngine;

/// <summary>
/// One saved card in the gallery: its dessert photo as thumbnail, the recipe's title, and a button
/// that opens the card.
/// </summary>
public class GalleryScrollDataCellItem : MonoBehaviour
{
    #region Editor

    /// <summary>
    /// Shows the dessert photo.
    /// </summary>
    public Renderer m_Thumbnail;
    public TextMesh m_TitleText;
    public UIButton m_Button;

    #endregion

    #region Members

    private GalleryItemManager.GalleryItem m_GalleryItem;

    #endregion

    #region Properties

    /// <summary>
    /// The card this item shows.
    /// </summary>
    public GalleryItemManager.GalleryItem GalleryItem
    {
        get { return m_GalleryItem; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Shows the card's photo and title.
    /// </summary>
    public void SetGalleryItem(GalleryItemManager.GalleryItem galleryItem)
    {
        m_GalleryItem = galleryItem;
        m_Thumbnail.material.mainTexture = galleryItem.Photo;
        m_TitleText.text = galleryItem.Recipe.RecipeTitle;
    }

    #endregion
}
