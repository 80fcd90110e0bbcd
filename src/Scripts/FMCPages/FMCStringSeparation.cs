/*
 * Data holders: a fixed pattern-to-type row, and a mutable result pairing a string with its
 * classified type and pattern.
 */
using UnityEngine;
using static FMCInputProcessor;

public sealed class FMCRegexToFMCTypeTable
{
    public readonly string regex;
    public readonly FMCDataType dataType;

    public FMCRegexToFMCTypeTable(string reg, FMCDataType _type)
    {
        regex = reg;
        dataType = _type;
    }
}

public sealed class StringFMCDataPair
{
    public string rawString = "";
    public FMCDataType fmcData;
    public string separatingRegex = "";
}
