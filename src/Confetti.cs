using UnityEngine;

/// <summary>
/// One piece of confetti. It holds the velocities its ConfettiMaker gives it when spawning; the
/// maker moves it each frame and recycles it once it has fallen below its box.
/// </summary>
public class Confetti : MonoBehaviour
{
    #region Editor

    /// <summary>
    /// Whether the piece spins as it falls.
    /// </summary>
    public bool m_UseRotation;

    #endregion

    #region Members

    private Vector3 m_PositionVelocity;
    private float m_RotationVelocity;

    #endregion

    #region Properties

    /// <summary>
    /// Fall velocity, in units per second.
    /// </summary>
    public Vector3 PositionVelocity
    {
        get { return m_PositionVelocity; }
        set { m_PositionVelocity = value; }
    }

    /// <summary>
    /// Spin around z, in degrees per second; used only with m_UseRotation.
    /// </summary>
    public float RotationVelocity
    {
        get { return m_RotationVelocity; }
        set { m_RotationVelocity = value; }
    }

    #endregion
}
