using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager
{
    public static CameraManager Instance { get { throw new NotImplementedException(); } }
    public Camera MainCamera { get { throw new NotImplementedException(); } }
}
