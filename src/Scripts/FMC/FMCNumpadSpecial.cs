using UnityEngine;

public class FMCNumpadSpecial : FMCUIButton
{
    [SerializeField]
    char character = '-';

    [SerializeField]
    char alt_character = '+';

    /// <summary>
    /// Toggles a trailing sign, e.g. "12-" becomes "12+", "12+" becomes "12-", and "12" is left as
    /// it is.
    /// </summary>
    public override void PerformClick()
    {
        base.PerformClick();

        // Get existing keypad string.
        string cacheString = FMCScreenRenderer.Instance.GetKeypadText();

        // If keypad is empty, aborth immediately.
        if (cacheString.Length == 0)
            return;

        // Get the last character in the string and compare it.
        char compareChar = cacheString[cacheString.Length - 1];
        // Only the last character is examined.
        bool isMainCharacter = compareChar == character;
        bool isAltCharacter = compareChar == alt_character;

        // Checks so far: both - and + have been inserted. (Applies to built-in numpad).
        if (isMainCharacter == true)
        {
            // Place new.
            cacheString = cacheString.Remove(cacheString.Length - 1) + alt_character;
        }
        else
        {
            if (isAltCharacter == true)
            {
                // Place old.
                cacheString = cacheString.Remove(cacheString.Length - 1) + character;
            }
        }

        // Written back even when no sign was swapped.
        FMCScreenRenderer.Instance.SetKeypad(cacheString);
    }
}
