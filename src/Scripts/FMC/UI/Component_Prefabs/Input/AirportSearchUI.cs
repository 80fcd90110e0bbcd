using UnityEngine;
using TMPro;

/// <summary>
/// Looks up the airport code typed in the field, shows its details and runway list, and slides the
/// page up once a search has found an airport.
/// </summary>
public class AirportSearchUI : FMCUIButton, IFMCFunctional, IFMCQuerier
{
 
    [SerializeField]
    RectTransform pageRect;
    [SerializeField]
    float windowLerpSpeed = 10f;
    bool initializedBySearch = false;
    
    AirportJSON _foundAirport = null;
    bool updateReady = false;

    [SerializeField]
    TextMeshProUGUI airportCodeTextField;
    [SerializeField]
    TextMeshProUGUI airportRunwaysTextField;

    [SerializeField]
    TextMeshProUGUI _airportName_ICAO_IATA_Size;
    [SerializeField]
    TextMeshProUGUI _airportElev_Lat_Long;
    [SerializeField]
    TextMeshProUGUI _airportCont_Country_Region;

    
    Vector3 GetAnchPos()
    {
        return pageRect.anchoredPosition;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // These are static events, so the removals in OnDestroy are needed or a destroyed instance
        // keeps being called.
        AirportsDB.OnSearchedAirportFound += OnAirportQueryFind;
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess;
    }

    protected override void Update()
    {
        if (initializedBySearch == true)
        {
            // Vector3.Lerp clamps t to 1, so at a low frame rate the page snaps to the target
            // instead of easing. At a speed of 10 and 60 fps, t is about 0.17.
            pageRect.anchoredPosition = Vector3.Lerp(GetAnchPos(), new Vector3(0, Screen.height, 0), windowLerpSpeed * Time.deltaTime);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AirportsDB.OnSearchedAirportFound -= OnAirportQueryFind;
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess;
    }

    public override void PerformClick()
    {
        // remove captain's inputs

        passiveButton = false;

        base.PerformClick();

        // verify data and update ui in AirportsDB if needed

        FMCQueryRequest airportInputValidationRequest = new FMCQueryRequest(this, FMCQuerySettings.GetAirportSearchSettings(), new string[] { airportCodeTextField.text });
        airportInputValidationRequest.actionsOnSuccess.Add(UpdateAirport);
        AirportsDB.Instance.VerifyData(airportInputValidationRequest);

        // the database offers no way to ask for an airport's runway list without a runway, so a starred runway query is sent instead.

        FMCQuerySettings runwaySearchSettings = new FMCQuerySettings(FmclrButton.FmcFunc.None, FMCQuerySettings.QueryMode.Verification, FMCQuerySettings.QueryType.RWY);
        // The star together with the RWY query type is what OnFMCDataInputQuerySuccess checks to
        // recognise this list reply.
        FMCQueryRequest runwayListReq = new FMCQueryRequest(this, runwaySearchSettings, new string[] { "*" });
        runwayListReq.supportDataType = FMCInputProcessor.FMCDataType.Airport;
        runwayListReq.supportString = FMCStringUtility.CleanString(airportCodeTextField.text.ToUpper()); // the id of this runway's airport
        AirportsDB.Instance.VerifyData(runwayListReq);
    }

    /// <summary>
    /// Reads _foundAirport, so it must not run before OnAirportQueryFind has set it.
    /// </summary>
    protected virtual void UpdateAirport()
    {
        _airportName_ICAO_IATA_Size.text = _foundAirport.name + " \t [" + _foundAirport.ident + "/" + _foundAirport.iata_code + "] ";
        _airportElev_Lat_Long.text = _foundAirport.elevation_ft + "ft. \t Lat/Long: (" + _foundAirport.latitude_deg + "," + _foundAirport.longitude_deg + ").";
        _airportCont_Country_Region.text = _foundAirport.continent + " \t " + _foundAirport.iso_country + " \t " + _foundAirport.iso_region;

        updateReady = false;
    }

    protected virtual void OnAirportQueryFind(AirportJSON apt)
    {
        _foundAirport = apt;
        updateReady = true;
        // Never cleared here, so after the first find the page is pulled up every frame.
        initializedBySearch = true;
        UpdateAirport();
    }

    protected virtual void OnAirportQueryFailure(string[] icaos)
    {
        Debug.Log("Search failed.");
    }

    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        bool intended = result.caller != this; // caller must not be this AirportSearchUI. That's the whole point of this method.
        Debug.Log(string.Format("intended = {0}", intended));
        bool starredQuery = result._requestForThisResult.queriedStrings[0] == "*"; // FMC check has been forced to complete by a star instead of actual request verification. This means we dont touch user inputs at all. No user prompts.
        Debug.Log(string.Format("starredQuery = {0}", starredQuery));
        bool runwayRelated = result._requestForThisResult.settings._queryType == FMCQuerySettings.QueryType.RWY;  // Result type has been set as runway related by this object.
        Debug.Log(string.Format("runwayRelated = {0}", runwayRelated));
        bool respond = intended && starredQuery && runwayRelated;
        Debug.Log(string.Format("respond = {0}", respond));

        if (respond == true)
        {
            // if intended, grab the received data, down cast it into runway json array
            RunwayJS[] runwayJS = result._JSdataset as RunwayJS[];
            Debug.Log(string.Format("Converted to {0} runways", runwayJS.Length));

            // use the received data to update UI text
            string string_rwy = "";
            // need to loop through all runways here, adding runway.he_ident in TextMeshPro and ending the string with "/" for each run
            for (int r = 0; r < runwayJS.Length; r++)
            {
                // Separators go only between entries, as in "09 / 27". An empty runway list clears
                // the field.
                string_rwy += runwayJS[r].he_ident + (r < runwayJS.Length - 1 ? " / " : "");
            }
            Debug.Log("Runways string is: " + string_rwy);
            airportRunwaysTextField.text = string_rwy;

        }

    }

    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result)
    {

    }
}
