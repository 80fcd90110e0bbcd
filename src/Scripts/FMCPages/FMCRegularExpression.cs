/*
 * An asset tying a regular expression to the data channels it checks and to the data types of the
 * pieces its input is split into.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The regular expression a set of data channels must match, and the data types its input is separated into.
/// </summary>
[CreateAssetMenu(fileName = "FMCRegularExpression", menuName = "FMC/Regular Expressions/FMCRegularExpression")]
public class FMCRegularExpression : ScriptableObject
{
    /// <summary>
    /// Empty until CacheAllInstances runs. That method replaces the list rather than adding to it,
    /// so a list fetched earlier keeps its old contents.
    /// </summary>
    public static List<FMCRegularExpression> Instances = new List<FMCRegularExpression>();

    [SerializeField] FmclrButton.FmcFunc[] dataChannels = new FmclrButton.FmcFunc[0];
    [SerializeField] string regularExpression = "";
    [SerializeField] FMCInputProcessor.FMCDataType[] separatorTypes = new FMCInputProcessor.FMCDataType[0];

    public FmclrButton.FmcFunc[] GetDataChannels() { return dataChannels; }
    public string GetRegularExpression() { return regularExpression; }
    public FMCInputProcessor.FMCDataType[] GetSeparatorTypes() { return separatorTypes; }

    public static void CacheAllInstances()
    {
        Instances = new List<FMCRegularExpression>(Resources.LoadAll<FMCRegularExpression>("Self Load/FMC Regular Expressions/Regular Expressions/"));
        Debug.Log($"Cached {Instances.Count} FMC regular expressions.");
    }
}
