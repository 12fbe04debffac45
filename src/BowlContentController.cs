using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows what a bowl holds. The bowl's ingredients fill its scalable mixture: the listed powder
/// ingredients fill the powder volume, all the others the liquid one, m_FullQuantity of them filling
/// it; what is poured in (not transferred) raises its liquid mixture as well. Ingredients with a
/// prefab in the SpecialIngredient folder also get their own special ingredient in the bowl, and
/// melting ones melt while the bowl is stirred.
/// </summary>
public class BowlContentController : MonoBehaviour
{
    #region Constants

    protected const string SPECIAL_INGREDIENT_FOLDER = "SpecialIngredient";
    protected const string PREFABS_PATH = "Prefabs/GameScene/";

    /// <summary>
    /// Quantity that fills a volume when nothing else is set.
    /// </summary>
    protected const float DEFAULT_FULL_QUANTITY = 4f;

    #endregion

    #region Members

    /// <summary>
    /// Ingredient types shown as powder; every other ingredient is shown as liquid.
    /// </summary>
    [SerializeField]
    protected List<string> m_PowderIngredients = new List<string>();

    /// <summary>
    /// Quantity of liquid (or of powder) that fills its volume.
    /// </summary>
    [SerializeField]
    protected float m_FullQuantity = DEFAULT_FULL_QUANTITY;

    protected MonoBehaviour m_CurrentBowlContent;
    protected Bowl m_Bowl;

    /// <summary>
    /// Special ingredients in the bowl, in the order they were added, with their ingredient types.
    /// </summary>
    protected List<SpecialIngredient> m_SpecialIngredients = new List<SpecialIngredient>();
    protected List<string> m_SpecialIngredientTypes = new List<string>();

    #endregion

    #region Properties

    /// <summary>
    /// The mixture showing the content: the scalable mixture under the bowl, or else its liquid
    /// mixture.
    /// </summary>
    public MonoBehaviour CurrentBowlContent
    {
        get
        {
            if (m_CurrentBowlContent == null)
            {
                m_CurrentBowlContent = Bowl.GetComponentInChildren<ScalableMixture>();
                if (m_CurrentBowlContent == null)
                {
                    m_CurrentBowlContent = Bowl.GetComponentInChildren<DynamicLiquidMixture>();
                }
            }
            return m_CurrentBowlContent;
        }
    }

    /// <summary>
    /// The bowl this controller belongs to: on the same object or one of its parents.
    /// </summary>
    protected Bowl Bowl
    {
        get
        {
            if (m_Bowl == null)
            {
                Transform current = transform;
                while (current != null && m_Bowl == null)
                {
                    m_Bowl = current.GetComponent<Bowl>();
                    current = current.parent;
                }
            }
            return m_Bowl;
        }
    }

    #endregion

    #region MonoBehaviour

    protected virtual void Start()
    {
        UpdateContent();
    }

    protected virtual void OnDestroy()
    {
        m_SpecialIngredients.Clear();
        m_SpecialIngredientTypes.Clear();
        m_CurrentBowlContent = null;
        m_Bowl = null;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Whether a melting ingredient in the bowl has not melted yet.
    /// </summary>
    public bool ContainsMeltingIngredientUnmelt()
    {
        foreach (SpecialIngredient specialIngredient in m_SpecialIngredients)
        {
            MeltingSpecialIngredient meltingIngredient = specialIngredient as MeltingSpecialIngredient;
            if (meltingIngredient != null && !meltingIngredient.HasMelt)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The special ingredient last added for that ingredient type, or null.
    /// </summary>
    public SpecialIngredient GetLastAddedSpecialIngredient(string ingredientType)
    {
        for (int i = m_SpecialIngredients.Count - 1; i >= 0; --i)
        {
            if (m_SpecialIngredientTypes[i] == ingredientType)
            {
                return m_SpecialIngredients[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The bowl is being stirred up to the given mixed ratio: melting ingredients start melting and
    /// melt that far.
    /// </summary>
    public void OnMixingAction(float mixedRatio)
    {
        foreach (SpecialIngredient specialIngredient in m_SpecialIngredients)
        {
            MeltingSpecialIngredient meltingIngredient = specialIngredient as MeltingSpecialIngredient;
            if (meltingIngredient != null && !meltingIngredient.HasMelt && meltingIngredient.gameObject.activeInHierarchy && meltingIngredient.MixedRatio < 1f)
            {
                meltingIngredient.PlayMeltingAnimation();
                meltingIngredient.Melt(mixedRatio);
            }
        }
    }

    /// <summary>
    /// Bottom middle of what the bowl itself draws, where dropped ingredients land.
    /// </summary>
    public Vector3 GetBottomPosition()
    {
        if (Bowl.renderer == null)
        {
            return Bowl.transform.position;
        }
        Bounds bounds = Bowl.renderer.bounds;
        return new Vector3(bounds.center.x, bounds.min.y, Bowl.transform.position.z);
    }

    /// <summary>
    /// Width of the bowl's inside, where dropped ingredients fit: the width of its content, or of
    /// the whole bowl when the content draws nothing.
    /// </summary>
    public float GetBowlMinWidth()
    {
        Vector3 min;
        Vector3 max;
        if ((CurrentBowlContent != null && GetRenderBounds(CurrentBowlContent.gameObject, out min, out max)) || GetRenderBounds(Bowl.gameObject, out min, out max))
        {
            return max.x - min.x;
        }
        return 0f;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// The bowl's quantity of an ingredient changed by the given amount: a new special ingredient
    /// for an addition (unless it is transferred content), the last one removed for a removal, all of
    /// them once the ingredient is gone; then the content is shown again.
    /// </summary>
    protected internal virtual void OnIngredientAdded(string ingredientType, float quantity, bool isTransfer)
    {
        if (quantity > 0f && !isTransfer)
        {
            CreateSpecialIngredient(ingredientType);
        }
        else if (quantity < 0f)
        {
            if (!Bowl.ContainsIngredient(ingredientType))
            {
                while (GetLastAddedSpecialIngredient(ingredientType) != null)
                {
                    RemoveSpecialIngredient(GetLastAddedSpecialIngredient(ingredientType));
                }
            }
            else if (GetLastAddedSpecialIngredient(ingredientType) != null)
            {
                RemoveSpecialIngredient(GetLastAddedSpecialIngredient(ingredientType));
            }
        }

        if (quantity > 0f && !isTransfer)
        {
            foreach (DynamicLiquidMixture liquidMixture in Bowl.GetComponentsInChildren<DynamicLiquidMixture>(true))
            {
                liquidMixture.m_FullRatio = GetFillRatio();
            }
        }

        UpdateContent();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// How full the bowl is, 0 to 1: what it holds over m_FullQuantity.
    /// </summary>
    protected virtual float GetFillRatio()
    {
        float quantity = 0f;
        foreach (float ingredientQuantity in Bowl.Content.Values)
        {
            quantity += ingredientQuantity;
        }
        return Mathf.Clamp01(quantity / m_FullQuantity);
    }

    /// <summary>
    /// Shows the bowl's content on its scalable mixture: liquid and powder ratios and average tint.
    /// </summary>
    protected virtual void UpdateContent()
    {
        float liquidQuantity = 0f;
        float powderQuantity = 0f;
        foreach (KeyValuePair<string, float> entry in Bowl.Content)
        {
            if (m_PowderIngredients.Contains(entry.Key))
            {
                powderQuantity += entry.Value;
            }
            else
            {
                liquidQuantity += entry.Value;
            }
        }

        ScalableMixture scalableMixture = CurrentBowlContent as ScalableMixture;
        if (scalableMixture != null)
        {
            scalableMixture.UpdateContent(Mathf.Clamp01(liquidQuantity / m_FullQuantity), Mathf.Clamp01(powderQuantity / m_FullQuantity), Bowl.GetAverageTint());
        }
    }

    /// <summary>
    /// Creates the ingredient's special ingredient in the bowl, when the ingredient has one.
    /// </summary>
    protected virtual void CreateSpecialIngredient(string ingredientType)
    {
        if (Resources.Load(PREFABS_PATH + SPECIAL_INGREDIENT_FOLDER + "/" + ingredientType) == null)
        {
            return;
        }

        SpecialIngredient specialIngredient = RecipeAssetsLoader.LoadAssetItem<SpecialIngredient>(ingredientType, SPECIAL_INGREDIENT_FOLDER);
        if (specialIngredient == null)
        {
            return;
        }

        specialIngredient.transform.parent = (CurrentBowlContent != null) ? CurrentBowlContent.transform : Bowl.transform;
        specialIngredient.transform.localPosition = Vector3.zero;

        m_SpecialIngredients.Add(specialIngredient);
        m_SpecialIngredientTypes.Add(ingredientType);

        SaucerPanMixture saucerPanMixture = CurrentBowlContent as SaucerPanMixture;
        if (saucerPanMixture != null)
        {
            saucerPanMixture.AddMeltingIngredient(specialIngredient);
        }
    }

    /// <summary>
    /// Takes a special ingredient out of the bowl and destroys it.
    /// </summary>
    protected virtual void RemoveSpecialIngredient(SpecialIngredient specialIngredient)
    {
        int index = m_SpecialIngredients.IndexOf(specialIngredient);
        m_SpecialIngredients.RemoveAt(index);
        m_SpecialIngredientTypes.RemoveAt(index);

        ScalableMixture scalableMixture = CurrentBowlContent as ScalableMixture;
        if (scalableMixture != null)
        {
            scalableMixture.OnSpecialIngredientRemoved(specialIngredient);
        }

        Destroy(specialIngredient.gameObject);
    }

    /// <summary>
    /// Combined bounds of what the object and its children draw, particles left out. False when
    /// they draw nothing.
    /// </summary>
    protected static bool GetRenderBounds(GameObject obj, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool found = false;

        foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
        {
            if (renderer.GetComponent<ParticleSystem>() != null)
            {
                continue;
            }

            Bounds bounds = renderer.bounds;
            min = new Vector3(Mathf.Min(min.x, bounds.min.x), Mathf.Min(min.y, bounds.min.y), Mathf.Min(min.z, bounds.min.z));
            max = new Vector3(System.Math.Max(max.x, bounds.max.x), System.Math.Max(max.y, bounds.max.y), System.Math.Max(max.z, bounds.max.z));
            found = true;
        }

        return found;
    }

    #endregion
}
