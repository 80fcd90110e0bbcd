using System.Collections;
using UnityEngine;

public class StrobeLightSystem : MonoBehaviour
{
    [Header("Light Components")]
    public Light light1; // First light to toggle
    public Light light2; // Second light to toggle

    [Header("Strobe Settings")]
    [Tooltip("Number of flashes per cycle")]
    public int flashesPerCycle = 3;  // Number of flashes in each cycle

    [Tooltip("Time between each flash (in seconds)")]
    public float flashSpeed = 0.1f;  // Time between each flash

    [Tooltip("Time between each cycle of flashes (in seconds)")]
    public float intervalBetweenCycles = 1f;  // Pause time between cycles

    [Header("Toggle Key")]
    [Tooltip("Key to toggle the strobe effect on/off")]
    public KeyCode toggleKey = KeyCode.Space; // Key to toggle strobe on/off

    // Tracks whether the strobe effect is currently active
    private bool isStrobeActive = false;
    private bool isFlashing = false;

    void Start()
    {
        // Ensure both lights are initially off
        if (light1 != null) light1.enabled = false;
        if (light2 != null) light2.enabled = false;
        ToggleStrobeLights(true);
    }

    private void Update()
    {
    }

    protected virtual void ToggleStrobeLights(bool x)
    {
        isStrobeActive = x;

        // If the effect is turned off, stop the coroutine and turn off lights
        if (!isStrobeActive)
        {
            StopAllCoroutines();
            if (light1 != null) light1.enabled = false;
            if (light2 != null) light2.enabled = false;
        }
        else
        {
            // Start or restart the strobe coroutine when toggled on
            StartCoroutine(StrobeEffect());
        }
    }

    IEnumerator StrobeEffect()
    {
        while (isStrobeActive)
        {
            // Flash repeatedly
            for (int i = 0; i < flashesPerCycle; i++)
            {
                ToggleLights(true);   // Turn on both lights
                yield return new WaitForSeconds(flashSpeed);

                ToggleLights(false);  // Turn off both lights
                yield return new WaitForSeconds(flashSpeed);
            }

            // Pause before the next cycle of flashes
            yield return new WaitForSeconds(intervalBetweenCycles);
        }
    }

    private void ToggleLights(bool state)
    {
        if (light1 != null) light1.enabled = state;
        if (light2 != null) light2.enabled = state;
    }
}
