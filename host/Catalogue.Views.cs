/*
 * Registers, under their resource paths, the placeholder prefabs that the flow opens as views, and
 * builds the main menu's contents inside the menu prefab. RegisterViews only hands factories to
 * PrefabBuilder and Resources, so nothing is built until a path is loaded, and every load builds a
 * fresh copy. For each step view, the first type is the wired main component and the other types
 * are extra listener components on the same root. BuildMainMenu runs as the menu's configure step,
 * after PrefabBuilder has filled the menu's empty fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The views the flow opens (Prefabs/Views/&lt;ViewName&gt;) and the prefabs of the menu and the pause panel.
/// </summary>
public static partial class Catalogue
{
    /// <summary>
    /// Each step view with the listeners on its own object.
    /// </summary>
    private static readonly Dictionary<string, Type[]> STEP_VIEWS = new Dictionary<string, Type[]>()
    {
        { "AddIngredientsStepView", new[] { typeof(AddIngredientsStepView) } },
        { "AddDynamicIngredientsStepView", new[] { typeof(AddDynamicIngredientsStepView<AddDynamicIngredientsRecipeStep>), typeof(AddDynamicIngredientsStepListener) } },
        { "SmoothieDynamicIngredientsStepView", new[] { typeof(SmoothieDynamicIngredientsStepView), typeof(AddDynamicIngredientsStepListener) } },
        { "ChooseIngredientStepView", new[] { typeof(ChooseIngredientStepView) } },
        { "AddToAnchorsStepView", new[] { typeof(AddToAnchorsStepView) } },
        { "MixingStepView", new[] { typeof(MixingStepView), typeof(MixingStepListener) } },
        { "IngredientCuttingStepView", new[] { typeof(IngredientCuttingStepView), typeof(IngredientCuttingStepListener) } },
        { "FruitPopIngredientCuttingStepView", new[] { typeof(FruitPopIngredientCuttingStepView), typeof(IngredientCuttingStepListener) } },
        { "RevealingStepView", new[] { typeof(RevealingStepView) } },
        { "GreaseStepView", new[] { typeof(GreaseStepView) } },
        { "IcingStepView", new[] { typeof(IcingStepView) } },
        { "BakeStepView", new[] { typeof(BakeStepView) } },
        { "FreezeRusticStepView", new[] { typeof(FreezeRusticStepView), typeof(FreezeStepListener) } },
        { "DippingStepView", new[] { typeof(DippingStepView) } },
        { "AssemblingStepView", new[] { typeof(AssemblingStepView) } },
        { "BowlTransferStepView", new[] { typeof(BowlTransferStepView) } },
        { "SmoothieTransferStepView", new[] { typeof(SmoothieTransferStepView) } },
        { "DrinkStepView", new[] { typeof(DrinkStepView) } },
        { "PayoffStepView", new[] { typeof(PayoffStepView) } },
        { "CustomFinalStepView", new[] { typeof(CustomFinalStepView) } },
    };

    /// <summary>
    /// The desserts of the menu, in the order of BakingEnums.eDessertTypes.
    /// </summary>
    public static readonly string[] DESSERTS = { "CakePops", "CandyApple", "CrispySquares", "FruitPops", "Smoothie" };

    private static void RegisterViews()
    {
        foreach (KeyValuePair<string, Type[]> view in STEP_VIEWS)
        {
            // Copied into a local so that each factory keeps its own type array.
            Type[] listeners = view.Value;
            // The first type becomes the root component and is wired. The configure step then adds
            // the remaining types beside it; those components are never passed to Wire, so their
            // empty fields stay empty.
            PrefabBuilder.Register(listeners[0], VIEWS + view.Key, main =>
            {
                for (int i = 1; i < listeners.Length; i++)
                {
                    main.gameObject.AddComponent(listeners[i]);
                }
            });
        }

        // MainMenuView gets its cards from BuildMainMenu, not from the step table.
        PrefabBuilder.Register<MainMenuView>(VIEWS + "MainMenuView", BuildMainMenu);
        PrefabBuilder.Register<PausePopupView>(VIEWS + "PausePopupView", popup =>
        {
            // Configure runs after wiring, so the popup's own button is replaced by the panel's.
            // Both fields then point to one object.
            popup.m_VoiceOverButton = popup.m_PausePanel.m_VoiceOverButton;
            popup.m_PausePanel.m_CloseButton.name = "ContinueButton";
            // Build returns a Component, so the cast only holds because SidePanel is the type
            // being built.
            popup.m_PausePanel.m_OpenButtonPanel = (SidePanel)PrefabBuilder.Build(typeof(SidePanel), "OpenButtonPanel", popup.transform);
        });
        PrefabBuilder.Register<CustomGalleryView>(VIEWS + "CustomGalleryView");
        PrefabBuilder.Register<CustomParentPageView>(VIEWS + "CustomParentPageView");
        PrefabBuilder.Register<CustomSettingsView>(VIEWS + "CustomSettingsView");
        PrefabBuilder.Register<View>(VIEWS + "PhotoLibraryPopupView");
        PrefabBuilder.Register<SpecialOrderItem>(SCENE + "SpecialOrderItem/SpecialOrderItem");

        // This is registered as a plain object factory, not through PrefabBuilder.Register. There
        // is no main component here and no Extras hook.
        Resources.Register(SCENE + "PausePanelContainer", () =>
        {
            GameObject container = new GameObject("PausePanelContainer");
            PrefabBuilder.Build(typeof(UIButton), "PauseButton", container.transform);
            // A collider is needed so that InputScript.At can resolve a screen point for a tap on
            // PauseButton.
            PrefabBuilder.MakeSolid(container.transform.Find("PauseButton").gameObject);
            // This is the opposite corner from the origin of PrefabBuilder's grid at (-450, -330).
            container.transform.position = new Vector3(450f, 330f, 0f);
            return container;
        });
    }

    /// <summary>
    /// The menu: a scroll list of the desserts' cards (each a button whose id is the dessert's value), the
    /// menu buttons, and the item manager that hears the cards.
    /// </summary>
    private static void BuildMainMenu(MainMenuView menu)
    {
        // This moves the wired gallery under its container, so the gallery now follows the
        // container's transform.
        menu.m_KidGallery.transform.parent = menu.m_KidGalleryContainer.transform;
        // Wire fills an empty list with one placeholder, and this drops it again.
        menu.m_LocalizedText.Clear();

        ScrollItemController list = menu.m_ScrollItemController;
        list.transform.localPosition = Vector3.zero;
        // The scroll area's touch region is 600 units wide, larger than a 200-unit card.
        PrefabBuilder.MakeSolid(list.m_ScrollTouchController.gameObject, 600f);
        list.m_ScrollTouchController.transform.localPosition = Vector3.zero;
        for (int i = 0; i < DESSERTS.Length; i++)
        {
            GameObject card = new GameObject(DESSERTS[i]);
            card.transform.parent = list.transform;
            PrefabBuilder.MakeSolid(card, 200f);
            // The button id is the dessert's index. For example, the card "CandyApple" gets id 1.
            card.AddComponent<UIButton>().m_UIButtonID = i;
            MainMenuRecipeCard recipeCard = card.AddComponent<MainMenuRecipeCard>();
            // This takes the enum member's name at index i, which matches the card's name only
            // while DESSERTS keeps the enum's order.
            recipeCard.m_RecipeId = ((BakingEnums.eDessertTypes)i).ToString();
            // Each card gets exactly three star objects, Star0 to Star2.
            for (int star = 0; star < 3; star++)
            {
                GameObject starObject = new GameObject("Star" + star);
                starObject.transform.parent = card.transform;
                recipeCard.m_Stars.Add(starObject);
            }
            // Each scroll entry's id is the same as the card's recipe id.
            list.m_ScrollData.m_ComponentList.Add(new ScrollDataItem { m_ItemId = recipeCard.m_RecipeId, m_ToBeDisplayed = card });
        }

        // The item manager is created here as a child of the menu rather than being wired by
        // PrefabBuilder.
        GameObject managerObject = new GameObject("MenuItems");
        managerObject.transform.parent = menu.transform;
        MainMenuItemManager manager = managerObject.AddComponent<MainMenuItemManager>();
        manager.m_MainMenuView = menu;
        manager.m_ScrollItemController = list;
        manager.m_ScrollClip = Resources.Load("Audio/SFX/Scroll", typeof(AudioClip)) as AudioClip;
        manager.m_ScrollEndClip = Resources.Load("Audio/SFX/ScrollEnd", typeof(AudioClip)) as AudioClip;
        // A single swipe clip stands as the whole list of random swipe sounds.
        manager.m_RandomSwipeSFX = new[] { Resources.Load("Audio/SFX/Swipe", typeof(AudioClip)) as AudioClip };
    }
}
