/*
 * Calls RecipeManager and the other managers directly, with no input. It checks each recipe's
 * step, bowl and dessert counts, the step builder's tag lookup and ingredient totals. It also
 * checks backward navigation, saved values across a manager restart, and fallbacks for missing
 * strings and settings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using UnityEngine;
using Xunit;

public class RecipeTests : GameTest
{
    [Theory]
    [InlineData("CakePops", 9, 2, 3)]
    [InlineData("CandyApple", 7, 1, 1)]
    [InlineData("CrispySquares", 8, 2, 0)]
    [InlineData("FruitPops", 7, 1, 1)]
    [InlineData("Smoothie", 8, 2, 0)]
    public void EveryRecipeLoadsWithItsStepsBowlsAndDesserts(string recipe, int steps, int bowls, int desserts)
    {
        // A device whose language writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        // Loading also makes step 0 current, which the Assert.Same below checks against the same
        // instance.
        RecipeManager.Instance.LoadRecipe(recipe);

        Assert.Equal(recipe, RecipeManager.Instance.Recipe.RecipeName);
        Assert.Equal(steps, RecipeManager.Instance.Recipe.NbRecipeSteps);
        for (int i = 0; i < steps; i++)
        {
            Assert.NotNull(RecipeManager.Instance.Recipe.GetRecipeStep(i));
        }
        Assert.Equal(bowls, RecipeManager.Instance.BowlsInRecipe.Count);
        Assert.Equal(desserts, RecipeManager.Instance.DessertsInRecipe.Count);
        Assert.Same(RecipeManager.Instance.Recipe.GetRecipeStep(0), RecipeManager.Instance.GetCurrentRecipeStep());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnUnknownRecipeLoadsNothing()
    {
        // Pizza is no recipe, so loading leaves no recipe or step and logs an error.
        RecipeManager.Instance.LoadRecipe("Pizza");

        Assert.True(RecipeManager.Instance.Recipe == null);
        Assert.Null(RecipeManager.Instance.GetCurrentRecipeStep());
        Assert.True(Logged("Error:"));
    }

    [Fact]
    public void TheBuilderMakesEachStepClassFromItsTagAndNullForAnUnknownTag()
    {
        // The element's tag alone picks the step class, and no attributes are needed.
        Assert.IsType<MixingRecipeStep>(RecipeStepBuilder.BuildStep(new SecurityElement("Mixing")));
        Assert.IsType<SmoothieTransferRecipeStep>(RecipeStepBuilder.BuildStep(new SecurityElement("SmoothieTransfer")));
        // An unknown tag yields null and a logged error rather than an exception.
        Assert.Null(RecipeStepBuilder.BuildStep(new SecurityElement("Juggling")));
        Assert.True(Logged("Error: RecipeStep could not be instantiated"));
    }

    [Fact]
    public void IngredientTotalsAddAndRemoveThroughTheRecipe()
    {
        RecipeManager.Instance.LoadRecipe("CakePops");

        RecipeManager.Instance.AddIngredientToRecipe("Milk", 0.5f, BakingEnums.eIngredientUnit.CUP);
        RecipeManager.Instance.AddIngredientToRecipe("Milk", 1f, BakingEnums.eIngredientUnit.CUP);
        RecipeManager.Instance.RemoveIngredientFromRecipe("Milk", 0.25f);
        // 0.5 + 1 cup added, then 0.25 removed, gives 1.25, checked to 3 decimals.
        Assert.Equal(1.25f, RecipeManager.Instance.RecipeIngredients["Milk"].Quantity, 3);

        RecipeManager.Instance.RemoveIngredientFromRecipe("Milk", 1.25f);
        // Removing the whole remaining quantity drops the Milk entry entirely.
        Assert.False(RecipeManager.Instance.RecipeIngredients.ContainsKey("Milk"));
    }

    [Fact]
    public void GoingBackSkipsTheStepsThatAskToBeSkipped()
    {
        RecipeManager.Instance.LoadRecipe("CakePops");
        // Steps forward to the bake step, and every move must succeed.
        while (!(RecipeManager.Instance.GetCurrentRecipeStep() is BakeRecipeStep))
        {
            Assert.True(RecipeManager.Instance.GoToNextStep());
        }

        Assert.True(RecipeManager.Instance.GoToPreviousStep());

        // Any steps between the bake step and the add-ingredients step ask to be skipped, so one
        // step back lands on add-ingredients.
        Assert.IsType<AddIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
        // From there, going back further is refused.
        Assert.False(RecipeManager.Instance.GoToPreviousStep());
    }

    [Fact]
    public void SavedValuesSurviveARestartOfTheManagers()
    {
        SaveManager.Instance.NumberOfPlaythroughs = 3;
        SaveManager.Instance.IsVOSFXOn = false;
        SaveManager.Instance.HasFinishedFirstRecepie = true;

        // Reset restarts the managers, so all three values must come back from the saves.
        EngineHost.Reset();

        Assert.Equal(3, SaveManager.Instance.NumberOfPlaythroughs);
        Assert.False(SaveManager.Instance.IsVOSFXOn);
        Assert.True(SaveManager.Instance.HasFinishedFirstRecepie);
    }

    [Fact]
    public void MissingStringsAndSettingsFallBack()
    {
        // A missing key comes back as the key itself, with a warning logged.
        Assert.Equal("NO_SUCH_KEY", LocalizationManager.Instance.GetLocalizedString("NO_SUCH_KEY"));
        Assert.True(Logged("Warning:"));
        Assert.Equal(7, ConfigurationManager.Instance.GetIntValue("NoSuchSetting", 7));
        // MixingCompletionAngle is configured, so the 0 default is not what comes back.
        Assert.NotEqual(0f, ConfigurationManager.Instance.GetFloatValue("MixingCompletionAngle", 0f));
    }
}
