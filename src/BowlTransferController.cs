using System;
using System.Collections.Generic;
using UnityEngine;

public class BowlTransferController : Subject
{
    public Vector3 m_BowlTransferOffset;
    /// GUESS: type never named; DynamicLiquidMixture chosen (see m_FullRatio / CurrentMixtureRatio).
    public DynamicLiquidMixture m_MixtureController;
    public bool IsTransferCompleted { get { throw new NotImplementedException(); } }
    public float TransferPercentage { set { } }
    public void StartTransferSequence() { }
    public void InitBowlTransfer(Transform anchor, Bowl bowlTo) { }
    public void EnableBowlTransfer(bool enable) { }
    public void ResetBowl(Transform anchor, Dictionary<string, float> ingredients, Dictionary<string, float> foodColoring) { }
}
