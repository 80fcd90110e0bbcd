/*
 * Describes how a query should run: the FMC button channel it belongs to, whether it only verifies
 * or feeds input, and what kind of item it targets. Static factories build preset combinations for
 * searching airports, entering airports and entering departure runways.
 */
using UnityEngine;

/// <summary>
///  This class contains instructions as to how the FMC Data Query System should query for data. 
/// </summary>
public sealed class FMCQuerySettings
{
    public enum QueryMode
    {
        None, Verification, Input
    }

    public FmclrButton.FmcFunc channel;
    /// <summary>
    /// Verification is the field default, but the constructor always overwrites it.
    /// </summary>
    public QueryMode queryMode = QueryMode.Verification;
    public QueryType _queryType = QueryType.Undefined;

    public enum QueryType
    {
        Undefined, Airport, RWY, NAVAID
    }

    public FMCQuerySettings(FmclrButton.FmcFunc ch, QueryMode mode, QueryType _type)
    {
        channel = ch; queryMode = mode; _queryType = _type;
    }

    //search for any airport
    public static FMCQuerySettings GetAirportSearchSettings()
    {
        return new FMCQuerySettings(FmclrButton.FmcFunc.None, QueryMode.Verification, QueryType.Airport);
    }

    //search for airports to input
    public static FMCQuerySettings GetAirportsInputSettings()
    {
        return new FMCQuerySettings(FmclrButton.FmcFunc.SetDepartureArrival, QueryMode.Input, QueryType.Airport);
    }

    /// <summary>
    /// A call with no arguments binds to the parameterless overload above, so this default only
    /// applies when a channel is passed.
    /// </summary>
    public static FMCQuerySettings GetAirportsInputSettings(FmclrButton.FmcFunc defaultCh = FmclrButton.FmcFunc.SetDepartureArrival)
    {
        return new FMCQuerySettings(defaultCh, QueryMode.Input, QueryType.Airport);
    }

    public static FMCQuerySettings GetDepRunwayInputSettings(FmclrButton.FmcFunc defaultCh = FmclrButton.FmcFunc.SetRunway) { 
        return new FMCQuerySettings(defaultCh, QueryMode.Input, QueryType.RWY);
    }
}
