using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Processes fragments of input, matching them to categories and timestamping them.
/// </summary>
public class FMCInputProcessor : MonoBehaviour
{
    public enum FMCDataType
    {
        None,
        Airport,
        Int,
        Frequency,
        Float,
        Runway,
        NavAid,
        Time4,
        AirlineID,
        THS,
        Flightlevel,
        SIDSTAR,
    }

    // List of processed input fragments.
    public List<FMCFragmentProcess> fMCProcessedInputs = new();
    public List<FMCProcessedinputGroup> fMCProcessedinputGroups = new();

    /// <summary>
    /// Must equal the number of FMCDataType values, because the grouping loop only visits indices 0
    /// to this value minus one.
    /// </summary>
    private int numberOfUniqueDataTypes = 12; // Amount of enum values present in FMCDataType enum.

    public static FMCInputProcessor Instance;
    public static event Action<FMCFragmentProcess> OnFragmentHasBeenProcessed;
    public static event Action<FMCProcessedInformation> OnDataProcessComplete;

    private void Awake()
    {
        // Whichever instance awakes last becomes the shared instance.
        Instance = this;
    }

    private void Start()
    {
        // Listen for when the fragmenter completes its job and sends us fragments.
        FMCInputFragmenter.OnFMCInputExtractionComplete += ProcessFMCInputFragments;
    }

    private void OnDestroy()
    {
        // Stop listening for new input. Quit.
        FMCInputFragmenter.OnFMCInputExtractionComplete -= ProcessFMCInputFragments;
    }

    // Compare a given string to a set of possible regex patterns describing FMC data. Do this for all strings.
    public virtual void ProcessFMCInputFragments(FMCExtractionFragment[] _frags)
    {
        // Null or empty input returns before any event is raised.
        if (_frags == null || (_frags != null && _frags.Length == 0))
        {
            return;
        }

        // Loop thrugh all fragments.
        foreach (FMCExtractionFragment frag in _frags)
        {
            // Table entries whose data type is not allowed in this channel are skipped.
            FMCDataType[] datTypesInSpecifiedChannel = FMCRegex.GetChannelSeparators(frag.dataChannel); // Grab the FMC Data Types that are expected to be present in the channel the fragment was inserted.

            // Run through regex loaded in table.
            foreach (FMCRegexToFMCTypeTable rex in frag.presetSeparatorsTableElements)
            {
                // The anchors force the whole fragment to match, so a pattern like "\d{3}" accepts
                // "123" but not "12345".
                string regexPattern = "^" + rex.regex + "$"; // Sandwich our regex between a start and end markers for it to work as intended (or close to it).
                {
                    if (datTypesInSpecifiedChannel.Contains(rex.dataType))
                    {
                        // A fragment can match several table entries, producing one report per
                        // match and possibly landing in several groups.
                        if (Regex.Match(frag._fragmentString, regexPattern).Success)
                        {
                            // Create a new input process report.
                            FMCFragmentProcess rep = new()
                            {
                                _inputString = frag._fragmentString,
                                _fmcDataType = rex.dataType,
                                _ProcessedFragment = frag,
                                _channel = frag.dataChannel,
                            };

                            // Empty fragment strings are neither recorded nor announced.
                            if (rep._inputString != "")
                            {
                                Debug.Log(DateTime.Now.ToString() + " processed: " + rep._inputString + " \n" + $"As: {rep._fmcDataType} \n" + $"In channel: {rep._channel}"); // Log what we processed.
                                fMCProcessedInputs.Add(rep); // Add it to the entry.
                                OnFragmentHasBeenProcessed?.Invoke(rep); // Call subscribers.
                            }
                        }
                    }
                }
            }
        }

        Debug.Log(DateTime.Now.ToString() + " process finished."); // Log that all processing is finished.

        // Sort Groups

        // Group the processed inputs by data type.
        for (int i = 0; i <= numberOfUniqueDataTypes - 1; i++)
        {
            FMCProcessedinputGroup inputGroup = new(); // Make a new group.

            foreach (var fragment in fMCProcessedInputs)
            {
                if ((int)fragment._fmcDataType == i)
                {
                    inputGroup.processedInputs.Add(fragment);
                    Debug.Log($"Added group of type {fragment._fmcDataType} with string {fragment._inputString}.");
                }
            }

            // A group counts as populated once any non-empty string is seen, and only populated
            // groups are kept.
            bool isEmpty = true;
            for (int j = 0; j < inputGroup.processedInputs.Count; j++)
            {
                // Remove empty strings.
                if (inputGroup.processedInputs[j]._inputString == "")
                {
                    inputGroup.processedInputs.Remove(inputGroup.processedInputs[j]); // Remove.
                    inputGroup.processedInputs.TrimExcess(); // Make sure to empty spots.
                }
                // Group is populated.
                else
                {
                    isEmpty = false;
                }
            }

            string message = ""; // Display message.
            if (isEmpty == false)
            {
                fMCProcessedinputGroups.Add(inputGroup); // Add list.

                message = DateTime.Now.ToString() + " Processed input grouping: \n"; // Log.
                message = message + "Group FMC Type: " + ((FMCDataType)i).ToString() + " \n"; // Log.
                // Index 0 exists here because a populated group holds at least one entry.
                message += string.Format($"Channel: {inputGroup.processedInputs[0]._channel} \n"); // Log.
                message += "Words: \n";
                foreach (FMCFragmentProcess fmc_frag in inputGroup.processedInputs)
                {
                    message = message + fmc_frag._ProcessedFragment._fragmentString + " \n"; // Log.
                }

                Debug.Log(message);
            }
        }

        // Send data.
        {
            // ToArray copies the list, so listeners keep the groups after the housekeeping clear
            // below.
            FMCProcessedInformation inform = new()
            { fMCProcessedinputGroups = fMCProcessedinputGroups.ToArray() };

            // Index 0 is reachable because empty input returned early.
            Debug.Log($"Created {fMCProcessedinputGroups.Count} groups for input on channel {_frags[0].dataChannel.ToString()}.");

            // Raised even when no group was created, so listeners may receive an empty group
            // array.
            OnDataProcessComplete?.Invoke(inform); // Call listeners, tell them we're done delivering your package.
        }

        // Housekeeping.
        {
            // Both lists are emptied after listeners run, so every call starts fresh.
            fMCProcessedInputs.Clear(); // Clear the list.
            fMCProcessedinputGroups.Clear();
        }
    }
}
