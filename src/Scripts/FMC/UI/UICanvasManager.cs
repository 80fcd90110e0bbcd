using UnityEngine;

/// <summary>
/// Manages the UI canvases; added at start-up by the Starter.
/// </summary>
public class UICanvasManager : MonoBehaviour
{
}
