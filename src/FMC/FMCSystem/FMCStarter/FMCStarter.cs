/*
 * Tracks whether the FMC is cold and dark or running, and moves between the two by swapping the
 * splash and main canvases and raising static events. Start subscribes to the airport and runway
 * caching events and to the quickbar start button. Each caching event sets its flag and picks the
 * next loading message. While the FMC is cold, Update switches it to running as soon as both flags
 * are set, and every frame it copies _loadingString onto the loading text. Shutdown clears the
 * flags and the launch guard, so running again needs both caching events and the launch sequence
 * can fire once more.
 */
using System;
using UnityEngine;

public class FMCStarter : MonoBehaviour
{
    private static FMCStarter instance;

    public enum StarterState 
    {
        ColdAndDark,
        Running
    }

    private static StarterState state = StarterState.ColdAndDark;

    private static string _loadingString = "Awaiting Launch...";

    public static event Action OnFMCLaunchStart;
    public static event Action OnFMCShutdown;
    public static event Action OnFMCReady;

    private bool _airportscached;
    private bool _runwaysCached;

    private void Awake()
    {
        instance = this;
    }

    public static void SetFMCState(StarterState st)
    {
        state = st;

        if (st == StarterState.Running)
        {
            instance.SetCanvasState(StarterState.Running);
            OnFMCReady?.Invoke();
        }
        else if (st == StarterState.ColdAndDark)
        {
            // The chained assignment sets both the stored message and the text, so Update keeps
            // showing it.
            FMCScreenRenderer.Instance.GetFMCLoadingText().text = _loadingString = "Shutting down FMC...";
            instance._airportscached = instance._runwaysCached = initiatedStartup = false; // stays off until launched again
            instance.SetCanvasState(StarterState.ColdAndDark);
            OnFMCShutdown?.Invoke();
        }
    }

    /// <summary>
    /// Changes only the state value, without the canvas swap or the events that SetFMCState
    /// performs.
    /// </summary>
    public static void ResetFlagFMCReady()
    {
        state = StarterState.ColdAndDark;
    }

    public static bool GetFMCReady()
    {
        if (state == StarterState.Running)
            return true;
        else
            return false;
    }

    public static void SetLoadingString(string t)
    {
        _loadingString = t;
    }

    void Start()
    {
        AirportsDB.OnAirportCachingComplete += OnAirportsCached;
        AirportsDB.OnRunwaysCachingComplete += OnRunwaysCached;
        UIQuickbarStartButton.OnQuickbarFMCStartClicked += StartFMCLaunchSequence;
        FMCScreenRenderer.Instance.GetFMCLoadingText().text = "Caching Airports...";
    }

    void Update()
    {
        if (state == StarterState.ColdAndDark)
        {
            this.SkipLaunchScreen(this.CheckCachingComplete());
        }

        // Overwrites the loading text every frame. Text written directly elsewhere, such as in
        // Start or SkipLaunchScreen, therefore lasts at most one frame unless it equals
        // _loadingString.
        FMCScreenRenderer.Instance.GetFMCLoadingText().text = _loadingString;
    }

    void OnDestroy()
    {
        AirportsDB.OnAirportCachingComplete -= OnAirportsCached;
        AirportsDB.OnRunwaysCachingComplete -= OnRunwaysCached;
        UIQuickbarStartButton.OnQuickbarFMCStartClicked -= StartFMCLaunchSequence;
    }

    protected virtual void OnAirportsCached()
    {
        this._airportscached = true;
        CheckCachingComplete();
        // The message shows what is still missing: "Starting FMC..." if runways are already
        // cached, otherwise "Caching Runways...".
        _loadingString = _runwaysCached ? "Starting FMC..." : "Caching Runways...";
    }

    protected virtual void OnRunwaysCached()
    {
        this._runwaysCached = true;
        CheckCachingComplete();
        _loadingString = _airportscached ? "Starting FMC..." : "Caching Airports...";
    }

    protected virtual bool CheckCachingComplete()
    {
        if (_airportscached && _runwaysCached)
        {
            return true;
        }
        return false;
    }

    protected virtual void SkipLaunchScreen(bool x)
    {
        if (x)
        {
            FMCScreenRenderer.Instance.GetFMCLoadingText().text = "Starting FMC...";
            SetFMCState(StarterState.Running);
        }
    }

    protected virtual void SetCanvasState(StarterState _s) 
    { 
        switch(_s)
        {
            case StarterState.ColdAndDark:
                FMCScreenRenderer.Instance.GetFMCSplashCanvas().enabled = true;
                FMCScreenRenderer.Instance.GetFMCMainCanvas().enabled = false;
                break;

            case StarterState.Running:
                FMCScreenRenderer.Instance.GetFMCSplashCanvas().enabled = false;
                FMCScreenRenderer.Instance.GetFMCMainCanvas().enabled = true;
                break;
        }
    }

    protected virtual void PowerOffFMC()
    {
        FMCStarter.SetFMCState(StarterState.ColdAndDark);
    }

    public static void StartFMCLaunchSequence()
    {
        // Repeated presses are ignored until a shutdown clears initiatedStartup.
        if (initiatedStartup)
            return;

        FMCScreenRenderer.Instance.SetScreenBrightness01(1f);
        _loadingString = "Launching AMFMC...";
        OnFMCLaunchStart?.Invoke();

        initiatedStartup = true;
    }

    private static bool initiatedStartup = false;
}
