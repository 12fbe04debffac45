using UnityEngine;

/// <summary>
/// Content of the blender: each ingredient poured in stacks as a layer, m_LayerHeightPerUnit high
/// for each unit of quantity, and the blender is full at m_MaxLayersHeight.
/// </summary>
public class BlenderContentController : BowlContentController
{
    #region Constants

    protected const float DEFAULT_MAX_LAYERS_HEIGHT = 200f;
    protected const float DEFAULT_LAYER_HEIGHT_PER_UNIT = 50f;

    #endregion

    #region Members

    public BlenderLayerController m_BlenderLayerController;

    [SerializeField]
    protected float m_MaxLayersHeight = DEFAULT_MAX_LAYERS_HEIGHT;

    [SerializeField]
    protected float m_LayerHeightPerUnit = DEFAULT_LAYER_HEIGHT_PER_UNIT;

    #endregion

    #region MonoBehaviour

    protected virtual void Awake()
    {
        CreateLayerController();
    }

    #endregion

    #region Protected Methods

    protected internal override void OnIngredientAdded(string ingredientType, float quantity, bool isTransfer)
    {
        CreateLayerController();
        m_BlenderLayerController.AddLayer(ingredientType, quantity * m_LayerHeightPerUnit);

        base.OnIngredientAdded(ingredientType, quantity, isTransfer);
    }

    /// <summary>
    /// The blender is full when its layers reach m_MaxLayersHeight.
    /// </summary>
    protected override float GetFillRatio()
    {
        CreateLayerController();
        return Mathf.Clamp01(m_BlenderLayerController.TotalHeight / m_MaxLayersHeight);
    }

    #endregion

    #region Private Methods

    private void CreateLayerController()
    {
        if (m_BlenderLayerController == null)
        {
            m_BlenderLayerController = new BlenderLayerController(m_MaxLayersHeight);
        }
    }

    #endregion
}
