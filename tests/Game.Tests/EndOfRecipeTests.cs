/*
 * End-to-end checks of a recipe's last steps: the payoff that photographs the dessert and judges
 * the special order, the final recipe card, the return to the main menu with its stars and
 * interstitial, the kids' gallery, the parents' album sharing, the parent corner and the analytics
 * start. Each test gets a fresh engine and its own save folder from GameTest. It jumps to a step
 * with StartAtStep or starts the menu with GameScene.Start, drives input through InputScript and
 * advances time with Run. It then asserts on scene objects, manager state and EngineHost.Log lines
 * through Logged. Gallery tests seed cards with SaveCard before the scene starts so the menu finds
 * them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfRecipeTests : GameTest
{
    /// <summary>
    /// Single() fails the test unless the gallery holds exactly one item, so it reads the one card
    /// the finished recipe saved.
    /// </summary>
    private static CompletedRecipeData Card()
    {
        return GalleryItemManager.Instance.GalleryItems.Single().Recipe;
    }

    private static void SaveCard(string title)
    {
        // Each section's entries end with the same "\n/\n" separator that the recipe cards' texts
        // are checked for below; the last argument is left null.
        CompletedRecipeData recipe = new CompletedRecipeData(title, "Ingredients", "eggs\n/\n", "Instructions", "1. Mix\n/\n", null);
        // The recipe goes in under the "RECIPE" key next to an 8×8 texture, which is enough for
        // the gallery to list the card by its title.
        GalleryItemManager.Instance.AddToGallery(new Texture2D(8, 8), new Dictionary<string, object> { { "RECIPE", recipe } });
    }

    private static View StartWith(string recipe, int step, string item)
    {
        // The item is put straight into step 0 before the jump, as though picked there, so the
        // payoff has an order to judge.
        return StartAtStep(recipe, step, () => RecipeManager.Instance.Recipe.GetRecipeStep(0).AddItem(item, 1));
    }

    /// <summary>
    /// A blue stick in cake pops misses the blueberry order, gets the generic fail voice line and
    /// leaves the order incomplete; a green apple meets the lemon candy apple order and marks it
    /// completed.
    /// </summary>
    [Theory]
    [InlineData("CakePops", 7, "StickBlue", "BlueberryCakePops", "VO: FriendsOrders/SSCSS_Ordercomplete_generic_fail", false)]
    [InlineData("CandyApple", 5, "GreenApple", "LemonCandyApple", "VO: FriendsOrders/SSCSS_OrderCompleted_Lemon", true)]
    public void PayoffPhotographsTheDessertChecksTheOrderAndEndsOnceTheConfettiHasLanded(string recipe, int payoff, string item, string order, string vo, bool completed)
    {
        View view = StartWith(recipe, payoff, item);

        // The photo already exists when the step opens, before any time has run, and is 512 pixels
        // wide.
        Assert.Equal(512, RecipeManager.Instance.DessertPhoto.width);
        Assert.True(((PayoffStepView)view).m_ConfettiMaker.m_IsActive);
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(Confetti)));
        // Six seconds is enough for the order check: its log line, voice line, saved status and
        // the order's PNG under SpecialOrders in the test's save folder all appear, yet the final
        // card has not opened.
        Run(6f);
        Assert.True(Logged("Special order: " + LocalizationManager.Instance.GetLocalizedString(order)));
        Assert.True(Logged(vo));
        Assert.Equal(completed, SaveManager.Instance.IsSpecialOrderCompleted(order));
        Assert.True(File.Exists(Path.Combine(m_SaveFolder, "SpecialOrders", order + ".PNG")));
        Assert.False(Logged("View opened: CustomFinalStepView"));

        // Three more seconds, nine in all, and the flow has moved on to CustomFinalStepView.
        Run(3f);
        Assert.True(Logged("View opened: CustomFinalStepView"));
    }

    /// <summary>
    /// The card follows CurrentUICulture: in French the title, labels and verbs are translated, and
    /// the last instruction reads "7. " with nothing after it where English has "7. Arrange".
    /// </summary>
    [Theory]
    [InlineData("en-US", "Cake Pops", "Sticks: \n/\n", "1. Put  in a bowl.\n/\n2. Mix", "7. Arrange")]
    [InlineData("fr-FR", "Suçons à gâteau", "Bâtonnets : \n/\n", "1. Mets  dans un bol.\n/\n2. Mélange", "7. ")]
    public void TheRecipeCardInTheDevicesLanguageListsTheRecipeIsKeptInTheGalleryAndExitsToTheMenu(string culture, string title, string ingredients, string instructions, string last)
    {
        // Set before StartAtStep so the card is built in that language; GameTest's constructor
        // sets en-US again for each new test.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // Only a photo is supplied and nothing is added to any step, which is why the ingredient
        // line is empty and "Put  in a bowl" has a double space.
        StartAtStep("CakePops", 8, () => RecipeManager.Instance.DessertPhoto = new Texture2D(8, 8));

        // Nothing was added in the first step: its blank line ({0}) is dropped, and numbering skips it.
        Assert.Equal(title, Card().RecipeTitle);
        Assert.StartsWith(ingredients, Card().Ingredients);
        Assert.StartsWith(instructions, Card().Instructions);
        Assert.Contains("\n/\n" + last, Card().Instructions);
        // Eight steps give seven numbered lines once the blank one is dropped, so the last is "7.
        // " and no "8. " may appear.
        Assert.DoesNotContain("8. ", Card().Instructions);
        Assert.True(Logged("Text: " + title));
        Assert.True(Logged("Analytics: GameEvents_RecipeComplete_CakePops"));

        // Leaving the card counts exactly one playthrough.
        InputScript.Run("tap ExitButton\nwait 3");
        Assert.True(Logged("View opened: MainMenuView"));
        Assert.Equal(1, SaveManager.Instance.NumberOfPlaythroughs);

        // EngineHost.Reset clears the engine but leaves the save folder, so the card reloaded from
        // saves must carry the same instructions.
        string saved = Card().Instructions;
        EngineHost.Reset();
        Assert.Equal(saved, Card().Instructions);
    }

    /// <summary>
    /// The language is switched in setUp, after the recipe loads, and one fruit goes into each of
    /// the first three cutting steps; the card gives each its French article: "la", "les" for the
    /// plural strawberries, and "l'" before a vowel.
    /// </summary>
    [Fact]
    public void TheFruitPopsCardGivesEachFruitItsFrenchArticleAndReportsTheRecipeComplete()
    {
        string[] fruits = { "Banana", "Strawberry", "Pineapple" };
        StartAtStep("FruitPops", 6, () =>
        {
            // This sets LocalizationManager's own language, not the UI culture used by the test
            // above.
            LocalizationManager.Instance.Language = "FR";
            RecipeManager.Instance.DessertPhoto = new Texture2D(8, 8);
            for (int i = 0; i < fruits.Length; i++)
            {
                ((FruitPopIngredientCuttingRecipeStep)RecipeManager.Instance.Recipe.GetRecipeStep(i)).AddIngredientsForStep(fruits[i], 1, BakingEnums.eIngredientUnit.UNIT);
            }
        });

        // With the fruits and a photo given, step 6 of FruitPops opens CustomFinalStepView.
        Assert.IsType<CustomFinalStepView>(Object.FindObjectOfType(typeof(View)));
        Assert.StartsWith("1. Coupe la @banane, les @fraises et l'@ananas en petits morceaux.", Card().Instructions);
        Assert.StartsWith("• @banane, @fraises, @ananas\n/\n", Card().Ingredients);
        Assert.True(Logged("Analytics: GameEvents_RecipeComplete_FruitPops"));
    }

    /// <summary>
    /// CandyApple has one order, so earning it completes all of them, with the all-stars sound and
    /// confetti; CakePops earns the first of two and gets neither.
    /// </summary>
    [Theory]
    [InlineData("CandyApple", 5, "GreenApple", "CANDY_APPLE 1/1", true)]
    [InlineData("CakePops", 7, "Blue", "CAKE_POPS 1/2", false)]
    public void BackAtTheMenuTheCompletedOrdersCardGetsItsStarWithConfettiOnceAllAreDone(string recipe, int payoff, string item, string star, bool allStars)
    {
        StartWith(recipe, payoff, item);
        // Ten seconds covers the nine the payoff needs before the card opens.
        Run(10f);
        InputScript.Run("tap ExitButton\nwait 3");

        Assert.True(Logged("Star earned: " + star));
        Assert.Equal(allStars, Logged("SFX: Audio/SFX/PayoffAllStars"));
        Assert.Equal(allStars, Object.FindObjectOfType(typeof(ConfettiMaker)) != null);
        Run(3f);
        Assert.Equal(1, SaveManager.Instance.NumberOfPlaythroughs);
        Assert.True(SaveManager.Instance.HasFinishedFirstRecepie);
        // The playthrough that sets HasFinishedFirstRecepie shows no interstitial on the way back.
        Assert.False(Logged("Interstitial:"));
    }

    /// <summary>
    /// Before a first finished recipe nothing shows, even at 5 playthroughs; after it a non-buyer
    /// sees it at 0; a buyer skips it at 0 but sees it at 2, when leaving this card makes the third
    /// playthrough.
    /// </summary>
    [Theory]
    [InlineData(false, false, 5, false)]
    [InlineData(true, false, 0, true)]
    [InlineData(true, true, 0, false)]
    [InlineData(true, true, 2, true)]
    public void TheBackToMenuInterstitialSkipsTheFirstRecipeAndBuyersExceptEveryThirdPlaythrough(bool finishedOne, bool buyer, int playthroughs, bool shown)
    {
        // Set before StartAtStep so the exit from the card reads them.
        SaveManager.Instance.HasFinishedFirstRecepie = finishedOne;
        SaveManager.Instance.NumberOfPlaythroughs = playthroughs;
        if (buyer)
        {
            // Buying the Smoothie product is what makes a buyer in these cases.
            InAppStore.Instance.SetPurchased("Smoothie");
        }
        StartAtStep("Smoothie", 7);

        InputScript.Run("tap ExitButton\nwait 3");

        Assert.Equal(shown, Logged("Interstitial: MainMenu2"));
    }

    [Fact]
    public void TheKidsGalleryListsTheSavedCardsAndOpensOneWithoutSharing()
    {
        SaveCard("Cake Pops");
        SaveCard("Smoothie");
        // Started after both cards are saved so the gallery lists them, in saved order.
        GameScene.Start();

        InputScript.Run("wait 3\ntap KidGallery\nwait 2");
        Assert.True(Logged("Gallery: 2 cards: Cake Pops, Smoothie"));
        Assert.Equal("My recipes", (Object.FindObjectOfType(typeof(CustomGalleryView)) as CustomGalleryView).m_Title.text);
        InputScript.Run("tap GalleryCard(Clone)\nwait 2");

        Assert.True(Logged("Text: Cake Pops"));
        // The kids' view of a card has no share, save or exit buttons, only the parent corner.
        Assert.All(new[] { "EmailButton", "FacebookButton", "SaveButton", "ExitButton" }, name => Assert.Null(GameObject.Find(name)));
        Assert.NotNull(GameObject.Find("ParentCornerButton"));
        // Back closes the card and leaves the gallery's own parent corner showing.
        InputScript.Run("tap BackButton\nwait 1");
        Assert.Null(GameObject.Find("BackButton"));
        Assert.NotNull(GameObject.Find("GalleryParentCorner"));

        InputScript.Run("tap GalleryCloseButton\nwait 1");
        Assert.True(Object.FindObjectOfType(typeof(CustomGalleryView)) == null);
        // Closing the gallery leaves the main menu in its OPENED state.
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(MainMenuView)) as View).State);
    }

    /// <summary>
    /// Each button logs its own answer and an analytics event ending in SUCCESS; saving with the
    /// photo library restricted shows a popup and reports FAILED instead.
    /// </summary>
    [Theory]
    [InlineData("EmailButton", false, "Message box: Your email was sent!", "PictureEmailShare_SUCCESS")]
    [InlineData("FacebookButton", false, "Facebook: Look at the dessert I made!", "PictureFacebookShare_SUCCESS")]
    [InlineData("SaveButton", false, "View opened: PhotoLibraryPopupView", "PictureSavedtoDevice_SUCCESS")]
    [InlineData("SaveButton", true, "Popup: photos restricted", "PictureSavedtoDevice_FAILED")]
    public void EachShareFromTheParentsAlbumGoesThroughTheSharingStandInAndIsReported(string button, bool restricted, string answer, string analytics)
    {
        SaveCard("Cake Pops");
        // Set before the scene starts, like the saved card.
        SharingManager.Instance.IsPhotoLibraryRestricted = restricted;
        GameScene.Start();

        // The parents' way in runs from the menu through the club button and the album to the
        // card; BackButton is present only on this view of the card.
        InputScript.Run("wait 3\ntap BudgeClubButton\nwait 2\ntap AlbumButton\nwait 2\ntap GalleryCard(Clone)\nwait 2");
        Assert.NotNull(GameObject.Find("BackButton"));
        InputScript.Run("tap " + button + "\nwait 1");

        Assert.True(Logged(answer));
        Assert.True(Logged("Analytics: ParentPage_AlbumClicked_" + analytics));
    }

    /// <summary>
    /// Restore answers with a message when purchases are restricted; otherwise the store, which
    /// holds no purchases here, finds nothing.
    /// </summary>
    [Theory]
    [InlineData(true, "Message box: Purchases are turned off on this device.")]
    [InlineData(false, "Store: restore purchases found nothing")]
    public void TheCardsParentCornerLeadsToTheSettingsWithTheFAQAndRestorePurchases(bool restricted, string answer)
    {
        InAppStore.Instance.SetPurchaseRestricted(restricted);
        StartAtStep("FruitPops", 6);

        InputScript.Run("tap ParentCornerButton\nwait 2");
        Assert.True(Logged("View opened: CustomParentPageView"));
        // The pause panel stays hidden while the parent page is over the card.
        Assert.True(PausePanelController.Instance.IsHidden());
        Assert.True(Logged("Analytics: ParentPage_Clicked_Location_InGame"));
        InputScript.Run("tap ParentSettingsButton\nwait 2");
        Assert.True(Logged("Text: Frequently asked questions /  / How do I unlock"));
        InputScript.Run("tap SettingsRestoreButton\nwait 1");

        Assert.True(Logged(answer));
        // Closing the parent page from the card ends the recipe: after six seconds no recipe is
        // loaded and the main menu is open.
        InputScript.Run("tap SettingsCloseButton\nwait 1\ntap ParentCloseButton\nwait 6");
        Assert.True(RecipeManager.Instance.Recipe == null);
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(MainMenuView)) as View).State);
    }

    [Fact]
    public void TelemetryStartsOnceWithTheGameAndTheMenusEventsReachTheAnalyticsStandIn()
    {
        GameScene.Start();
        Run(3f);

        // Assert.Single allows just one analytics session start for the launch, and the menu's
        // timed event must be logged within three seconds.
        Assert.Single(EngineHost.Log, line => line.StartsWith("Analytics session:"));
        Assert.True(Logged("Analytics: IAP_First_Served_Timer (timed)"));
    }
}
