/*
 * Publishes this screen component as a static Instance, set in Awake.
 */
using UnityEngine;
using static FmclrButton;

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
