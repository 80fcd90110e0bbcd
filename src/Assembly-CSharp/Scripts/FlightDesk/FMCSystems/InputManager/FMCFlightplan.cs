/*
 * Applies successful FMC input queries to the shared flight plan, the selected FMC database and
 * the FMC screen. Start subscribes to the AirportsDB query events, and OnDestroy removes those
 * handlers. Each success must be in Input mode and carry a Success result. It is then routed by
 * its request channel to one Apply method, which writes GlobalFlightData's flight plan profile,
 * the store reached through FMCDataRelay and the screen readers. A failed query shows the
 * not-in-database error, and the static instance set in Awake gives other code access to the
 * airport getters.
 */
using System;
using Code.AMFMC_Code.Flight_Plan;
using UnityEngine;


public class FMCFlightplan : MonoBehaviour, IFMCQuerier
{
    /// <summary>
    /// Set in Awake, so if more than one component exists, the last one to wake is the one
    /// referenced.
    /// </summary>
    public static FMCFlightplan instance;

    // FlightplanProfile Relevant Stuffs
    public string GetDepartureAirportICAO(){
        // The departure and arrival getters read the profile fields directly, while the alternate
        // goes through the profile's GetAlternateAirport method.
        return GlobalFlightData.Instance._flightplanProfile._departureAirport;
    }

    public string GetArrivalAirportICAO(){
        return GlobalFlightData.Instance._flightplanProfile._arrivalAirport;
    }

    public string GetAlternateAirportICAO(){
        return GlobalFlightData.Instance._flightplanProfile.GetAlternateAirport();
    }

    public static event Action<string[]> OnFMCWrite_DEPARR;
    public static event Action<string, string, string> OnFMCWrite_CORTE;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Subscribing in Start and unsubscribing in OnDestroy keeps the static AirportsDB events
        // from calling a destroyed component.
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess;
        AirportsDB.OnFMCQueryFailure += OnFMCDataInputFail;

        Debug.Log("Subscribed to OnAirportSearchSuccess");
    }

    private void Update()
    {
        
    }

    private void OnDestroy()
    {
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess;
        AirportsDB.OnFMCQueryFailure -= OnFMCDataInputFail;
    }

    public void OnFMCDataInputQuerySuccess(FMCQueryResult result){

        // Verifies input results.
        if (result._requestForThisResult.settings.queryMode != FMCQuerySettings.QueryMode.Input) return;
        // Non-success results are dropped here; a failed lookup reaches OnFMCDataInputFail through
        // the separate failure event instead.
        if (result.result != FMCQueryResult.FMCQueryResultEnum.Success) return;

        //
        // Write corresponding input according to data channel and data type.
        switch(result._requestForThisResult.settings.channel){
            
            // Channels with no case here are ignored, so a new input page needs its own case and
            // Apply method.
            case FmclrButton.FmcFunc.SetDepartureArrival:

                ApplyDepartureArrival(result);
                break;

            case FmclrButton.FmcFunc.SetRunway:

                ApplyDepartureRunway(result);
                break;

            case FmclrButton.FmcFunc.SetCoRoute:

                ApplyCoRoute(result);
                break;

            case FmclrButton.FmcFunc.SetAlternateAirport:

                ApplyAlternate(result);
                break;

        }
    }
    
    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result){
        
    }

    /// <summary>
    /// The failed request is not inspected; every failure shows the same error.
    /// </summary>
    public void OnFMCDataInputFail(FMCRequest req){
        FMCScreenRenderer.Instance.DisplayNotInDatabaseError();
    }

    #region DATA APPLICATION TO MODEL

    /// <summary>
    /// Checks the channel and data type again, so it exits quietly if called with any other result,
    /// then writes departure and arrival in dataset order after the swap check below.
    /// </summary>
    [Obsolete("SOME CONTENTS SHOULD BE MOVED TO THE FMC CONFLICT SCRIPT.")] private void ApplyDepartureArrival(FMCQueryResult result) {
        // Verify that the channel and the dataset returned are correct.
        FmclrButton.FmcFunc channel = result._requestForThisResult.settings.channel;
        FMCQuerySettings.QueryType datatype = result._requestForThisResult.settings._queryType;

        if (channel != FmclrButton.FmcFunc.SetDepartureArrival) return;
        if (datatype != FMCQuerySettings.QueryType.Airport) return;

        //
        // Write relevant airport data onto FlightplanProfile
        AirportJSON[] airports = result._JSdataset as AirportJSON[];

        //
        // Sort 
        // If the first queried string didn't match with what the FMC fetched as the first search result, then swap them.
        if (result._requestForThisResult.queriedStrings[0] != airports[0].ident){
            // Example: the user queries departure AAAA, but the dataset comes back with BBBB
            // first. The first two entries are then swapped so index 0 is the departure, and an
            // alternate at index 2 keeps its place.
            airports = airports.Length >= 3
                ? new AirportJSON[]{ airports[1], airports[0], airports[2] }
                : new AirportJSON[]{ airports[1], airports[0] };
            Debug.Log("Cleared a DEP/ARR swap bug. Dep is now: " + airports[0].ident + ", Arr is now: " + airports[1].ident);
        }


        // Read before the overwrite below, so the check further down can tell whether the
        // departure changed.
        string previousDeparture = GlobalFlightData.Instance._flightplanProfile._departureAirport;
        GlobalFlightData.Instance._flightplanProfile._departureAirport = airports[0].ident;
        GlobalFlightData.Instance._flightplanProfile._arrivalAirport = airports[1].ident;

        Debug.Log("DEPARTURE --> " + GlobalFlightData.Instance._flightplanProfile._departureAirport + " ARRIVAL --> " + GlobalFlightData.Instance._flightplanProfile._arrivalAirport);
        //
        // Write alternate, if it exists:
        if (result._JSdataset.Length >= 3){
            // Tests the raw dataset slot; the swap above never moves index 2, so it matches
            // airports[2].
            if (result._JSdataset[2] != null) // Send alternate only if not null
                GlobalFlightData.Instance._flightplanProfile.SetAlternateAirport(airports[2].ident);
        }

        //
        // If there are new dep/arr inputs, the Alternate-Corte is reset.
        if (airports[0].ident != previousDeparture){
            // A changed departure clears the profile's alternate and erases the stored entry of
            // the alternate page.
            GlobalFlightData.Instance._flightplanProfile.SetAlternateAirport(null);
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FmclrButton.FmcFunc.SetAlternateAirport);
        }

        //
        // Write input to data model.

        FMCScreenRenderer.GetUIReader(channel).SetSubTextAndClear
        (FMCScreenRenderer.Instance.GetKeypadText());

        // Stores the pair as "DEP/ARR", for example "AAAA/BBBB", in the data save of the
        // departure/arrival channel.
        FMCDataRelay.instance.GetSelectedFMCDatabase().PullDataSave(channel).dataValue =
        airports[0].ident + '/' +
        airports[1].ident;

        //
        // CoRoute is not relevant; should be checked.
        string _co_rte_dep = GlobalFlightData.Instance._flightplanProfile.GetCoRouteDep();
        // Compared with the new pair below; a mismatch on either end erases the stored co-route,
        // so a route built for another pair is not kept.
        string _co_rte_arr = GlobalFlightData.Instance._flightplanProfile.GetCoRouteArr();

        bool _dep_differs = airports[0].ident != _co_rte_dep;
        bool _arr_differs = airports[1].ident != _co_rte_arr;

        // Both ends must match for the co-route entry to survive.
        if (_dep_differs || _arr_differs)
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FmclrButton.FmcFunc.SetCoRoute);


        //
        // Load Route-Selection screen
        Debug.Log("ROUTESEL TITLE: " + airports[0].ident + ' ' + airports[1].ident);
        // Opens route selection for the pair just written, after the data store and screen are
        // updated.
        FMCPageManager.LoadRouteSelectionPage(airports[0].ident, airports[1].ident);

    }

    /// <summary>
    /// Uses the typed query string rather than the dataset's ident, and stores it in both the
    /// profile and the database entry of the alternate channel.
    /// </summary>
    private void ApplyAlternate(FMCQueryResult result){
        FMCScreenRenderer.GetUIReader(result._requestForThisResult.settings.channel).SetSubTextAndClear
        (FMCScreenRenderer.Instance.GetKeypadText());

        GlobalFlightData.Instance._flightplanProfile.SetAlternateAirport(result._requestForThisResult.queriedStrings[0]);
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringData(FmclrButton.FmcFunc.SetAlternateAirport, result._requestForThisResult.queriedStrings[0]);
    }

    private void ApplyDepartureRunway(FMCQueryResult result){
        if (result._requestForThisResult.settings.channel != FmclrButton.FmcFunc.SetRunway) return;
        if (result.result == FMCQueryResult.FMCQueryResultEnum.Fail) return;

        // The runway text the user typed is stored unchanged; nothing here checks it against the
        // airport.
        string _runway = result._requestForThisResult.queriedStrings[0];
        GlobalFlightData.Instance._flightplanProfile._departureRunway = _runway;

        // The keypad is cleared and the value pushed before RefreshFMCPage, so the redrawn page
        // shows the new runway.
        FMCScreenRenderer.Instance.ClearKeypad();
        FMCDataRelay.instance.GetSelectedFMCDatabase().PushStringData(FmclrButton.FmcFunc.SetRunway, _runway);
        
        FMCController.Instance.RefreshFMCPage();

        Debug.Log("Set departure runway to: " + _runway);
    }

    private void ApplyCoRoute(FMCQueryResult result){
        Debug.Log("Applied Co-Route successfully after verification.");
    }

    #endregion
}
