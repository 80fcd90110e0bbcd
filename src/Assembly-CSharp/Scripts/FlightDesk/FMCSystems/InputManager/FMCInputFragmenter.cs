/*
 * Splits a raw keypad string into fragments by running each separator regex scoped to the target
 * channel over it, then hands the whole batch to subscribers of a static event. Each match of each
 * separator becomes one FMCExtractionFragment. It carries the matched text, the separator pattern,
 * the regex template built from the full input, the channel and the channel's UI reader, plus the
 * reader's LR button and current sub-text when a reader exists. Fragments collect in a static list
 * that is turned into an array for the event and cleared at the end of every call.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// A non-monobehavioral class to that fragments information return from <see cref="FMCInputManager"/> into smaller fragments for <see cref="FMCInputProcessor"/>. Uses <see cref="FMCRegexToFMCTypeTable"/> to define the type of information that corresponds to a fragment.
/// </summary>
public class FMCInputFragmenter{

    /// <summary>
    /// Raised at most once per Fragment call, with all fragments of that call, ordered by separator
    /// entry and then by match position.
    /// </summary>
    public static event Action<FMCExtractionFragment[]> OnFMCInputExtractionComplete;

    /// <summary>
    /// Shared buffer that a Fragment call fills; it is emptied again before that call returns.
    /// </summary>
    public static List<FMCExtractionFragment> _fragments = new List<FMCExtractionFragment>();

    public static void Fragment(string input, FmclrButton.FmcFunc _chl){

        Debug.Log("LEVEL 1");

        FMCScreenUIElement _reader = FMCScreenRenderer.GetUIReader(_chl);

        // What we're really going to extract from.
        string _regexTemplate = FMCRegex.GetRegularExpressionForString(input);
        List<MatchCollection> _matchCollections = new List<MatchCollection>();

        // Determine which separation type to instantiate.
        var _separation_TypeTable = FMCRegex.GetScopedRegexSeparationTable(_chl);

        // Entries are tried in table order and a match never stops the loop, so one substring can
        // yield several fragments. For example, a table of two entries matching twice and once
        // gives three fragments, the first entry's two coming first.
        for (int j = 0; j <= _separation_TypeTable.Length - 1; j++){
            
            Debug.Log("LEVEL 2");
            
            // Check if any of them work at all
            var _matches_currentTable = Regex.Matches(input, _separation_TypeTable[j].regex);
            
            // Extraction
            if (_matches_currentTable.Count != 0)
            {

                Debug.Log("LEVEL 3");

                Debug.Log(DateTime.Now.ToString() + " Fragmenting " + input + " using: " + _separation_TypeTable[j].regex);

                // Fragmentation start.
                for (int i = 0; i < _matches_currentTable.Count; i++)
                {

                    Debug.Log("LEVEL 4");

                    var _kvpair = new FMCExtractionFragment();

                    _kvpair._fragmentString = _matches_currentTable[i].Value;
                    _kvpair.separatorRegex = _separation_TypeTable[j].regex;
                    _kvpair.expectedInputRegex = _regexTemplate;
                    _kvpair.dataChannel = _chl;
                    _kvpair._reader = _reader;

                    // Without a reader the LR button stays null and previous input stays empty.
                    if (_reader != null)
                    {
                        _kvpair.corresponingLRButton = _reader.GetCorrespondingFMCLRButton();
                        // Looks the reader up again rather than reusing _reader, and stores the
                        // line's sub-text as it reads at fragmentation time.
                        _kvpair.previousInput = FMCScreenRenderer.GetUIReader(_chl).GetSubText();
                    }

                    _kvpair.insertedKeypad = input;
                    _kvpair.presetSeparatorsTableElements = _separation_TypeTable;

                    // The log dereferences the reader, its LR button and the current page, so it
                    // is only built when a reader exists.
                    if (_reader != null)
                        Debug.Log(DateTime.Now.ToString() + " FRAGMENT: " + _kvpair._fragmentString + " \n From original-input: \n" +
                         _kvpair.insertedKeypad + " \n Extracted from: \n" + _regexTemplate + " \n Separated by: \n " +
                         _kvpair.separatorRegex + " :: " + _separation_TypeTable[j].dataType.ToString() + " \n Channel: \n" + $"{_kvpair.dataChannel} \n Reader: \n" +
                         _kvpair._reader.GetMainText() + " \n LR Side: \n" + _kvpair.corresponingLRButton.fMclrSide.ToString() + " \n FMC Page: \n" + 
                         FMCController.Instance.GetCurrentPage().GetPageTitle() + " \n Page CAT: \n" + $"{FMCController.Instance.GetCurrentPage().GetFMCPageCategory()}");


                    _fragments.Add(_kvpair);

                }

                _matchCollections.Add(_matches_currentTable);
            }
        }

        // Nothing is raised when no separator matched, so subscribers never receive an empty
        // array.
        if (_fragments.Count > 0) {

            List<FMCExtractionFragment> fragments = new List<FMCExtractionFragment>();
            fragments.AddRange(_fragments);

            // The array is a fresh snapshot, so clearing the list below does not alter what
            // subscribers received.
            OnFMCInputExtractionComplete?.Invoke(fragments.ToArray());
            
        }

        

        // Runs after the event, so the next call starts from zero fragments.
        _fragments.Clear();

    }

}

/// <summary>
/// Data record for one fragment; its fields are public and filled by the fragmenter, with the
/// creation time stamped in the constructor.
/// </summary>
public sealed class FMCExtractionFragment{
    /// <summary>
    /// Unity's Time.time in seconds at construction; fragments from one synchronous Fragment call
    /// share the same value, since Time.time does not advance within a frame.
    /// </summary>
    public float _time;
    
    public string _fragmentString = "";
    
    public FMCRegexToFMCTypeTable[] presetSeparatorsTableElements;
    public string expectedInputRegex = "";
    public string separatorRegex = "";
    public string originalRegex = "";
    public string insertedKeypad = "";

    public FmclrButton.FmcFunc dataChannel;
    public FMCInputProcessor.FMCDataType _fmcDataType;

    public FMCPage loadedFMCPage;
    public FMCScreenUIElement _reader;
    public FmclrButton corresponingLRButton;

    public string previousInput = "";

    public FMCExtractionFragment(){
        _time = Time.time; // Set to the moment of instantion (the time is recorded here)
    }

}
