using UnityEngine;

/// <summary>
/// Concrete grease view bound to GreaseRecipeStep.
/// </summary>
public class GreaseStepView : GreaseStepView<GreaseRecipeStep>
{
	
}

public class GreaseStepView<T> : RevealingStepView<T> where T : RevealingRecipeStep
{
	protected override void Start()
	{
		base.Start();
		// Set after base.Start so this tag replaces any tag the base assigns.
		m_ItemTag = "GreaseObject";
	}
	
	protected override void OnStepStarted()
	{
		base.OnStepStarted();
		// Assumes the revealing tool is a GreaseTool; any other tool makes this cast null and the
		// next line throws.
		GreaseTool tool = m_RevealingTool as GreaseTool;
		tool.Canvas = m_Canvas;
	}
	
	protected override void LoadAndPlaceButtons()
    {
        // DON'T PLACE THE BUTTONS ALREADY BECAUSE THE ORIGIN INGREDIENT VIEW ATTRIBUTE IS NOT SET YET, WAIT UNTIL StartStep is called
    }

	protected override void OnItemDisplayStarted ()
	{
        base.OnItemDisplayStarted();

        foreach(RevealingCanvas c in m_Canvas)
        {
            // Grease uses plain white for both inline and outline.
            c.SetColors(Color.white, Color.white);
        }
	}
	
	protected override void OnRevealingCompleted()
	{
        foreach(RevealingCanvas c in m_Canvas)
        {
            // Canvases are wiped to white before moving on to the next step.
            c.Clear(Color.white);
        }

        OnNextStep();
	}
}
