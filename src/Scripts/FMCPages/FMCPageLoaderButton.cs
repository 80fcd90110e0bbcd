/*
 * Button that runs the base click handling, then asks the FMC controller to load its assigned
 * page.
 */
using UnityEngine;

public class FMCPageLoaderButton : FMCButton
{
    [SerializeField] FMCPage targetFMCPage;

    public FMCPage GetFMCPage() { return this.targetFMCPage; }
    public override void PerformClick()
    {
        base.PerformClick();
        FMCController.Instance.LoadFMCPage(targetFMCPage, true);
    }
}
