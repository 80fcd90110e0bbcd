using UnityEngine;

/// <summary>
/// Appends numberic button-specific character to the keypad.
/// </summary>
public class FMCNumpad : FMCUIButton, IFMCFunctional
{
    public string character = ""; // Character of the numpad digit.
    private static FMCNumpad lastPressed;

    protected override void Awake()
    {
        this.gameObject.AddComponent<BoxCollider>();
    }

    public override void PerformClick()
    {
        base.PerformClick();

        // If deletion mode = entire or the last button clicked = LR, clear the keypad.
        if (FMCClearButton.deletionMode == FMCClearButton.DeletionMode.Entire || FMCClearButton.deletionMode == FMCClearButton.DeletionMode.LR)
        {
            FMCScreenRenderer.Instance.ClearKeypad();
        }

        // If the keypad displays the msg for unable entry, clear it.
        if (FMCScreenRenderer.Instance.GetKeypadText() == FMCInputManager.GetIncorrectInputMessage())
        {
            FMCScreenRenderer.Instance.ClearKeypad();
        }

        // Send data over to FMC.
        FMCController.Instance.GetFMCRenderer().AppendKeypad(character); // Add button char to keypad.
        lastPressed = this; // Get the last clicked button.
    }
}
