/*
 * Drives FMC input each frame. While buttons are unlocked it raycasts from the mouse, updates the
 * hover description for an LR button under the cursor, and forwards left clicks to any
 * IFMCFunctional component hit. ApplyInputToFMC routes an LR button's keypad text to the slashed
 * path when the text starts or ends with '/', and to the normal path otherwise. The normal path
 * checks the text against the channel regex, then fragments it, marks the page changed and records
 * an insertion report. The slashed path rebuilds the input and clicks the button again.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;


public class FMCInputManager : MonoBehaviour
{
    /// <summary>
    /// When true, Update skips raycasting and click handling entirely.
    /// </summary>
    public static bool lockButtons = false;
    public static bool keyboardInputActive = false;

    [SerializeField] LayerMask clickLayerMask;

    [SerializeField] public static string incorrectFormatMessage = "INCORRECT FORMAT.";
    [SerializeField] public static string notInDatabaseMessage = "NOT IN DATABASE.";

    public static List<FMCInsertionReport> fMCInsertionReports = new List<FMCInsertionReport>();

    public static string GetIncorrectInputMessage(){ return incorrectFormatMessage; }
    public static string GetNotInDatabaseMessage(){ return notInDatabaseMessage; }

    //

    void Update(){
        if (!lockButtons) HandleFMCButtonClicks();
        
        if (Input.GetKeyDown(KeyCode.V))
        FMCStringUtility.GetFMCDataPair(FMCStringUtility.Separate("OEJN/FL370/02/121.750", '/'));
    }

    protected virtual void HandleFMCButtonClicks()
    {

        RaycastHit _rcHit;
        // The bool result is ignored; on a miss _rcHit stays default with a null collider, which
        // the check below relies on. 999 units is the ray length.
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out _rcHit, 999.0f, clickLayerMask); // init

        //
        // Check if we're hitting an object:
        if (_rcHit.collider != null){

            // Try to acquire FMCLRButton and UIButtonDescription; call Component methods if found.
            UIButtonDescription.ConfigureFMCLRDescription(_rcHit.collider.GetComponent<FmclrButton>());

            //
            // On click
            if (Input.GetMouseButtonDown(0)){
                // Any component implementing IFMCFunctional takes the click, and the return skips
                // the rest of the method once it has.
                IFMCFunctional _iFunc = _rcHit.collider.GetComponent<IFMCFunctional>();
                if (_iFunc != null){
                    _iFunc.PerformClick(); return;
                }
            }
        }

        else if (UIButtonDescription.instance != null)
        UIButtonDescription.instance.SetExpand(false);

    }

    public static void ApplyInputToFMC(FmclrButton _btn){

        // Both checks index the keypad text, so it must hold at least one character when this is
        // called.
        bool _slash_prefix_detected = FMCScreenRenderer.Instance.GetKeypadText()[0] == '/';
        bool _slash_suffix_detected = FMCScreenRenderer.Instance.GetKeypadText()[^1] == '/';

        if (_slash_prefix_detected || _slash_suffix_detected){ ApplyInputSlashed(_btn); return; }
        ApplyInputNormal(_btn);

    }

    private static void ApplyInputNormal(FmclrButton _btn){

        string _keypadText = FMCScreenRenderer.Instance.GetKeypadText();
        FMCDataDB _fmcdb = FMCDataRelay.instance.GetSelectedFMCDatabase();

        // The channel comes from the current page, so the same LR button can map to different data
        // on different pages.
        FmclrButton.FmcFunc _chl = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(_btn.GetFmclrid());

        if (_fmcdb.PullDataSave(_chl) == null)
        { Debug.LogError($"FMC: Data save not found for channel: {_chl}. aborting."); return; }

        //
        // Get the regex match for the channel:
        string _channel_regex = FMCRegex.instance.GetChannelRegex(_chl);
        if (_channel_regex == null)
        { Debug.LogError("FMC: No channel REGEX was found in the FMCRegex script to compare input with."); return; }

        if (_channel_regex == "")
        { Debug.LogError("FMC: EMPTY (\"\") channel REGEX was found in the FMCRegex script to compare input with."); return; }

        
        //
        // Check if we'd fail parsing THIS input first, and just return (saves effort)

        if (Regex.Match(FMCStringUtility.CleanString(_keypadText.ToUpper()), _channel_regex).Success){

            FMCScreenRenderer.GetUIReader(_chl);

            // Fragments the raw text, not the cleaned upper-cased copy tested above. Regex.Match
            // succeeds if any substring fits, unless the channel regex is anchored.
            FMCInputFragmenter.Fragment(_keypadText, _chl);
            FMCPageManager.instance.FlagPageHasChanged();
            // The report comes back through the out parameter and is then given the channel regex
            // that accepted the input.
            FMCInsertionReport.InsertFMCData(_btn, _keypadText, out FMCInsertionReport _report);
            _report.LRButtonRegex = _channel_regex;

            Debug.Log($"USER-INPUT PROCESS COMPLETE.");

        }

        else {

            // A rejected input that is empty after cleaning is not an error: the line's current
            // sub-text is copied into the keypad instead.
            if (FMCStringUtility.CleanString(FMCScreenRenderer.Instance.GetKeypadText()) == String.Empty){
                string _fetched = FMCScreenRenderer.GetUIReader(_btn.GetFmclrid()).GetSubText();
                FMCScreenRenderer.Instance.SetKeypad(_fetched);
            }

            else {
                Debug.LogError("FMC: incorrect regular expression match for LR input. \n"
                + "Input = " + _keypadText.ToUpper() + "\nRegex expected = " + _channel_regex);
                

                // Replaces the keypad text with the format error message.
                FMCScreenRenderer.Instance.SetKeypad(GetIncorrectInputMessage());
            }
        }

    }

    private static void ApplyInputSlashed(FmclrButton _btn)
    {

        string _keypadText = FMCScreenRenderer.Instance.GetKeypadText();
        // Removes every slash, so '/FL370' becomes 'FL370' before the data type is looked up.
        _keypadText = _keypadText.Replace("/", "");
        _keypadText = FMCStringUtility.CleanString(_keypadText);

        Debug.Log("Removed slash: " + _keypadText);

        // The data type is chosen from the stripped text alone, and the swap result is the text
        // that will be applied to the button.
        string _optimalInput = FMCSlashedInputManager.FMCLRSwap(_btn,
        FMCRegex.GetMatchingFMCDataTypeForString(_keypadText).fmcData, _keypadText, 0);

        // An input identical to the line's current text raises an error instead of being applied.
        if (_optimalInput == FMCScreenRenderer.Instance.GetButtonUIReader(_btn.fMclrSide).GetSubText())
        {
            FMCScreenRenderer.Instance.ThrowFMCError("Invalid Input.");
            return;
        }

        FMCScreenRenderer.Instance.SetKeypad(_optimalInput);

        // Clicks the button with the rebuilt text now in the keypad.
        _btn.PerformClick();
        Debug.Log("Detected slash mode.");
    }
}
