/*
 * Tints this object's Image whenever Sun.OnSunRotation fires, blending a day color toward a night
 * color as the passed vector aligns less with the camera's down direction. Colors come from local
 * fields or, if useGlobalTexAmbientColors is set, from GlobalTexEnvironmentalLighting.Instance,
 * which Start adds to this object when missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class EnvironmentalTexAmbientLighting : MonoBehaviour
{
    public bool useGlobalTexAmbientColors = false;
    [RangeAttribute(-1f, 1f)]
    [SerializeField] private float inverter01 = 1f;
    [SerializeField] Image cloudImage;
    [SerializeField] Color defaultCol = Color.white;
    [SerializeField] Color dimColor = Color.grey;
    [Range(00, 100f)]
    [SerializeField] private float lerpRate = 1f;

    [Range(0, 1f)]
    [SerializeField] private float maxCloudAlpha = .75f;
    public Color GetColor(string dayOrNight)
    {
        dayOrNight = dayOrNight.ToLower();
        Color cloudColor = dayOrNight == "day" ? defaultCol : dimColor;
        // Lowercased input other than "day" selects the night colors, and the global instance is
        // read either way.
        Color texColor = dayOrNight == "day" ? GlobalTexEnvironmentalLighting.Instance.GetDayColor() : GlobalTexEnvironmentalLighting.Instance.GetNightColor();
        return useGlobalTexAmbientColors ? texColor : cloudColor;
    }

    void Awake()
    {
        cloudImage = GetComponent<Image>();
    }

    // Start is called before the first frame update
    void Start()
    {
        if (GlobalTexEnvironmentalLighting.Instance == null)
        {
            GlobalTexEnvironmentalLighting.Instance = gameObject.AddComponent<GlobalTexEnvironmentalLighting>();
        }
        Sun.OnSunRotation += OnSunRotation;
    }

    private void OnDestroy()
    {
        Sun.OnSunRotation -= OnSunRotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SetAmbientColor(Color col)
    {
        cloudImage.color = col;
    }

    void OnSunRotation(Vector3 vec)
    {
        // With inverter01 at 1 and lerpRate at 1, dot 1 gives factor 0 (day color) and dot 0 or
        // below gives factor 1 (night color); Color.Lerp clamps its factor, so a lerpRate above 1
        // reaches the night color sooner.
        var dot = Vector3.Dot(vec, -Camera.main.transform.up * inverter01);
        Color lerpedColor = Color.Lerp(GetColor("day"), GetColor("night"),
            lerpRate * (1f - Mathf.Clamp01(dot)));
        SetAmbientColor(lerpedColor);
    }
}
