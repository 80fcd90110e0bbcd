/*
 * Wraps a list of airport records, which starts empty rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public sealed class AirportsJSWrapper
{
    public List<AirportJSON> airports = new List<AirportJSON>();
}
