using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bundles several processed pieces of input.
/// </summary>
public sealed class FMCProcessedinputGroup
{
    public List<FMCFragmentProcess> processedInputs = new(); // The list of processed inputs.
    FMCInputProcessor.FMCDataType _fmcData; // Type of FMC data of the group.
    public int Count
    {
        get
        {
            return processedInputs.Count;
        }
    }

    /// <summary>
    /// Fetches the FMC data of the group. WIll optimally pull from any element in the group.
    /// </summary>
    /// <returns>Type of FMC data of the group.</returns>
    public FMCInputProcessor.FMCDataType GetFMCData()
    {
        // Requires at least one entry, since indexing an empty list throws.
        return processedInputs[0] == null ? _fmcData : processedInputs[0]._fmcDataType;
    }

    /// <summary>
    /// Strings come back in the same order as processedInputs.
    /// </summary>
    public string[] GetAllStringsFromAllFragments()
    {
        List<string> strings = new();

        foreach (var fragment in processedInputs)
        {
            strings.Add(fragment._inputString);
        }

        return strings.ToArray();
    }
}

public sealed class FMCProcessedInformation
{
    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public FMCProcessedinputGroup[] fMCProcessedinputGroups = new FMCProcessedinputGroup[0]; // The list of processed input groups resulted from the processing of inputs.
    public float _time;

    public FMCProcessedInformation()
    {
        // Stamped with Unity's seconds since startup at construction.
        _time = Time.time;
    }

    public FmclrButton.FmcFunc GetFMCChannel()
    {
        // Requires a first group holding at least one input, and the channel is read from that
        // entry only.
        return fMCProcessedinputGroups[0].processedInputs[0]._channel;
    }

    public FMCScreenUIElement GetFMCReader()
    {
        return FMCScreenRenderer.GetUIReader(GetFMCChannel());
    }

    public FMCProcessedinputGroup GetGroupByDataType(FMCInputProcessor.FMCDataType _t)
    {
        foreach (FMCProcessedinputGroup element in fMCProcessedinputGroups)
        {
            // Returns the first group of the type, or null if none matches.
            if (element.GetFMCData() == _t)
            {
                return element;
            }
        }

        return null;
    }

    public string GetImmediateString()
    {
        return fMCProcessedinputGroups[0].processedInputs[0]._inputString;
    }

    public string GetImmediateString(FMCInputProcessor.FMCDataType _t)
    {
        FMCProcessedinputGroup tgroup = GetGroupByDataType(_t);
        // Throws if no group of that type exists, so callers must know the type is present.
        return tgroup.processedInputs[0]._inputString;
    }
    
    public string GetSubmittedKeypadString()
    { 
        // The keypad text is read from the first fragment only.
        return fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.insertedKeypad;
    }
} 
