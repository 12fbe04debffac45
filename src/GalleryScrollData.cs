using System;
using System.Collections.Generic;
using UnityEngine;

public class GalleryScrollData : MonoBehaviour
{
    public List<GalleryScrollDataCell> Cells { get { throw new NotImplementedException(); } }
    public void RefreshCells() { }
}
