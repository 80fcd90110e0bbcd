using System;
using UnityEngine;

/// <summary>
/// Button controlling whether the FMC classifies real-PC keyboard input as input usable by FMC pages.
/// </summary>
public class FMCKeyboardModeButton : MonoBehaviour, IFMCFunctional
{
    public static FMCKeyboardModeButton instance; // Instance of the class.

    void Awake()
    {
        instance = this;
        this.gameObject.AddComponent<BoxCollider>();
    }

    void Update()
    {
        ListenToKeyboard();
    }

    /// <summary>
    /// Toggles keyboard usability for FMC.
    /// </summary>
    public void PerformClick()
    {
        // Swap keyboard side.
        FMCInputManager.keyboardInputActive = !FMCInputManager.keyboardInputActive;

        // Change message.
        FMCScreenRenderer.Instance.SetKeypad(("KEYBOARD MODE " + (FMCInputManager.keyboardInputActive ? "ACTIVE" : "INACTIVE")) + ".");

        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Entire;
    }

    /// <summary>
    /// Listens to PC keyboard and sends input to FMC. 
    /// </summary>
    protected virtual void ListenToKeyboard()
    {
        if (FMCInputManager.keyboardInputActive == true)
        {
            // Don't write left or right mouse clicks.
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1))
            {
                return;
            }

            if (Input.anyKey == true)
            {
                // Check deletion mode.
                if (FMCClearButton.deletionMode == FMCClearButton.DeletionMode.Entire)
                {
                    FMCScreenRenderer.Instance.ClearKeypad(); // Clear existing remains.
                }

                // Listen to all keys.
                // Iterate through all keys in Key Code enum and check for which it's pressed.
                foreach (KeyCode _key in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKeyDown(_key) == true)
                    {
                        // Don't write keys longer than 3 symbols into the FMC keypad.
                        if (_key.ToString().Length > 3)
                        {
                            return;
                        }

                        FMCController.Instance.GetFMCRenderer().AppendKeypad(_key.ToString()); // Append keyboard symbol.
                    }
                }
            }
        }
    }
}
