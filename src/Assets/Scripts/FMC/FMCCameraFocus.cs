/*
 * Decides when the FMC view is focused and announces it through static events that the camera
 * controller listens to. Each frame, Update checks the configured key, and a press flips a static
 * flag shared by all instances. When focus turns on, it records the time and raises OnFMCFocused
 * with the offset from this camera to the FMC screen. When focus turns off, or on a right click
 * while focused, it clears the flag and raises OnFMCFocusReset. With temporaryFocus set, focus
 * also ends by itself once focus_duration seconds have passed since it began.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Camera))]
public class FMCCameraFocus : MonoBehaviour
{
    [SerializeField]
    private KeyCode _keybind_focus_FMC;
    protected static bool _isFMCFocused;
    [SerializeField]
    private bool temporaryFocus = true;
    [SerializeField]
    private float focus_fov = 40f;
    [SerializeField]
    private float focus_ortho = 1f;

    [SerializeField]
    private float focus_last_time = 999f;
    [SerializeField]
    private float focus_duration = 999f;

    public static bool GetFMCFocused()
    {
        return _isFMCFocused;
    }

    protected virtual void ToggleFMCFocus(bool i)
    {
        _isFMCFocused = i;
    }

    protected bool FMCFocusPressed()
    {
        return Input.GetKeyDown(_keybind_focus_FMC);
    }

    public static event UnityAction<FMCCameraFocusSettings> OnFMCFocused;
    public static event UnityAction OnFMCFocusReset;

    [SerializeField]
    protected Vector3 focusOffset = Vector3.zero;

    [SerializeField]
    private Transform _FMCTransform;

    [SerializeField]
    private Transform _FMCScreenTransform;

    [SerializeField]
    private Camera _camera;

    protected Vector3 GetFMCScreenWorldPos()
    {
        return this._FMCScreenTransform.position;
    }

    protected Vector3 GetFMCWorldPos()
    {
        return this._FMCTransform.position;
    }

    /// <summary>
    /// With the 999 defaults this is already true after about 1998 s of play, even before any
    /// focus; FMCFocus also requires the flag to be set, so nothing happens then.
    /// </summary>
    protected bool GetFocusTimeEnded()
    {
        return temporaryFocus && Time.time > focus_last_time + focus_duration;
    }

    // Start is called before the first frame update
    void Start()
    {
        _camera = GetComponent<Camera>();
        // Start replaces the Inspector references with the singletons' transforms, so
        // FMCPhysicalScreen.Instance and FMCController.Instance must exist by this point.
        _FMCScreenTransform = FMCPhysicalScreen.Instance.transform;
        _FMCTransform = FMCController.Instance.transform;
    }

    // Update is called once per frame
    void Update()
    {
        FMCFocus();
        if (Input.GetKeyDown(KeyCode.Mouse1) && GetFMCFocused())
        {
            ResetFMCFocus();
        }
    }

    protected virtual void FMCFocus()
    {
        if (FMCFocusPressed())
        {
            ToggleFMCFocus(!_isFMCFocused);
            if (GetFMCFocused())
            {
                focus_last_time = Time.time;
                var offset = _FMCScreenTransform.transform.position - _camera.transform.position;
                OnFMCFocused?.Invoke(new FMCCameraFocusSettings(FMCCameraFocusSettings.CamType.Ortho, focus_ortho, offset, 10f));
            }
            else
            {
                ResetFMCFocus();
            }
        }

        // Reset focus after a set time.
        if (GetFocusTimeEnded() && _isFMCFocused)
        {
            OnFMCFocusReset?.Invoke();
            _isFMCFocused = false;
        }
    }

    protected virtual void ResetFMCFocus()
    {
        _isFMCFocused = false;
        OnFMCFocusReset?.Invoke();
    }
}
