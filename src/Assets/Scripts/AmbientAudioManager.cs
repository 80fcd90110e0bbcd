/*
 * Mutes or unmutes one ambient audio source whenever the quickbar audio button's static event
 * fires (true means muted), and swaps a UI image between two icons to match. It subscribes in
 * Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmbientAudioManager : MonoBehaviour
{
    [SerializeField] AudioSource ambientAudioSource;
    [SerializeField] Sprite defaultIcon;   // Icon shown when sound is on
    [SerializeField] Sprite mutedIcon;     // Icon shown when muted
    [SerializeField] Image image;

    Sprite GetSpriteForMuteState(bool muted)
    {
        return muted ? mutedIcon : defaultIcon;
    }

    // Start is called before the first frame update
    void Start()
    {
        UIQuickbarAudioButton.OnQuickbarAudioClicked += ToggleAmbientAudioMute;
    }

    private void OnDestroy()
    {
        // The event is static, so without this removal it would keep a reference to this destroyed
        // component and keep calling it.
        UIQuickbarAudioButton.OnQuickbarAudioClicked -= ToggleAmbientAudioMute;
    }

    protected virtual void ToggleAudioMute(AudioSource audioSource, bool state)
    {
        audioSource.mute = state;
    }

    protected virtual void ToggleAmbientAudioMute(bool y)
    {
        ambientAudioSource.mute = y;
        ambientAudioSource.enabled = !y;
        image.sprite = GetSpriteForMuteState(y);
    }
}
