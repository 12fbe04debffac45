using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomGalleryTray : MonoBehaviour
{
    public bool IsKidGallery { set { } }
}
