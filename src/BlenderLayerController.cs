using System.Collections.Generic;

/// <summary>
/// The stack of ingredient layers in a blender, bottom first, each as high as its ingredient's
/// quantity makes it, up to the blender's height.
/// </summary>
public class BlenderLayerController
{
    #region Members

    protected float m_MaxHeight;
    protected List<string> m_LayerTypes = new List<string>();
    protected List<float> m_LayerHeights = new List<float>();

    #endregion

    #region Constructors

    public BlenderLayerController(float maxHeight)
    {
        m_MaxHeight = maxHeight;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Height of all the layers together.
    /// </summary>
    internal float TotalHeight
    {
        get
        {
            float height = 0f;
            foreach (float layerHeight in m_LayerHeights)
            {
                height += layerHeight;
            }
            return height;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Whether one more layer of that height would rise above the blender.
    /// </summary>
    public bool IsExceedingOnAdd(float layerHeight)
    {
        return TotalHeight + layerHeight > m_MaxHeight;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Adds height to the ingredient's layer: the top layer grows when it is the same ingredient,
    /// otherwise a new layer goes on top. A negative height lowers the ingredient's top-most layer,
    /// removing it once empty.
    /// </summary>
    internal void AddLayer(string ingredientType, float height)
    {
        int top = m_LayerTypes.Count - 1;
        if (height >= 0f)
        {
            if (top >= 0 && m_LayerTypes[top] == ingredientType)
            {
                m_LayerHeights[top] += height;
            }
            else
            {
                m_LayerTypes.Add(ingredientType);
                m_LayerHeights.Add(height);
            }
            return;
        }

        int index = m_LayerTypes.LastIndexOf(ingredientType);
        if (index >= 0)
        {
            m_LayerHeights[index] += height;
            if (m_LayerHeights[index] <= 0f)
            {
                m_LayerTypes.RemoveAt(index);
                m_LayerHeights.RemoveAt(index);
            }
        }
    }

    #endregion
}
