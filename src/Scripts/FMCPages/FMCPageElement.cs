/*
 * A ScriptableObject describing one line of an FMC page; its serialized fields are read through
 * getters, and only the title can be changed at run time. The static helpers load every
 * FMCPageElement under the FMC Suites resource folder and look one up by data channel.
 */
using UnityEngine;

/// <summary>
/// One line of an FMC page: its LR button, data channel, title and colors.
/// </summary>
[CreateAssetMenu(fileName = "FMCPageElement", menuName = "FMC/Pages/FMCPageElement")]
public class FMCPageElement : ScriptableObject
{
    [SerializeField] FMCPage ownerPage;
    [SerializeField] FmclrButton.FmclrSide LRID;
    [SerializeField] FmclrButton.FmcFunc channel;
    [SerializeField] string title = "";
    [SerializeField] string emptyString = "";
    [SerializeField] string mainColor = "white";
    [SerializeField] string subColor = "cyan";
    [SerializeField] string errorColor = "orange";
    [SerializeField] FMCPage subPage;

    public FMCPage GetOwnerPage() { return ownerPage; }
    public FmclrButton.FmclrSide GetLRID() { return LRID; }
    public FmclrButton.FmcFunc GetChannel() { return channel; }
    public string GetTitle() { return title; }
    public void SetTitle(string t) { title = t; }
    public string GetEmptyString() { return emptyString; }
    public string GetColor() { return mainColor; }
    public string GetSubColor() { return subColor; }
    public string GetErrorColor() { return errorColor; }
    public FMCPage GetSubpage() { return subPage; }

    public static void CacheAllFMCPagesElements(out FMCPageElement[] cache)
    {
        cache = Resources.LoadAll<FMCPageElement>("Self Load/FMC ScriptableObjects/FMC Suites/");
        Debug.Log($"Cached {cache.Length} FMC page elements.");
    }

    /// <summary>
    /// Reloads all elements and logs their count on every call. It then returns the first element
    /// with the given channel, in the order Resources.LoadAll gives them, or null if none matches.
    /// </summary>
    public static FMCPageElement GetFMCPageElement(FmclrButton.FmcFunc _channel)
    {
        CacheAllFMCPagesElements(out var elements);
        foreach (FMCPageElement element in elements)
        {
            if (element.GetChannel() == _channel) return element;
        }

        return null;
    }
}
