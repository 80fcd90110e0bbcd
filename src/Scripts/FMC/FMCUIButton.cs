using System;
using UnityEngine;

/// <summary>
/// Base of every FMC key and UI button that can be clicked.
/// </summary>
public class FMCUIButton : MonoBehaviour, IFMCFunctional
{
    public static event Action<FMCUIButton> OnFMCUIButtonPressed;

    [SerializeField] protected bool passiveButton = false; // A passive button does not announce its press.

    // Kept for the hover description.
    [SerializeField] private string buttonTitle = "";
    [SerializeField] private string buttonDescription = "";

    public string GetButtonTitle() { return buttonTitle; }
    public string GetButtonDescription() { return buttonDescription; }
    public void SetButtonTitle(string title) { buttonTitle = title; }
    public void SetButtonDescription(string description) { buttonDescription = description; }

    protected virtual void Awake()
    {
        gameObject.AddComponent<BoxCollider>(); // Makes the button clickable.
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void PerformClick()
    {
        if (passiveButton) return;
        OnFMCUIButtonPressed?.Invoke(this);
    }
}
