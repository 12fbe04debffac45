/*
 * Hides the pause panel right away once the parent page has loaded, but only if its singleton
 * exists.
 */
using System.Collections.Generic;

public class CustomParentPageView : ParentPageView
{
    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        base.OnViewLoaded(parameters);

        if (PausePanelController.IsInstanceNull == false)
        {
            PausePanelController.Instance.HideImmediately();
        }
    }
}
