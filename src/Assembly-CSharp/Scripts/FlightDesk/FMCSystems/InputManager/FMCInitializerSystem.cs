/*
 * Fills an FMC with a random but internally consistent flight by building input strings and
 * sending each through FMCDataWriter.WriteToFP on its FMC channel. InitializeFMC_Random_Flight
 * picks airports from a regional airport list. Departure and arrival are submitted first, because
 * the runway, co-route and alternate are derived from them. Fuel figures build on each other from
 * trip to alternate, final and block. Passenger and cargo counts are set on the profile before the
 * zero-fuel weight is computed. Helpers pick random list entries and submit airports, runways,
 * speeds and flight numbers.
 */
using System; 
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Code.AMFMC_Code.Flight_Plan;
using TMPro;
using Random = UnityEngine.Random;


/// <summary>
/// Initalizes flight-related data into an FMC along with their respective WriteToFP calls.
/// </summary>
public class FMCInitializerSystem
{

    #region Random-initializers

    /// <summary>
    /// Order matters: the departure airport chosen here feeds the runway, co-route and alternate
    /// steps. The keypad is cleared and the page refreshed only at the end.
    /// </summary>
    public static void InitializeFMC_Random_Flight(){

        FlightplanProfile _flightplan = GlobalFlightData.Instance._flightplanProfile;
        AircraftProfile _aircraft = GlobalFlightData.Instance._aircraftProfile;

        // International airports only, gathered for the two region prefixes passed in; the same
        // list supplies departure, arrival and alternate.
        var _regional_airports = GetAirports(true, new string[]{"OE", "HE"});

        SubmitRandomFlightNumber();

        SubmitRandomDepartureArrivalAirports(_regional_airports, out var _dep_airport, out var _arr_airport);

        SubmitRandomDepartureRunway(_dep_airport);

        // Integer Random.Range excludes the upper bound, so the cost index is 35 to 85.
        int _cost_index = Random.Range(35, 86);
        SubmitInputAndWriteBackEnd(_cost_index.ToString(), FmclrButton.FmcFunc.SetCostIndex);

        SubmitInputAndWriteBackEnd("TEST1A", FmclrButton.FmcFunc.SetDepSid);

        //
        // Random cruise altitude & temperature
        // Random FL

        int _FL_index = Random.Range(21_000, 40_000);
        // Example: 34567 / 1000 = 34, times 1000 = 34000, divided by 100 = 340, giving "FL340";
        // the range yields FL210 to FL390.
        _FL_index = 1000 * (_FL_index / 1000) / 100; // Converts it to the corresponding FL (xx000 = xxx)
        string _FL = "FL" + _FL_index.ToString();
        
        // Temperature value
        int _FL_temp = Random.Range(0, 10);
        string _FL_temp_str = _FL_temp.ToString();
        // The temperature is 0 to 9, so it is always padded to two digits, giving for example
        // "FL340/07".
        if (_FL_temp_str.Length < 2) _FL_temp_str = _FL_temp_str.Insert(0, "0");

        SubmitInputAndWriteBackEnd(_FL + '/' + _FL_temp_str, FmclrButton.FmcFunc.SetCruiseTemp);
        //

        int _grd_temp = Random.Range(12, 38);
        // Ground temperature is 12 to 37, and flex temperature below is 60 to 70.
        SubmitInputAndWriteBackEnd(_grd_temp.ToString(), FmclrButton.FmcFunc.SetGroundTemp);

        int _flex_temp = Random.Range(60, 71);
        SubmitInputAndWriteBackEnd(_flex_temp.ToString(), FmclrButton.FmcFunc.SetFlexTemp);

        int _eng_out_acc = Random.Range(1_000, 3_001);
        // Rounds down to tens, for example 2347 becomes 2340.
        _eng_out_acc = _eng_out_acc / 10 * 10;
        SubmitInputAndWriteBackEnd(_eng_out_acc.ToString(), FmclrButton.FmcFunc.SetEngineOutAcc);

        int _TA = Random.Range(10_000, 18_001);
        // Rounds down to thousands, for example 14562 becomes 14000.
        _TA = _TA / 1000 * 1000;
        SubmitInputAndWriteBackEnd(_TA.ToString(), FmclrButton.FmcFunc.SetTransitionAltitude);

        //
        // Choose a random airport in europe:
        SubmitInputAndWriteBackEnd(_dep_airport.ident + _arr_airport.ident, FmclrButton.FmcFunc.SetCoRoute);

        // Excludes the arrival; if that leaves nothing, DefaultIfEmpty falls back to the arrival
        // itself.
        AirportJSON _altn = GetRandomAirport(_regional_airports.Except(new[] { _arr_airport }).DefaultIfEmpty(_arr_airport).ToList());
        // Builds "ALTN/ARRALTN", for example "CCCC/BBBBCCCC", the alternate followed by the
        // arrival and alternate idents joined.
        SubmitInputAndWriteBackEnd(_altn.ident + '/' + _arr_airport.ident + _altn.ident, FmclrButton.FmcFunc.SetAltnCorte);

        AssignRandomVSpeeds(150);

        // Flap is 1 or 2; the float range includes both ends, so THS is -1.5 to 1.5.
        int _flap = Random.Range(1, 3);
        float _ths = Random.Range(-1.5f, 1.5f);
        string _ths_with_flap = _flap.ToString();
        // Example: flap 2 and THS -0.73 give "2/DN0.7"; a THS of exactly 0 is written as DN.
        _ths_with_flap = _ths_with_flap + '/' + (_ths > 0 ? "UP" : "DN") + Mathf.Abs(_ths).ToString("F1");
        Debug.Log("XYW " + _ths_with_flap);
        SubmitInputAndWriteBackEnd(_ths_with_flap, FmclrButton.FmcFunc.SetFlapsThs);

        SubmitInputAndWriteBackEnd("TST", FmclrButton.FmcFunc.SetDepSidTrans);

        //
        // Determine initial taxi fuel:
        float _taxi_kg = Random.Range(0.8f, 5f);
        // Taxi fuel is entered in tonnes with one decimal; it is converted to kg again in the
        // block fuel sum.
        SubmitInputAndWriteBackEnd(_taxi_kg.ToString("F1"), FmclrButton.FmcFunc.SetTaxiFuel);

        //
        // Determine zero-fuel weight:
        int _PAX_cap = GlobalFlightData.Instance._aircraftProfile._PAX_CAP;
        float _cargo_cap = GlobalFlightData.Instance._aircraftProfile._CARGO_CAP_KG;
        // The integer upper bound is excluded, so with a cap of 180 the passenger count is 45 to
        // 179.
        int _PAX_Count_Pick = Random.Range((int) (_PAX_cap * .25f), _PAX_cap);
        float _Cargo_Count_Pick = Random.Range(_cargo_cap * .25f, _cargo_cap);

        //
        // Determine trip fuel:
        float _trip_kg = Random.Range(_aircraft._MAX_FUEL_KGS / 8f, _aircraft._MAX_FUEL_KGS);
        int _trip_hours = Random.Range(1, 7);
        int _trip_minutes = Random.Range(0, 60);
        SubmitInputAndWriteBackEnd(FMCStringUtility.GET_FUEL_TIME_FORMAT
        (_trip_kg / 1000f, _trip_hours, _trip_minutes), FmclrButton.FmcFunc.SetTripTime);

        //
        // Determine alternate fuel:
        float _alternate_kg = _trip_kg / 2f;
        // Integer division: 5 hours 45 minutes of trip gives 2 hours 22 minutes for the alternate.
        int _alternate_hours = _trip_hours / 2;
        int _alternate_minutes = _trip_minutes / 2;
        SubmitInputAndWriteBackEnd(FMCStringUtility.GET_FUEL_TIME_FORMAT
        (_alternate_kg / 1000f, _alternate_hours, _alternate_minutes), FmclrButton.FmcFunc.SetAltnTime);

        //
        // Determine final fuel:
        float _final_kg = (_trip_kg + _alternate_kg) * .1f;
        // The alternate hours are at most 3 and the minutes at most 29, so the final time always
        // comes to 0 hours and 0 to 2 minutes.
        int _final_hours = _alternate_hours / 10;
        int _final_minutes = _alternate_minutes / 10;
        SubmitInputAndWriteBackEnd(FMCStringUtility.GET_FUEL_TIME_FORMAT
        (_final_kg / 1000f, _final_hours, _final_minutes), FmclrButton.FmcFunc.SetFinalTime);

        //
        // Determine block fuel
        float _block_fuel = _trip_kg + _alternate_kg + _final_kg + _taxi_kg * 1000f;
        SubmitInputAndWriteBackEnd((_block_fuel / 1000f).ToString("F2"), FmclrButton.FmcFunc.SetBlockFuel);


        // Passengers and cargo must be on the profile before CalculateZfw and CalculateZFWCG read
        // it.
        GlobalFlightData.Instance._flightplanProfile.SetPaxCount(_PAX_Count_Pick);
        GlobalFlightData.Instance._flightplanProfile.SetCargo_kg(_Cargo_Count_Pick);

        float _zfw = WeightAndBalance.CalculateZfw(GlobalFlightData.Instance._flightplanProfile, GlobalFlightData.Instance._aircraftProfile) / 1000f;
        float _zfw_cg = WeightAndBalance.CalculateZFWCG(GlobalFlightData.Instance._aircraftProfile,
        GlobalFlightData.Instance._flightplanProfile);
        SubmitInputAndWriteBackEnd(_zfw.ToString("F1") + '/' + _zfw_cg.ToString("F1"), FmclrButton.FmcFunc.SetZfwZfwcg);

        //

        FMCScreenRenderer.Instance.ClearKeypad();
        FMCController.Instance.RefreshFMCPage();
    }

    private static void AssignRandomVSpeeds(int baseV){
        
        // V1 baseV/V1 + 11
        int _v1 = Random.Range(baseV, baseV + 11);
        SubmitInputAndWriteBackEnd(_v1.ToString(), FmclrButton.FmcFunc.SetV1);

        // Vr to Vr + 5
        _v1 = Random.Range(_v1, _v1 + 6);
        SubmitInputAndWriteBackEnd(_v1.ToString(), FmclrButton.FmcFunc.SetVr);

        // V2 is during Vr/V1's balance.
        _v1 = Random.Range(_v1 + 11, _v1 + 16);
        SubmitInputAndWriteBackEnd(_v1.ToString(), FmclrButton.FmcFunc.SetV2);

    }

    private static void SubmitRandomFlightNumber(){
        // Fake airlines
        string[] _all_airlines = new[]
        {
            "SV",
            "XY",
            "F3",
            "RXI"
        };
        int _n = Random.Range(0, _all_airlines.Length);

        // The flight number is one of the four prefixes followed by a three-digit number from 100
        // to 999.
        SubmitInputAndWriteBackEnd(_all_airlines[_n] + Random.Range(100, 1_000).ToString(),
        FmclrButton.FmcFunc.SetFlightNumber);

    }

    /// <summary>
    /// Takes the he_ident of the first runway in the world list belonging to the departure airport.
    /// If none matches, an empty string is submitted.
    /// </summary>
    private static void SubmitRandomDepartureRunway(AirportJSON dep_airport){

        string _chosen_rnwy = "";

        foreach(RunwayJS _rnwy in AirportsDB.GetWorldRunways()){
            if (_rnwy.airport_ident == dep_airport.ident){
                _chosen_rnwy = _rnwy.he_ident;
                break;
            }
        }

        SubmitInputAndWriteBackEnd(_chosen_rnwy, FmclrButton.FmcFunc.SetRunway);

    }

    /// <summary>
    /// Every random value in this class reaches the FMC through this single call, with the input
    /// text and the target channel.
    /// </summary>
    protected static void SubmitInputAndWriteBackEnd(string input, FmclrButton.FmcFunc chl){
        FMCDataWriter.WriteToFP(chl, input);
    }

    private static List<AirportJSON> GetAirports(bool intlsOnly, params string[] region_initials_desired){

        List<AirportJSON> _airports = new();

        foreach(var _initial in region_initials_desired){
            // One filtered pass over the full world list per prefix, with results appended in
            // prefix order.
            _airports.AddRange(AirportsDB.GetWorldAirportsFiltered(AirportsDB.GetWorldAirports().ToList(), intlsOnly, _initial));
        }

        return _airports;

    }

    public static void SubmitRandomDepartureArrivalAirports(List<AirportJSON> collection, out AirportJSON Dep_Airport, out AirportJSON Arr_Airport){

        Dep_Airport = GetRandomAirport(collection);
        // The departure is excluded from the arrival pick unless it is the only airport in the
        // list.
        Arr_Airport = GetRandomAirport(collection.Except(new[] { Dep_Airport }).DefaultIfEmpty(Dep_Airport).ToList());

        Debug.Log("Randomized Dep airport: " + Dep_Airport.ident);
        Debug.Log("Randomized Arr airport: " + Arr_Airport.ident);

        SubmitDepartureArrivalAirports(Dep_Airport, Arr_Airport);

    }

    public static AirportJSON GetRandomAirport(List<AirportJSON> collection){
        int _airports_count = collection.Count;
        // Random.Range(0, 0) returns 0, so an empty list makes the indexing below throw.
        int _n = UnityEngine.Random.Range(0, _airports_count);
        return collection[_n];
    }
    


    public static void SubmitDepartureArrivalAirports(AirportJSON departure_airport, AirportJSON arrival_airport){
        SubmitInputAndWriteBackEnd(departure_airport.ident + '/' + arrival_airport.ident, FmclrButton.FmcFunc.SetDepartureArrival);
        
        // When the submission has left the FMC on the route selection page, the R6 button is
        // clicked programmatically.
        if (FMCController.Instance.GetCurrentPage().GetFMCPageCategory() == FMCPage.FMCPageCategory.ROUTESEL)
            FMCScreenRenderer.GetUIReader(FmclrButton.FmclrSide.R6).GetCorrespondingFMCLRButton().PerformClick();

    }

    public static void SubmitRandomAlternateAirport(List<AirportJSON> collection, out AirportJSON alternate_airport){

        alternate_airport = GetRandomAirport(collection);

        SubmitAlternateAirport(alternate_airport);

    }

    public static void SubmitAlternateAirport(AirportJSON ICAO_Alt){
        // The ident is upper-cased before it is written to the alternate channel.
        SubmitInputAndWriteBackEnd(ICAO_Alt.ident.ToUpper(), FmclrButton.FmcFunc.SetAlternateAirport);

    }

    #endregion

}
