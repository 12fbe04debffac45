using System;
using System.Collections.Generic;
using UnityEngine;

public class GalleryScrollDataCell
{
    public List<GalleryScrollDataCellItem> CellItems { get { throw new NotImplementedException(); } }
}
