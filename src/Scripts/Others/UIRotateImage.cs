/*
 * Spins a UI element each physics step by _vec times the fixed timestep, so _vec is in degrees per
 * second: (0,0,90) turns it a quarter turn each second.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIRotateImage : MonoBehaviour
{
    [SerializeField] Vector3 _vec;

    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }


    private void FixedUpdate()
    {
        var newAngles = rectTransform.eulerAngles;
        newAngles += _vec * Time.deltaTime;
        rectTransform.eulerAngles = newAngles;
    }
}
