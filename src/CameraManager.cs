using UnityEngine;

/// <summary>
/// Singleton giving the game's main camera, the one that shows the scene and turns touches into
/// world positions.
/// </summary>
public class CameraManager : MonoBehaviour
{
    #region Singleton Setup
    private static CameraManager m_Instance = null;

    /// <summary>
    /// Reuses a GameObject named CameraManager and its component, or creates whichever is missing.
    /// </summary>
    public static CameraManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("CameraManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("CameraManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<CameraManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<CameraManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion

    /// <summary>
    /// The scene's main camera (Camera.main), or null when there is none.
    /// </summary>
    public Camera MainCamera
    {
        get { return Camera.main; }
    }
}
