/*
 * Registers the callbacks that lay out the end of a recipe and the menu pages: the payoff and its
 * confetti, the special order item, the main menu's stars, the gallery grid, the parent page, the
 * settings buttons and the recipe card. BuildRecipeCard builds the card with Place, which parents
 * and offsets an item and sizes bounded text. It also uses Flow, which sets a text area's word
 * prefabs, line height, spacing and bounds through the non-public TextArea fields that Field looks
 * up. Shared swaps a card list for a sharing text area before Flow places it.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The payoff and recipe card views' parts, the gallery, the parent page and the settings.
/// </summary>
public static partial class Catalogue
{
    static partial void RegisterEndOfRecipeParts()
    {
        PrefabBuilder.Register<PayoffStepView>(VIEWS + "PayoffStepView", payoff =>
        {
            // The payoff's own confetti maker gets the same full-screen setup as the confetti
            // prefab, and its photo camera starts off.
            FillScreen(payoff.m_ConfettiMaker);
            payoff.m_DessertPhotoCamera.enabled = false;
        });
        PrefabBuilder.Register<ConfettiMaker>(SCENE + "Confetti/ConfettiMaker", FillScreen);
        PrefabBuilder.Register<SpecialOrderItem>(SCENE + "SpecialOrderItem/SpecialOrderItem", item => PrefabBuilder.MakeSolid(item.gameObject, 200f));
        PrefabBuilder.Register<MainMenuView>(VIEWS + "MainMenuView", menu =>
        {
            BuildMainMenu(menu);
            string orders = ((TextAsset)Resources.Load("Data/SpecialOrders")).text;
            // Each card's orders are counted by splitting the orders text on its recipe attribute:
            // two occurrences give three pieces, which is a count of 2.
            foreach (MainMenuRecipeCard card in menu.GetComponentsInChildren<MainMenuRecipeCard>())
            {
                // A star for each order of the dessert.
                int count = orders.Split(new[] { "recipe=\"" + card.m_RecipeId + "\"" }, StringSplitOptions.None).Length - 1;
                // Stars are removed from the end down to the count, each detached first. With
                // three stars and a count of 1, index 2 and then index 1 go and one star stays; a
                // count at or above the number of stars removes none.
                for (int i = card.m_Stars.Count - 1; i >= count; i--)
                {
                    card.m_Stars[i].transform.parent = null;
                    card.m_Stars.RemoveAt(i);
                }
            }
        });
        PrefabBuilder.Register<CustomGalleryView>(VIEWS + "CustomGalleryView", gallery =>
        {
            GalleryScrollData list = gallery.m_ScrollData;
            // The grid starts up on the left at (-300, 200), with cells 200 apart each way.
            list.transform.position = new Vector3(-300f, 200f, 0f);
            list.m_ItemSpacing = new Vector2(200f, 200f);
            // The wired cell prefab is detached and replaced by a built custom cell with no
            // parent, so the prefab is not part of the view; its button sits at the cell's centre.
            list.m_CellItemPrefab.transform.parent = null;
            list.m_CellItemPrefab = (GalleryScrollDataCellItem)PrefabBuilder.Build(typeof(CustomGalleryCellItem), "GalleryCard", null);
            list.m_CellItemPrefab.m_Button.transform.localPosition = Vector3.zero;
            gallery.m_CloseButton.name = "GalleryCloseButton";
            // The close button runs the CLOSE flow action.
            gallery.m_CloseButton.m_FlowAction = "CLOSE";
            gallery.m_ParentCornerButton.name = "GalleryParentCorner";
        });
        PrefabBuilder.Register<CustomParentPageView>(VIEWS + "CustomParentPageView", page =>
        {
            page.m_SettingsButton.name = "ParentSettingsButton";
            page.m_CloseButton.name = "ParentCloseButton";
        });
        PrefabBuilder.Register<CustomSettingsView>(VIEWS + "CustomSettingsView", settings =>
        {
            settings.m_RestorePurchasesButton.name = "SettingsRestoreButton";
            settings.m_CloseButton.name = "SettingsCloseButton";
            // The FAQ is built under the settings; Flow with a null parent leaves it where it was
            // built and only sets up its words and metrics.
            FAQAutoFlowTextManager faq = (FAQAutoFlowTextManager)PrefabBuilder.Build(typeof(FAQAutoFlowTextManager), "FAQ", settings.transform);
            Flow(faq.m_TextArea, null, 0f, 0f);
        });
        PrefabBuilder.Register<CustomFinalStepView>(VIEWS + "CustomFinalStepView", BuildRecipeCard);
    }

    /// <summary>
    /// Confetti falls over the whole screen, in a few colours.
    /// </summary>
    private static void FillScreen(ConfettiMaker confetti)
    {
        // The box collider covers 1024 by 768 around the origin, and the first confetti prefab is
        // detached from the maker.
        confetti.transform.position = Vector3.zero;
        confetti.GetComponent<BoxCollider>().size = new Vector3(1024f, 768f, 1f);
        confetti.m_RandomColors = new[] { Color.red, Color.yellow, Color.blue };
        confetti.m_ConfettiPrefabs[0].transform.parent = null;
    }

    /// <summary>
    /// The card scrolls as one: title, photo, ingredients and instructions under the scroll's content.
    /// Buttons carry their eStepButtons id; back closes the card opened from the gallery.
    /// </summary>
    private static void BuildRecipeCard(CustomFinalStepView card)
    {
        card.m_ScrollableView.transform.localPosition = Vector3.zero;
        Transform content = card.m_ScrollableView.m_Content;
        // The content starts 384 above the view's centre. Everything below is placed relative to
        // the content or to the title, so it all scrolls with the content.
        content.localPosition = new Vector3(0f, 384f, 0f);
        // The content bounds are the recipe collider, which is moved under the content below so
        // that the bounds scroll too.
        card.m_ScrollableView.m_ContentBounds = card.m_RecipeCollider;
        Transform title = card.m_TitleText.transform;
        Place(card.m_TitleText, content, 0f, -40f);
        // Offsets from the title are: screenshot container (-300, -150), ingredients title (0,
        // -60) and list (-150, -100), instructions title (0, -300) and list (-150, -340).
        Place(card.m_RecipeScreenshotContainer, title, -300f, -150f);
        card.m_RecipeScreenshot.size = new Vector3(200f, 200f, 1f);
        Place(card.m_RecipeScreenshot, card.m_RecipeScreenshotContainer.transform, 0f, 0f);
        Place(card.m_IngredientsTitleText, title, 0f, -60f);
        // Each list is replaced by a sharing text area with the same name, and the field is
        // pointed at the new area.
        card.m_IngredientListText = Flow(Shared(card.m_IngredientListText), title, -150f, -100f);
        Place(card.m_InstructionsTitleText, title, 0f, -300f);
        card.m_InstructionsListText = Flow(Shared(card.m_InstructionsListText), title, -150f, -340f);
        card.m_RecipeCollider.transform.parent = content;
        card.m_LineHeight = 30f;
        // The bottom logo is hidden and the email render camera is turned off.
        card.m_BottomLogo.SetActive(false);
        card.m_EmailRenderCamera.enabled = false;

        // The ids follow the array order: exit 0, m_FacebookButton 1, save 2, parent corner 3,
        // email 4; reordering the array changes every later id.
        UIButton[] ids = { card.m_ExitButton, card.m_FacebookButton, card.m_SaveButton, card.m_ParentCornerButton, card.m_EmailButton };
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i].m_UIButtonID = i;
        }
        // Back gets -1, outside that range. The wired close button is then detached and the close
        // field holds the back button, so closing goes through back.
        card.m_BackButton.m_UIButtonID = -1;
        card.m_CloseButton.transform.parent = null;
        card.m_CloseButton = card.m_BackButton;
    }

    private static void Place(Component text, Transform parent, float x, float y)
    {
        text.transform.parent = parent;
        text.transform.localPosition = new Vector3(x, y, 0f);
        // Bounded text also gets a 400 by 40 collider, and its text mesh is placed at its centre
        // with a 40 line; other components are only parented and offset.
        if (text is BoundedText)
        {
            text.GetComponent<BoxCollider>().size = new Vector3(400f, 40f, 1f);
            Place(((BoundedText)text).m_TextMesh, text.transform, 0f, 0f);
            Word(((BoundedText)text).m_TextMesh.gameObject, 40f);
        }
    }

    private static void Place(GameObject go, Transform parent, float x, float y)
    {
        Place(go.transform, parent, x, y);
    }

    /// <summary>
    /// The card's lists lay out as sharing text areas (wrapped lines indented), in place of the wired ones.
    /// </summary>
    private static TextArea Shared(TextArea wired)
    {
        // The wired area is detached and a SharingTextArea with its name is built with no parent,
        // for Flow to place.
        wired.transform.parent = null;
        return (TextArea)PrefabBuilder.Build(typeof(SharingTextArea), wired.name, null);
    }

    /// <summary>
    /// A text area 400 wide, its word prefabs (normal and bold) as assets out of the view.
    /// </summary>
    private static TextArea Flow(TextArea area, Transform parent, float x, float y)
    {
        // A null parent leaves the area where it is.
        if (parent != null)
        {
            Place(area, parent, x, y);
        }
        foreach (string prefab in new[] { "m_NormalTextPrefab", "m_BoldTextPrefab" })
        {
            // Each word prefab gets a 24 line and is detached, which keeps the prefabs out of the
            // view's layout.
            GameObject word = (GameObject)Field(prefab).GetValue(area);
            Word(word, 24f);
            word.transform.parent = null;
        }
        // Lines are 30 apart and words 10 apart, inside bounds 400 wide and one line tall.
        Field("m_LineHeight").SetValue(area, 30f);
        Field("m_WordSpacing").SetValue(area, 10f);
        ((BoxCollider)Field("m_TextBounds").GetValue(area)).size = new Vector3(400f, 30f, 1f);
        return area;
    }

    private static FieldInfo Field(string name)
    {
        // GetField returns null for a name that TextArea does not declare as a non-public instance
        // field, and the caller's GetValue or SetValue then throws.
        return typeof(TextArea).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    /// <summary>
    /// A text object drawn with a line of the given height.
    /// </summary>
    private static void Word(GameObject go, float height)
    {
        // A TextMesh is added only if one is missing; the MeshRenderer's size sets no width, only
        // the line height.
        if (go.GetComponent<TextMesh>() == null)
        {
            go.AddComponent<TextMesh>();
        }
        go.AddComponent<MeshRenderer>().size = new Vector3(0f, height, 1f);
    }
}
