using UnityEngine;


/// <summary>
/// Overriden by the INPGUIDANCE subclasses which do not rely on a provided INPPGUIDANCE system.
/// </summary>
public class FMCInputOverride : MonoBehaviour
{
    void Start(){
        
    }
}
