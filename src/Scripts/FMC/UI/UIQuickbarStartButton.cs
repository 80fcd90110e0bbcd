using System;

/// <summary>
/// Quickbar button launching the FMC.
/// </summary>
public class UIQuickbarStartButton : FMCUIButton
{
    public static event Action OnQuickbarFMCStartClicked;

    public override void PerformClick()
    {
        base.PerformClick();
        OnQuickbarFMCStartClicked?.Invoke();
    }
}
