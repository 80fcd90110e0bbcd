using UnityEngine;

/// <summary>
/// Represents information about a processed sequence of user input.
/// </summary>
public sealed class FMCFragmentProcess
{
    public FMCInputProcessor.FMCDataType _fmcDataType; // The type of FMC data corresponding to this processed input.
    public string _inputString = ""; // The input string that was processed.
    /// <summary>
    /// Copied from the source fragment's data channel.
    /// </summary>
    public FmclrButton.FmcFunc _channel;
    /// <summary>
    /// The source fragment this report was built from.
    /// </summary>
    public FMCExtractionFragment _ProcessedFragment;
}
