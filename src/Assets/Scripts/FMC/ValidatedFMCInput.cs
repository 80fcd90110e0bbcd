/*
 * Plain holder pairing an FMC function channel with data types and input strings, all set in the
 * constructor.
 */
using UnityEngine;

public sealed class ValidatedFMCInput
{
    public FmclrButton.FmcFunc CHANNEL;

    public FMCInputProcessor.FMCDataType[] uniqueDataTypes;

    public string[] inputs;

    public ValidatedFMCInput(FmclrButton.FmcFunc _c, FMCInputProcessor.FMCDataType[] _dts, string[] _is)
    {
        CHANNEL = _c;
        uniqueDataTypes = _dts;
        inputs = _is;
    }
}
