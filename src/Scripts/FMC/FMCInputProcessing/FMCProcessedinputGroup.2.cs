using UnityEngine;

public sealed class FMCProcessedInformation
{
    public FMCProcessedinputGroup[] fMCProcessedinputGroups = new FMCProcessedinputGroup[0]; // The list of processed input groups resulted from the processing of inputs.
    public float _time;

    public FMCProcessedInformation()
    {
        _time = Time.time;
    }

    public FmclrButton.FmcFunc GetFMCChannel()
    {
        return fMCProcessedinputGroups[0].processedInputs[0]._channel;
    }

    public FMCScreenUIElement GetFMCReader()
    {
        return FMCScreenRenderer.GetUIReader(GetFMCChannel());
    }

    public FMCProcessedinputGroup GetGroupByDataType(FMCInputProcessor.FMCDataType _t)
    {
        foreach (FMCProcessedinputGroup element in fMCProcessedinputGroups)
        {
            if (element.GetFMCData() == _t)
            {
                return element;
            }
        }

        return null;
    }

    public string GetImmediateString()
    {
        return fMCProcessedinputGroups[0].processedInputs[0]._inputString;
    }

    public string GetImmediateString(FMCInputProcessor.FMCDataType _t)
    {
        FMCProcessedinputGroup tgroup = GetGroupByDataType(_t);
        return tgroup.processedInputs[0]._inputString;
    }
    
    public string GetSubmittedKeypadString()
    { 
        return fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.insertedKeypad;
    }
} 
