using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldSpaceMask : MonoBehaviour
{
    public Texture2D m_MaskTexture;
}
