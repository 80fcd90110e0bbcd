/*
 * On Start, optionally restores each screen field's data element to its reset value, then
 * optionally redraws the current page's line-select fields from saved data, as FMCPageManager
 * flags direct.
 */
using UnityEngine;

public class FMCDataLoader : MonoBehaviour
{
    private void Start()
    {
        // Reset comes first, so with both flags set the page shows reset values rather than older
        // saves.
        if (FMCPageManager.instance.resetFMCOnStart == true)
        {
            FMCDataLoader.ResetFMCData();
        }
        if (FMCPageManager.instance.loadSavedOnPageReady == true)
        {
            FMCDataLoader.LoadRecentPageInfo();
        }
    }

    public static void LoadRecentPageInfo()
    {
        
        if (FMCDataRelay.instance.GetSelectedFMCDatabase() == null) { Debug.LogError("FMC: Failed to find loaded FMC package/database. Aborting."); return; }
        foreach (FMCScreenUIElement uI in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            bool hasSave = uI.HasSaveElement();
            FMCPageElement pageElement = FMCController.Instance.GetCurrentPage().GetFMCPageElement(uI.ButtonLRSide);
            // Bracketed fields are blanked and skip both the saved value and the color step.
            if (uI.GetIsBracketed() == true)
            {
                uI.SetEmptySubText();
                continue;
            }
            if (hasSave == true)
            {
                uI.ApplySavedValue();
            } else
            {
                uI.SetEmptySubText();
            }
            if (pageElement != null)
            {
                // A field with a save takes the element's normal color. A field without one takes
                // the error color and the element's empty string as subtext.
                string c = hasSave ? pageElement.GetColor() : pageElement.GetErrorColor();
                uI.SetColorMain(c);
                if (c == pageElement.GetErrorColor())
                {
                    uI.SetSubText(pageElement.GetEmptyString());
                }
            }
        }
        // Clears the page-changed flag once every field is redrawn.
        FMCPageManager.instance.ResetFlagPageHasChanged();
    }

    public static void ResetFMCData()
    {
        foreach (FMCScreenUIElement el in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            FMCDataElement saveElement = el.GetCorrespondingFMCSaveElement();
            if (saveElement != null)
            {
                saveElement.dataValue = saveElement.resetValue;
            }
        }
    }
}
