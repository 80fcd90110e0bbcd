/*
 * Scrolls the texture on an Image's material sideways. Each frame it writes uvSpeedX as the
 * _MainTex offset, then moves that offset on by uvSpeedAccel per second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CloudTexUVWarp : MonoBehaviour
{
    [SerializeField] Image cloudImage;
    [Range(0f, 1f)]
    [SerializeField] private float uvSpeedX = 2f;
    [SerializeField] private float uvSpeedAccel = 2f;

    [SerializeField] Material _material;

    Rect uvRect;

    void Awake()
    {
        cloudImage = GetComponent<Image>();
        uvRect = cloudImage.sprite.rect;
        _material = cloudImage.material;
    }

    // Update is called once per frame
    void Update()
    {
        if (_material != null)
        {
            _material.SetTextureOffset("_MainTex", new Vector2(uvSpeedX, 0f));
            ScrollUV(uvSpeedAccel);
        }
    }

    void ScrollUV(float rate)
    {
        // With uvSpeedAccel 2 at 60 frames per second, this adds about 0.033 per frame.
        uvSpeedX += rate * Time.deltaTime;
    }

}
