using UnityEngine;

/// <summary>
/// Static helpers on scene objects shared by the baking steps.
/// </summary>
public static class BakingUtils
{
    #region Public Methods

    /// <summary>
    /// Half the height of everything the object and its children draw: the distance from the middle
    /// of their combined renderer bounds to their top. An object that draws nothing gives 0.
    /// </summary>
    public static float GetHeightExtent(GameObject obj)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return 0f;
        }

        float minY = float.MaxValue;
        float maxY = float.MinValue;
        foreach (Renderer renderer in renderers)
        {
            Bounds bounds = renderer.bounds;
            if (bounds.min.y < minY)
            {
                minY = bounds.min.y;
            }
            if (bounds.max.y > maxY)
            {
                maxY = bounds.max.y;
            }
        }

        return (maxY - minY) * 0.5f;
    }

    /// <summary>
    /// Depth-first search for a transform with the given name, starting with the root itself.
    /// Returns null when no transform in the hierarchy has that name.
    /// </summary>
    public static Transform FindTransformInHierarchy(Transform root, string name)
    {
        if (root == null)
        {
            return null;
        }

        if (root.name == name)
        {
            return root;
        }

        for (int i = 0; i < root.childCount; ++i)
        {
            Transform found = FindTransformInHierarchy(root.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    #endregion
}
