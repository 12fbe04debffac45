using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dessert of the recipe. A dessert with a copy source (m_CopyFromID, an id of the recipe) takes
/// that source's look each time it is displayed; its colours, for the recipe card, are in
/// DessertColors. A dessert assembled from layers carries an AssembleController.
/// </summary>
public class Dessert : RecipeItem
{
    #region Protected variables
    /// <summary>
    /// Recipe id of the item this dessert copies (empty: no copy). Set on the prefab.
    /// </summary>
    [SerializeField]
    protected string m_CopyFromID;
    protected List<Color> m_DessertColors;
    #endregion

    #region Private variables
    private AssembleController m_AssembleController;
    #endregion

    #region Accessors
    /// <summary>
    /// The dessert's colours (null until a copy or a colouring sets them).
    /// </summary>
    public virtual List<Color> DessertColors
    {
        get { return m_DessertColors; }
    }

    /// <summary>
    /// The assemble controller on this dessert or one of its children, active or not (null when it
    /// has none).
    /// </summary>
    public AssembleController AssembleController
    {
        get
        {
            if (m_AssembleController == null)
            {
                m_AssembleController = FindAssembleController(transform);
            }
            return m_AssembleController;
        }
    }
    #endregion

    #region MonoBehaviour
    protected override void Start()
    {
        base.Start();

        // The dessert hears its own display, to copy its source then.
        RegisterObserver(this);
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Takes the look of the item named by m_CopyFromID; the dessert kinds that copy override it.
    /// </summary>
    public virtual void Copy()
    {
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (ReferenceEquals(subject, this) && args is RecipeItem.eItemState &&
            (RecipeItem.eItemState)args == RecipeItem.eItemState.DISPLAYED)
        {
            Copy();
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Depth-first search from the root, inactive children included.
    /// </summary>
    private static AssembleController FindAssembleController(Transform root)
    {
        AssembleController controller = root.GetComponent<AssembleController>();
        for (int i = 0; controller == null && i < root.childCount; ++i)
        {
            controller = FindAssembleController(root.GetChild(i));
        }
        return controller;
    }
    #endregion
}
