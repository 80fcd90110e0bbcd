/*
 * Moves and zooms this camera smoothly toward a focus target set by FMCCameraFocus's static
 * events. Start records the resting position and zoom values, then subscribes to those events. The
 * focus event stores an offset and a target orthographic size or field of view, and switches the
 * projection; the reset event restores the starting values. Every frame, Update eases the position
 * toward start plus offset and eases only the zoom value that matches the current projection.
 * OnDestroy unsubscribes, so the static events keep no reference to a destroyed camera.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FMCCameraController : MonoBehaviour
{
    protected Camera m_Camera;
    protected Vector3 start_pos;
    protected float start_fov = 70f;
    protected float start_ortho = 3f;

    protected Vector3 focus_offset;
    protected float focus_ortho = 3f;
    protected float focus_fov = 40f;

    [SerializeField]
    private float pos_lerp_speed = 10f;

    [SerializeField]
    private float ortho_lerp_speed = 1f;

    [SerializeField]
    private float fov_lerp_speed = 10f;

    // Start is called before the first frame update
    void Start()
    {
        m_Camera = GetComponent<Camera>();
        start_pos = transform.position;
        // The starting zoom values come from Camera.main, not m_Camera; they become the targets
        // again when focus is reset.
        start_ortho = Camera.main.orthographicSize;
        start_fov = Camera.main.fieldOfView;

        FMCCameraFocus.OnFMCFocused += OnFMCFocus;
        FMCCameraFocus.OnFMCFocusReset += ResetFocusPos;
    }

    void OnDestroy()
    {
        FMCCameraFocus.OnFMCFocused -= OnFMCFocus;
        FMCCameraFocus.OnFMCFocusReset -= ResetFocusPos;
    }

    // Update is called once per frame
    void Update()
    {
        LerpToFinalPositions();
        LerpToOrthoSize();
    }

    protected Vector3 GetFinalPos()
    {
        return start_pos + focus_offset;
    }

    protected virtual void OnFMCFocus(FMCCameraFocusSettings settings)
    {
        // The projection switches at once; only the size or FOV eases toward its target
        // afterwards.
        m_Camera.orthographic = settings._camType == FMCCameraFocusSettings.CamType.Ortho;

        focus_offset = settings.focus_offest;

        if (settings._camType == FMCCameraFocusSettings.CamType.Pers)
        {
            this.focus_fov = settings.camera_fov;
        }
        else if (settings._camType == FMCCameraFocusSettings.CamType.Ortho)
        {
            this.focus_ortho = settings.camera_ortho;
        }
    }

    protected virtual void ResetFocusPos()
    {
        this.focus_offset = Vector3.zero;
        this.focus_fov = start_fov;
        this.focus_ortho = start_ortho;
    }

    protected virtual void LerpToFinalPositions()
    {
        var pos = transform.position;
        var target = GetFinalPos();
        // Lerp with t = speed × deltaTime closes a fixed share of the remaining gap each frame: at
        // speed 10 and 0.016 s, t is 0.16, so 16% per frame. Unity clamps t above 1, so a slow
        // frame snaps straight to the target.
        var result = Vector3.Lerp(pos, target, pos_lerp_speed * Time.deltaTime);
        transform.position = result;
    }

    protected virtual void LerpToOrthoSize()
    {
        if (m_Camera.orthographic == true)
        {
            m_Camera.orthographicSize = Mathf.Lerp(m_Camera.orthographicSize, this.focus_ortho, ortho_lerp_speed * Time.deltaTime);
        }
        else
        {
            m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, this.focus_fov, fov_lerp_speed * Time.deltaTime);
        }
    }
}
