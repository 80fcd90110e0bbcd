/*
 * Polls the keyboard each frame, appends every key pressed that frame to a static history list and
 * raises the static OnKeyDown event with that key and the current time. Pressing H also logs the
 * whole history.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public bool debugInputs = false;

    public static List<string> inputHistory = new List<string>();
    public static event System.Action<KeyCode, float> OnKeyDown;

    /// <summary>
    /// Checks for the input from the keyboard.
    /// </summary>
    void Update()
    {
        if (Input.anyKey)
        {
            // Enum.GetValues yields every KeyCode, so each frame with a key held costs one
            // GetKeyDown check per key code.
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key))
                {
                    if (debugInputs)
                    {
                        Debug.Log($"Key Pressed: {key}");
                    }
                    // The list is static, so every InputManager shares it; nothing here removes
                    // entries.
                    inputHistory.Add(key.ToString());
                    OnKeyDown?.Invoke(key, Time.time);

                }
            }
        }

        // The loop above has already recorded H, so the logged history ends with "H".
        if (Input.GetKeyDown(KeyCode.H))
        {
            Debug.Log("Input History: " + string.Join(", ", inputHistory));
        }

    }

}
