using System;
using System.Collections.Generic;
using UnityEngine;

public class MixtureLayer : MonoBehaviour
{
    public float m_RotationScale;
    public Color Tint { get { throw new NotImplementedException(); } set { } }
}
