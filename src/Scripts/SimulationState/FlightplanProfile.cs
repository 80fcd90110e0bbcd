/*
 * Holds one flight plan's route, performance, weight and fuel entries as plain fields with getters
 * and setters, and turns raw text typed into FMC pages into those fields. SetData picks the target
 * field or fields by the FmclrButton.FmcFunc channel, parses the text, often as slash-separated
 * parts with FMCStringUtility and FMCRegex, and logs each edit. Erase clears the string entries
 * for some channels, and GetDataString reads back the airports. Parse errors are not caught here,
 * so a bad entry throws out of SetData before its edit log is written.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class FlightplanProfile
{
    // private payload data
    private int cruiseFL;
    private int _groundTemperature = 0;
    private int flexTemp;
    private int CruiseTemp;
    private int _tropoAltitude = 0;
    private int _transAltitude = 0;
    private int _engOutAccAltitude = 0;
    private int takeOffFlaps = 0;
    /// <summary>
    /// The FLAPS/THS entry writes the same parsed trim to this field and to
    /// takeoffTrimHorizontalStabilizer, and only the latter has a getter, GetTHS.
    /// </summary>
    private float takeoffTrim = 0f;
    private float takeoffTrimHorizontalStabilizer = 0f;
    private float blockFuel = 0.0f;
    private float taxiFuel = 0.0f;
    public float _flightStraightLineDistance;
    private int _v1 = 0;
    private int _vr = 0;
    private int _v2 = 0;
    private float _cargo_kg;
    private float trip_fuel;
    private int trip_time_minutes;
    public int alternate_time_minutes;
    public float alternate_fuel;
    public float final_fuel;
    public int final_time_minutes;
    private float zeroFuelWeight;
    private float zeroFuelWeightCG;

    // save data
    public string _flightNumber = "SVA123";
    public string _departureAirport = "";
    public string _arrivalAirport = "";
    private string _alternateAirport = "";

    private string _CoRouteID = "";
    private string _CoRouteDep = "";
    private string _CoRouteArr = "";
    public string _departureRunway = "";

    private string _AltCoRouteID = "";
    private string _AltCoRouteDep = "";
    private string _AltCoRouteArr = "";

    private string _departureSID = "";
    private string _arrivalSTAR = "";
    private string _departure_sid_trans = "";
    private int _costIndex = 65;
    private int _paxCount = 7;
    /// <summary>
    /// Per-passenger weight in kilograms defaults to 104; its setter is private, so outside code
    /// can only read it.
    /// </summary>
    private float _pax_wgt_kg_single = 104f;
    #region data_retrieval_methods
    public string GetFlightNumber()
    {
        return _flightNumber;
    }
    public string GetDepartureAirport()
    {
        return _departureAirport;
    }
    public string GetArrivalAirport()
    {
        return _arrivalAirport;
    }
    public string GetAlternateAirport()
    {
        return _alternateAirport;
    }
    public void SetAlternateAirport(string ICAO)
    {
        _alternateAirport = ICAO;
    }
    public string GetCoRouteID()
    {
        return _CoRouteID;
    }

    public string GetCoRouteDep()
    {
        return _CoRouteDep;
    }

    public string GetCoRouteArr()
    {
        return _CoRouteArr;
    }

    public void SetCoRouteID(string _id, string coDep, string coArr)
    {
        _CoRouteID = _id;
        _CoRouteDep = coDep;
        _CoRouteArr = coArr;
    }
    public string GetDepartureRunway()
    {
        return _departureRunway;
    }

    public void SetDepartureRunway(string rwy)
    {
        _departureRunway = rwy;
    }

    public string GetAltCoRouteID()
    {
        return _AltCoRouteID;
    }

    public string GetAltCoRouteDep()
    {
        return _AltCoRouteDep;
    }

    public string GetAltCoRouteArr()
    {
        return _AltCoRouteArr;
    }

    public void SetAltCoRouteID(string _id, string coDep, string coArr)
    {
        _AltCoRouteID = _id;
        _AltCoRouteDep = coDep;
        _AltCoRouteArr = coArr;
    }

    public string GetDepartureSID()
    {
        return _departureSID;
    }

    public void SetDepartureSID(string sid)
    {
        _departureSID = sid;
    }

    public string GetArrivalSTAR()
    {
        return _arrivalSTAR;
    }

    public void SetArrivalSTAR(string star)
    {
        _arrivalSTAR = star;
    }

    public string GetDepartureSID_trans()
    {
        return _departure_sid_trans;
    }

    public void SetDepartureSID_trans(string trans)
    {
        _departure_sid_trans = trans;
    }

    // Data handling
    public int GetCruiseFL()
    {
        return cruiseFL;
    }
    public string GetCruiseFLFormatted()
    {
        // Integer division drops the last two digits before "FL" is prefixed: 35000 gives "FL350",
        // and 35050 also gives "FL350".
        return (cruiseFL / 100).ToString().Insert(0, "FL");
    }
    public void SetCruiseFL(int FL)
    {
        // Stored as given; SetData's cruise entry passes feet (the level times 100), which is the
        // unit GetCruiseFLFormatted divides back down.
        cruiseFL = FL;
    }
    public int GetGroundTemperature()
    {
        return _groundTemperature;
    }
    public void SetGroundTemp(int temp)
    {
        _groundTemperature = temp;
    }

    public int GetFlexTemp()
    {
        return flexTemp;
    }
    public void SetFlexTemp(int temp)
    {
        flexTemp = temp;
    }

    public int GetCruiseTemp()
    {
        return CruiseTemp;
    }
    public void SetCruiseTemp(int temp)
    {
        CruiseTemp = temp;
    }
    public int GetTropoAltitude()
    {
        return _tropoAltitude;
    }
    public void SetTropoAltitude(int tropo)
    {
        _tropoAltitude = tropo;
    }

    public int GetTransAltitude()
    {
        return _transAltitude;
    }
    public void SetTransAltitude(int trans)
    {
        _transAltitude = trans;
    }

    public int GetEngOutAccAltitude()
    {
        return _engOutAccAltitude;
    }
    public void SetEngOutAccAAltitude(int accAlt)
    {
        _engOutAccAltitude = accAlt;
    }

    public int GetTakeoffFlaps()
    {
        return takeOffFlaps;
    }
    public void SetTakeoffFlaps(int flap)
    {
        takeOffFlaps = flap;
    }
    public void SetTakeoffTrim(float t)
    {
        takeoffTrim = t;
    }
    public float GetTHS()
    {
        return takeoffTrimHorizontalStabilizer;
    }
    public void SetTHS(float _ths)
    {
        takeoffTrimHorizontalStabilizer = _ths;
    }
    public float GetBlockFuel()
    {
        return blockFuel;
    }
    public void SetBlockFuel(float block)
    {
        blockFuel = block;
    }
    public float GetTaxiFuel()
    {
        return taxiFuel;
    }
    public void SetTaxiFuel(float taxi)
    {
        taxiFuel = taxi;
    }
    public int GetCostIndex()
    {
        return _costIndex;
    }
    public void SetCostIndex(int cost)
    {
        _costIndex = cost;
    }
    public int GetV1()
    {
        return _v1;
    }
    public void SetV1(int v1)
    {
        _v1 = v1;
    }
    public int GetVR()
    {
        return _vr;
    }
    public void SetVR(int vr)
    {
        _vr = vr;
    }
    public int GetV2()
    {
        return _v2;
    }
    public void SetV2(int v2)
    {
        _v2 = v2;
    }
    public int GetPaxCount()
    {
        return _paxCount;
    }
    public void SetPaxCount(int px)
    {
        _paxCount = px;
    }
    public float GetSinglePaxWeightKg()
    {
        return _pax_wgt_kg_single;
    }
    void SetPaxWeightKg(float kg)
    {
        _pax_wgt_kg_single = kg;
    }
    public float GetCargo_kg()
    {
        return _cargo_kg;
    }
    public void SetCargo_kg(float kg)
    {
        _cargo_kg = kg;
    }
    public float GetTrip_fuel()
    {
        return trip_fuel;
    }
    public void SetTrip_fuel(float fuel)
    {
        trip_fuel = fuel;
    }
    public int GetTripTimeMinutes()
    {
        return trip_time_minutes;
    }
    public void SetTripTimeMinutes(int time)
    {
        trip_time_minutes = time;
    }
    public int GetAlternateTimeMinutes()
    {
        return alternate_time_minutes;
    }
    public void SetAlternateTimeMinutes(int time)
    {
        alternate_time_minutes = time;
    }
    public float GetAlternateFuel()
    {
        return alternate_fuel;
    }
    public void SetAlternateFuel(float fuel)
    {
        alternate_fuel = fuel;
    }
    public float GetFinalFuel()
    {
        return final_fuel;
    }
    public void SetFinalFuel(float final)
    {
        final_fuel = final;
    }
    public int GetFinalTimeMinutes()
    {
        return final_time_minutes;
    }
    public void SetFinalTimeMinutes(int time)
    {
        final_time_minutes = time;
    }
    public float GetZeroFuelWeight()
    {
        return zeroFuelWeight;
    }
    public float GetZeroFuelWeightCG()
    {
        return zeroFuelWeightCG;
    }
    public void SetZeroFuelWeight(float zfw)
    {
        zeroFuelWeight = zfw;
    }
    public void SetZeroFuelWeightCG(float cg)
    {
        zeroFuelWeightCG = cg;
    }
    #endregion

    #region data_writing_methods
    public void SetData(FmclrButton.FmcFunc channel, string input)
    {
        // Split once for every channel, but only the cruise, trip, ZFW, alternate and final cases
        // read the parts, each using indexes 0 and 1.
        string[] separatedInputs = FMCStringUtility.Separate(input, '/');
        // This is the text shown in the closing edit log. It stays the raw input unless a case
        // swaps in a summary, which only the FLAPS/THS and ZFW cases do.
        string customLog = input;

        switch (channel)
        {
            case FmclrButton.FmcFunc.SetDepartureArrival:
                // The first two airport matches become departure and arrival in that order, and
                // any further matches are ignored. With no match, airports[0] throws
                // ArgumentOutOfRangeException and nothing changes. With exactly one match, the
                // departure is already written when airports[1] throws.
                var airports = Regex.Matches(input, FMCRegex._airportRegex);
                _departureAirport = airports[0].Value;
                _arrivalAirport = airports[1].Value;

                Debug.Log("Test apply: " + _departureAirport + " & " + _arrivalAirport);
                break;
            case FmclrButton.FmcFunc.SetDepartureAirport:
                _departureAirport = input;
                break;
            case FmclrButton.FmcFunc.SetArrivalAirport:
                _arrivalAirport = input;
                break;
            case FmclrButton.FmcFunc.SetAlternateAirport:
                _alternateAirport = input;
                break;
            case FmclrButton.FmcFunc.SetRunway:
                _departureRunway = input;
                break;
            case FmclrButton.FmcFunc.SetDepSid:
                _departureSID = input;
                break;
            case FmclrButton.FmcFunc.SetCostIndex:
                // int.Parse throws FormatException on non-numeric text and OverflowException past
                // the int range. Either way the field keeps its old value and the edit log is
                // skipped, and the same holds for every Parse call below.
                _costIndex = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetCruiseTemp:
                // Both the cruise level and the temperature are written only when the utility
                // accepts the first slash part as a flight level. Otherwise the entry is ignored,
                // yet the closing log still reports it as written.
                if(FMCStringUtility.GetCruiseAltitudeFromValidFlightLevelString(separatedInputs[0], out int flValue))
                {
                    // A returned level of 350 is stored as 35000, which GetCruiseFLFormatted shows
                    // as "FL350".
                    this.cruiseFL = flValue * 100;
                    // The temperature is parsed after cruiseFL is set, so a bad temperature part
                    // leaves the new level in place.
                    this.CruiseTemp = int.Parse(separatedInputs[1]);
                }
                break;
            case FmclrButton.FmcFunc.SetFlightNumber:
                _flightNumber = input;
                break;
            case FmclrButton.FmcFunc.SetTransitionAltitude:
                _transAltitude = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetEngineOutAcc:
                _engOutAccAltitude = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetFlexTemp:
                flexTemp = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetGroundTemp:
                _groundTemperature = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetTropo:
                _tropoAltitude = int.Parse(input);
                break;
            case FmclrButton.FmcFunc.SetCoRoute:
                // Inserting a slash after the fourth character splits the ID into its first four
                // characters and the rest, which are stored as departure and arrival beside the
                // whole ID; for example, "ABCDWXYZ" gives "ABCD" and "WXYZ". Input shorter than
                // four characters makes Insert throw ArgumentOutOfRangeException.
                var coRouArray = FMCStringUtility.Separate(input.Insert(4, "/"), '/');
                SetCoRouteID(input, coRouArray[0], coRouArray[1]);
                break;
            case FmclrButton.FmcFunc.SetAltnCorte:
                // The alternate company route is the coRteIdRegex match that follows a slash, with
                // the slash trimmed off. With no match, Value is empty, so the Insert below throws
                // ArgumentOutOfRangeException. A match is then split after its fourth character,
                // as in the company route case.
                string altCoRoute = Regex.Match(input, "/" + FMCRegex.coRteIdRegex).Value.TrimStart('/');
                var altCoRouArray = FMCStringUtility.Separate(altCoRoute.Insert(4, "/"), '/');
                SetAltCoRouteID(altCoRoute, altCoRouArray[0], altCoRouArray[1]);
                break;
            case FmclrButton.FmcFunc.SetV1:
                SetV1(int.Parse(input));
                break;
            case FmclrButton.FmcFunc.SetVr:
                SetVR(int.Parse(input));
                break;
            case FmclrButton.FmcFunc.SetV2:
                SetV2(int.Parse(input));
                break;
            case FmclrButton.FmcFunc.SetFlapsThs:
                // Flaps go to takeOffFlaps, and the one parsed trim value is written to both
                // takeoffTrim and the THS field.
                FMCStringUtility.ExtractFrom_FLAPS_THS(input, out int flaps, out string sign, out float trim);
                SetTakeoffFlaps(flaps);
                SetTakeoffTrim(trim);
                SetTHS(trim);
                customLog = string.Format("\nFlaps: {0} \nTrim: {1}", flaps, trim.ToString());
                break;
            case FmclrButton.FmcFunc.SetDepSidTrans:
                SetDepartureSID_trans(input);
                break;
            case FmclrButton.FmcFunc.SetTaxiFuel:
                SetTaxiFuel(float.Parse(input));
                break;
            case FmclrButton.FmcFunc.SetBlockFuel:
                SetBlockFuel(float.Parse(input));
                break;
            case FmclrButton.FmcFunc.SetTripTime:
                // Slash part 0 is fuel and part 1 is a time that the utility turns into minutes.
                // The fuel is stored before the time is converted.
                SetTrip_fuel(float.Parse(separatedInputs[0]));
                Debug.Log("Set trip fuel to " + separatedInputs[0] + " in FP.");
                string timeString = separatedInputs[1];
                SetTripTimeMinutes(FMCStringUtility.GetMinutesFromZuluFormat(timeString));
                break;
            case FmclrButton.FmcFunc.SetZfwZfwcg:
                // Both numbers are parsed before either is stored, so a bad CG leaves both the
                // weight and the CG unchanged.
                float zfw = float.Parse(separatedInputs[0]);
                float cg = float.Parse(separatedInputs[1]);
                SetZeroFuelWeight(zfw);
                SetZeroFuelWeightCG(cg);
                customLog = string.Format("Set ZFW to {0} and ZFWCG to {1}", zfw, cg);
                break;
            case FmclrButton.FmcFunc.SetAltnTime:
                // This uses the same fuel/time layout as the trip entry, but here the time is
                // converted and stored before the fuel is parsed.
                SetAlternateTimeMinutes(FMCStringUtility.GetMinutesFromZuluFormat(separatedInputs[1]));
                SetAlternateFuel(float.Parse(separatedInputs[0]));
                break;
            case FmclrButton.FmcFunc.SetFinalTime:
                SetFinalFuel(float.Parse(separatedInputs[0]));
                SetFinalTimeMinutes(FMCStringUtility.GetMinutesFromZuluFormat(separatedInputs[1]));
                break;
            default:
                // Unhandled channels only log an error; the edit log below still runs and reports
                // the input as written.
                Debug.LogError("Failed to write " + input + " to FP on channel: " + channel.ToString());
                break;
        }

        // Every case that does not throw reaches this point, including the ignored cruise entry
        // and unhandled channels.
        string log = "---------- FLIGHTPLAN EDITED ----------";
        log += "\nWrote " + customLog + " to " + channel.ToString() + " in flightplan.";
        log += "\n---------- ----------------- ----------";
        Debug.Log(log);
    }

    #endregion

    #region data_retrieval_methods
    /// <summary>
    /// Only the three single-airport channels return data; every other channel, SetDepartureArrival
    /// included, returns string.Empty.
    /// </summary>
    public string GetDataString(FmclrButton.FmcFunc channel)
    {
        switch (channel)
        {
            case FmclrButton.FmcFunc.SetDepartureAirport:
                return _departureAirport;
            case FmclrButton.FmcFunc.SetArrivalAirport:
                return _arrivalAirport;
            case FmclrButton.FmcFunc.SetAlternateAirport:
                return _alternateAirport;
            default:
                return string.Empty;
        }
    }

    #endregion
    /// <summary>
    /// Erases user input on specified var by FMCPageElement.
    /// </summary>
    /// <param name="_channel">
    /// This is an identifier. It relates to FMCPageElement.channel
    /// </param>
    public void Erase(FmclrButton.FmcFunc _channel)
    {
        // Only string entries are cleared; channels not listed, such as the numeric and fuel
        // entries, keep their values.
        switch (_channel)
        {
            case FmclrButton.FmcFunc.SetDepartureAirport:
                _departureAirport = "";
                Debug.Log("FP Erased _departureAirport");
                break;
            case FmclrButton.FmcFunc.SetArrivalAirport:
                _arrivalAirport = "";
                Debug.Log("FP Erased _arrivalAirport");
                break;
            case FmclrButton.FmcFunc.SetDepartureArrival:
                // Clearing the combined departure/arrival entry also clears the alternate airport.
                ClearAirports();
                break;
            case FmclrButton.FmcFunc.SetAlternateAirport:
                _alternateAirport = "";
                Debug.Log("FP Erased _alternateAirport");
                break;
            case FmclrButton.FmcFunc.SetRunway:
                _departureRunway = "";
                Debug.Log("FP Erased _departureRunway");
                break;
            case FmclrButton.FmcFunc.SetFlightNumber:
                // This sets an empty string rather than restoring the field's initial default.
                _flightNumber = "";
                Debug.Log("FP Erased _flightNumber");
                break;
            case FmclrButton.FmcFunc.SetCoRoute:
                // This clears the company route's ID, departure and arrival; the alternate company
                // route fields stay set.
                ClearCORTE();
                break;
            default:
                break;
        }
    }

    private void ClearAirports()
    {
        _departureAirport = "";
        Debug.Log("FP Erased _departureAirport");
        _arrivalAirport = "";
        Debug.Log("FP Erased _arrivalAirport");
        _alternateAirport = "";
        Debug.Log("FP Erased _alternateAirport");
    }

    private void ClearCORTE() 
    {
        _CoRouteID = "";
        Debug.Log("FP Erased _CoRouteID");
        _CoRouteDep = "";
        Debug.Log("FP Erased _CoRouteDep");
        _CoRouteArr = "";
        Debug.Log("FP Erased _CoRouteArr");
    }
}
