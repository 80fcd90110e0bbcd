/*
 * Moves a UI element to the mouse position plus a fixed offset on every physics step; subclasses
 * override the virtual steps to change how the position is read or applied.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIFollowMouse : MonoBehaviour
{
    [SerializeField, Header("Offset from Mouse 2D")]
    Vector3 _offset = Vector3.zero;

    [Header("Auto-set")]
    [SerializeField] protected RectTransform _rectT;

    protected virtual void Awake()
    {
        _rectT = GetComponent<RectTransform>();
    }

    protected virtual void FixedUpdate()
    {
        TrackMouse();
    }

    protected virtual void TrackMouse()
    {
        // Input.mousePosition is in screen pixels from the bottom-left with z of zero, and the sum
        // is written straight into anchoredPosition.
        _rectT.anchoredPosition = GetMousePos2D() + _offset;
    }

    protected virtual Vector3 GetMousePos2D()
    {
        return Input.mousePosition;
    }

}
