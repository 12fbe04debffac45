using System;
using System.Collections.Generic;
using UnityEngine;

public class BlenderContentController : BowlContentController
{
    public BlenderLayerController m_BlenderLayerController;
}
