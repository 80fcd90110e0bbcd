using UnityEngine;
using TMPro;

/// <summary>
/// Panel describing the hovered FMC LR button.
/// </summary>
public class UIButtonDescription : MonoBehaviour
{
    public static UIButtonDescription instance;

    [SerializeField] TextMeshProUGUI titleText;
    [SerializeField] TextMeshProUGUI descriptionText;
    [SerializeField] CanvasGroup canvasGroup;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the button's title and description, or collapses the panel for no button or while descriptions are off.
    /// </summary>
    public static void ConfigureFMCLRDescription(FmclrButton button)
    {
        if (instance == null) return;

        if (button == null || !FmclrButton.DisplayFmclrDescriptions)
        {
            instance.SetExpand(false);
            return;
        }

        instance.titleText.text = button.GetButtonTitle();
        instance.descriptionText.text = button.GetButtonDescription();
        instance.SetExpand(true);
    }

    public void SetExpand(bool expand)
    {
        canvasGroup.alpha = expand ? 1f : 0f;
    }
}
