/*
 * Prefixes Application.version with "Pre-Alpha v" and writes the result into the GetAppVersion FMC
 * element's title.
 */
using UnityEngine;

public static class AMFMCVersionManager 
{
    public static string GetAMFMCVersion()
    {
        return "Pre-Alpha v" + Application.version;
    }

    public static void UpdateTextsToGameVersion()
    {
        FMCPageElement.GetFMCPageElement(FmclrButton.FmcFunc.GetAppVersion).SetTitle(GetAMFMCVersion());
    }
}
