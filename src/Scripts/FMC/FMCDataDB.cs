/*
 * Holds one named FMC save as an array of channel-tagged data elements, loaded from a Resources
 * folder named after the save. Lookups return the first element on a channel. Writes go through
 * PushStringData, which cleans the value and stores it only if the channel's regex accepts it. The
 * forced and erase paths set a static flag that skips the regex for the next push only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FMCDataDB", menuName = "FMC/Saving/FMCDataDB")]
public class FMCDataDB : ScriptableObject
{
    public string FMCSaveName = "FMC Save";
    [SerializeField] private FMCDataElement[] FMCDataElements;
    public string _aircraftName = "Airbus A320-200";

    public void LoadAttachedElements()
    {
        // LoadAll replaces the whole array, and the path ending in FMCSaveName keeps other saves'
        // elements out.
        FMCDataElements = Resources.LoadAll<FMCDataElement>("Self Load/FMC ScriptableObjects/FMC Memory/FMCData Databases/" + FMCSaveName + "/");
    }

    #region Queries
    public FMCDataElement[] GetFMCDataElements()
    {
        return FMCDataElements;
    }

    public FMCDataElement GetFMCDataElement(FmclrButton.FmcFunc _ch)
    {
        foreach (FMCDataElement el in FMCDataElements)
        {
            if (el._FMCDataChannel == _ch)
            {
                return el;
            }
        }
        return null;
    }

    #endregion
    /// <summary>
    /// Every path through PushStringData clears this flag, including the None rejection, so it
    /// never carries over to a later push.
    /// </summary>
    private static bool _ignoreRegex;

    public void PushStringData(FmclrButton.FmcFunc _chnl, string val)
    {
        if (_chnl == FmclrButton.FmcFunc.None) { _ignoreRegex = false; Debug.LogError("Blocked pushing to 'None' channel: " + val); return; }
        bool ignoreRegex = _ignoreRegex;
        _ignoreRegex = false;
        val = FMCStringUtility.CleanString(val);
        foreach (FMCDataElement el in FMCDataElements)
        {
            if (el == null) continue;
            
            Debug.Log($"Checking data save match for channel: {_chnl}...");
            if (el._FMCDataChannel == _chnl)
            {
                Debug.Log($"Found data save for {_chnl}!");
                // The regex still runs when forced; its result is simply overridden by the flag.
                if (FMCRegex.instance.CheckValidRead(val, el._FMCDataChannel) || ignoreRegex)
                {
                    el.dataValue = val;
                    Debug.LogWarning("Stored ["+val+"] via " + _chnl.ToString() + " data channel.");
                    return;
                } else
                {
                    Debug.Log("User input failed regex testing: \nInput = " + val + " \nRegex = " + FMCRegex.instance.GetChannelRegex(_chnl) + 
                              "CHANNEL: " + _chnl.ToString());
                    return;
                }
            }
        }

        // Reached only when no element matches the channel; a regex failure returns earlier
        // without this error.
        Debug.LogError($"attempted push data failed: \n{val} ({val.Length} chars)\n{_chnl}");
    }

    public void PushStringDataForced(FmclrButton.FmcFunc _chnl, string val)
    {
        _ignoreRegex = true;
        this.PushStringData(_chnl, val);
    }

    public void EraseData(FmclrButton.FmcFunc _chnl)
    {
        if (_chnl == FmclrButton.FmcFunc.None)
        {
            return;
        }
        _ignoreRegex = true;
        // Stores an empty string past the regex, then clears the flight plan entry and redraws the
        // page.
        this.PushStringData(_chnl, "");
        GlobalFlightData.Instance._flightplanProfile.Erase(_chnl);
        FMCController.Instance.RefreshFMCPage();
    }

    public FMCDataElement PullDataSave(FmclrButton.FmcFunc channel)
    {
        foreach (FMCDataElement el in FMCDataElements)
        {
            if (el == null) continue;
            
            if (el._FMCDataChannel == channel)
            {
                return el;
            }
        }
        return null;
    }
}
