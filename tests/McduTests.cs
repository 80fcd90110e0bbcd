/*
 * Checks the MCDU: start-up and shut-down, brightness, page keys, the scratchpad, keyboard mode,
 * and data entry at each line select key. For each entry it checks the line shown, the scratchpad
 * message and the value written to the flight plan. The tests press keys and run commands through
 * Host on the shared scene of the "Scene" collection. The fixture supplies values recorded outside
 * these tests, the cold screen and the brightness after an early BRT press. Some tests press F12
 * first so that pages needing the page cache work, and Open reaches INIT B through INIT and NEXT
 * PAGE.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Code.AMFMC_Code.Flight_Plan;
using Xunit;

// The MCDU, driven through the example's scene.
[Collection("Scene")]
public class McduTests : SceneTests
{
    /// <summary>
    /// Holds the fixture for its ColdScreen and BrightnessAfterEarlyBrt values.
    /// </summary>
    readonly SceneFixture scene;

    public McduTests(SceneFixture scene) { this.scene = scene; }

    [Fact]
    public void StartsColdAndDarkThenCachesTheDatabaseAndBecomesReady()
    {
        // Cold and dark means the INIT page 1/2 at brightness 0 on the splash canvas, waiting for
        // a launch.
        Assert.StartsWith("[INIT] 1/2   brightness 0.0   splash canvas   loading: Awaiting Launch...", scene.ColdScreen);

        Assert.True(FMCStarter.GetFMCReady());
        Assert.True(FMCScreenRenderer.Instance.GetFMCMainCanvas().enabled);
        Assert.False(FMCScreenRenderer.Instance.GetFMCSplashCanvas().enabled);
        // The caching has loaded the whole database here: 11 airports and 20 runways.
        Assert.Equal((11, 20), (AirportsDB.GetWorldAirports().Length, AirportsDB.GetWorldRunways().Length));

        // Reads the sizes of FMCThreadRelay's private collections by reflection; both at zero
        // means no enlisted thread and no main-thread action waiting.
        static int Count(string field) => ((ICollection)typeof(FMCThreadRelay).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;
        SceneFixture.WaitUntil(() => Count("_enlistedThreads") + Count("_pendingActions_mainThread") == 0); // The launch's caching is done.
        // The launch's caching has finished before the power-off, and the two frames let the
        // loading text change.
        FMCStarter.SetFMCState(FMCStarter.StarterState.ColdAndDark); // Powered off: stays off until launched again.
        Host.Frames(2);
        Assert.Equal((false, "Shutting down FMC..."), (FMCStarter.GetFMCReady(), FMCScreenRenderer.Instance.GetFMCLoadingText().text));
        int heard = 0, mainThread = Environment.CurrentManagedThreadId;
        // Adds 1 for a call on the main thread and 100 for one on any other thread, so a total of
        // 1 means exactly one call, made on the main thread.
        Action onAirports = () => heard += Environment.CurrentManagedThreadId == mainThread ? 1 : 100;
        AirportsDB.OnAirportCachingComplete += onAirports;
        Host.Press("QB START");
        // The wait covers both readiness and empty queues, so the completion event has been
        // delivered before the count is read.
        SceneFixture.WaitUntil(() => FMCStarter.GetFMCReady() && Count("_enlistedThreads") + Count("_pendingActions_mainThread") == 0);
        AirportsDB.OnAirportCachingComplete -= onAirports;
        Host.Frames(1);
        Assert.Equal((1, "Starting FMC..."), (heard, FMCScreenRenderer.Instance.GetFMCLoadingText().text)); // Once, on the main thread; no stage already done.
    }

    [Fact]
    public void BrtLaunchesTheFmcThenBrtDimAndMStepTheBrightness()
    {
        Assert.Equal(1f, scene.BrightnessAfterEarlyBrt); // Launched, not stepped from 0.

        // From 1, three DIM presses step down to 0.7. BRT steps back up to 0.8, and M steps to
        // 0.9.
        FMCScreenRenderer.Instance.SetScreenBrightness01(1f);
        for (int i = 0; i < 3; i++) Host.Press("DIM");
        Assert.Equal(0.7f, FMCScreenRenderer.Instance.GetCanvasGroup().alpha, 3);
        Host.Press("BRT");
        Assert.Equal(0.8f, FMCScreenRenderer.Instance.GetCanvasGroup().alpha, 3);
        Host.Run("key M"); // Stepped once, by the BRT key.
        Assert.Equal(0.9f, FMCScreenRenderer.Instance.GetCanvasGroup().alpha, 3);
    }

    [Fact]
    public void PageKeysLoadTheirPagesAndNextPrevFlipInitAAndB()
    {
        // INIT is page 1/2; NEXT PAGE goes to INIT FUEL PRED 2/2, and PREV PAGE comes back.
        Host.Press("INIT");
        Assert.Equal(("INIT", "1/2"), (Host.Title(), Text("Page Counter")));
        Host.Press("NEXT PAGE");
        Assert.Equal(("INIT FUEL PRED", "2/2"), (Host.Title(), Text("Page Counter")));
        Host.Press("PREV PAGE");
        Assert.Equal(("INIT", "1/2"), (Host.Title(), Text("Page Counter")));

        Host.Press("NEXT PAGE");
        Host.Press("PERF"); // A single page: counted anew after INIT B's 2/2.
        // PERF's title carries the departure airport in brackets, so the expected title is built
        // from the flight plan.
        Assert.Equal(($"TAKE OFF [{Flightplan.GetDepartureAirport()}]", "1/1"), (Host.Title(), Text("Page Counter")));
        Host.Press("F-PLN");
        Assert.Equal("DEPARTURES", Host.Title());
        Host.Press("PROG");
        Assert.Equal("PROG", Host.Title());
        Host.Press("DATA");
        Assert.Equal("DATA", Host.Title());

        // RETURN> on the route selection page, a nested line, opens its sub page.
        Host.Run("key F12");
        // With the cache built, a FROM/TO pair entered at R1 opens the route selection page titled
        // with that pair, and R6 there returns to INIT.
        Host.Press("INIT");
        Enter("OEHL/OMDB", "R1");
        Assert.Equal("OEHL / OMDB", Host.Title());
        Host.Press("R6");
        Assert.Equal("INIT", Host.Title());
    }

    [Fact]
    public void ScratchpadKeysAppendSwapSignsAndClear()
    {
        Host.Press("INIT");
        // Clearing first leaves only the typed characters in the scratchpad.
        FMCScreenRenderer.Instance.ClearKeypad();
        Host.Run("type AB1./");
        Assert.Equal("AB1./", Host.Scratchpad());
        // fill writes the scratchpad directly, since the minus signs are not typed through keys.
        Host.Run("fill Scratchpad -12-");
        Host.Press("+/-"); // The last sign only.
        // Only the final sign flips: -12- gives -12+, and the leading minus is untouched.
        Assert.Equal("-12+", Host.Scratchpad());
        Host.Press("+/-");
        Assert.Equal("-12-", Host.Scratchpad());
        // CLR on a non-empty scratchpad deletes one character from the end.
        Host.Press("CLR");
        Assert.Equal("-12", Host.Scratchpad());

        // CLR on an empty scratchpad, then an LSK, erases that line.
        Enter("SV4321", "L3");
        Assert.Equal("FLT NBR: SV4321", Line("L3"));
        FMCScreenRenderer.Instance.ClearKeypad();
        // CLR on an empty scratchpad arms a delete and shows its prompt; the next LSK erases that
        // line and the stored flight number.
        Host.Press("CLR");
        Assert.Equal("SELECT ITEM TO DELETE.", Host.Scratchpad());
        Host.Press("L3");
        // An erased flight number shows eight box characters.
        Assert.Equal(("FLT NBR: □□□□□□□□", ""), (Line("L3"), Flightplan.GetFlightNumber()));

        // A scratchpad holding a space is cleared at the LSK.
        Enter("A B", "L3");
        Assert.Equal(("", "FLT NBR: □□□□□□□□"), (Host.Scratchpad(), Line("L3")));
    }

    [Fact]
    public void KeyboardModeTypesPcLettersAndBackspaceDeletes()
    {
        // KBD toggles keyboard mode with a message; while it is on, PC letter keys and Backspace
        // edit the scratchpad.
        Host.Press("KBD");
        Assert.Equal("KEYBOARD MODE ACTIVE.", Host.Scratchpad());
        Host.Run("key A");
        Host.Run("key B");
        Assert.Equal("AB", Host.Scratchpad());
        Host.Run("key Backspace");
        Assert.Equal("A", Host.Scratchpad());

        Host.Press("KBD");
        Assert.Equal("KEYBOARD MODE INACTIVE.", Host.Scratchpad());
        // With the mode off, C changes nothing and the message stays.
        Host.Run("key C");
        Assert.Equal("KEYBOARD MODE INACTIVE.", Host.Scratchpad());
    }

    // Values the random flight (INIT REQUEST) never writes, so that a line never already shows them.
    public static TheoryData<string, string, string, string, Func<FlightplanProfile, object>, object> Channels => new TheoryData<string, string, string, string, Func<FlightplanProfile, object>, object>
    {
        { "INIT", "L3", "SV1234", "FLT NBR: SV1234", fp => fp.GetFlightNumber(), "SV1234" },
        { "INIT", "L5", "30", "COST INDEX: 30", null, null },
        { "INIT", "R5", "36090", "TROPO: 36090", fp => fp.GetTropoAltitude(), 36090 },
        { "INIT", "R6", "5", "GND TEMP: 5", fp => fp.GetGroundTemperature(), 5 },
        { "INIT B", "L1", "0.4", "TAXI: 0.4", fp => fp.GetTaxiFuel(), 0.4f },
        { "INIT B", "L2", "30.5/0130", "TRIP/TIME: 30.5/0130", fp => (fp.GetTrip_fuel(), fp.GetTripTimeMinutes()), (30.5f, 90) },
        { "INIT B", "L3", "16.2/0045", "ALTN/TIME: 16.2/0045", fp => (fp.GetAlternateFuel(), fp.GetAlternateTimeMinutes()), (16.2f, 45) },
        { "INIT B", "L4", "4.2/0030", "FINAL/TIME: 4.2/0030", fp => (fp.GetFinalFuel(), fp.GetFinalTimeMinutes()), (4.2f, 30) },
        { "INIT B", "L5", "2.5", "MIN DEST FOB: 2.5", null, null },
        { "INIT B", "R1", "60.5/25.0", "ZFW/ZFWCG: 60.5/25.0", fp => (fp.GetZeroFuelWeight(), fp.GetZeroFuelWeightCG()), (60.5f, 25f) },
        { "INIT B", "R2", "50.45", "BLOCK: 50.45", fp => fp.GetBlockFuel(), 50.45f },
        { "PERF", "L1", "140", "V1: 140", fp => fp.GetV1(), 140 },
        { "PERF", "L2", "145", "VR: 145", fp => fp.GetVR(), 145 },
        { "PERF", "L3", "148", "V2: 148", fp => fp.GetV2(), 148 },
        { "PERF", "L4", "5000", "TRANS ALT: 5000", fp => fp.GetTransAltitude(), 5000 },
        { "PERF", "R3", "3/UP1.5", "FLAPS/THS: 3/UP1.5", fp => (fp.GetTakeoffFlaps(), fp.GetTHS()), (3, 1.5f) },
        { "PERF", "R4", "55", "FLEX TO TEMP: 55", fp => fp.GetFlexTemp(), 55 },
        { "PERF", "R5", "3500", "ENG OUT ACC: 3500", fp => fp.GetEngOutAccAltitude(), 3500 },
        { "F-PLN", "L2", "KITAP1", "SID: KITAP1", fp => fp.GetDepartureSID(), "KITAP1" },
        { "F-PLN", "L3", "KITAP", "TRANS: KITAP", fp => fp.GetDepartureSID_trans(), "KITAP" },
    };

    /// <summary>
    /// Runs once per Channels row, with the page, the LSK, the typed text, the line expected after
    /// a reload, a flight plan reader or null where nothing is checked there, and the expected
    /// value.
    /// </summary>
    [Theory]
    [MemberData(nameof(Channels))]
    public void AValueTypedAtItsLskIsStoredShownAndWrittenToTheFlightplan(string page, string lsk, string input, string shown, Func<FlightplanProfile, object> written, object expected)
    {
        Open(page);
        Enter(input, lsk);
        Open(page); // A fresh load shows what is stored.
        // A stored entry also empties the scratchpad, so "" is expected there.
        Assert.Equal((shown, ""), (Line(lsk), Host.Scratchpad()));
        // Values compare with their boxed types: 36090 as int and 0.4f as float, so a getter
        // returning another numeric type fails even at an equal value.
        if (written != null) Assert.Equal(expected, written(Flightplan));
    }

    [Fact]
    public void DataEntryRejectsTheWrongFormatCopiesDownAndReplacesSlashedParts()
    {
        Open("INIT");
        // The line is read first so the rejected entry can be shown to leave it as it was.
        string costIndex = Line("L5");
        Enter("ABCD", "L5");
        Assert.Equal(("INCORRECT FORMAT.", costIndex), (Host.Scratchpad(), Line("L5")));
        Host.Run("type 4"); // The message goes with the next key.
        Assert.Equal("4", Host.Scratchpad());
        var save = FMCDataRelay.instance.GetSelectedFMCDatabase();
        // The check must still refuse ABCD for the cost index on the ordinary push that follows
        // the forced one.
        save.PushStringDataForced(FmclrButton.FmcFunc.None, "ABCD"); // Blocked; the next push is checked again.
        save.PushStringData(FmclrButton.FmcFunc.SetCostIndex, "ABCD");
        Assert.NotEqual("ABCD", save.GetFMCDataElement(FmclrButton.FmcFunc.SetCostIndex).dataValue);

        Open("INIT B");
        // A slashed pair can replace one side: "/31.0" keeps ZFW 61.5, and "62.5/" keeps ZFWCG
        // 31.0. Entering /31.0 again while ZFWCG is already 31.0 is refused as INVALID INPUT.
        Enter("61.5/30.0", "R1");
        Enter("/31.0", "R1");
        Assert.Equal("ZFW/ZFWCG: 61.5/31.0", Line("R1"));
        Enter("62.5/", "R1");
        Assert.Equal("ZFW/ZFWCG: 62.5/31.0", Line("R1"));
        Enter("/31.0", "R1");
        Assert.Equal(("INVALID INPUT.", "ZFW/ZFWCG: 62.5/31.0"), (Host.Scratchpad(), Line("R1")));

        // An LSK with an empty scratchpad copies the line's value down; a second press with that
        // same value clears the scratchpad instead of entering it.
        FMCScreenRenderer.Instance.ClearKeypad();
        Host.Press("R1");
        Assert.Equal("62.5/31.0", Host.Scratchpad());
        Host.Press("R1"); // The same value again: cleared.
        Assert.Equal("", Host.Scratchpad());

        Open("PERF");
        // THS takes UP or DN, and "/DN0.5" replaces only the THS part, keeping flaps 0.
        Enter("0/UP1.2", "R3");
        Enter("/DN0.5", "R3");
        Assert.Equal("FLAPS/THS: 0/DN0.5", Line("R3"));
    }

    [Fact]
    public void FromToSetsDepartureAndArrivalErasesCoRouteAndRunwayAndOpensRouteSelection()
    {
        Host.Run("key F12"); // The editor's page cache, which the route selection page needs.
        Open("INIT");
        Enter("OEJN/EGLL", "R1");
        Open("INIT");
        // CO RTE, ALTN and the runway are set first, so the new FROM/TO can be shown to erase
        // them.
        Enter("OEJNEGLL", "L1");
        Enter("OERK", "R3");
        Open("F-PLN");
        Enter("34R", "L1");
        Open("INIT");

        FMCDualValidation.Instance.Awake(); // Its input cache as at start-up.
        // The input-cache message goes to standard error; it must name both airports of the pair,
        // with the first from the SetDepartureArrival channel.
        var log = new StringWriter();
        Console.SetError(log);
        try { Enter("OEDF/EGLL", "R1"); }
        finally { Console.SetError(TextWriter.Null); }
        Assert.Contains("Input cache full (2).\n OEDF from channel: SetDepartureArrival\n EGLL from channel", log.ToString());
        Assert.Equal("OEDF / EGLL", Host.Title());
        Open("INIT");
        // After the change, CO RTE and ALTN show dashes and the flight plan holds empty strings
        // for the route, the runway and the alternate.
        Assert.Equal(("FROM/TO: OEDF/EGLL", "CO RTE: --------", "ALTN: ----"), (Line("R1"), Line("L1"), Line("R3")));
        Assert.Equal(("OEDF", "EGLL", "", "", ""), (Flightplan.GetDepartureAirport(), Flightplan.GetArrivalAirport(), Flightplan.GetCoRouteID(), Flightplan.GetDepartureRunway(), Flightplan.GetAlternateAirport()));
        Open("F-PLN");
        Assert.Equal("RWY: ---", Line("L1"));
    }

    [Fact]
    public void CoRouteAltnCoRouteAndAltnAreStoredOnceTheDatabaseAgrees()
    {
        Open("INIT");
        Enter("OEMA/EGLL", "R1");
        Open("INIT");

        // CO RTE reads departure then arrival, OEMA then EGLL. ALTN/CO RTE gives the alternate,
        // then a route from the destination to it, EGLL then OERK.
        Enter("OEMAEGLL", "L1");
        Enter("OERK/EGLLOERK", "L2");
        Enter("OERK", "R3");

        Assert.Equal(("CO RTE: OEMAEGLL", "ALTN/CO RTE: OERK/EGLLOERK", "ALTN: OERK"), (Line("L1"), Line("L2"), Line("R3")));
        Assert.Equal(("OEMAEGLL", "EGLLOERK", "OERK"), (Flightplan.GetCoRouteID(), Flightplan.GetAltCoRouteID(), Flightplan.GetAlternateAirport()));
    }

    [Fact]
    public void RoutesThatDisagreeWithFromToAreNotStored()
    {
        Open("INIT");
        Enter("OEDF/OMDB", "R1");
        Open("INIT");
        Enter("OEDFOMDB", "L1");
        Enter("OEMA/OMDBOEMA", "L2");

        Enter("OEDFHECA", "L1"); // Not the FROM/TO pair.
        Enter("OERK/HECAOERK", "L2"); // Not the destination.
        Enter("OERK/OMDBOEMA", "L2"); // Two alternates.

        // Each refused entry leaves both lines and the flight plan at the first valid routes.
        Assert.Equal(("CO RTE: OEDFOMDB", "ALTN/CO RTE: OEMA/OMDBOEMA"), (Line("L1"), Line("L2")));
        Assert.Equal(("OEDFOMDB", "OMDBOEMA"), (Flightplan.GetCoRouteID(), Flightplan.GetAltCoRouteID()));
    }

    [Fact]
    public void UnknownAirportsAndRunwaysStoreNothing()
    {
        Open("INIT");
        Enter("HESH/OMDB", "R1");
        Open("INIT");
        // ALTN OEDF is set before the ZZZZ entries, so each of those can be shown to leave its
        // line unchanged.
        Enter("OEDF", "R3");
        Enter("ZZZZ/HECA", "R1");
        Enter("ZZZZ", "R3");
        Enter("ZZZZ/OMDBZZZZ", "L2");
        string altnCoRoute = Line("L2");
        Assert.Equal(("FROM/TO: HESH/OMDB", "ALTN: OEDF", altnCoRoute), (Line("R1"), Line("R3"), Line("L2")));
        Assert.Equal(("HESH", "OEDF"), (Flightplan.GetDepartureAirport(), Flightplan.GetAlternateAirport()));

        Open("F-PLN");
        // 22L is a runway end at HESH and is accepted.
        Enter("22L", "L1");
        Enter("16", "L1"); // No such runway at HESH.
        Assert.Equal(("RWY: 22L", "22L"), (Line("L1"), Flightplan.GetDepartureRunway()));

        Open("INIT");
        FMCScreenRenderer.Instance.ClearKeypad();
        // CLR, then R1, erases FROM/TO; with no departure airport, the runway entry 22R stores
        // nothing and 22L stays.
        Host.Press("CLR");
        Host.Press("R1"); // Erases FROM/TO: no departure airport.
        Open("F-PLN");
        Enter("22R", "L1");
        Assert.Equal(("RWY: 22L", "22L", ""), (Line("L1"), Flightplan.GetDepartureRunway(), Flightplan.GetDepartureAirport()));
    }

    [Fact]
    public void RunwayAcceptsEitherEndOfARunwayOfTheDepartureAirport()
    {
        Open("INIT");
        Enter("OEJN/OMDB", "R1");
        Open("F-PLN");
        // Records the channel of every successful query, to count how often each runway entry was
        // verified.
        var found = new System.Collections.Generic.List<FmclrButton.FmcFunc>();
        Action<FMCQueryResult> onFound = result => found.Add(result._requestForThisResult.settings.channel);
        AirportsDB.OnFMCQuerySuccess += onFound;
        Enter("16L", "L1");
        Assert.Equal(("RWY: 16L", "16L"), (Line("L1"), Flightplan.GetDepartureRunway()));
        Enter("34R", "L1");
        Assert.Equal(("RWY: 34R", "34R"), (Line("L1"), Flightplan.GetDepartureRunway()));

        // The other runway channels find a runway of their airport too.
        var arrivalRunway = new FMCQueryRequest(FMCFlightplan.instance, FMCQuerySettings.GetDepRunwayInputSettings(FmclrButton.FmcFunc.SetArrivalRunway), new[] { "16L" })
            { supportString = "OEJN", supportDataType = FMCInputProcessor.FMCDataType.Airport };
        // The SetArrivalRunway request is built by hand, with OEJN as its supporting airport, and
        // verified without going through a key.
        AirportsDB.Instance.VerifyData(arrivalRunway);
        AirportsDB.OnFMCQuerySuccess -= onFound;
        // Two SetRunway successes, one per entry, then one SetArrivalRunway; any repeat breaks the
        // sequence.
        Assert.Equal(new[] { FmclrButton.FmcFunc.SetRunway, FmclrButton.FmcFunc.SetRunway, FmclrButton.FmcFunc.SetArrivalRunway }, found); // Once each.
        Assert.Equal("", Host.Scratchpad()); // No NOT IN DATABASE.
    }

    [Fact]
    public void CruiseLevelAndTemperatureKeepTheirSignAndCrzRewritesThem()
    {
        Open("INIT");
        // FL350 is above FL240, so the typed 55 is stored and shown as -55; at FL360 an explicit
        // -50 stays as typed.
        Enter("FL350/55", "L6"); // Above FL240 the temperature is negative.
        Assert.Equal(("CRZ FL/TEMP: FL350/-55", -55, 35000), (Line("L6"), Flightplan.GetCruiseTemp(), Flightplan.GetCruiseFL()));
        FMCScreenRenderer.Instance.ClearKeypad();
        Host.Run("fill Scratchpad FL360/-50");
        Host.Press("L6");
        Assert.Equal(("CRZ FL/TEMP: FL360/-50", -50), (Line("L6"), Flightplan.GetCruiseTemp()));
        // At FL200 the typed sign is not kept: both 15 and -15 store 15.
        Enter("FL200/15", "L6");
        Assert.Equal(("CRZ FL/TEMP: FL200/15", 15), (Line("L6"), Flightplan.GetCruiseTemp()));
        Host.Run("fill Scratchpad FL200/-15"); // At or below FL240 the sign goes from the plan too.
        Host.Press("L6");
        Assert.Equal(("CRZ FL/TEMP: FL200/15", 15), (Line("L6"), Flightplan.GetCruiseTemp()));

        Open("PROG");
        // CRZ on PROG takes a level in hundreds of feet, so 370 gives FL370 and 37000. INIT then
        // shows the stored 15 as -15, because the new level is above FL240.
        Enter("370", "L1");
        Assert.Equal(("CRZ: FL370", 37000), (Line("L1"), Flightplan.GetCruiseFL()));
        Open("INIT");
        Assert.Equal("CRZ FL/TEMP: FL370/-15", Line("L6"));
    }

    [Fact]
    public void InitRequestFillsARandomFlightOnEveryPage()
    {
        Open("INIT");
        // R2 on INIT requests the random flight.
        Host.Press("R2");

        var fp = Flightplan;
        // Departure and arrival must be among the filtered airports whose idents start with OE or
        // HE. The runway must be a runway end of the departure, matched by he_ident.
        var international = AirportsDB.GetWorldAirportsFiltered(AirportsDB.GetWorldAirports().ToList(), true)
            .Where(a => a.ident.StartsWith("OE") || a.ident.StartsWith("HE")).Select(a => a.ident).ToList();
        Assert.Contains(fp.GetDepartureAirport(), international);
        Assert.Contains(fp.GetArrivalAirport(), international);
        Assert.Contains(AirportsDB.GetWorldRunways(), r => r.airport_ident == fp.GetDepartureAirport() && r.he_ident == fp.GetDepartureRunway());

        var lines = new[]
        {
            ("INIT", new[] { "L1", "L2", "L3", "L5", "L6", "R1", "R6" }),
            ("INIT B", new[] { "L1", "L2", "L3", "L4", "R1", "R2" }),
            ("PERF", new[] { "L1", "L2", "L3", "L4", "R3", "R4", "R5" }),
            ("F-PLN", new[] { "L1", "L2", "L3" }),
        };
        foreach (var (page, lsks) in lines)
        {
            Open(page);
            foreach (var lsk in lsks)
            {
                var channel = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(Enum.Parse<FmclrButton.FmclrSide>(lsk));
                // Each filled line's value after its title must match the regex of that line's
                // channel.
                Assert.Matches(FMCRegex.instance.GetChannelRegex(channel), Line(lsk).Split(": ")[1]);
            }
        }

        // WeightAndBalance gives kilograms, while the line shows tonnes to one decimal: 60500 kg
        // shows as 60.5.
        float zfw = WeightAndBalance.CalculateZfw(fp, GlobalFlightData.Instance._aircraftProfile) / 1000f;
        float zfwcg = WeightAndBalance.CalculateZFWCG(GlobalFlightData.Instance._aircraftProfile, fp);
        Open("INIT B");
        Assert.Equal($"ZFW/ZFWCG: {zfw:F1}/{zfwcg:F1}", Line("R1"));
        Open("INIT"); // The flight plan holds what the lines show.
        Assert.Equal(($"ALTN/CO RTE: {fp.GetAltCoRouteArr()}/{fp.GetAltCoRouteID()}", $"CRZ FL/TEMP: {fp.GetCruiseFLFormatted()}/{fp.GetCruiseTemp():00}"), (Line("L2"), Line("L6")));
        // The block fuel must equal the taxi, trip, alternate and final fuel within 0.2 t.
        Assert.InRange(fp.GetBlockFuel() - (fp.GetTaxiFuel() + fp.GetTrip_fuel() + fp.GetAlternateFuel() + fp.GetFinalFuel()), -0.2f, 0.2f); // Tonnes, each shown to 0.1.

        var pair = AirportsDB.GetWorldAirports().Where(a => a.ident == "OEJN" || a.ident == "HECA").ToList();
        // With only two airports, each draw must give one as departure and the other as arrival;
        // ten draws catch a repeat by chance.
        for (int i = 0; i < 10; i++) // Never the same airport twice.
        {
            FMCInitializerSystem.SubmitRandomDepartureArrivalAirports(pair, out var departure, out var arrival);
            Assert.NotEqual(departure, arrival);
        }
    }

    [Fact]
    public void AirportSearchShowsTheAirportAndItsRunways()
    {
        // The search code is filled directly, then SEARCH looks it up; the expected strings keep
        // the tab characters and trailing space as the text shows them.
        Host.Run("fill SearchCode HECA");
        Host.Press("SEARCH");

        Assert.Equal("Cairo International Airport \t [HECA/CAI] ", Text("Search Name"));
        Assert.Equal("382ft. \t Lat/Long: (30.121901,31.405600).", Text("Search Elevation"));
        Assert.Equal("AF \t EG \t EG-C", Text("Search Region"));
        // The runway ends come in pairs, both ends of each runway together: three runways give six
        // ends.
        Assert.Equal("23R / 05L / 23C / 05C / 23L / 05R", Text("Search Runways"));
    }

    [Fact]
    public void DataPageShowsTheVersion()
    {
        Open("DATA");
        Assert.Equal("Pre-Alpha v0.1.0", Line("L1"));
    }

    /// <summary>
    /// INIT B has no key of its own, so it is INIT followed by NEXT PAGE; any other page name is
    /// pressed as a key name.
    /// </summary>
    static void Open(string page)
    {
        Host.Press(page == "INIT B" ? "INIT" : page);
        if (page == "INIT B") Host.Press("NEXT PAGE");
    }
}
