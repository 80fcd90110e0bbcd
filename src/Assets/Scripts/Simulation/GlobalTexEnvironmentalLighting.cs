/*
 * Exposes a day colour and a night colour set in the inspector through a static Instance assigned
 * in Awake; the last instance to wake replaces any earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalTexEnvironmentalLighting : MonoBehaviour
{
    public static GlobalTexEnvironmentalLighting Instance;
    [SerializeField] Color dayColor = Color.white;
    [SerializeField] Color nightColor = Color.cyan;

    public Color GetDayColor()
    {
        return dayColor;
    }
    public Color GetNightColor()
    {
        return nightColor;
    }
    void Awake()
    {
        Instance = this;
    }
}
