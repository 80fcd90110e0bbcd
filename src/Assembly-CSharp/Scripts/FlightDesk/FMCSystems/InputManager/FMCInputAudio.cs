using System;
using UnityEngine;
using UnityEngine.Audio;


/// <summary>
/// Plays the down clip on each FMCUIButton press and the up clip on every left mouse release.
/// </summary>
public class FMCInputAudio : MonoBehaviour{

    #region PARAMETERS

    [SerializeField] private AudioMixerGroup FMCAudioMixer;
    [SerializeField] private float maxPitchVariation01 = .25f;

    //
    // Button down (pressed)
    [SerializeField] AudioClip _buttonDownClip;
    [SerializeField] AudioSource _inputAudioSource_dn;

    //
    // Button up (let go)
    [SerializeField] AudioClip _buttonUpClip;
    [SerializeField] AudioSource _inputAudioSource_up;

    #endregion


    void Awake(){
        // Created at runtime, replacing any serialized sources. Using two sources keeps the down
        // and up clips from cutting each other off.
        _inputAudioSource_dn = gameObject.AddComponent<AudioSource>();
        _inputAudioSource_up = gameObject.AddComponent<AudioSource>();
        _inputAudioSource_dn.outputAudioMixerGroup = FMCAudioMixer;
        _inputAudioSource_up.outputAudioMixerGroup = FMCAudioMixer;
    }

    void Start(){
        // Overriding the current input/click system (everything transitionates to UIButton)
        FMCUIButton.OnFMCUIButtonPressed += PlayClickAudioOnFMCUIPress;
    }
    
    void OnDestroy(){
        // Overriding the current input/click system (everything transitionates to UIButton)
        FMCUIButton.OnFMCUIButtonPressed -= PlayClickAudioOnFMCUIPress;
    }

    private void Update()
    {
        // Fires on any left release, including ones away from FMC buttons.
        if (Input.GetMouseButtonUp(0)) PlayButtonMouseUp();
    }

    #region PUBLIC OUTPUT FUNCTIONS

    protected virtual void PlayButtonMouseDown(){
        RandomizeClickPitch(_inputAudioSource_dn);
        _inputAudioSource_dn.clip = _buttonDownClip;
        _inputAudioSource_dn.Play();
    }

    protected virtual void PlayButtonMouseUp(){
        RandomizeClickPitch(_inputAudioSource_up);
        _inputAudioSource_up.clip = _buttonUpClip;
        _inputAudioSource_up.Play();
    }

    #endregion

    // With the new system, all we need to do is override this one function. Not one single thing more.
    protected virtual void PlayClickAudioOnFMCUIPress(FMCUIButton _btn) => PlayButtonMouseDown();

    
    // Help uphold that realistic feel. Pitch shouldn't be exact constant.
    protected virtual void RandomizeClickPitch(AudioSource src){
        // Pitch ranges from 1 to 1+|variation|, so a negative setting still raises pitch. Example:
        // 0.25 gives 1.0 to 1.25.
        src.pitch = UnityEngine.Random.Range(1f, 1f + Mathf.Abs(maxPitchVariation01));
    }
}
