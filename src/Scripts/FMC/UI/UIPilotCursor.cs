/*
 * Turns the mouse follower into a pilot hand cursor. Each physics step it moves to the mouse,
 * clamps into a screen rectangle unless the FMC camera is focused, shows the click sprite while
 * the left button is held, and fades when the mouse leaves that rectangle. The system cursor is
 * shown whenever the hand is hidden or off-grid. A static quickbar event turns the hand image on
 * or off.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent (typeof(CanvasGroup))]
public class UIPilotCursor : UIFollowMouse
{

    [SerializeField]
    private Image _image;

    [SerializeField]
    Sprite _hoverSprite;

    [SerializeField]
    Sprite _clickSprite;

    [SerializeField] bool disableSystemCursor = true;

    /// <summary>
    /// The hand counts as toggled on exactly when its Image is enabled, which
    /// OnPilotHandToggledByQuickbar sets.
    /// </summary>
    bool HandIsToggled()
    {
        return _image.enabled;
    }



    // Margins are based on maximum and minimum normalised cartesian coordinates that are transformed at canvas scaler manager...

    [SerializeField]
    Vector3 _minPos_screen = Vector3.zero;
    /// <summary>
    /// These two corners bound both the clamp, applied to anchoredPosition, and the off-grid test,
    /// applied to raw mouse pixels.
    /// </summary>
    [SerializeField]
    Vector3 _maxPos_screen = Vector3.zero;

    [SerializeField]
    CanvasGroup _canvasGroup;

    /// <summary>
    /// Alpha used off-grid; it defaults to 0, so the hand vanishes there unless it is set in the
    /// inspector.
    /// </summary>
    [SerializeField]
    float minAlpha;
    [SerializeField]
    float maxAlpha = 0.5f;

    [SerializeField]
    bool IsOffGrid;

    /// <summary>
    /// Returns the result of the last OffGridAlphaUpdate, overridden to false while the FMC camera
    /// is focused.
    /// </summary>
    virtual protected bool GetIsOffGrid()
    {
        return IsOffGrid && !FMCCameraFocus.GetFMCFocused();
    }

    protected override void Awake()
    {
        base.Awake();
        _image = GetComponent<Image>();
        _canvasGroup = GetComponent<CanvasGroup>();
        // TrackMouse sets Cursor.visible again from the first physics step on.
        Cursor.visible = !disableSystemCursor;
    }

    void Start()
    {
        // Paired with the removal in OnDestroy, so the static event stops calling this cursor once
        // it is destroyed.
        UIQuickbarPilotHandButton.OnQuickbarTogglePilotHand += OnPilotHandToggledByQuickbar;
    }

    void OnDestroy()
    {
        UIQuickbarPilotHandButton.OnQuickbarTogglePilotHand -= OnPilotHandToggledByQuickbar;
    }

    protected override void FixedUpdate()
    {
        // TrackMouse, run inside base.FixedUpdate, reads IsOffGrid before OffGridAlphaUpdate
        // refreshes it, so cursor visibility follows the previous step's result.
        base.FixedUpdate();
        UpdateSpriteOnClick();
        OffGridAlphaUpdate();
    }

    virtual protected void UpdateSpriteOnClick()
    {
        bool click = Input.GetMouseButton(0);
        _image.sprite = click ? _clickSprite : _hoverSprite;
    }

    protected override void TrackMouse()
    {
        base.TrackMouse();
        LimitPilotCursorPositionBounds();
        // The system pointer takes over whenever the hand is hidden or the mouse is outside the
        // rectangle.
        SetMouseVisibility(GetIsOffGrid() || !HandIsToggled());
    }

    virtual protected void SetMouseVisibility(bool x)
    {
        Cursor.visible = x;
    }

    // Restrict the Pilot Cursor object to stay on corners and edges of the screen...
    virtual protected void LimitPilotCursorPositionBounds()
    {
        if (!FMCCameraFocus.GetFMCFocused())
        {

            Vector3 _pos = _rectT.anchoredPosition;

            // Example: with min (0,0) and max (800,600), an offset position of (900,-20) becomes
            // (800,0).
            _pos.x = Mathf.Clamp(_pos.x, _minPos_screen.x, _maxPos_screen.x);
            _pos.y = Mathf.Clamp(_pos.y, _minPos_screen.y, _maxPos_screen.y);

            _rectT.anchoredPosition = _pos;
        }
    }

    virtual protected void OffGridAlphaUpdate()
    {
        // check if the pilot cursor is off grid (intended as:
        // the mouse is hovering over the fmc screen button boxes and
        // underneath the fmc panel.)

        bool offGridRight = GetMousePos2D().x > _maxPos_screen.x;
        // These tests use the raw mouse position without _offset, whereas the clamp works on the
        // offset position.
        bool offGridUp = GetMousePos2D().y > _maxPos_screen.y;
        bool offGridLeft = GetMousePos2D().x < _minPos_screen.x;
        bool offGridDown = GetMousePos2D().y < _minPos_screen.y;

        bool offGrid = offGridRight || offGridUp || offGridLeft || offGridDown;
        // While the FMC camera is focused the cursor never counts as off-grid, so it keeps
        // maxAlpha.
        offGrid &= !FMCCameraFocus.GetFMCFocused();

        if (offGrid)
        {
            _canvasGroup.alpha = minAlpha;
        }
        else
        {
            _canvasGroup.alpha = maxAlpha;
        }

        // Stored for GetIsOffGrid, which TrackMouse reads on the next step.
        IsOffGrid = offGrid;
    }

    virtual protected void OnPilotHandToggledByQuickbar(bool t)
    {
        _image.enabled = t;
    }

}
