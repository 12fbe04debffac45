using UnityEngine;

/// <summary>
/// A cuttable ingredient on the cutting board. Given the cutting tool, it lays the tool's path over
/// itself, from below its bottom to above its top, follows the tool along it and, once the tool has
/// gone all the way, is sliced: its observers get SLICING_SUCCESSFUL.
/// </summary>
public class SlicingSequence : Subject
{
    public enum eSlicingEvent
    {
        SLICING_SUCCESSFUL,
    }

    #region Constants

    /// <summary>
    /// How far beyond the ingredient the path starts and ends.
    /// </summary>
    protected const float PATH_MARGIN = 20f;

    #endregion

    #region Members

    /// <summary>
    /// Offset of the ingredient from the ingredient anchor it is placed on.
    /// </summary>
    public Vector3 m_PositionOffset;

    protected CuttingTool m_Tool;
    protected bool m_IsSliced;

    #endregion

    #region MonoBehaviour

    protected virtual void Update()
    {
        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        if (m_Tool != null && !m_IsSliced && m_Tool.CuttingRatio >= 1f)
        {
            OnSliced();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_Tool = null;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Puts the tool at the start of the path over this ingredient and lets the player slice along
    /// it.
    /// </summary>
    public void SetTool(CuttingTool tool)
    {
        m_Tool = tool;
        m_IsSliced = false;

        Vector3 start;
        Vector3 end;
        GetPath(out start, out end);

        start.z = tool.transform.position.z;
        end.z = tool.transform.position.z;

        tool.transform.position = start;
        tool.StartSlicing(end);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The tool reached the end of the path: it stops and the ingredient is sliced.
    /// </summary>
    protected virtual void OnSliced()
    {
        m_IsSliced = true;
        m_Tool.StopSlicing();
        m_Tool.EnableAppliance(false);

        Debug.Log("Sliced: " + name);
        NotifyObservers(eSlicingEvent.SLICING_SUCCESSFUL);
    }

    /// <summary>
    /// Vertical path through the middle of what the ingredient draws, from PATH_MARGIN below it to
    /// PATH_MARGIN above it; through its position when it draws nothing.
    /// </summary>
    protected virtual void GetPath(out Vector3 start, out Vector3 end)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            start = transform.position + new Vector3(0f, -PATH_MARGIN, 0f);
            end = transform.position + new Vector3(0f, PATH_MARGIN, 0f);
            return;
        }

        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;
        foreach (Renderer renderer in renderers)
        {
            Bounds bounds = renderer.bounds;
            minX = Mathf.Min(minX, bounds.min.x);
            minY = Mathf.Min(minY, bounds.min.y);
            maxX = System.Math.Max(maxX, bounds.max.x);
            maxY = System.Math.Max(maxY, bounds.max.y);
        }

        float middleX = (minX + maxX) * 0.5f;
        start = new Vector3(middleX, minY - PATH_MARGIN, transform.position.z);
        end = new Vector3(middleX, maxY + PATH_MARGIN, transform.position.z);
    }

    #endregion
}
