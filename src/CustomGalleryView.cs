/*
 * Gallery screen that, on load, reads the passed parameters to decide whether it is the kid
 * version. It passes that flag to the tray and to each custom cell item, which then shows only its
 * thumbnail or not. It also sets a localized title and shows the parent button only for the kid
 * version when the parent page is enabled. On regaining focus it refreshes the cells and reapplies
 * the thumbnail mode, and a fired parent button opens the parent page.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomGalleryView : GalleryView
{
	public GalleryScrollData m_ScrollData;

	public UIButton m_ParentCornerButton;

	private bool m_IsKidGallery;

	public CustomGalleryTray m_GalleryTray;

	public TextMesh m_Title;

	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);
		AudioManager.Instance.PlayUIMusic("Music_MM_Music", false);
		// Only the exact value "KidGalleryVersion" sets the flag, and nothing here sets it back to
		// false.
		if (parameters.ContainsKey("GalleryVersionKey") && (string)parameters["GalleryVersionKey"] == "KidGalleryVersion")
		{
			m_IsKidGallery = true;
		}
		if (m_GalleryTray)
		{
			m_GalleryTray.IsKidGallery = m_IsKidGallery;
			// On load, thumbnails are applied only when a tray exists, while GainFocus applies
			// them unconditionally.
			SetThumbnails();
		}
		if (m_Title && parameters.ContainsKey("TITLE_LOCALIZED_KEY") && !string.IsNullOrEmpty(parameters["TITLE_LOCALIZED_KEY"].ToString()))
		{
			m_Title.text = LocalizationManager.Instance.GetLocalizedString(parameters["TITLE_LOCALIZED_KEY"].ToString());
		}
		if (m_ParentCornerButton)
		{
			m_ParentCornerButton.gameObject.SetActive(m_IsKidGallery && GameConstants.PARENT_PAGE_ENABLED);
		}
		if (!PausePanelController.IsInstanceNull)
		{
			PausePanelController.Instance.HideImmediately();
		}
	}

	public override void GainFocus(Dictionary<string, object> parameters)
	{
		base.GainFocus(parameters);
		if (m_ScrollData)
		{
			m_ScrollData.RefreshCells();
		}
		SetThumbnails();
	}

	public override void OnNotify(ISubject subject, object args)
	{
		if (m_ParentCornerButton && m_ParentCornerButton.IsFired(subject, args))
		{
			GenericFunctions.Instance.GoToParentPage();
		}
	}

	protected virtual void SetThumbnails()
	{
		foreach (GalleryScrollDataCell cell in m_ScrollData.Cells)
		{
			foreach (GalleryScrollDataCellItem cellItem in cell.CellItems)
			{
				// Cell items of any other type are left unchanged.
				if (cellItem is CustomGalleryCellItem)
				{
					((CustomGalleryCellItem)cellItem).SetThumbnailOnly(m_IsKidGallery);
				}
			}
		}
	}
}
