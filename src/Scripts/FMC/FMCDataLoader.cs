using UnityEngine;

public class FMCDataLoader : MonoBehaviour
{
    private void Start()
    {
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
            bool flag = uI.HasSaveElement();
            FMCPageElement FMCPageElement = FMCController.Instance.GetCurrentPage().GetFMCPageElement(uI.ButtonLRSide);
            if (uI.GetIsBracketed() == true)
            {
                uI.SetEmptySubText();
                continue;
            }
            if (flag == true)
            {
                uI.ApplySavedValue();
            } else
            {
                uI.SetEmptySubText();
            }
            if (FMCPageElement != null)
            {
                string c = flag ? FMCPageElement.GetColor() : FMCPageElement.GetErrorColor();
                uI.SetColorMain(c);
                if (c == FMCPageElement.GetErrorColor())
                {
                    uI.SetSubText(FMCPageElement.GetEmptyString());
                }
            }
        }
        FMCPageManager.instance.ResetFlagPageHasChanged();
    }

    public static void ResetFMCData()
    {
        foreach (FMCScreenUIElement el in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            FMCDataElement FMCDataElement = el.GetCorrespondingFMCSaveElement();
            if (FMCDataElement != null)
            {
                FMCDataElement.dataValue = FMCDataElement.resetValue;
            }
        }
    }
}
