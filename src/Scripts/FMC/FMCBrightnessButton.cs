/*
 * Drives an FMC brightness key: a click in Add mode raises the screen brightness by 0.1 and a
 * click in Dim mode lowers it by 0.1, through FMCScreenRenderer. While the FMC is not ready, an
 * Add press starts the launch sequence instead.
 */
using UnityEngine;

public class FMCBrightnessButton : FMCButton
{
    public FMCBrightnessButton.BrightnessMode brightnessMode;

    public enum BrightnessMode
    {
        Add,
        Dim
    }

    protected override void Update()
    {
        // Only an Add-mode button reacts to the M key, so Dim buttons respond to clicks alone.
        if (Input.GetKeyDown(KeyCode.M) && brightnessMode == BrightnessMode.Add)
        {
            IncrementBrightness();
        }
    }

    private static float incDecRate = 0.1f;

    public void IncrementBrightness()
    {
        // The first Add press before the FMC is ready starts it and leaves brightness unchanged.
        if (this.FirstFMCStartUp())
        {
            FMCStarter.StartFMCLaunchSequence();
            return;
        }
        FMCScreenRenderer.Instance.AddScreenBrightness01(incDecRate);
    }

    protected bool FirstFMCStartUp()
    {
        return !FMCStarter.GetFMCReady();
    }

    public void DecrementBrightness()
    {
        FMCScreenRenderer.Instance.AddScreenBrightness01(-incDecRate);
    }

    public override void PerformClick()
    {
        base.PerformClick();
        // A locked button does nothing until the FMC reports ready. It then unlocks, acts once and
        // relocks at the end.
        if (this.locked)
        {
            if (FMCStarter.GetFMCReady())
            {
                this.locked = false;
            } else { return; }
        }
        switch (this.brightnessMode)
        {
            case FMCBrightnessButton.BrightnessMode.Add:
                this.IncrementBrightness();
                break;
            case FMCBrightnessButton.BrightnessMode.Dim:
                this.DecrementBrightness();
                break;
        }
        this.locked = true;
    }

    private static CanvasGroup _FMCScreenCanvasGroup;
}
