/*
 * Base for FMC queries: stores the caller, the settings, the creation time and the callbacks to
 * run on success, and records each new instance in a shared static list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using UnityEngine;

/// <summary>
///  Base request. All other requests need to inherit from this.
/// </summary>
public class FMCRequest
{
    public static List<FMCRequest> FMCRequestsCreated = new List<FMCRequest>();

    public IFMCQuerier caller;
    public FMCQuerySettings settings;
    /// <summary>
    /// Defaults to one empty string, not to an empty array.
    /// </summary>
    public string[] queriedStrings = new string[]{ "" };
    public string supportString = "";
    public FMCInputProcessor.FMCDataType supportDataType;
    public DateTime _queryTime = DateTime.Now;
    public List<System.Action> actionsOnSuccess = new List<System.Action>(); 

    public FMCRequest(IFMCQuerier _CALLER, FMCQuerySettings _settings)
    {
        _queryTime = DateTime.Now;
        caller = _CALLER;
        settings = _settings;
        // Each constructed request stays referenced by this static list.
        FMCRequestsCreated.Add(this); 
    } 
}
