/*
 * Adds the canvas and input managers to its object on Awake, then removes itself.
 */
using UnityEngine;

public class Starter : MonoBehaviour
{
    private void Awake()
    {
        gameObject.AddComponent<UICanvasManager>();
        gameObject.AddComponent<InputManager>();
        Destroy(this);
    }
}
