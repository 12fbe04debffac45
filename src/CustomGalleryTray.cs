using UnityEngine;

/// <summary>
/// The tray of the gallery screen. Some of its objects belong only to the kids' gallery, others
/// only to the parents' gallery.
/// </summary>
public class CustomGalleryTray : MonoBehaviour
{
    #region Editor

    /// <summary>
    /// Shown only in the kids' gallery.
    /// </summary>
    public GameObject[] m_KidGalleryObjects = new GameObject[0];

    /// <summary>
    /// Shown only in the parents' gallery.
    /// </summary>
    public GameObject[] m_ParentGalleryObjects = new GameObject[0];

    #endregion

    #region Properties

    /// <summary>
    /// Shows the objects of the kids' gallery, or those of the parents' gallery.
    /// </summary>
    public bool IsKidGallery
    {
        set
        {
            foreach (GameObject kidObject in m_KidGalleryObjects)
            {
                kidObject.SetActive(value);
            }

            foreach (GameObject parentObject in m_ParentGalleryObjects)
            {
                parentObject.SetActive(!value);
            }
        }
    }

    #endregion
}
