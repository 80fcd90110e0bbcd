/*
 * Drives the FMC's animation from floating to in use. ProceedAnimationToFMCUse sets the Animator's
 * "Ready" bool and records Use in a static state shared by every instance. It then raises a static
 * event with that state. The state starts as Floating, the enum default, and this class never sets
 * it back.
 */
using System;
using UnityEngine;
using TMPro;
public class FMCAnimationController : MonoBehaviour
{
    public static FMCAnimationState FMCAnimState;

    public enum FMCAnimationState { Floating, Use };

    [SerializeField]
    private Animator _animator;

    public static FMCAnimationState GetFMCAnimationState()
    {
        return FMCAnimState;
    }

    public static event Action<FMCAnimationState> OnProceedToFMCAnimation;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void ProceedAnimationToFMCUse()
    {
        this.SetAnimParam("Ready", true);
        FMCAnimState = FMCAnimationState.Use;
        OnProceedToFMCAnimation?.Invoke(FMCAnimState);
    }

    protected virtual void SetAnimParam(string _param, bool val)
    {
        this._animator.SetBool(_param, val);
    }
}
