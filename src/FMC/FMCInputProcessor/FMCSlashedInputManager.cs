/*
 * Rewrites a slash-separated field value on an FMC line by putting a new value into the segment
 * that matches a given data type. It splits the reader's current sub text at '/' and validates the
 * replacement against the type's pattern from FMCRegex. It then finds the segments that fully
 * match the same pattern, replaces one of them, and joins the parts back with slashes. Any case it
 * cannot handle returns the original text unchanged.
 */
using System;
using UnityEngine;

public class FMCSlashedInputManager 
{
    public static string FMCLRSwap(FmclrButton btn, FMCInputProcessor.FMCDataType target, string replacement, int atIndex = 0)
    {
        try
        {
            string inp = FMCScreenRenderer.Instance.GetKeypadText();
            Debug.Log("(slashed) keypad = " + inp);
            string input = "";

            string ogstr = FMCScreenRenderer.GetUIReader(btn.fMclrSide).GetSubText();
            Debug.Log("(slashed) original = " + ogstr);

            string[] input_after = FMCStringUtility.Separate(ogstr, '/');
            Debug.Log("Attempting to swap " + replacement + " into " + ogstr);

            string regx = FMCRegex.GetRegularExpressionForFMCData(target);

            // With no pattern for this type nothing can be validated, so the field is left as it
            // was.
            if (regx == string.Empty)
            {
                return ogstr;
            }

            // The replacement is tested unanchored, so a match anywhere in it passes. Each
            // existing segment must match in full, through the ^ and $ added below.
            if (System.Text.RegularExpressions.Regex.IsMatch(replacement, regx))
            {
                var swpCandidates = new System.Collections.Generic.List<int>();
                for (int i = 0; i < input_after.Length; i++)
                {
                    if (input_after[i] == string.Empty || input_after[i] == "")
                    {
                        continue;
                    }
                    if (System.Text.RegularExpressions.Regex.IsMatch(input_after[i], "^" + regx + "$"))
                    {
                        swpCandidates.Add(i);
                        Debug.Log("Found swappable: " + input_after[i]);
                    }
                }

                Debug.Log("Keypad at swap time: " + inp);

                if (swpCandidates.Count == 0)
                {
                    return ogstr;
                }
                else if (swpCandidates.Count == 1)
                {
                    input_after[swpCandidates[0]] = replacement;
                }
                else
                {   // Count is 2
                    // With two or more matching segments, a keypad entry ending in '/' goes to the
                    // first segment and any other entry goes to the second.
                    var lastChar_slash = inp[inp.Length - 1] == '/';

                    try
                    {
                        if (lastChar_slash)
                        {
                            input_after[swpCandidates[0]] = replacement;    // Inserted to L/***.*
                        }
                        else
                        {
                            input_after[swpCandidates[1]] = replacement;    // Inserted to ---.-/R
                        }
                    }
                    catch
                    {
                        FMCScreenRenderer.Instance.DisplayFormatErrorMessage();
                        Debug.LogError("Attempted invalid LR swap command.");
                    }
                }
            }
            else
            {
                return ogstr;
            }

            int lastCharAt = input_after.Length - 1;
            for (int i = 0; i <= input_after.Length - 1; i++)
            {
                // Slashes go only between parts: for {"120","3.5"}, lastCharAt starts at 1, giving
                // "120/" and then "120/3.5", with no trailing slash.
                string slashIfNotLast = (lastCharAt > 0) ? "/" : "";
                input = input + input_after[i] + slashIfNotLast;
                if (lastCharAt > 0)
                {
                    lastCharAt -= 1;
                    continue;
                }
            }
            Debug.Log("Swapped string is: " + input);
            return input;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            // The exception is logged and rethrown, so callers still receive it.
            throw;
        }
    }
}
