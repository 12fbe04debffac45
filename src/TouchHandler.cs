using System;
using UnityEngine;

public class TouchHandler
{
    public enum Priority
    {
        Medium,
    }

    public bool m_swallowsTouches;
}
