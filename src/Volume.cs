using System;
using System.Collections.Generic;
using UnityEngine;

public class Volume : MonoBehaviour
{
    public Transform m_Volume;
    public float Ratio { get { throw new NotImplementedException(); } set { } }
}
