using System;
using UnityEngine;

public class TouchEvent
{
    public Vector2 position;
    public float deltaTime;
}
