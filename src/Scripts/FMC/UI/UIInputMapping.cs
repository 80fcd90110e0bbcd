/*
 * Toggles the enabled state of one assigned component whenever any listed key goes down.
 */
using UnityEngine;

public class UIInputMapping : MonoBehaviour
{

    [SerializeField] KeyCode[] keys;
    [SerializeField] Behaviour component;

    void Start()
    {

    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            foreach (var key in keys)
            {
                if (Input.GetKeyDown(key))
                {
                    component.enabled = !component.enabled;
                    // Returning on the first match means two listed keys pressed in the same frame
                    // toggle once instead of cancelling out.
                    return;
                }
            }
        }

        return;
    }
}
