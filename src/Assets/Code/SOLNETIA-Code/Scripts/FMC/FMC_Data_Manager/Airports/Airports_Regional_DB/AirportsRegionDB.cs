/*
 * Unity asset that stores a chosen country and a JSON file path, set in the inspector and read
 * through getters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Airports Region DB", menuName = "Airports/Databases/Airports Region DB")]
public class AirportsRegionDB : ScriptableObject
{
    /// <summary>
    /// Unity saves enums as integers, so reordering or inserting members changes the meaning of
    /// saved values.
    /// </summary>
    public enum Country { 
        None,USA, 
        KSA,
        EGY,
        GER
    }

    //output:
    [SerializeField] Country country = Country.KSA;
    [SerializeField] string jsonPath = @"Assets/Code/SOLNETIA-Code/JSON/Aerodromes/AirportsJSon.json";

    public Country GetCountry() { return country; }
    public string GetJsonPath() { return jsonPath; }
}
