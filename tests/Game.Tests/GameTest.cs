using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the tests: a fresh engine with the host's prefabs, and saves in a folder of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Echo = false;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Application.SetPersistentDataPath(m_SaveFolder);
        GameScene.Load();
    }

    /// <summary>
    /// Clears the engine, what tests set in the service stand-ins, and the saves.
    /// </summary>
    public virtual void Dispose()
    {
        EngineHost.Reset();
        InAppStore.Instance.PurchasedProducts.Clear();
        InAppStore.Instance.SetPurchaseRestricted(false);
        SharingManager.Instance.IsPhotoLibraryRestricted = false;
        BudgeInternetReachability.Instance.SetInternetReachable(true);
        if (Directory.Exists(m_SaveFolder))
        {
            Directory.Delete(m_SaveFolder, true);
        }
    }

    /// <summary>
    /// Runs frames of the engine for the given seconds, failing on any exception the game threw.
    /// </summary>
    protected static void Run(float seconds)
    {
        EngineHost.Run(seconds, InputScript.FRAME);
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// From the main menu, picks the recipe as the menu does and opens its step of the given index, as
    /// the flow opens the current step once the menu has closed. Gives the step's view. setUp runs once the
    /// recipe is loaded, to give it what the steps before would have added.
    /// </summary>
    protected static View StartAtStep(string recipe, int stepIndex, Action setUp = null)
    {
        GameScene.Start();
        RecipeManager.Instance.LoadRecipe(recipe);
        setUp?.Invoke();
        for (int i = 0; i < stepIndex; i++)
        {
            RecipeManager.Instance.GoToNextStep();
        }
        Run(4f);
        View view = UnityEngine.Object.FindObjectOfType(typeof(View)) as View;
        Assert.Equal(View.eStateId.OPENED, view.State);
        return view;
    }

    protected static bool Logged(string text)
    {
        return EngineHost.Log.Any(line => line.Contains(text));
    }
}
