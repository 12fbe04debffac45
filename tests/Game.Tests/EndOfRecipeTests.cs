using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EndOfRecipeTests : GameTest
{
    private readonly ITestOutputHelper m_Out;
    public EndOfRecipeTests(ITestOutputHelper output) { m_Out = output; }

    [Fact]
    public void Scratch()
    {
        try
        {
            View view = StartAtStep("CandyApple", 5, () => RecipeManager.Instance.Recipe.GetRecipeStep(0).AddItem("GreenApple", 1));
            EngineHost.Run(12f, InputScript.FRAME); view = Object.FindObjectOfType(typeof(View)) as View;
            Debug.Log("gallery " + GalleryItemManager.Instance.GalleryItems.Count + " photo " + RecipeManager.Instance.RecipePhoto?.width+"x"+RecipeManager.Instance.RecipePhoto?.height);
            foreach (var f in System.IO.Directory.GetFiles(m_SaveFolder, "*", System.IO.SearchOption.AllDirectories)) Debug.Log(f);
            var lines = GameObject.Find("IngredientListText").transform; Debug.Log("lines " + lines.childCount);
            Debug.Log("instr y " + GameObject.Find("InstructionsListText").transform.position.y + " coll " + ((FinalStepView)view).m_RecipeCollider.bounds);
            foreach (var r in ((FinalStepView)view).m_TitleText.GetComponentsInChildren<Renderer>()) Debug.Log("R " + r.name + " " + r.bounds.min + " parent " + r.transform.parent.name);
            InputScript.Run("tap ExitButton\nwait 3");
        }
        finally
        {
            System.IO.File.WriteAllLines("/tmp/scratch/log.txt", EngineHost.Log.Concat(EngineHost.Exceptions.Select(e => e.ToString()).Distinct()));
        }
    }
}
public class EndScratch2 : GameTest
{
    [Fact]
    public void Scratch()
    {
        try
        {
            var photo = new Texture2D(4, 4);
            GalleryItemManager.Instance.AddToGallery(photo, new System.Collections.Generic.Dictionary<string, object> { { "RECIPE", new CompletedRecipeData("Cake Pops", "Ingredients", "eggs\n/\n", "Instructions", "1. Mix\n/\n", null) } });
            EngineHost.Reset();
            GameScene.Start();
            EngineHost.Run(4f, InputScript.FRAME);
            InputScript.Run("tap KidGallery\nwait 2\ntap GalleryCard(Clone)\nwait 2\ntap ParentCornerButton\nwait 2\ntap AlbumButton\nwait 2\ntap GalleryCard(Clone)\nwait 2\ntap EmailButton\nwait 1\ntap SaveButton\nwait 1\ntap FacebookButton\nwait 1\ntap BackButton\nwait 1\ntap GalleryCloseButton\nwait 1\ntap ParentSettingsButton\nwait 2\ntap SettingsRestoreButton\nwait 1");
        }
        finally
        {
            System.IO.File.WriteAllLines("/tmp/scratch/log.txt", EngineHost.Log.Concat(EngineHost.Exceptions.Select(e => e.ToString()).Distinct()));
        }
    }
}
