/*
 * Defines a data asset that ties an FMC data channel to a description, a current value and the
 * value to reset to.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FMCDataElement", menuName = "FMC/Saving/FMCDataElement")]
public class FMCDataElement : ScriptableObject
{
    public FmclrButton.FmcFunc _FMCDataChannel;
    [TextArea(32, 32)] [SerializeField]
    private string description = "";
    public string GetFMCDataElementDescription()
    {
        return this.description;
    }
    public string dataValue = "";
    public string resetValue = "";
}
