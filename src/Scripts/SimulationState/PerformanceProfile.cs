/*
 * Holds public performance figures that stay at their default values until one of two Configure
 * methods overwrites them with fixed constants. The two configurations differ only in _ENGINE_TYPE
 * and _RANGE_M; _MAX_CRUISE_KNOTS, _MAX_ALTITUDE_FEET, _CLIMB_RATE_FEET and _NUMBER_OF_ENGINES are
 * identical.
 */
using UnityEngine;


public class PerformanceProfile
{
    public float _MAX_CRUISE_KNOTS;
    public float _MAX_ALTITUDE_FEET;
    public float _CLIMB_RATE_FEET;
    public float _RANGE_M;
    public string _ENGINE_TYPE;
    public int _NUMBER_OF_ENGINES;
    public void ConfigureA320()
    {
        _ENGINE_TYPE = "CFM56-5B4";
        _NUMBER_OF_ENGINES = 2;
        _RANGE_M = 3300f;
        _MAX_CRUISE_KNOTS = 470;
        _MAX_ALTITUDE_FEET = 39800f;
        _CLIMB_RATE_FEET = 2400;
    }
    public void ConfigureA321()
    {
        _ENGINE_TYPE = "CFM56-5B3";
        _NUMBER_OF_ENGINES = 2;
        _RANGE_M = 5950f;
        _MAX_CRUISE_KNOTS = 470;
        _MAX_ALTITUDE_FEET = 39800f;
        _CLIMB_RATE_FEET = 2400;
    }
}
