using System;

/// <summary>
/// Quickbar button muting and unmuting the ambient audio.
/// </summary>
public class UIQuickbarAudioButton : FMCUIButton
{
    public static event Action<bool> OnQuickbarAudioClicked; // The new muted state.

    bool muted = false;

    public override void PerformClick()
    {
        base.PerformClick();
        muted = !muted;
        OnQuickbarAudioClicked?.Invoke(muted);
    }
}
