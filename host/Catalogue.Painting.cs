using UnityEngine;

/// <summary>
/// The painting steps (grease, revealing, icing): a canvas in each item painted (added to the items the
/// other areas register), the revealing tools and their buttons, the icing colours' tray, the views' anchors.
/// </summary>
public static partial class Catalogue
{
    private const float CANVAS_SIZE = 120f;

    /// <summary>
    /// The icing colours of the tray: their ids name their localized colour names.
    /// </summary>
    private static readonly string[] ICING_COLORS = { "Pink", "Blue", "Yellow", "White" };
    private static readonly Color[] ICING_TINTS = { new Color(1f, 0.6f, 0.8f, 1f), new Color(0.4f, 0.6f, 1f, 1f), new Color(1f, 0.9f, 0.3f, 1f), Color.white };

    static partial void RegisterPaintingParts()
    {
        AddCanvas<GreaseCanvas>(SCENE + "Bowl/SquarePan");
        AddCanvas<RevealingCanvas>(SCENE + "Dessert/CandyApple", Color.white);
        AddCanvas<IcingCanvas>(SCENE + "Dessert/CakePopZoomIn");
        AddCanvas<SmoothieIcingCanvas>(SCENE + "Bowl/Glass");

        RegisterTool<GreaseButter>("GreaseButter", GreaseButter.BRUSH_DEFAULT_SCALE);
        RegisterTool<RevealingTool>("Cloth", RevealingCanvas.BRUSH_DEFAULT_SCALE);
        foreach (string icing in new[] { "Sprinkles", "IcingPen", "WhippedCream" })
        {
            RegisterTool<IcingTool>(icing, RevealingCanvas.BRUSH_DEFAULT_SCALE);
        }

        PrefabBuilder.Extras[VIEWS + "RevealingStepView"] = PlaceAnchors;
        PrefabBuilder.Extras[VIEWS + "GreaseStepView"] = PlaceAnchors;
        PrefabBuilder.Extras[VIEWS + "IcingStepView"] = BuildIcingView;
    }

    /// <summary>
    /// A paint surface over the middle of the item, scored by an evaluation over the same area; a canvas
    /// whose view gives it no colour brings its brush colour.
    /// </summary>
    private static void AddCanvas<T>(string itemPath, Color brush = default(Color)) where T : RevealingCanvas
    {
        PrefabBuilder.Extras[itemPath] = item =>
        {
            GameObject surface = new GameObject(typeof(T).Name);
            surface.transform.parent = item.transform;
            surface.transform.localPosition = new Vector3(0f, 0f, -1f);
            MeshRenderer surfaceRenderer = surface.AddComponent<MeshRenderer>();
            surfaceRenderer.size = new Vector3(CANVAS_SIZE, CANVAS_SIZE, 1f);
            T canvas = surface.AddComponent<T>();
            canvas.m_Evaluation = surface.AddComponent<CanvasEvaluation>();
            canvas.SetColors(brush, brush);
            CakePopZoomIn pop = item.GetComponent<CakePopZoomIn>();
            if (pop != null)
            {
                // The sprinkles are what is painted: the bouquet copies them from the canvas.
                pop.m_SprinkleRenderer.transform.parent = null;
                pop.m_SprinkleRenderer = surfaceRenderer;
            }
        };
    }

    /// <summary>
    /// A tool whose visual (named after it) is grabbed, with a brush as wide as a checkpoint's reach and a
    /// touch area over the whole screen wherever it is (it takes the touches over the canvases), and the
    /// button that selects it (named after it plus "Button").
    /// </summary>
    private static void RegisterTool<T>(string name, float inlineScale) where T : RevealingTool
    {
        PrefabBuilder.Register<T>(SCENE + "ApplianceTool/" + name, tool =>
        {
            tool.m_ToolVisual.name = name;
            PrefabBuilder.MakeSolid(tool.m_ToolVisual.gameObject, 80f);
            tool.m_InLineBrushScale = inlineScale;
            tool.m_OutLineBrushScale = 1f;
            tool.m_BrushTexture = new Texture2D(60, 60);
            tool.gameObject.AddComponent<BoxCollider>().size = new Vector3(2048f, 1536f, 1f);
        });
        PrefabBuilder.Register<ApplianceButton>(SCENE + "ApplianceButton/" + name, button =>
        {
            button.name = name + "Button";
            button.m_ApplianceName = name;
            PrefabBuilder.MakeSolid(button.gameObject, 80f);
        });
    }

    /// <summary>
    /// The item in the middle, the tool on the right, the tool buttons in a column on the left.
    /// </summary>
    private static void PlaceAnchors(GameObject view)
    {
        foreach (RevealingSceneSetup setup in view.GetComponentsInChildren<RevealingSceneSetup>())
        {
            setup.m_RecipeItemAnchor.position = Vector3.zero;
            setup.m_ToolAnchor.position = new Vector3(250f, -150f, 0f);
            setup.m_ApplianceButtonsAnchor.transform.position = new Vector3(-420f, 0f, 0f);
            setup.m_ApplianceButtonsAnchor.size = new Vector3(100f, 300f, 1f);
        }
    }

    /// <summary>
    /// The icing view: a second scene setup (the smoothie's glass) and a tray of colours on the right.
    /// </summary>
    private static void BuildIcingView(GameObject view)
    {
        IcingStepView icing = view.GetComponent<IcingStepView>();
        Component glassSetup = PrefabBuilder.Build(typeof(IcingSceneSetup), "GlassSceneSetup", view.transform);
        icing.m_SceneSetups = new[] { icing.m_SceneSetups[0], (RevealingSceneSetup)glassSetup };
        PlaceAnchors(view);

        GameObject tray = new GameObject("IcingTray");
        tray.transform.parent = view.transform;
        tray.transform.position = new Vector3(420f, 150f, 0f);
        tray.AddComponent<TrayController>();
        ScrollItemController colors = tray.AddComponent<ScrollItemController>();
        for (int i = 0; i < ICING_COLORS.Length; i++)
        {
            GameObject item = new GameObject(ICING_COLORS[i]);
            item.transform.parent = tray.transform;
            item.transform.localPosition = new Vector3(0f, -i * 100f, 0f);
            item.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
            item.AddComponent<TouchableObject>();
            item.AddComponent<ItemContainer>().m_ItemId = ICING_COLORS[i];
            colors.m_ScrollData.m_ComponentList.Add(new IcingScrollDataItem { m_ItemId = ICING_COLORS[i], m_InlineColor = ICING_TINTS[i], m_OutlineColor = Color.Lerp(ICING_TINTS[i], Color.black, 0.2f) });
        }
    }
}
