/*
 * Maps one navaid record from JSON using Newtonsoft attributes, which bind the snake_case keys to
 * the properties.
 */
using Newtonsoft.Json;
using System;
using System.CodeDom;
using UnityEngine;

public class NavaidJS
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("filename")]
    public string Filename { get; set; }

    [JsonProperty("ident")]
    public string Ident { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }

    /// <summary>
    /// Nullable, so a JSON null or a missing key leaves null here instead of zero.
    /// </summary>
    [JsonProperty("frequency_khz")]
    public int? FrequencyKHz { get; set; }

    [JsonProperty("latitude_deg")]
    public double? LatitudeDeg { get; set; }

    [JsonProperty("longitude_deg")]
    public double? LongitudeDeg { get; set; }

    [JsonProperty("elevation_ft")]
    public int? ElevationFt { get; set; }

    [JsonProperty("iso_country")]
    public string IsoCountry { get; set; }

    /// <summary>
    /// The DME fields and the slaved variation are kept as raw strings, so any numeric use has to
    /// parse them first.
    /// </summary>
    [JsonProperty("dme_frequency_khz")]
    public string DmeFrequencyKHz { get; set; }

    [JsonProperty("dme_channel")]
    public string DmeChannel { get; set; }

    [JsonProperty("dme_latitude_deg")]
    public string DmeLatitudeDeg { get; set; }

    [JsonProperty("dme_longitude_deg")]
    public string DmeLongitudeDeg { get; set; }

    [JsonProperty("dme_elevation_ft")]
    public string DmeElevationFt { get; set; }

    [JsonProperty("slaved_variation_deg")]
    public string SlavedVariationDeg { get; set; }

    /// <summary>
    /// Unlike the slaved variation above, this value is read as a nullable number.
    /// </summary>
    [JsonProperty("magnetic_variation_deg")]
    public double? MagneticVariationDeg { get; set; }

    /// <summary>
    /// This key is camelCase, unlike the snake_case keys around it.
    /// </summary>
    [JsonProperty("usageType")]
    public string UsageType { get; set; }

    [JsonProperty("power")]
    public string Power { get; set; }

    [JsonProperty("associated_airport")]
    public string AssociatedAirport { get; set; }

}
