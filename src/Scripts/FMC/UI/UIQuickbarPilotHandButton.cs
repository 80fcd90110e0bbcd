using System;

/// <summary>
/// Quickbar button showing and hiding the pilot hand cursor.
/// </summary>
public class UIQuickbarPilotHandButton : FMCUIButton
{
    public static event Action<bool> OnQuickbarTogglePilotHand; // The new shown state.

    bool shown = true;

    public override void PerformClick()
    {
        base.PerformClick();
        shown = !shown;
        OnQuickbarTogglePilotHand?.Invoke(shown);
    }
}
