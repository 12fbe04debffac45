using System;
using UnityEngine;

/// Scores how much of a RevealingCanvas has been painted; notifies the canvas.
public class CanvasEvaluation : Subject
{
    public float Percentage { get { throw new NotImplementedException(); } }
    public void GenerateCheckpoints() { }
    public void TestHits(Vector3 position, Vector3 lastPosition) { }
    public void Reset() { }
}
