/*
 * Collects a fixed number of inputs, one per slot, that must arrive on a sequence of channels,
 * each matching a data-type pattern. _OnInputProcess listens to the input processor's completion
 * event and keeps only submissions for the channel of the first empty slot. _Verify then checks
 * each fragment against the anchored regex for that slot's type. A passing fragment fills its slot
 * and advances awaitedInputIndex, wrapping at maxInputCount; once the last slot holds a value,
 * ConfirmInputToFlightplan receives that group and the cache is recreated. A failing fragment
 * restores the field's previous sub-text, shows the not-in-database message and empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;

/// <summary>
/// Contract for a validator that reads processed submissions for its channel. AnnounceValidation
/// has an empty default body, so implementers need not supply it.
/// </summary>
public interface IFMCDataValidator
{
    FmclrButton.FmcFunc GetDataChannel();
    FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected();
    string GetValidationRegularExpressions(int index);
    void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput);
    FMCProcessedInformation GetLastSubmissionPendingProcess();

    void _Verify(FMCProcessedInformation info);
    void ConfirmInputToFlightplan(FMCProcessedInformation _info);
    void AnnounceValidation() {  }

}

public class FMCDualValidation : MonoBehaviour, IFMCDataValidator
{
    public static FMCDualValidation Instance;

    [SerializeField] private string[] awaitedInputs = new string[0];
    public FmclrButton.FmcFunc[] GetDataChannels() { return channels; }
    /// <summary>
    /// A slot counts as empty when it is null or empty text, because Awake fills slots with empty
    /// strings while resets fill them with null. The first empty slot's index is clamped to both
    /// the channel array and maxInputCount before picking its channel, so a free slot 1 gives
    /// channels[1]. When every slot is filled, channels[1] is returned.
    /// </summary>
    public FmclrButton.FmcFunc GetAwaitedDataChannel()
    {
        for (int i = 0; i < awaitedInputs.Length; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                int maxRange = GetDataChannels().Length - 1;
                i = Mathf.Clamp(i, 0, maxRange);
                i = Mathf.Clamp(i, 0, maxInputCount - 1);
                return GetDataChannels()[i];
            }
        }
        return channels[1];
    }

    [SerializeField] private int awaitedInputIndex;
    [SerializeField] private int maxInputCount = 1;
    [SerializeField] private FmclrButton.FmcFunc[] channels = new FmclrButton.FmcFunc[2];
    [SerializeField] private FMCInputProcessor.FMCDataType[] validationFMCDataType = new FMCInputProcessor.FMCDataType[2];

    public FMCInputProcessor.FMCDataType[] GetValidationFMCDataTypes() { return validationFMCDataType; }
    /// <summary>
    /// Uses the same first-empty-slot rule to return that slot's data type. When all slots are
    /// filled it falls back to the first type.
    /// </summary>
    public FMCInputProcessor.FMCDataType GetAwaitedFMCDataType()
    {
        for (int i = 0; i <= awaitedInputs.Length - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return validationFMCDataType[i];
            }
        }
        return validationFMCDataType[0];
    }
    public string GetAwaitedInput()
    {
        for (int i = 0; i <= maxInputCount - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return awaitedInputs[i];
            }
        }
        return awaitedInputs[0];
    }

    /// <summary>
    /// Returns the index of the first empty slot within maxInputCount, or 0 when all are filled.
    /// _Verify uses it to choose the pattern a fragment must match.
    /// </summary>
    public int GetAwaitedInputIndex()
    {
        for (int i = 0; i <= maxInputCount - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return i;
            }
        }
        return 0;
    }

    public string GetValidationRegularExpressions(int index)
    {
        // An out-of-range index is clamped to the last data type. The first regex table entry with
        // a matching type is wrapped in ^ and $, so the whole fragment must match, not just part
        // of it. Returns null if no entry has that type.
        index = Mathf.Clamp(index, 0, validationFMCDataType.Length - 1);

        foreach (var searchedType in FMCRegex.GetRegexSeparationTable)
        {
            if (searchedType.dataType == validationFMCDataType[index])
                return "^" + searchedType.regex + "$";
        }

        return null;
    }

    /// <summary>
    /// A full pair is discarded before caching. The value goes into the current slot when it is
    /// null, otherwise into the next slot, which must exist in the array.
    /// </summary>
    public void CacheInput(string x)
    {
        if (DualInputsFilled())
            ResetDualInputsCache();

        if (awaitedInputs[awaitedInputIndex] == null)
        {
            awaitedInputs[awaitedInputIndex] = x;
        }  
        else
        {
            awaitedInputs[awaitedInputIndex + 1] = x;
        }
    }

    bool DualInputsFilled()
    {
        return awaitedInputs[awaitedInputIndex] != null && awaitedInputs[1] != null;
    }

    void ResetDualInputsCache()
    {
        awaitedInputs[awaitedInputIndex] = null;
        awaitedInputs[awaitedInputIndex + 1] = null;
    }


    //verifications
    [SerializeField] AirportsDB _airportsDatabase;
    [SerializeField] FMCProcessedInformation lastSubmissionPendingProcess;
    [SerializeField] Dictionary<FMCProcessedInformation, bool> lastSubmissionPendingProcessHistory = new Dictionary<FMCProcessedInformation, bool>();

    public FMCProcessedInformation GetLastSubmissionPendingProcess() { return lastSubmissionPendingProcess;  }
    public bool ProcessPendingCompletion() { return lastSubmissionPendingProcess != null; }
    public void MarkVerificationProcessAsComplete(bool verificationResult)
    {
        // Dictionary.Add throws on a repeated or null key. Each pending submission can therefore
        // be recorded once, and only while one is pending.
        lastSubmissionPendingProcessHistory.Add(lastSubmissionPendingProcess, verificationResult);
        lastSubmissionPendingProcess = null;
    }

    public void Awake()
    {
        // The last instance to wake becomes Instance. The cache is sized from the serialized
        // maxInputCount and each slot is set to empty text, so the first-empty-slot lookups start
        // at slot 0.
        Instance = this;

        awaitedInputs = new string[maxInputCount];
        for (int i = 0; i < maxInputCount; i++)
        {
            awaitedInputs[i] = "";
        }
    }
    void Start()
    {
        awaitedInputIndex = 0;
        _airportsDatabase = AirportsDB.Instance;

        FMCInputProcessor.OnDataProcessComplete += _OnInputProcess;
    }

    private void OnDestroy()
    {
        FMCInputProcessor.OnDataProcessComplete -= _OnInputProcess;
    }

    public virtual void _OnInputProcess(FMCProcessedInformation _processedInput)
    {
        //we only get our processed input info if the the one sent with the event is for our awaited imput
        if (_processedInput.fMCProcessedinputGroups[0].processedInputs[0]._channel != GetAwaitedDataChannel())
            return;

        // Kept as pending so _Verify can read it and, on failure, reach its field reader.
        lastSubmissionPendingProcess = _processedInput;
        _Verify(GetAwaitedDataChannel());
    }

    public void _Verify(FmclrButton.FmcFunc awaitedChannel)
    {
        Debug.Log(DateTime.Now.ToString() + " -- Dual validator Start --");
        Debug.Log(String.Format("{0} -- Dual validator Awaited Channel: {1} --", DateTime.Now.ToString(), awaitedChannel));
        Debug.Log(DateTime.Now.ToString() + " -- Dual validator Awaited Data Type: " + GetAwaitedFMCDataType().ToString() + " --");
        // Repeats the caller's channel check because _Verify is public and may be called with any
        // channel.
        if (lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._channel != awaitedChannel)
            return;


        foreach (FMCProcessedinputGroup inputGroup in lastSubmissionPendingProcess.fMCProcessedinputGroups)
        {
            // Each group must carry the data type of the currently awaited slot. The first
            // mismatch aborts without touching the cache.
            if (inputGroup.GetFMCData() != GetAwaitedFMCDataType())
            {
                Debug.LogError(String.Format("-- Dual validator abort: {0} failed expected {1} data type validation match. --", inputGroup.processedInputs, GetAwaitedFMCDataType().ToString()));
                return;
            }

            bool breakFlag = false;

            foreach (FMCFragmentProcess eachFragment in inputGroup.processedInputs)
            {
                string inputData = eachFragment._inputString;
                Debug.Log(DateTime.Now.ToString() + " -- Dual validator input: " + inputData + " --");
                // The pattern follows the first empty slot. With two slots, the first fragment is
                // checked against type 0 and, once it is stored, the next fragment against type 1.
                bool regexMatch = System.Text.RegularExpressions.Regex.Match(inputData, GetValidationRegularExpressions(GetAwaitedInputIndex())).Success;
                if (!regexMatch)
                {
                    Debug.LogError("Dual validator: " + inputData + " verification failure");

                    //send the reader back to the previous state
                    breakFlag = true;
                    string[] allCurrentSubInputs = lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment._reader.subInputHistory.ToArray();
                    // The field's sub-input history must hold at least two entries. The
                    // second-to-last entry is the text shown before this submission.
                    string prevInput = allCurrentSubInputs[allCurrentSubInputs.Length - 2];
                    lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment._reader.SetSubText(prevInput);

                    FMCScreenRenderer.Instance.SetKeypad(FMCInputManager.GetNotInDatabaseMessage());
                    Debug.Log(DateTime.Now.ToString() + " Dual validator: END - input validation failure");
                    break;
                }

                // Store and advance: with maxInputCount 2 the index goes 0, 1, then wraps back to
                // 0.
                awaitedInputs[awaitedInputIndex] = inputData;
                awaitedInputIndex++;
                if (awaitedInputIndex > maxInputCount - 1)
                    awaitedInputIndex = 0;
            
                // The cache is complete once the last slot is non-empty. Only the group holding
                // the completing fragment is passed on, and the new array resets every slot to
                // null.
                if (!string.IsNullOrEmpty(awaitedInputs[maxInputCount -1 ]))
                {
                    string inputCacheDebugString = String.Format("Input cache full ({0}).", awaitedInputs.Length);

                    for (int i = 0; i <= maxInputCount - 1; i++)
                    {
                        inputCacheDebugString += string.Format("\n {0} from channel: {1}", awaitedInputs[i], channels[i]);
                    }
                    Debug.Log(inputCacheDebugString);


                    //add an action to let subscribers know input is confirmed and should be written
                    FMCProcessedInformation _inputMessage = new FMCProcessedInformation();
                    _inputMessage.fMCProcessedinputGroups = new FMCProcessedinputGroup[] { inputGroup };
                    ConfirmInputToFlightplan(_inputMessage);

                    awaitedInputs = new string[maxInputCount];
                }
                Debug.Log(DateTime.Now.ToString() + " Dual validator: END - input validation successful");
            }

            // After a failure the whole cache is cleared and the index reset, so the sequence
            // restarts from the first channel.
            if (breakFlag)
            {
                for (int i = 0; i < awaitedInputs.Length; i++)
                {
                    awaitedInputs[i] = null;
                }
                awaitedInputIndex = 0;
                break;
            }
        }
        
    }
    

    /// <summary>
    /// Only logs; completed inputs are not written anywhere from here.
    /// </summary>
    public void ConfirmInputToFlightplan(FMCProcessedInformation _info)
    {
        Debug.Log("validator announcing processed info.");
    }

    #region INTERFACE METHODS
    /// <summary>
    /// Reports the channel of the first empty slot, so the result changes as inputs are cached.
    /// </summary>
    public FmclrButton.FmcFunc GetDataChannel()
    {
        return GetAwaitedDataChannel();
    }

    public FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected()
    {
        return validationFMCDataType;
    }

    public void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput)
    {
    }

    public void _Verify(FMCProcessedInformation info)
    {
    }
    #endregion
}
