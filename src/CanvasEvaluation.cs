using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scores how much of a canvas has been painted. Checkpoints are laid in a grid over the area of the
/// renderer on this object; a stroke hits every checkpoint within the hit radius of its segment. The
/// percentage is the share of checkpoints hit (0 to 1), and observers (the canvas) are notified with
/// it each time it changes.
/// </summary>
public class CanvasEvaluation : Subject
{
    #region Public variables
    /// <summary>
    /// Checkpoints per row and per column.
    /// </summary>
    public int m_CheckpointsPerSide = 10;

    /// <summary>
    /// A checkpoint is hit when a stroke passes within this many world units of it.
    /// </summary>
    public float m_HitRadius = 30f;
    #endregion

    #region Private variables
    private List<Vector2> m_Checkpoints = new List<Vector2>();
    private List<bool> m_Hits = new List<bool>();
    private int m_HitCount;
    #endregion

    #region Accessors
    /// <summary>
    /// Share of the checkpoints hit, from 0 to 1 (0 before any checkpoint exists).
    /// </summary>
    public float Percentage
    {
        get { return m_Checkpoints.Count > 0 ? (float)m_HitCount / m_Checkpoints.Count : 0f; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Lays the checkpoints at the centres of a grid over the renderer's current bounds, none hit.
    /// </summary>
    public void GenerateCheckpoints()
    {
        m_Checkpoints.Clear();
        m_Hits.Clear();
        m_HitCount = 0;

        Bounds area = renderer.bounds;
        for (int row = 0; row < m_CheckpointsPerSide; ++row)
        {
            for (int column = 0; column < m_CheckpointsPerSide; ++column)
            {
                float x = area.min.x + (column + 0.5f) * area.size.x / m_CheckpointsPerSide;
                float y = area.min.y + (row + 0.5f) * area.size.y / m_CheckpointsPerSide;
                m_Checkpoints.Add(new Vector2(x, y));
                m_Hits.Add(false);
            }
        }
    }

    /// <summary>
    /// Marks the checkpoints along the stroke from lastPosition to position (world points), and
    /// notifies the observers when that raised the percentage.
    /// </summary>
    public void TestHits(Vector3 position, Vector3 lastPosition)
    {
        Vector2 start = new Vector2(lastPosition.x, lastPosition.y);
        Vector2 end = new Vector2(position.x, position.y);
        int previousHitCount = m_HitCount;

        for (int i = 0; i < m_Checkpoints.Count; ++i)
        {
            if (!m_Hits[i] && TouchableCanvas.DistanceToSegment(m_Checkpoints[i].x, m_Checkpoints[i].y, start, end) <= m_HitRadius)
            {
                m_Hits[i] = true;
                ++m_HitCount;
            }
        }

        if (m_HitCount != previousHitCount)
        {
            NotifyObservers(Percentage);
        }
    }

    /// <summary>
    /// Clears every hit; observers are notified when the percentage drops back to 0.
    /// </summary>
    public void Reset()
    {
        int previousHitCount = m_HitCount;
        for (int i = 0; i < m_Hits.Count; ++i)
        {
            m_Hits[i] = false;
        }
        m_HitCount = 0;

        if (previousHitCount > 0)
        {
            NotifyObservers(Percentage);
        }
    }
    #endregion
}
