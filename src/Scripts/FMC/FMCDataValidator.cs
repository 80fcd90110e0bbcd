/*
 * Provides an abstract base for input validators bound to one data channel and a list of expected
 * data types. Each instance subscribes in Start to the static processing-complete event, and every
 * completed result is passed to the virtual _Verify, which does nothing here, so subclasses supply
 * the checks; the base listener does not filter by channel.
 */
using UnityEngine;

public abstract class FMCDataValidator : MonoBehaviour, IFMCDataValidator
{

    public static FMCDataValidator Instance;

    #region Queries

    [SerializeField] protected FmclrButton.FmcFunc channel;
    
    [SerializeField]
    protected FMCInputProcessor.FMCDataType[]
        uniqueFmcDataTypesExpected = new FMCInputProcessor.FMCDataType[2];

    [SerializeField] protected FMCProcessedInformation
        lastSubmissionPendingProcess;
    public FmclrButton.FmcFunc GetDataChannel()
    {
        return this.channel;
    }

    public virtual FmclrButton.FmcFunc GetAwaitedDataChannel()
    {
        return this.GetDataChannel();
    }

    public FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected()
    {
        return this.uniqueFmcDataTypesExpected;
    }

    /// <summary>
    /// Clamps index into the array, so with two expected types an index of 5 reads the second. It
    /// then returns the first table regex for that type wrapped in ^ and $ to match the whole
    /// input, or null when none matches.
    /// </summary>
    public string GetValidationRegularExpressions(int index)
    {
        index = Mathf.Clamp(index, 0, uniqueFmcDataTypesExpected.Length - 1);
        foreach (FMCRegexToFMCTypeTable channelType in FMCRegex.GetRegexSeparationTable)
        {
            if (channelType.dataType == uniqueFmcDataTypesExpected[index])
            {
                return "^" + channelType.regex + "$";
            }
        }
        return null;
    }
    #endregion
    
                public virtual void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput)
                {
                    this._Verify(_processedInput);
                }

                public FMCProcessedInformation GetLastSubmissionPendingProcess()
                {
                    return lastSubmissionPendingProcess;
                }
                public virtual void _Verify(FMCProcessedInformation _info)
                {
                
                }

                public void ConfirmInputToFlightplan(FMCProcessedInformation _info)
                {
                    Debug.Log("validator announcing processed info.");
                }
                
    protected virtual void Start()
    {
        FMCInputProcessor.OnDataProcessComplete += OnInputProcessCompletedListener;
    }

    protected virtual void OnDestroy()
    {
        FMCInputProcessor.OnDataProcessComplete -= OnInputProcessCompletedListener;

    }
}
