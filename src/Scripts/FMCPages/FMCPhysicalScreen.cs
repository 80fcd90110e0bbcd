using UnityEngine;
using static FmclrButton;

using static DisplayTranslator;
using TMPro;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class FMCPhysicalScreen : MonoBehaviour
{
    public static FMCPhysicalScreen Instance;
    private void Awake()
    {
        Instance = this;
    }

}
