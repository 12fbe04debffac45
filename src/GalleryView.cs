using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gallery screen: lists the saved recipe cards through the GalleryScrollData under it, and opens
/// a card in the recipe card view in gallery mode.
/// </summary>
public class GalleryView : View
{
    #region Constants

    private const string FLOW_ACTION_OPEN_GALLERY_ITEM = "OPEN_GALLERY_ITEM";
    private const string PARAMETER_GALLERY_VERSION = "GalleryVersionKey";
    private const string PARAMETER_RECIPE = "recipe";
    private const string PARAMETER_DESSERT_PHOTO = "dessertPhoto";

    #endregion

    #region Members

    /// <summary>
    /// The gallery version this view was opened with, passed on to the cards it opens; null when
    /// none was given.
    /// </summary>
    private string m_GalleryVersion;

    #endregion

    #region Overrides

    /// <summary>
    /// Fills the scroll data with the saved cards, so they exist when subclasses set them up.
    /// </summary>
    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        base.OnViewLoaded(parameters);

        m_GalleryVersion = parameters.ContainsKey(PARAMETER_GALLERY_VERSION) ? (string)parameters[PARAMETER_GALLERY_VERSION] : null;

        foreach (GalleryScrollData scrollData in GetComponentsInChildren<GalleryScrollData>())
        {
            scrollData.m_GalleryView = this;
            scrollData.RefreshCells();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Opens the card in the recipe card view, with its recipe data, its photo and this gallery's
    /// version.
    /// </summary>
    public void OpenGalleryItem(GalleryItemManager.GalleryItem galleryItem)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(PARAMETER_RECIPE, galleryItem.Recipe);
        parameters.Add(PARAMETER_DESSERT_PHOTO, galleryItem.Photo);
        if (m_GalleryVersion != null)
        {
            parameters.Add(PARAMETER_GALLERY_VERSION, m_GalleryVersion);
        }

        FlowManager.Instance.TriggerAction(FLOW_ACTION_OPEN_GALLERY_ITEM, parameters, null);
    }

    #endregion
}
