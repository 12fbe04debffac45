using System;
using System.Collections.Generic;
using UnityEngine;

public class Confetti : MonoBehaviour
{
    public bool m_UseRotation;
    public Vector3 PositionVelocity { get { throw new NotImplementedException(); } set { } }
    public float RotationVelocity { get { throw new NotImplementedException(); } set { } }
}
