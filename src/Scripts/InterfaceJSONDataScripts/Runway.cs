/*
 * Defines a runway record made of string properties. Some describe the runway as a whole, and the
 * le_ and he_ groups describe its two ends. copy overwrites every declared property from another
 * record. RunwaysJSWrapper holds a list of these records.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The values live in auto-properties rather than fields, and Unity's JsonUtility handles fields
/// only, so it would not populate them.
/// </summary>
public class RunwayJS : FMCDataJS
{
    public string id { get; set; }
    public string airport_ref { get; set; }
    public string airport_ident { get; set; }
    public string length_ft { get; set; }
    public string width_ft { get; set; }
    public string surface { get; set; }
    public string lighted { get; set; }
    public string closed { get; set; }

    public string le_ident { get; set; }
    public string le_latitude_deg { get; set; }
    public string le_longitude_deg { get; set; }
    public string le_elevation_ft { get; set; }
    public string le_heading_degT { get; set; }
    public string le_displaced_threshold_ft { get; set; }

    public string he_ident { get; set; }
    public string he_latitude_deg { get; set; }
    public string he_longitude_deg { get; set; }
    public string he_elevation_ft { get; set; }
    public string he_heading_degT { get; set; }
    public string he_displaced_threshold_ft { get; set; }

    /// <summary>
    /// Assigns each string reference, and strings are immutable, so later changes to either record
    /// do not affect the other. A null copyFrom throws on the first read.
    /// </summary>
    public void copy(RunwayJS copyFrom)
    {
        id = copyFrom.id;
        airport_ref = copyFrom.airport_ref;
        airport_ident = copyFrom.airport_ident;
        length_ft = copyFrom.length_ft; 
        width_ft = copyFrom.width_ft;
        surface = copyFrom.surface; 
        lighted = copyFrom.lighted;
        closed = copyFrom.closed;
        
        le_ident = copyFrom.le_ident;
        le_latitude_deg = copyFrom.le_latitude_deg;
        le_longitude_deg = copyFrom.le_longitude_deg;
        le_elevation_ft = copyFrom.le_elevation_ft;
        le_heading_degT = copyFrom.le_heading_degT;
        le_displaced_threshold_ft = copyFrom.le_displaced_threshold_ft;

        he_ident = copyFrom.he_ident;
        he_latitude_deg = copyFrom.he_latitude_deg;
        he_longitude_deg = copyFrom.he_longitude_deg;
        he_elevation_ft = copyFrom.he_elevation_ft;
        he_heading_degT = copyFrom.he_heading_degT;
        he_displaced_threshold_ft = copyFrom.he_displaced_threshold_ft;
    }

}

/// <summary>
/// Groups runways under a single Runways member.
/// </summary>
public class RunwaysJSWrapper
{
    /// <summary>
    /// Created empty, so it is never null before runways are added.
    /// </summary>
    public List<RunwayJS> Runways = new List<RunwayJS>();
}
