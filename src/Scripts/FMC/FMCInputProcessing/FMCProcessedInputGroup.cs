using System.Collections.Generic;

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
        return processedInputs[0] == null ? _fmcData : processedInputs[0]._fmcDataType;
    }

    public string[] GetAllStringsFromAllFragments()
    {
        List<string> rp = new();

        foreach (var Fragment in processedInputs)
        {
            rp.Add(Fragment._inputString);
        }

        return rp.ToArray();
    }
}
