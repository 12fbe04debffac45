using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomGalleryCellItem : GalleryScrollDataCellItem
{
    public void SetThumbnailOnly(bool isThumbnailOnly) { }
}
