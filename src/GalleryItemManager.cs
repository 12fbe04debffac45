using System;
using System.Collections.Generic;
using UnityEngine;

public class GalleryItemManager
{
    public static GalleryItemManager Instance { get { throw new NotImplementedException(); } }
    /// Only .Count used; element type unknown.
    public List<object> GalleryItems { get { throw new NotImplementedException(); } }
    public void AddToGallery(Texture2D photo, Dictionary<string, object> contentInfo) { }
}
