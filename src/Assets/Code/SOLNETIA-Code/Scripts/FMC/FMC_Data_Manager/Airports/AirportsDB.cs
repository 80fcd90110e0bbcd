/*
 * Loads world airport and runway lists from JSON files on background threads and answers airport
 * and runway lookups against them. Start subscribes the caching routine to the FMC launch event
 * and also runs it once, and when airport caching completes a listener builds the "OE" airport
 * subset. A lookup enters through VerifyData, which either starts caching (when the list is still
 * empty) or hands off to RunQuery. RunQuery cleans the strings and dispatches to the airport or
 * runway search. Both searches scan the search history before the world list and report through
 * the static success or failure events. The lists, histories and flags are static, so every
 * instance and thread shares them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using static UnityEngine.GraphicsBuffer;

public class AirportsDB : MonoBehaviour, IFMCQuerier
{
    /// <summary>
    /// Set in Awake, so the most recently awakened component is the one Start calls into.
    /// </summary>
    public static AirportsDB Instance;

    /// <summary>
    /// Caches 
    /// </summary>
    public static Thread _airportCachingThread;
    public static Thread _runwaysCachingThread;

    /// <summary>
    /// Events
    /// </summary>
    public static event Action<FMCQueryResult> OnFMCQuerySuccess;
    public static event Action<FMCQueryRequest> OnFMCQueryFailure;
    public static event Action OnAirportCachingComplete;
    public static event Action OnRunwaysCachingComplete;
    public static event Action<AirportJSON> OnSearchedAirportFound;

    /// <summary>
    /// Besides naming the folder to read, this value and runwaysJSFolderName decide which list
    /// ParseAndCacheFMCData fills, by comparing against the folder name passed in.
    /// </summary>
    [SerializeField] readonly string airportsJSFolderName = "Airports";
    [SerializeField] readonly string runwaysJSFolderName = "Runways";
    /// <summary>
    /// Replaced wholesale by the caching thread rather than appended to, so readers see either the
    /// initial empty list or a complete parsed one.
    /// </summary>
    static List<AirportJSON> _worldAirports = new List<AirportJSON>();
    /// <summary>
    /// Empty until airport caching completes and OnAirportsCachingCompleteListener rebuilds it;
    /// GetAllSaudiAirports hands out this same list.
    /// </summary>
    static List<AirportJSON> _saudiAirports = new List<AirportJSON>();
    static List<RunwayJS> _worldRunways = new List<RunwayJS>();

    /// <summary>
    /// Every airport match is appended here and scanned before the world list on later searches;
    /// entries are never removed, so repeats accumulate.
    /// </summary>
    static List<AirportJSON> _airportsSearchHistory = new List<AirportJSON>();
    /// <summary>
    /// Runway hits are appended only when Contains does not already report them, and later runway
    /// searches scan this list first.
    /// </summary>
    static List<RunwayJS> _RWYSearchHistory = new List<RunwayJS>();

    public static bool THREADFLAG_AirportCachingFinished = false;
    public static bool THREADFLAG_RunwayCachingFinished = false;
    /// <summary>
    /// Cleared at the start of an airport search and set again at its end, so it reads false while
    /// RunAirportQuery is running.
    /// </summary>
    public static bool THREADFLAG_AirportSearchingAvailable = false;
    public static bool THREADFLAG_RunwaySearchingAvailable = false;

    /// <summary>
    /// Holds the most recent successful result, overwritten on each success.
    /// </summary>
    private static FMCQueryResult queryResultMultiThreadCache = null;

    /// <summary>
    /// Holds the request's own array, not a copy, so the in-place cleaning in RunQuery also changes
    /// request.queriedStrings.
    /// </summary>
    private static string[] _queriedStrings = new string[] {};
    private static AirportJSON[] _lastQueriedAirports = new AirportJSON[] { };
    private static RunwayJS[] _lastQueriedRunways = new RunwayJS[] { };

    /// <summary>
    /// Returns a new array, so callers can reorder or drop entries without touching the cached
    /// list.
    /// </summary>
    public static AirportJSON[] GetWorldAirports(){ 
        return _worldAirports.ToArray();
    }

    /// <summary>
    /// Keeps airports whose uppercased ident fully matches the airport pattern, then optionally
    /// narrows by the first two ident characters and by "international airport" in the name. For
    /// example, initials2 "oe" becomes "OE", so "OEAB" passes while "OFAB" fails. initials2 must be
    /// empty or at least two characters long, because the first two characters are indexed
    /// directly.
    /// </summary>
    public static AirportJSON[] GetWorldAirportsFiltered(List<AirportJSON> collection, bool intlOnly = false, string initials2=""){ 
        initials2 = initials2.ToUpper();
        initials2 = FMCStringUtility.CleanString(initials2);
        List<AirportJSON> airportsFiltered = new List<AirportJSON>();

        foreach (AirportJSON ap in collection)
        {  
            // The ^ and $ anchors force the whole ident to fit the pattern rather than just
            // containing a match.
            bool match = Regex.IsMatch(ap.ident.ToUpper(), "^" + FMCRegex._airportRegex + "$");

            if(initials2 != "") { 
                // The comparison uses the ident as stored, not uppercased, so an ident stored in
                // lowercase never passes the prefix test.
                match &= ap.ident[0] == initials2[0] && ap.ident[1] == initials2[1];
            }
            if (intlOnly){ 
                // The name is lowercased first, so capitalisation in the data does not matter.
                match &= ap.name.ToLower().Contains(("international airport"));
            }

            if(match) { 
                airportsFiltered.Add(ap);
            }
        }

        return airportsFiltered.ToArray();
    }

    /// <summary>
    /// Returns the live cached list, so additions or removals by a caller change what later callers
    /// get.
    /// </summary>
    public static List<AirportJSON> GetAllSaudiAirports(){
        return _saudiAirports; 
    }

    /// <summary>
    /// Builds a fresh list on each call from the current subset, which is empty before airport
    /// caching has completed.
    /// </summary>
    public static List<AirportJSON> GetAllInternationalSaudiAirports(){ 
        List<AirportJSON> intlAirports = new List<AirportJSON>();

        foreach ( AirportJSON airport in _saudiAirports )
        {
            bool intl = airport.name.ToLower().Contains(("international airport"));
            if (intl) {
                intlAirports.Add(airport); 
            }
        }

        return intlAirports;
    } 

    public static RunwayJS[] GetWorldRunways()
    {
        return _worldRunways.ToArray();
    }

    /// <summary>
    /// Runs on a caching thread: reads the file, parses it, and picks the target list by folder
    /// name. A folder name matching neither field, or a null wrapper, leaves the lists as they
    /// were.
    /// </summary>
    void ParseAndCacheFMCData(string jsonRootFolderName, string jsonFileName)
    {
        JObject jsonObject = JObject.Parse(FMCStringUtility.ReadFMCDataJson(jsonRootFolderName, jsonFileName));

        if(jsonRootFolderName == airportsJSFolderName)
        {
            AirportsJSWrapper wrapper = jsonObject.ToObject<AirportsJSWrapper>(); 

            if (wrapper != null)
            {
                _worldAirports = wrapper.airports;
                Debug.Log("Cached " + _worldAirports.Count.ToString() + " airports from world list.");
            }
        }
        else if(jsonRootFolderName == runwaysJSFolderName) 
        {
            RunwaysJSWrapper wrapper = jsonObject.ToObject<RunwaysJSWrapper>();

            if(wrapper != null) 
            {
                _worldRunways = wrapper.Runways;
                Debug.Log("Cached " + _worldRunways.Count.ToString() + " runways from world runways list.");
            }
        }
    }

    /// <summary>
    /// Called directly from Start and again on each OnFMCLaunchStart, so every launch re-reads both
    /// files and replaces both lists.
    /// </summary>
    void StartCachingAirportsAndRunways()
    {
        Debug.Log("Starting airport/runway caching sequences...");
        StartCachingAirports();
        StartCachingRunways();
    }

    void StartCachingAirports(){ 
        // Each call replaces the static thread reference, so VerifyData always sees the newest
        // caching thread.
        _airportCachingThread = new Thread(() => 
        {
            ParseAndCacheFMCData(airportsJSFolderName, "World_airports.json");
        });

        _airportCachingThread.Name = "Airports Caching Thread";
        // The completion callback raises OnAirportCachingComplete, which in turn drives
        // OnAirportsCachingCompleteListener to rebuild the subset.
        FMCThreadRelay.EnlistAndStartThread(_airportCachingThread, () => 
        { 
            OnAirportCachingComplete?.Invoke();
        });
    }

    void StartCachingRunways()
    {
        _runwaysCachingThread = new Thread(() =>
        {
            ParseAndCacheFMCData(runwaysJSFolderName, "Runways.json");
        });

        _runwaysCachingThread.Name = "Runways Caching Thread";
        // Nothing in this component listens to OnRunwaysCachingComplete; only external subscribers
        // react to it.
        FMCThreadRelay.EnlistAndStartThread(_runwaysCachingThread, () =>
        {
            OnRunwaysCachingComplete?.Invoke();
        });
    }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        FMCStarter.OnFMCLaunchStart += StartCachingAirportsAndRunways;
        // Caching starts immediately, not only when the launch event fires.
        Instance.StartCachingAirportsAndRunways();

        // Subscribes the listener that derives the "OE" subset once the world airport list is
        // available.
        OnAirportCachingComplete += OnAirportsCachingCompleteListener;
    }

    void OnDestroy()
    {
        // Unsubscribing the instance methods keeps the static events from calling into a destroyed
        // component.
        FMCStarter.OnFMCLaunchStart -= StartCachingAirportsAndRunways;
        OnAirportCachingComplete -= OnAirportsCachingCompleteListener;
    }

    void Update(){ }

    protected virtual void OnAirportsCachingCompleteListener()
    {
        // Filters the whole world list with no international restriction and the "OE" prefix, then
        // stores the result as a new list.
        _saudiAirports = GetWorldAirportsFiltered(GetWorldAirports().ToList(), false, "OE").ToList();
    }

    /// <summary>
    /// Entry point for lookups, and it runs the query synchronously on the calling thread. If the
    /// matching list is still empty, it only makes sure caching is running and logs a message. No
    /// success or failure event is raised in that case, so the caller must query again after the
    /// caching-complete event.
    /// </summary>
    public void VerifyData(FMCQueryRequest request)
    {
        // A request without a caller is rejected before anything is logged or cached.
        if(request.caller == null) {
            Debug.LogError("Sent a request with no receiver assigned. aborting.");
            return;
        }

        Debug.Log(string.Format("Received request for: {0} strings, support string: {1} ({2})", request.queriedStrings.Length, request.supportString, request.supportDataType));

        foreach(string queriedString in request.queriedStrings) {
            Debug.Log("->" + queriedString + " Channel: " + request.settings.channel);
        }

        switch (request.settings._queryType)
        {
            case FMCQuerySettings.QueryType.Airport:

                // A non-empty list means parsing has finished, because the caching thread assigns
                // the whole list in one step.
                if (_worldAirports.Count > 0){
                    // Stores the request's own array; RunQuery then cleans it in place.
                    _queriedStrings = request.queriedStrings;
                    FMCStarter.SetLoadingString("Caching Airports...");
                    RunQuery(request, _queriedStrings); 
                    return;
                }

                // With no thread yet, a new caching thread is created and started. An existing
                // thread whose state is not Running gets Start called on it instead.
                if(_airportCachingThread == null || _airportCachingThread.ThreadState != ThreadState.Running) 
                { 
                    if(_airportCachingThread == null) {
                        StartCachingAirports();
                    }
                    else {
                        _airportCachingThread?.Start();
                    }
                }
                Debug.Log("Please wait for the airports caching process to finish before searching.");
                break;

            case FMCQuerySettings.QueryType.RWY:
                // Same gate as the airport case, but checked against the runway list and the
                // runway caching thread.
                if(_worldRunways.Count > 0) { 
                    _queriedStrings = request.queriedStrings; 
                    FMCStarter.SetLoadingString("Caching Runways...");
                    RunQuery(request, _queriedStrings);
                    return;
                }

                if(_runwaysCachingThread == null || _runwaysCachingThread.ThreadState != ThreadState.Running) 
                { 
                    if(_runwaysCachingThread == null) {
                        StartCachingRunways();
                    }
                    else { 
                        _runwaysCachingThread?.Start();
                    }
                }
                Debug.Log("Please wait for the runways caching process to finish before searching.");
                break;
        }
    }

    /// <summary>
    /// Trims each string, strips zero-width spaces and uppercases it, writing back into the passed
    /// array. The query type then selects the search; any other type does nothing.
    /// </summary>
    void RunQuery(FMCQueryRequest request, params string[] _strings)
    {
        for (int i = 0; i <= _strings.Length - 1; i++)
        {
            _strings[i] = CleanString(_strings[i]);
            _strings[i] = _strings[i].ToUpper();
        }

        switch (request.settings._queryType)
        {
            case FMCQuerySettings.QueryType.Airport:
                RunAirportQuery(request, _strings);
                break;

            case FMCQuerySettings.QueryType.RWY:
                RunRunwayQuery(request, _strings);
                break;
        }
    }

    /// <summary>
    /// Walks the history, then the world list, and compares every entry against each query string
    /// that shares its first character and matches the airport pattern. Success requires the number
    /// of exact ident hits to equal the number of query strings. For example, ["OEAA","OEBB"]
    /// succeeds only after both are met, and the result follows dataset order, not query order. If
    /// the scan ends short of that count, a failure event is raised.
    /// </summary>
    protected virtual void RunAirportQuery(FMCQueryRequest request, params string[] _strings)
    {
        THREADFLAG_AirportSearchingAvailable = false;
        bool atLeastOneAirportFound = false;
        List<AirportJSON> foundAirports = new List<AirportJSON>();
        List<AirportJSON> dataset = new List<AirportJSON>();
        dataset.AddRange(_airportsSearchHistory);
        dataset.AddRange(GetWorldAirports());

        AirportJSON lastAirport = null;     

        for (int i = 0; i <= dataset.Count-1; i++)
        {
            var apo = dataset[i];
            if(apo == null) { continue; }
            // Skips an entry only when it directly follows the last hit with the same ident, as
            // happens when the same airport sits twice in a row in the history.
            if(lastAirport != null && lastAirport.ident == apo.ident) { continue; }

            string ident = apo.ident;

            if (ident == null || ident.Length <= 0){
                continue;
            }

           
            for (int j = 0; j <=_strings.Length - 1; j++)
            {
                // The cheap first-character check runs before the regex match.
                if (_strings[j].Length > 0 && (ident[0] == _strings[j][0]))
                {
                    string _querytemp = _strings[j];

                    string airpRegularExprResult = FMCRegex.GetRegularExpressionForFMCData(FMCInputProcessor.FMCDataType.Airport);
                    if (Regex.IsMatch(_querytemp, airpRegularExprResult))
                    {
                        Debug.Log(string.Format("Querying airport #{0}/'{1}' (Length: {2}) ", i, ident, ident.Length) +
                                  string.Format("for [{0}] (Length: {1}) in world list...", _querytemp, _querytemp.Length));

                        if (ident == _querytemp)
                        {
                            lastAirport = dataset[i];
                            // A single airport can count for several query strings. With
                            // ["OEAA","OEAA"], one entry matches both and the count reaches 2.
                            foundAirports.Add(dataset[i]);
                            _airportsSearchHistory.Add(dataset[i]);
                            OnSearchedAirportFound?.Invoke(dataset[i]);
                            Debug.Log("Found " + _querytemp + " in world airports.");

                            // Announces as soon as the count is reached, and the outer loop then
                            // stops at the next check.
                            if (foundAirports.Count == _strings.Length)
                            {
                                atLeastOneAirportFound = true;
                                Debug.Log(string.Format("Fetch complete for {0} airports.", _strings.Length));
                                _lastQueriedAirports = foundAirports.ToArray();
                                _AnnounceSearchSuccessful(request, _lastQueriedAirports);
                            }
                        }
                    }
                }
            }

            if (atLeastOneAirportFound) {
                break;
            }
        }

        if (!atLeastOneAirportFound)
        {
            _AnnounceFMCQueryFailure(request);
        }

        THREADFLAG_AirportSearchingAvailable = true;
    }

    /// <summary>
    /// Finds runways of the airport named in supportString. A query string of "*" returns every
    /// runway end of that airport; otherwise each string is matched against both ends of each
    /// runway. A wrong support type or an invalid support ident returns with only a log entry, no
    /// event, and the searching flag left unchanged.
    /// </summary>
    protected virtual void RunRunwayQuery(FMCQueryRequest request, params string[] _strings)
    {
        bool returnAllRunways = _strings[0] == "*";

        if (request.supportDataType != FMCInputProcessor.FMCDataType.Airport) {
            Debug.LogError("Error querying for runway. Please make sure you are using a support string with a proper support data type.");
            return;
        }

        if (!Regex.IsMatch(request.supportString, FMCRegex.GetRegularExpressionForFMCData(FMCInputProcessor.FMCDataType.Airport))) {
            Debug.LogError("Error querying for runway. Invalid airport code supplemented as support string.");
            return;
        }

        THREADFLAG_RunwaySearchingAvailable = false;

        if(returnAllRunways) {
            // For "*", the channel becomes None, so the channel switch below never sets the found
            // flag and the scan covers the whole dataset.
            request.settings.channel = FmclrButton.FmcFunc.None; 
        }

        // History comes first, so runways found earlier are matched before the world list is
        // reached.
        List<RunwayJS> dataset = new();
        dataset.AddRange(_RWYSearchHistory);
        dataset.AddRange(_worldRunways);

        List<RunwayJS> foundRunways = new List<RunwayJS>();
        bool atLeastOneRunwayFound = false;

        for (int i = 0; i <= dataset.Count - 1; i++)
        {
            if (atLeastOneRunwayFound) {
                break;
            }

            if (dataset[i] == null) { continue; }
            else if (dataset[i].airport_ident.ToUpper() != request.supportString.ToUpper()) { continue; }

            string highEndIdent = dataset[i].he_ident;

            for (int j = 0; j <= _strings.Length - 1; j++)
            {
                string _querytemp = _strings[j].ToUpper();

                Debug.Log(string.Format("queried runway has {0} chars", _querytemp.Length));

                string regexExpr_FMCRunway = FMCRegex.GetRegularExpressionForFMCData(FMCInputProcessor.FMCDataType.Runway);
                // A string that fails the runway pattern is removed from the local array, and j is
                // stepped back so the string shifted into slot j is checked next.
                if (!returnAllRunways && !Regex.IsMatch(_querytemp.ToUpper(), regexExpr_FMCRunway)) {
                   var toRemove = _strings.ToList();
                   toRemove.Remove(_querytemp);  _strings = toRemove.ToArray(); j--; continue;
                }

                // Runway records with an empty high-end ident cannot be matched or reversed, so
                // they are passed over.
                if (highEndIdent.Length <= 0) { continue; }

                /// we need to test for RWYs in the following conditions:
                /// 1- when user did not specify a runway, but departure, we return the high end:
                /// 2- when user specified a runway, and ICAO is one of HIGH END airport PT/EN 
                Debug.Log(string.Format("Querying runway #{0}/'{1}' ", i, highEndIdent) +
                          string.Format("(Length: {0}) for [{1}] ", highEndIdent.Length, _strings[j]) +
                          string.Format("(Length: {0}) in world RWY list...", _strings[j].Length));

                /// if the user specified the runway:
                bool userEnteredHighEndIdent = FMCStringUtility.CleanString(highEndIdent.ToUpper())== FMCStringUtility.CleanString(_querytemp.ToUpper());

                // Derives the low-end ident from the high end; for example, "09L" gives "27R".
                string calculatedRunwayReciprocalIdentForThisHighEnd = GetReciprocalRunwayIdentForRunway(highEndIdent).ToUpper();
                /// If the user entered the low-end runway
                bool userEnteredLowEndIdent = _strings[j].ToUpper() == calculatedRunwayReciprocalIdentForThisHighEnd;

                if(userEnteredHighEndIdent || userEnteredLowEndIdent || returnAllRunways)
                {
                    RunwayJS rwayDeparture = dataset[i];
                    // The arrival entry is a copy of the record with its ident replaced by the
                    // reciprocal, standing for the opposite end of the same runway.
                    RunwayJS rwayArrival = new RunwayJS();
                    rwayArrival.copy(rwayDeparture);
                    rwayArrival.he_ident = calculatedRunwayReciprocalIdentForThisHighEnd.ToUpper();

                    // For "*", both ends are added unless an entry with the same ident is already
                    // present. A runway seen in both history and world list therefore yields one
                    // "09L" and one "27R".
                    if(returnAllRunways) {

                        bool departureAlreadyAdded = false;
                        foreach(var fr in foundRunways) { 
                            if(fr.he_ident == rwayDeparture.he_ident) {
                                departureAlreadyAdded = true; 
                            }
                        }

                        if(!departureAlreadyAdded) {
                            foundRunways.Add(rwayDeparture);
                        }

                        bool arrivalAlreadyAdded = false;
                        foreach (var fr in foundRunways)
                        {
                            if (fr.he_ident == rwayArrival.he_ident) {
                                arrivalAlreadyAdded = true;
                            }
                        }

                        if(!arrivalAlreadyAdded) {
                            foundRunways.Add(rwayArrival);
                        }
                    }   
                    else if(userEnteredLowEndIdent) {

                        // Only the reciprocal end is returned when the user typed the low-end
                        // ident.
                        bool rwayArrivalPreviouslyAdded = false;
                        foreach(var fr in foundRunways) {
                            if(fr.he_ident == rwayArrival.he_ident) { 
                                rwayArrivalPreviouslyAdded = true;
                                break;
                            }
                        }

                        if(!rwayArrivalPreviouslyAdded) {
                            foundRunways.Add(rwayArrival);
                        }
                    }
                    else {
                        
                        // When the user typed the high-end ident, only the record as stored is
                        // returned.
                        bool rwayDepPreviouslyAdded = false;
                        foreach (var fr in foundRunways)
                        {
                            if (fr.he_ident == rwayDeparture.he_ident) {
                                rwayDepPreviouslyAdded = true;
                                break;
                            }
                        }

                        if(!rwayDepPreviouslyAdded) {
                            foundRunways.Add(rwayDeparture);
                        }
                    }


                    // Both ends go into the history, so later searches for this airport hit them
                    // before the world list.
                    if(!_RWYSearchHistory.Contains(rwayDeparture)) {
                        _RWYSearchHistory.Add(rwayDeparture);
                    }

                    if(!_RWYSearchHistory.Contains(rwayArrival)) { 
                        _RWYSearchHistory.Add(rwayArrival);
                    }
                    
                    string runway = (userEnteredLowEndIdent ? rwayArrival : rwayDeparture).he_ident;

                    Debug.Log("Found " + runway + " for airport " + request.supportString + " for query string: " + _querytemp);

                    // The channel decides when the scan stops. SetRunway stops only if the
                    // runway's airport equals the flight plan's departure airport, and the three
                    // other listed channels stop on the first hit. Any other channel, including
                    // None, keeps scanning to the end.
                    switch (request.settings.channel)
                    {
                        /// Runway for DEPARTURE @ DEPARTURE:
                        case FmclrButton.FmcFunc.SetRunway:
                            // Reads the flight plan from the GlobalFlightData singleton to compare
                            // departure airports.
                            var flightData = GlobalFlightData.Instance._flightplanProfile;

                            if (dataset[i].airport_ident == flightData._departureAirport) { 
                                 Debug.Log("Found " + _querytemp + " for " + flightData._departureAirport + " in world runways."); 
                                 atLeastOneRunwayFound = true; 
                            }
                            break;

                        /// Runway for ARRIVAL @ DEPARTURE:
                        case FmclrButton.FmcFunc.SetArrivalRunway:
                            atLeastOneRunwayFound = true;
                            break;

                        /// Runway for DEPARTURE @ ALTERNATE: 
                        case FmclrButton.FmcFunc.SetAlternateDepRwy:
                            atLeastOneRunwayFound = true;
                            break; 

                        /// Runway for ARRIVAL @ ALTERNATE: 
                        case FmclrButton.FmcFunc.SetAlternateArrRwy:
                            atLeastOneRunwayFound = true;
                            break;  
                    }
                }
            }

            if(atLeastOneRunwayFound) {
                break;
            }
        }

        // "*" always reports success, even with an empty array. Otherwise failure is raised
        // whenever the found flag is unset, even if foundRunways gathered entries under a channel
        // that never sets the flag.
        if (!atLeastOneRunwayFound && !returnAllRunways)
        {
            _AnnounceFMCQueryFailure(request);
        }
        else {

            Debug.Log(string.Format("Starred query found {0} runways for {1} in world runways.", foundRunways.Count, request.supportString));
            foreach(var rwy in foundRunways) { 
                Debug.Log("Runway: " + rwy.he_ident);
            }
            // Results for a specific runway contain only the end or ends the user typed,
            // deduplicated by ident.
            _AnnounceSearchSuccessful(request, foundRunways.ToArray());
        }

        THREADFLAG_RunwaySearchingAvailable = true;
    }

    /// <summary>
    /// Converts the highend runway ident to it's lowend counterpart, or the other way around. 
    /// Only ever used internally (for simplified single-operation runway searching)
    /// </summary>
    /// <param name="rwy_ident"></param>
    /// <returns></returns>
    public static string GetReciprocalRunwayIdentForRunway(string rwy_ident) 
    {
        // Adds 180 degrees to the first one- or two-digit number and swaps an L or R suffix. For
        // "09L": 9 becomes 90, then 270, giving "27R". For "27R": 270 plus 180 is 450, minus 360
        // gives 90, so "09L". For "18": 360 is not above 360, so the result is "36". An ident with
        // no digits returns an empty string.
        Regex regex = new Regex("[0-9]{1,2}");
        Match matchResult = regex.Match(rwy_ident);

        string endString = string.Empty;

        if (matchResult.Success)
        {
            //convert string to int:
            int trueOrMag = int.Parse(FMCStringUtility.CleanString(matchResult.Value)); 
            // Runway numbers are headings in tens of degrees, so 9 becomes 90.
            trueOrMag *= 10; //correct the 0 at the end
            trueOrMag += 180; //then flip the direction

            // Only values above 360 wrap, which keeps 360 itself and maps 36 to 18 (540 minus 360
            // is 180).
            if (trueOrMag > 360) {
                trueOrMag -= 360;
            }

            // Dividing by ten and formatting with two digits restores a leading zero, so 90
            // becomes "09".
            endString = FMCStringUtility.CleanString((trueOrMag/10).ToString("00"));

            char sideLetter = '_';         //if parent rwy = R, then result is L, if parent RWY = L => R, and another if parent = C => C
            // Only the last character is checked; a C stays C and any other ending adds no letter.
            if (rwy_ident[rwy_ident.Length - 1] == 'L') { 
                sideLetter = 'R'; 
            }
            else if(rwy_ident[rwy_ident.Length - 1] == 'R') { 
                sideLetter = 'L';
            }
            else if(rwy_ident[rwy_ident.Length - 1] == 'C') { 
                sideLetter = 'C'; 
            }

            if (sideLetter != '_') {
                endString += sideLetter.ToString();
            }

            Debug.Log("Reciprocal for " + rwy_ident + " is " + endString);
        }

        return endString; 
    }

    /// <summary>
    /// Packs the request and data into a Success result, raises the static event and keeps the
    /// result as the latest cached one.
    /// </summary>
    protected virtual void _AnnounceSearchSuccessful(FMCQueryRequest request, FMCDataJS[] data)
    {
        FMCQueryResult result = new FMCQueryResult(request, FMCQueryResult.FMCQueryResultEnum.Success, data);
        OnFMCQuerySuccess?.Invoke(result);
        queryResultMultiThreadCache = result;
        Debug.Log("Announcing: OnFMCQuerySuccess event.");
    }

    /// <summary>
    /// Raises the failure event with the original request and logs the query strings joined with
    /// commas.
    /// </summary>
    protected virtual void _AnnounceFMCQueryFailure(FMCQueryRequest request)
    {
        OnFMCQueryFailure?.Invoke(request);
        Debug.Log("Failed Query for " + FMCStringUtility.SequenceStrings(request.queriedStrings, ','));
    }

    /// <summary>
    /// Null or empty input comes back unchanged; otherwise surrounding whitespace and zero-width
    /// spaces are removed.
    /// </summary>
    private string CleanString(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;

        // Trim leading and trailing whitespace characters
        string trimmed = input.Trim();

        // Remove zero-width space characters
        trimmed = trimmed.Replace("\u200B", "");

        return trimmed; 
    }

    /// <summary>
    /// Builds an airport request for the two idents with this component as caller and sends it
    /// through the same VerifyData path as any other lookup.
    /// </summary>
    public void AttemptInputDepArr(string ICAO_1, string ICAO_2)
    {
        FMCQueryRequest request = new FMCQueryRequest(this, FMCQuerySettings.GetAirportsInputSettings(), new string[] { ICAO_1, ICAO_2});
        VerifyData(request); 
    }

    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
    }

    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result)
    {
    }
}
