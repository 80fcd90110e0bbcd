/*
 * Holds the input-validation patterns for the FMC. Per-channel patterns come from
 * FMCRegularExpression assets, loaded from Resources in Awake and reloaded when F12 is pressed.
 * They validate an entry for a channel and list the data types that the channel's input separates
 * into. A fixed table pairs built-in patterns with FMCDataType values. It classifies a single
 * string by the first pattern that matches the whole string, and it can be narrowed to the types a
 * channel accepts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static FMCInputProcessor;

public class FMCRegex : MonoBehaviour
{
    public static FMCRegex instance;

    /// <summary>
    /// Empty until Awake loads the assets. Every channel lookup scans it in load order and takes
    /// the first asset that lists the channel.
    /// </summary>
    [SerializeField] static FMCRegularExpression[] DataChannelRegex = new FMCRegularExpression[0];

    #region REGEX STORAGE
    /// <summary>
    /// Static initializers run in textual order, so these strings must be declared above the table
    /// that reads them, or the table would hold nulls. They carry no anchors, and classification
    /// wraps them in ^ and $.
    /// </summary>
    public static string _airportRegex = @"[A-Z]{4}";
    public static string _IntRegex = @"-?[0-9]{1,5}";
    public static string _freqRegex = @"[0-9]{3}\.[0-9]{2,3}";
    public static string _floatRegex = @"-?[0-9]{1,3}\.[0-9]{1,2}";
    public static string _rwyRegex = @"(RWY)?[0-9]{2}[LRC]?";
    public static string _navAidRegex = @"[A-Za-z]{3}";
    public static string _airlineIDRegex = @"[A-Z]{2}";
    public static string _THSRegex = @"(UP|DN)[0-9]\.[0-9]"; //up or down, increments of 0.1.
    public static string _FlightLevelRegex = @"FL[0-9]{3}"; //FLXXX
    public static string _SIDSTARRegex = @"[A-Za-z][A-Za-z0-9-]{1,9}[A-Za-z0-9]"; //Starts with a letter can be followed by a letter, number, or hypen. min 3 max 11.
    public static string coRteIdRegex = @"[A-Z]{8}";
    #endregion

    //Has almost no literal validation besides matching regex at its respective data module.
    //Other than that, the value passed through to the final stage
    public static FMCRegexToFMCTypeTable[] GetRegexSeparationTable =
    {
        new FMCRegexToFMCTypeTable(_airportRegex, FMCDataType.Airport),
        new FMCRegexToFMCTypeTable(_IntRegex, FMCDataType.Int),
        new FMCRegexToFMCTypeTable(_freqRegex, FMCDataType.Frequency),
        new FMCRegexToFMCTypeTable(_floatRegex, FMCDataType.Float),
        new FMCRegexToFMCTypeTable(_rwyRegex, FMCDataType.Runway),
        new FMCRegexToFMCTypeTable(_navAidRegex, FMCDataType.NavAid),
        new FMCRegexToFMCTypeTable(_airlineIDRegex, FMCDataType.AirlineID),
        new FMCRegexToFMCTypeTable(_THSRegex, FMCDataType.THS),
        new FMCRegexToFMCTypeTable(_FlightLevelRegex, FMCDataType.Flightlevel),
        new FMCRegexToFMCTypeTable(_SIDSTARRegex, FMCDataType.SIDSTAR)
    };

    /// <summary>
    /// Returns the pattern of the first loaded asset whose channel list contains _ch, or null if
    /// none does.
    /// </summary>
    public string GetChannelRegex(FmclrButton.FmcFunc _ch)
    {
        foreach (FMCRegularExpression _regex in DataChannelRegex)
        {
            foreach (var channel in _regex.GetDataChannels())
            {
                if (_ch == channel)
                {
                    Debug.Log($"{DateTime.Now} Found regex for channel {channel}: \n{_regex.GetRegularExpression()}");
                    return _regex.GetRegularExpression();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same first-match scan as GetChannelRegex, but returns that asset's separator types.
    /// GetSeparationDataTypesForChannel does the same thing using Contains.
    /// </summary>
    public static FMCDataType[] GetChannelSeparators(FmclrButton.FmcFunc _ch)
    {
        foreach(FMCRegularExpression _regex in DataChannelRegex)
        {
            foreach(var channel in _regex.GetDataChannels())
            {
                if(_ch == channel)
                {
                    return _regex.GetSeparatorTypes();
                }
            }
        }
        return null;
    }

    public bool CheckValidRead(string test, FmclrButton.FmcFunc _channel)
    {
        string validationRegex = GetChannelRegex(_channel); //Get regex pattern for specific channel. 

        // Regex.Match accepts a match anywhere in the cleaned text, so whether the whole entry
        // must fit depends on anchors in the channel's stored pattern.
        Match match = Regex.Match(FMCStringUtility.CleanString(test), validationRegex);

        if (match.Success)
        {
            return true;
        }
        //Direct rejection to the FMC because surely has been tripped at the access level (wrong format)
        else
        {
            return false;
        }
    }

    private void Awake()
    {
        // Runs FMCRegularExpression's own caching before loading the array that this class scans.
        FMCRegularExpression.CacheAllInstances();
        DataChannelRegex = Resources.LoadAll<FMCRegularExpression>("Self Load/FMC Regular Expressions/Regular Expressions/");
        instance = this;
    }

    private void Update()
    {
        // Pressing F12 reloads the array from Resources, and later lookups see the reloaded
        // assets.
        if(Input.GetKeyDown(KeyCode.F12))
        {
            DataChannelRegex = Resources.LoadAll<FMCRegularExpression>("Self Load/FMC Regular Expressions/Regular Expressions/");
            return;
        }
    }

    public static FMCDataType[] GetSeparationDataTypesForChannel(FmclrButton.FmcFunc channel)
    {
        foreach (FMCRegularExpression _regex in DataChannelRegex)
        {            
            if (_regex.GetDataChannels().Contains(channel))
            {
                return _regex.GetSeparatorTypes();
            }

            continue;
        }

        return null;
    }


    /// <summary>
    /// Filters the fixed table down to the rows whose data type is listed by the channel's asset,
    /// keeping table order. For a channel listing Airport and Runway, the result holds the airport
    /// row and then the runway row.
    /// </summary>
    public static FMCRegexToFMCTypeTable[] GetScopedRegexSeparationTable(FmclrButton.FmcFunc channel)
    {
        Debug.Log($"Preparing scoped regex/separator table for {channel.ToString()}...");

        FMCDataType[] scopedSeparationTypes = GetSeparationDataTypesForChannel(channel);
        Debug.Log($"found {scopedSeparationTypes.Length} separator data types for {channel.ToString()}...");

        //create new list with scoped regex/separator table for type associations.
        List<FMCRegexToFMCTypeTable> scopedRegex = new List<FMCRegexToFMCTypeTable>();

        //Get original regex/separator type table.
        var originalTable = GetRegexSeparationTable;
        Debug.Log($"found {originalTable.Length} original regex/data-type elements to filter from...");
        foreach (FMCRegexToFMCTypeTable separatorElement in originalTable)
        {
            //if this separation element type is present in the channel being called...
            if (scopedSeparationTypes.Contains(separatorElement.dataType))
            {
                Debug.Log($"{separatorElement.dataType.ToString()} data type is included in the {channel.ToString()} channel. adding to scoped list.");
                scopedRegex.Add(separatorElement);
            }
            else
            {
                Debug.LogWarning($"{separatorElement.dataType.ToString()} data type *NOT* included in the {channel.ToString()} channel. skipping.");
            }
        }

        //convert back to list and give it.
        Debug.Log($"Retrieved {scopedRegex.Count} scoped regex separators for {channel.ToString()} channel.");
        return scopedRegex.ToArray();
    }

    //Used to match a pair of string:FMCDataType in the table above.
    public static StringFMCDataPair GetMatchingFMCDataTypeForString(string st)
    {
        StringFMCDataPair stringData = new StringFMCDataPair();

        // The first row whose pattern fits the whole string decides the type, so row order
        // matters. 25 is classed as Int before Runway is tried, and 25L falls through to Runway.
        // 118.50 is a Frequency, while 118.5 fails the frequency pattern's two-digit decimals and
        // becomes Float. No match returns null.
        foreach (FMCRegexToFMCTypeTable regexRow in GetRegexSeparationTable)
        {
            Match regMatch = Regex.Match(st, $"^{regexRow.regex}$");

            //If string match is found during a precise fit of data -> return the raw string along with its closest fit.
            if (regMatch.Success)
            {
                stringData.rawString = st;
                stringData.fmcData = regexRow.dataType;
                // Scans the same table again, so it yields the pattern of the row just matched.
                stringData.separatingRegex = GetRegularExpressionForString(st);
                return stringData;
            }
            continue;
        }
        return null;
    }

    /// <summary>
    /// Returns an empty string when no row fits the whole string.
    /// </summary>
    public static string GetRegularExpressionForString(string _string)
    {
        foreach (FMCRegexToFMCTypeTable regexRow in GetRegexSeparationTable)
        {
            Match regMatch = Regex.Match(_string, $"^{regexRow.regex}$");

            if (regMatch.Success)
            {
                return regexRow.regex;
            }
            continue;
        }
        return "";
    }
    /// <summary>
    /// Returns the first row with the given type, or an empty string when no row has that type.
    /// </summary>
    public static string GetRegularExpressionForFMCData(FMCDataType data)
    {
        foreach (FMCRegexToFMCTypeTable regexRow in GetRegexSeparationTable)
        {
            if(regexRow.dataType == data)
            {
                return regexRow.regex;
            }
            continue;
        }
        return string.Empty;
    }
}
