/*
 * Implements the FMC clear key. Backspace trims one character from the keypad while keyboard input
 * is active, and a click trims, wipes or prompts depending on a static deletion mode shared by
 * every instance.
 */
using UnityEngine;

public class FMCClearButton : FMCUIButton, IFMCFunctional
{
    public enum DeletionMode
    {
        Default,
        Entire,
        LR
    }

    public static DeletionMode deletionMode;

    public bool fixedMode = false;
    
    protected override void Awake()
    {
        gameObject.AddComponent<BoxCollider>();
    }
    
    // Update is called once per frame
    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            if (FMCInputManager.keyboardInputActive)
            {
                string t = FMCController.Instance.GetFMCRenderer().GetKeypadText();
                string n = "";
                // Copies all but the last character; for an empty string the loop body never runs,
                // so the keypad stays empty.
                for (int i = 0; i < t.Length - 1; i++)
                {
                    n += t[i];
                }
                FMCController.Instance.GetFMCRenderer().SetKeypad(n);
            }
        }
    }

    public override void PerformClick()
    {
        base.PerformClick();
        // Entire or LR mode, or a keypad showing the incorrect-input message, wipes the keypad.
        // For example, after an empty-keypad click sets LR, the next click clears the prompt and
        // the mode returns to Default.
        if (deletionMode == DeletionMode.Entire || deletionMode == DeletionMode.LR || FMCScreenRenderer.Instance.GetKeypadText() == FMCInputManager.GetIncorrectInputMessage())
        {
            FMCController.Instance.GetFMCRenderer().ClearKeypad();
        } else if (deletionMode == DeletionMode.Default)
        {
            if (FMCController.Instance.GetFMCRenderer().GetKeypadText() != "")
            {
                string t = FMCController.Instance.GetFMCRenderer().GetKeypadText();
                string n = "";
                for (int i = 0; i < t.Length - 1; i++)
                {
                    n += t[i];
                }
                FMCController.Instance.GetFMCRenderer().SetKeypad(n);
            } else
            {
                // Returns before the reset below so LR mode survives until the next click.
                this.SetMode(DeletionMode.LR);
                FMCController.Instance.GetFMCRenderer().SetKeypad("Select item to delete.".ToUpper());
                return;
            }
        }
        this.SetMode(DeletionMode.Default);
    }

    /// <summary>
    /// Ignored when fixedMode is set, leaving the shared mode unchanged.
    /// </summary>
    protected virtual void SetMode(DeletionMode m)
    {
        if (this.fixedMode)
        {
            return;
        }
        FMCClearButton.deletionMode = m;
    }
}
