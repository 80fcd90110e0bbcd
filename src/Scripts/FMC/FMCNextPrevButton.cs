using UnityEngine;

/// <summary>
/// Changes the page you're viewing to previous or next.
/// </summary>
public class FMCNextPrevButton : FMCButton
{
    public enum flipMode
    {
        Primary,
        Alternative,
    }

    public enum FlipDir
    {
        Next,
        Prev
    }

    [SerializeField]
    flipMode mode;

    [SerializeField]
    FlipDir flipDir;

    public override void PerformClick()
    {
        base.PerformClick();

        switch (mode)
        {
            case flipMode.Primary:
                #region Primary flip mode - FOR MAIN (MCDU1) DISPLAY
                FMCPage subP = FMCController.Instance.GetCurrentPage().GetSubPage(); // Check if current page has a subpage.
                FMCPage prevP = FMCController.Instance.GetCurrentPage().GetPrevPage(); // Check if current page has a prev page.
                FMCPage nextP = (flipDir == FlipDir.Next && subP != null) ? subP : prevP; // Check if invoking next (forward flip) from subpage - if yes, override nextP to subpage. IF NOT, use prev.

                // Increment / decrement FMC page number.
                switch (flipDir)
                {
                    case FlipDir.Next:
                        FMCScreenRenderer.IncrementPageNumber();
                        break;
                    case FlipDir.Prev:
                        FMCScreenRenderer.DecrementPageNumber();
                        break;
                }

                // Go to next FMC page.
                // Check if page is not null.
                if (nextP != null)
                {
                    FMCController.Instance.LoadFMCPage(nextP, true); // Load the page.
                }
                break;
                #endregion

            case flipMode.Alternative:
                break;
        }
    }
}
