/*
 * Holds fixed weight, size, capacity and code values for one of two aircraft types, filled by a
 * constructor that calls the matching configure method, which also configures the owned
 * PerformanceProfile. _ZFW_KG, _DOW_KG, _OEW_KG and MAC_length_m have setters so callers can
 * change them later; the arm values and MAC_length_m start the same for both types.
 */
using UnityEngine;

public sealed class AircraftProfile
{
    public enum AircraftType
    {
        A320,
        A321
    }

    public float _MAX_FUEL_KGS;
    public float _TOW;
    public float _LAW;
    public float _MTOW_KG;
    public float _MLAW_KG;
    /// <summary>
    /// Private, so these are reached only through the Get/Set pairs below.
    /// </summary>
    float _ZFW_KG;
    float _OEW_KG;
    public float _WINGSPAN_m;
    public float _LENGTH_m;
    public float _HEIGHT_m;
    public int _PAX_CAP;
    public float _CARGO_CAP_KG;
    public string _ICAO_CODE;
    public string _IATA_CODE;
    public string _aircraftName = "Airbus Default";
    /// <summary>
    /// This 42600 stays only if the constructor's switch matches no case; both configure methods
    /// overwrite it.
    /// </summary>
    float _DOW_KG = 42600f;

    PerformanceProfile performance = new PerformanceProfile();

    float MAC_length_m = 4.19f;
    float fuel_max_kgs = 24210f;

    /// <summary>
    /// Neither configure method sets the arms, so A320 and A321 share them, and they have no
    /// setters.
    /// </summary>
    float pax_arm_m = 17.00f;
    float DOW_arm_m = 15.50f;
    float cargo_arm_m = 20.00f;
    float LEMAC_arm_m = 14.00f;

    /// <summary>
    /// An enum value outside A320 and A321, such as (AircraftType)5, skips both cases: numeric
    /// fields without initializers stay 0, _aircraftName stays "Airbus Default" and performance is
    /// left unconfigured.
    /// </summary>
    public AircraftProfile(AircraftType aircraftType)
    {
        switch (aircraftType)
        {
            case AircraftType.A320:
                ConfigureA320();
                break;
            case AircraftType.A321:
                ConfigureA321();
                break;
        }
    }

    /// <summary>
    /// Gives the same values as AircraftProfile(AircraftType.A320).
    /// </summary>
    public AircraftProfile()
    {
        ConfigureA320();
    }

    public float GetZFW_KG()
    {
        return _ZFW_KG;
    }

    public void SetZFW_KG(float kg)
    {
        _ZFW_KG = kg;
    }
    public float GetDOW_KG()
    {
        return _DOW_KG;
    }
    public void SetDOW_KG(float dow_kg)
    {
        _DOW_KG = dow_kg;
    }

    public float GetOEW_KG()
    {
        return _OEW_KG;
    }
    public void SetOEW_KG(float oew_kg)
    {
        _OEW_KG = oew_kg;
    }

    public float GetMAC_length_m()
    {
        return MAC_length_m;
    }
    public void SetMAC_length_m(float m)
    {
        MAC_length_m = m;
    }

    public float GetMaxFuel_kgs()
    {
        return _MAX_FUEL_KGS;
    }

    public float GetPaxArm_m()
    {
        return pax_arm_m;
    }

    public float GetDOWArm_m()
    {
        return DOW_arm_m;
    }
    public float GetCargoArm_m()
    {
        return cargo_arm_m;
    }
    public float GetLEMACArm_m()
    {
        return LEMAC_arm_m;
    }

    void ConfigureA320()
    {
        _aircraftName = "Airbus A320-200";
        _MAX_FUEL_KGS = 24_210f;
        _MTOW_KG = 78_000f;
        _MLAW_KG = 66_000f;
        _ZFW_KG = 61_000f;
        _DOW_KG = 42_600f;
        _OEW_KG = 42_500f;

        _WINGSPAN_m = 34.1f;
        _LENGTH_m = 37.57f;
        _HEIGHT_m = 11.76f;
        _PAX_CAP = 180;
        _CARGO_CAP_KG = 7500f;
        _ICAO_CODE = "A320";
        _IATA_CODE = "320";
        performance.ConfigureA320();
    }

    /// <summary>
    /// Differs from ConfigureA320 in weights, length, capacities and codes; wingspan and height are
    /// the same.
    /// </summary>
    void ConfigureA321()
    {
        _aircraftName = "Airbus A321-200";
        _MAX_FUEL_KGS = 30_030f;
        _MTOW_KG = 93_500f;
        _MLAW_KG = 77_800f;
        _ZFW_KG = 69_400f;
        _DOW_KG = 48_600f;
        _OEW_KG = 48_500f;

        _WINGSPAN_m = 34.1f;
        _LENGTH_m = 44.51f;
        _HEIGHT_m = 11.76f;
        _PAX_CAP = 220;
        _CARGO_CAP_KG = 9700f;
        _ICAO_CODE = "A321";
        _IATA_CODE = "321";
        performance.ConfigureA321();
    }

}
