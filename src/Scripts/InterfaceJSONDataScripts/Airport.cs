/*
 * Holds one airport record as strings throughout, so numeric values such as latitude_deg or
 * elevation_ft must be parsed before any arithmetic, and empty text is kept as it arrives.
 */
using UnityEngine;

[System.Serializable]
public class AirportJSON : FMCDataJS
{
    public string id;
    public string ident;
    public string type;
    public string name;
    public string latitude_deg;
    public string longitude_deg;
    public string elevation_ft;
    public string continent;
    public string iso_country;
    public string iso_region;
    public string municipality;
    public string scheduled_service;
    public string gps_code;
    public string iata_code;
    public string local_code;
    public string home_link;
    public string wikipedia_link;
    public string keywords;
}
