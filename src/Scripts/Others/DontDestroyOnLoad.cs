/*
 * Keeps its object alive across scene loads and tracks each live instance in a static list, adding
 * it in Awake and removing it on destruction.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    static System.Collections.Generic.List<DontDestroyOnLoad> instances = new System.Collections.Generic.List<DontDestroyOnLoad>();

    void Awake()
    {
        instances.Add(this);
        DontDestroyOnLoad(this);
    }

    private void OnDestroy()
    {
        instances.Remove(this);
    }
}
