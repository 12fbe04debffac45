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
            View view = StartAtStep("CakePops", 7);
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
