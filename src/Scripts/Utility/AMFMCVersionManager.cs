using UnityEngine;

public static class AMFMCVersionManager 
{
    public static string GetAMFMCVersion()
    {
        string appVersion = Application.version;
        return "Pre-Alpha v" + appVersion;
    }

    public static void UpdateTextsToGameVersion()
    {
        FMCPageElement.GetFMCPageElement(FmclrButton.FmcFunc.GetAppVersion).SetTitle(GetAMFMCVersion());
    }
}
