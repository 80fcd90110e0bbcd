using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.IO;

/// <summary>
/// Static helpers for FMC text fields. Methods using int.Parse or float.Parse throw on bad input;
/// the regex-guarded ones return 0 instead.
/// </summary>
public class FMCStringUtility
{

    /// <summary>
    /// Removes leading and trailing whitespace, along with zero-width spaces.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string CleanString(string input)
    {
        if (string.IsNullOrEmpty(input)) return input;

        // Define characters to remove: zero-width space (\u200B)
        return input.Trim()
                    .Replace("\u200B", ""); // Remove zero-width space
    }

    /// <summary>
    /// Removes rich text syntax from string
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static string RemoveRichText(string x)
    {
        // Matches the two-character escapes backslash-n and backslash-t typed as text, not real
        // newlines or tabs.
        if (x.Contains('\\'))
        {
            if (x.Contains("\\n"))
            {
                x = x.Replace("\\n", " ");
            }

            if (x.Contains("\\t"))
            {
                x = x.Replace("\\t", " ");
            }
        }

        // Only the brackets are blanked, so tag names stay: "<b>AB</b>" becomes " b AB /b ".
        if (x.Contains('<'))
        {
            x = x.Replace("<", " ");
        }

        if (x.Contains('>'))
        {
            x = x.Replace(">", " ");
        }

        // One pass only: three spaces become two.
        if (x.Contains("  "))
        {
            x = x.Replace("  ", " ");
        }

        return x;
    }

    public static string SequenceStrings(string[] strings, char sequencer)
    {
        string str = string.Empty;

        foreach (var item in strings)
        {
            str = str + item + sequencer;
        }

        // Every item added a sequencer, so the last one is always surplus: {"A","B"} with ','
        // gives "A,B". The length check covers an empty array.
        if (str.Length > 0 && str[str.Length - 1] == sequencer)
        {
            str = str.Remove(str.Length - 1, 1);
        }

        return str;
    }

    /// <summary>
    /// Reads and returns the string of a JSON class containing FMC's airport, frequency or runway data from StreamingAssets/
    /// </summary>
    /// <param name="rootFolderName"></param>
    /// <param name="jsonFileName"></param>
    public static string ReadFMCDataJson(string rootFolderName, string jsonFileName)
    {
        // Returns null, with the cause logged, on a missing file or a read error.
        string path = Path.Combine(Application.streamingAssetsPath, rootFolderName + "/" + jsonFileName);

        if (File.Exists(path))
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Error reading JSON file: " + ex.Message);
                return null;
            }
        }
        else
        {
            Debug.LogError("JSON file not found in StreamingAssets: " + path);
            return null;
        }   
    }

    /// <summary>
    /// This method takes a string input and parses its FL or returns false if parsing fails.
    /// </summary>
    /// <param name="_FL"></param>
    /// <param name="FL_out"></param>
    public static bool GetCruiseAltitudeFromValidFlightLevelString(string _FL, out int FL_out)
    {

        // Anchored and case-sensitive: "FL350" gives 350, while "FL35", "fl350" and "FL350 " fail.
        string pattern = @"^FL[0-9]{3}$";
        bool endsWith_3_Numbers = Regex.IsMatch(_FL, pattern);

        if (endsWith_3_Numbers == true)
        {
            string result = $"{_FL[2]}{_FL[3]}{_FL[4]}";
            FL_out = int.Parse(result);
            return true;
        }

        FL_out = 0;
        return false;
    }

    /// <summary>
    /// Any non-matching string returns 0, the same as "FL000".
    /// </summary>
    public static int ConvertToCruiseInt(string FL_STRING)
    {

        string pattern = @"^FL[0-9]{3}$";
        bool endsWith_3_Numbers = Regex.IsMatch(FL_STRING, pattern);

        if (endsWith_3_Numbers == true)
        {

            string result = $"{FL_STRING[2]}{FL_STRING[3]}{FL_STRING[4]}";
            return int.Parse(result) * 1000;
        }

        return 0;
    }

    /// <summary>
    /// This method takes a string input and parses its flaps, THS in text and THS in float and writes the results into the output variables.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static void ExtractFrom_FLAPS_THS(string input, out int Flap, out string THS, out float TRIM)
    {

        THS = Regex.Match(input, FMCRegex._THSRegex).Value;

        // What remains after removing "/" plus THS must be a bare integer, or int.Parse throws.
        string FLAPS = input.Replace("/" + THS, string.Empty);

        Flap = int.Parse(FLAPS);

        // float.Parse follows the current culture's decimal separator and throws on an empty
        // match.
        TRIM = float.Parse(Regex.Match(THS, FMCRegex._floatRegex).Value);

        // Only "DN" makes the trim negative.
        int assumedSignInFloat = THS.Contains("DN") ? -1 : 1;
        TRIM *= assumedSignInFloat;

        Debug.Log($"Extracted flaps:({Flap}) & THS: {THS} & TRIM: {TRIM} from parameter {input}.");

    }

    /// <summary>
    /// Takes the minute represented as "x mins." and converts it to how many hours and retruns it in int.
    /// Leftover minutes is extracted in Out variable "extraMin".
    /// Example: 90 minutes = 1hr 30min => mins is anything, as in 90, allHours == 1; extraMin == 30
    /// </summary>
    /// <param name="mins"></param>
    /// <param name="extraMins"></param>
    /// <returns></returns>
    public static int MinutesToHoursMinutes(int mins, out int extraMins)
    {
        // 90 gives 1 and 30; -90 gives -1 and -30.
        extraMins = mins % 60;

        int allHours = mins / 60;

        Debug.Log($"Converted {mins} MINS to {allHours} HRS {extraMins} MINS.");

        return allHours;
    }

    public static int GetMinutesFromZuluFormat(string Zulu)
    {
        // Only the first four characters are checked, and they are not range-checked: "1430Z"
        // gives 14*60+30 = 870, and "2575" gives 1575.
        string pattern = @"^[0-9]{4}";
        bool startsWith_4_Numbers = Regex.IsMatch(Zulu, pattern);

        if (startsWith_4_Numbers == true)
        {

            string hourDigits = $"{Zulu[0]}{Zulu[1]}";
            Debug.Log($"Extracted {hourDigits} hours from {Zulu}.");

            string minuteDigits = $"{Zulu[2]}{Zulu[3]}";
            Debug.Log($"Extracted {minuteDigits} minutes from {Zulu}.");

            int zuluHR = int.Parse(hourDigits);
            int zuluMIN = int.Parse(minuteDigits);

            zuluMIN = zuluMIN + (60 * zuluHR);
            Debug.Log($"Extracted {zuluMIN} minutes from {Zulu}.");
            return zuluMIN;
        }

        Debug.Log("Failed to parse Zulu: " + Zulu);
        return 0;
    }

    /// <summary>
    /// (12.34, 1, 5) gives "12.3/0105"; F1 uses the current culture's separator.
    /// </summary>
    public static string GET_FUEL_TIME_FORMAT(float FUEL, int HRS, int MIN)
    {

        string hrs = HRS.ToString();
        string min = MIN.ToString();
        if (hrs.Length < 2)
        {
            hrs = "0" + hrs;
        }

        if (min.Length < 2)
        {
            min = "0" + min;
        }

        string fuel = FUEL.ToString("F1");
        return (fuel + "/" + hrs + min);
    }

    /// <summary>
    /// Unlike string.Split, a trailing separator adds no empty entry, but leading or doubled ones
    /// do: "A,,B," gives ["A","","B"]. Empty input gives an empty array.
    /// </summary>
    public static string[] Separate(string wholeString, char separator)
    {

        string str = string.Empty;
        List<string> strs = new List<string>();

        int length = wholeString.Length;

        for (int i = 0; i <= length - 1; i++)
        {

            if (wholeString[i] == separator)
            {
                strs.Add(str);
                Debug.Log("String Utility Separated: " + str);
                str = string.Empty;
            }
            else
            {
                str = str + wholeString[i];
                if (i == length - 1)
                {
                    strs.Add(str);
                    str = string.Empty;
                }
            }

        }

        Debug.Log("String Utility Separated: " + (strs.Count > 0 ? strs[strs.Count - 1] : ""));

        return strs.ToArray();
    }

    public static StringFMCDataPair GetFmcDataPair(string input)
    {
        return FMCRegex.GetMatchingFMCDataTypeForString(input);
    }

    public static StringFMCDataPair[] GetFMCDataPair(string[] inputs)
    {       
        List<StringFMCDataPair> fmcDataPairs = new List<StringFMCDataPair>();

        foreach (var item in inputs)
        {
            fmcDataPairs.Add(FMCRegex.GetMatchingFMCDataTypeForString(item));
            Debug.Log(string.Format("Paired {0} as {1}", fmcDataPairs[fmcDataPairs.Count - 1].rawString, fmcDataPairs[fmcDataPairs.Count - 1].fmcData));
        }

        return fmcDataPairs.ToArray();
    }

    public static FMCInputProcessor.FMCDataType GetFMCDataForString(string input)
    {
        return FMCRegex.GetMatchingFMCDataTypeForString(input).fmcData;
    }
}
