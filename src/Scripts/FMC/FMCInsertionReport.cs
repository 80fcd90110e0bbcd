using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains information on an insertion of FMC data
/// </summary>
public class FMCInsertionReport
{
    public static event Action<FMCInsertionReport> OnInsertionReport;
    public static List<FMCInsertionReport> insertionsHistory = new();
    public float insertionTime; // Time the report was created.
    public FmclrButton.FmclrSide buttonLRID; // ID of the LR button.
    public string inputString = string.Empty; // Input string.
    public string LRButtonRegex = string.Empty;
    public FmclrButton.FmcFunc dataChannel; // Channel the data was inserted in.
    public string _readerMainText = string.Empty;
    public string _readerSubText = string.Empty;
    public FMCPage fmcPage; // Page the data was inserted on.
    FMCScreenUIElement reader; // FMC reader UI assigned to LR button.

    /// <summary>
    /// Creates a new FMC Insertion Report.
    /// </summary>
    public FMCInsertionReport()
    {
        insertionTime = Time.time;
    }

    public static void InsertFMCData(FmclrButton _btn, string keypadCache, out FMCInsertionReport _report)
    {
        FMCInsertionReport report = new()
        {
            buttonLRID = _btn.GetFmclrid(),
            fmcPage = FMCController.Instance.GetCurrentPage(),
            inputString = keypadCache,
        };

        report.dataChannel = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(report.buttonLRID);

        report.reader = FMCScreenRenderer.Instance.GetButtonUIReader(_btn.GetFmclrid());
        var rdr = FMCScreenRenderer.GetUIReader(_btn.GetFmclrid());
        report._readerMainText = rdr.GetMainText();
        report._readerSubText = rdr.GetSubText();

        _report = report;

        insertionsHistory.Add(report);
        OnInsertionReport?.Invoke(report);
        Debug.Log($"{DateTime.Now.ToString()} You have clicked {report._readerMainText} with original value of {report._readerSubText} in the {report.fmcPage.GetPageTitle()} page with an input of {keypadCache}."); // log it.
    }
}
