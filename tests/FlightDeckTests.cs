/*
 * Checks the flight deck around the MCDU by driving the shared scene with Host commands and
 * frames, then reading component state, static flags and private fields through reflection. The
 * tests sit in the "Scene" collection, so they share one scene and xUnit does not run them in
 * parallel. A test that changes shared state, such as the focus duration or the launch flag,
 * restores it or sets what it needs first. Timing checks count frames rather than seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The flight deck around the MCDU, driven through the example's scene.
[Collection("Scene")]
public class FlightDeckTests : SceneTests
{
    /// <summary>
    /// Looked up on each read, so it always gives the panel's current alpha.
    /// </summary>
    static float DescriptionAlpha => GameObject.Find("Button Description").GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void FocusKeyZoomsOntoTheScreenAndRightClickOrTheKeyAgainResetsIt()
    {
        var camera = Camera.main;
        // Tab focuses the camera: it turns orthographic and descriptions are hidden. The 60 frames
        // let the camera move, which is checked against thresholds rather than exact positions.
        Host.Run("key Tab");
        Assert.True(FMCCameraFocus.GetFMCFocused());
        Assert.True(camera.orthographic);
        Assert.False(FmclrButton.DisplayFmclrDescriptions);
        Host.Frames(60);
        Assert.True(camera.transform.position.z > -2f && camera.orthographicSize < 2f, "moved toward the screen");

        // A right click, sent as the Mouse1 key, ends the focus and brings descriptions back; the
        // way back takes longer, hence 120 frames.
        Host.Run("key Mouse1");
        Assert.False(FMCCameraFocus.GetFMCFocused());
        Assert.True(FmclrButton.DisplayFmclrDescriptions);
        Host.Frames(120);
        Assert.True(camera.transform.position.z < -9f, "back in place");

        // Two Tab presses toggle the focus on and off again.
        Host.Run("key Tab");
        Host.Run("key Tab");
        Assert.False(FMCCameraFocus.GetFMCFocused());

        // focus_duration is private, so reflection sets it. At 0.5 the focus still holds after 20
        // frames and has ended after 40. It is set back to 999 so that other tests keep a focus
        // until they end it.
        var duration = typeof(FMCCameraFocus).GetField("focus_duration", BindingFlags.NonPublic | BindingFlags.Instance);
        duration.SetValue(camera.GetComponent<FMCCameraFocus>(), 0.5f); // A temporary focus ends after its duration.
        Host.Run("key Tab");
        Host.Frames(20);
        Assert.True(FMCCameraFocus.GetFMCFocused());
        Host.Frames(20);
        Assert.False(FMCCameraFocus.GetFMCFocused());
        duration.SetValue(camera.GetComponent<FMCCameraFocus>(), 999f);
    }

    [Fact]
    public void HoveringAnLskShowsItsDescriptionAndHoveringOffCollapsesIt()
    {
        // Hovering an LR key sets the panel alpha to 1 and fills its title and description from
        // that key.
        Host.Run("hover L2");
        Assert.Equal((1f, "L2", "A button for inserting or highlighting elements on the FMC screen."),
            (DescriptionAlpha, Text("Description Title"), Text("Description Text")));
        Host.Run("hover A"); // Another key.
        Assert.Equal(0f, DescriptionAlpha);
        Host.Run("hover L2");
        Host.Run("hover MCDU Screen"); // Nothing to click.
        Assert.Equal(0f, DescriptionAlpha);
    }

    [Fact]
    public void PilotCursorFollowsTheMouseWithinItsGridAndTogglesFromQuickbarAndKey()
    {
        var cursor = GameObject.Find("Pilot Cursor");
        var rect = (RectTransform)cursor.transform;
        var image = cursor.GetComponent<Image>();

        // The position is compared as a string, so the two-decimal Vector2 formatting is part of
        // the check: key A sits at cell (1, 4) at half alpha.
        Host.Run("hover A");
        Assert.Equal(("(1.00, 4.00)", 0.5f), (rect.anchoredPosition.ToString(), cursor.GetComponent<CanvasGroup>().alpha));
        Host.Run("hover QB START"); // Off the grid: held at its edge, faded.
        Assert.Equal(("(12.00, 0.00)", 0f), (rect.anchoredPosition.ToString(), cursor.GetComponent<CanvasGroup>().alpha));

        // Down and up over the screen swap the sprite to Hand Click and back to Hand Hover; each
        // step needs its frame before the check.
        Host.Run("hover MCDU Screen");
        StandIn.MouseButton(0, true);
        Host.Frames(1);
        Assert.Equal("Hand Click", image.sprite.name);
        StandIn.MouseButton(0, false);
        Host.Frames(1);
        Assert.Equal("Hand Hover", image.sprite.name);

        // Each press flips UIQuickbarPilotHandButton's shown flag, which starts true. The first
        // press hides the hand image and shows the system cursor, and the second shows the image
        // again.
        Host.Press("QB HAND");
        Assert.Equal((false, true), (image.enabled, UnityEngine.Cursor.visible));
        Host.Press("QB HAND");
        Assert.True(image.enabled);

        // LeftAlt disables UIPilotCursor, and the unchanged position after hovering A shows that
        // it stopped following; a second LeftAlt enables it again.
        Host.Run("key LeftAlt");
        Assert.False(cursor.GetComponent<UIPilotCursor>().enabled);
        var held = rect.anchoredPosition.ToString();
        Host.Run("hover A");
        Assert.Equal(held, rect.anchoredPosition.ToString()); // No longer follows.
        Host.Run("key LeftAlt");
        Assert.True(cursor.GetComponent<UIPilotCursor>().enabled);
    }

    [Fact]
    public void QuickbarStartLaunchesTheFmcAndAudioMutesTheAmbienceAndSwapsItsIcon()
    {
        // The fixture launched the FMC already; a launch happens once per start-up.
        typeof(FMCStarter).GetField("initiatedStartup", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // Brightness is forced to 0 first, so an alpha of 1 after QB START can only come from the
        // launch that UIQuickbarStartButton's event sets off.
        FMCScreenRenderer.Instance.SetScreenBrightness01(0f);
        Host.Press("QB START");
        Assert.Equal(1f, FMCScreenRenderer.Instance.GetCanvasGroup().alpha);

        var ambience = GameObject.Find("Ambient Audio").GetComponent<AudioSource>();
        var icon = GameObject.Find("QB AUDIO").GetComponent<Image>();
        // Each press flips the button's muted flag and raises OnQuickbarAudioClicked with it. The
        // ambience is muted and disabled together, and the icon sprite swaps.
        Host.Press("QB AUDIO");
        Assert.Equal((true, false, "Audio Muted"), (ambience.mute, ambience.enabled, icon.sprite.name));
        Host.Press("QB AUDIO");
        Assert.Equal((false, true, "Audio On"), (ambience.mute, ambience.enabled, icon.sprite.name));
    }

    [Fact]
    public void AKeyPressPlaysTheDownClickAndTheReleaseTheUpClick()
    {
        // The first AudioSource plays down clicks and the second up clicks; both clips are cleared
        // so that any clip seen afterwards was set by this press.
        var sources = GameObject.Find("MCDU").GetComponents<AudioSource>();
        AudioSource down = sources[0], up = sources[1];
        down.clip = up.clip = null;

        Host.Run("hover DIM");
        StandIn.MouseButton(0, true);
        Host.Frames(1);
        Assert.Equal("Click Down", down.clip.name);
        // Only a range is checked, so any pitch from 1 to 1.25 passes.
        Assert.InRange(down.pitch, 1f, 1.25f);
        Assert.Null(up.clip);

        StandIn.MouseButton(0, false);
        Host.Frames(1);
        Assert.Equal("Click Up", up.clip.name);
        Assert.InRange(up.pitch, 1f, 1.25f);
        Assert.True(up.isPlaying);
    }

    [Fact]
    public void SunCloudsStrobesAndSpinnerMoveWithTheFrames()
    {
        var sun = GameObject.Find("Sun").transform;
        sun.eulerAngles = new Vector3(60f, 0f, 0f); // High: the clouds take the day colour.
        var cloudImage = GameObject.Find("Clouds").GetComponent<Image>();
        var spinner = GameObject.Find("Spinner").transform;
        float sunX = sun.eulerAngles.x, offset = cloudImage.material.GetTextureOffset("_MainTex").x, spin = spinner.eulerAngles.z;

        // The expected deltas imply that 30 frames are half a second. The sun turns 1° at 2° a
        // second, the cloud offset moves 1 at 2 a second, and the spinner turns 45° at 90° a
        // second, with angles wrapped by Mathf.Repeat.
        Host.Frames(30);

        Assert.Equal(Mathf.Repeat(sunX + 1f, 360f), sun.eulerAngles.x, 2); // 2 degrees a second.
        // Intensity is 1.5 times how far the sun points down, clamped to 0 once it points upward.
        Assert.Equal(Mathf.Clamp01(Vector3.Dot(Vector3.down, sun.forward)) * 1.5f, GameObject.Find("Sun").GetComponent<Light>().intensity, 3);
        var tint = Color.Lerp(Color.white, Color.grey, 1f - Mathf.Clamp01(Vector3.Dot(sun.forward, Vector3.down)));
        Assert.Equal(tint.r, cloudImage.color.r, 3);
        Assert.Equal(offset + 1f, cloudImage.material.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(Mathf.Repeat(spin + 45f, 360f), spinner.eulerAngles.z, 2);

        // Three flashes of 0.1 s, then a 1 s pause: the gaps between flashes are 12 frames, then 72.
        var light = GameObject.Find("Strobe Left").GetComponent<Light>();
        // Records the frame count whenever the light goes from off to on. One cycle is 12 + 12 +
        // 72 = 96 frames, so 400 frames cover four cycles and always hold the six-gap pattern,
        // wherever the cycle stood at the start.
        var flashes = Enumerable.Range(0, 400).Select(_ => { bool was = light.enabled; Host.Frames(1); return !was && light.enabled ? Time.frameCount : -1; })
            .Where(f => f > 0).ToList();
        // Any gap over 40 frames counts as long, which sits between the expected 12 and 72.
        var gaps = flashes.Zip(flashes.Skip(1), (a, b) => b - a > 40 ? "long" : "short");
        Assert.Contains("short,short,long,short,short,long", string.Join(",", gaps));
    }

    [Fact]
    public void DebugKeysLogTheInputHistoryAndAPairingAndF12CachesThePages()
    {
        var log = new StringWriter();
        // Debug output goes to standard error, which is captured here and sent to TextWriter.Null
        // afterwards, even if a key throws.
        Console.SetError(log);
        try
        {
            Host.Run("key H");
            Host.Run("key V");
        }
        finally { Console.SetError(TextWriter.Null); }
        // The log from H and V must hold an input history ending with H, and both pairings.
        Assert.Matches("Input History: .*H", log.ToString());
        Assert.Contains("Paired OEJN as Airport", log.ToString());
        Assert.Contains("Paired 121.750 as Frequency", log.ToString());

        // Each page's L1 and R1 element lists are saved before F12, so the caching can be shown to
        // refill them with new but equal lists.
        var pages = Resources.LoadAll<FMCPage>("Self Load/FMC ScriptableObjects/FMC Suites/");
        var saved = pages.Select(p => (p.GetElementsOnLRSide(FmclrButton.FmclrSide.L1), p.GetElementsOnLRSide(FmclrButton.FmclrSide.R1))).ToList();
        Host.Run("key F12");
        // F12 shows its progress message in the scratchpad straight away.
        Assert.Equal("CACHING PAGES/ELEMENTS...", Host.Scratchpad());
        for (int i = 0; i < pages.Length; i++)
        {
            Assert.NotSame(saved[i].Item1, pages[i].GetElementsOnLRSide(FmclrButton.FmclrSide.L1)); // Filled anew,
            Assert.Equal(saved[i].Item1, pages[i].GetElementsOnLRSide(FmclrButton.FmclrSide.L1)); // as they were saved.
            Assert.Equal(saved[i].Item2, pages[i].GetElementsOnLRSide(FmclrButton.FmclrSide.R1));
        }
        // Once the pages are cached, the route selection page can be found by its category.
        Assert.NotNull(FMCPage.GetFMCPageByCategory(FMCPage.FMCPageCategory.ROUTESEL));
    }

    [Fact]
    public void SingletonsKeepOneInstanceAndDontDestroyOnLoadObjectsAreKept()
    {
        var gameManager = GameManager.instance;
        // The second GameManager is destroyed on creation; Unity-style == null sees the destroyed
        // object as null while the variable still holds it.
        var second = new GameObject("Second Game Manager").AddComponent<GameManager>();
        Assert.True(second == null, "the second GameManager is destroyed");
        Assert.Same(gameManager, GameManager.instance);

        var music = BGMAudioManager.instance;
        var secondMusic = new GameObject("Second BGM");
        secondMusic.AddComponent<BGMAudioManager>();
        // The whole second GameObject is gone, not only the component, since the object itself
        // compares null.
        Assert.True(secondMusic == null, "the second BGM object is destroyed");
        Assert.Same(music, BGMAudioManager.instance);

        // A destroyed FmclrButton must leave FmclrButton.Instances, so a lookup by side finds only
        // the scene's own L1.
        var lsk = new GameObject("Second L1").AddComponent<FmclrButton>();
        UnityEngine.Object.Destroy(lsk.gameObject);
        Assert.DoesNotContain(FmclrButton.Instances, b => ReferenceEquals(b, lsk)); // Its screen line finds the live key.

        // Both the music object and the object named Persistent are marked DontDestroyOnLoad.
        Assert.True(StandIn.KeptOnLoad(music.gameObject));
        Assert.True(StandIn.KeptOnLoad(GameObject.Find("Persistent")));
    }

    [Fact]
    public void PublicCallsWithNoCallerInTheScriptsWorkFromACaller()
    {
        FMCAnimationController.FMCAnimationState? heard = null;
        Action<FMCAnimationController.FMCAnimationState> listener = s => heard = s;
        // The state starts as Floating. ProceedAnimationToFMCUse raises OnProceedToFMCAnimation
        // with Use, stores that state and sets the animator's Ready flag. The listener is removed
        // straight away so that later calls don't write to this test's variable.
        Assert.Equal(FMCAnimationController.FMCAnimationState.Floating, FMCAnimationController.GetFMCAnimationState());
        FMCAnimationController.OnProceedToFMCAnimation += listener;
        GameObject.Find("MCDU").GetComponent<FMCAnimationController>().ProceedAnimationToFMCUse();
        FMCAnimationController.OnProceedToFMCAnimation -= listener;
        Assert.Equal((FMCAnimationController.FMCAnimationState.Use, FMCAnimationController.FMCAnimationState.Use), (heard, FMCAnimationController.GetFMCAnimationState()));
        Assert.True(GameObject.Find("MCDU").GetComponent<Animator>().GetBool("Ready"));

        (string, string) airports = default;
        Action<string, string> onAirports = (dep, arr) => airports = (dep, arr);
        FMCEventManager.OnInputDepartureArrivalAirports += onAirports;
        // The event receives departure and arrival in the order passed.
        FMCEventManager.CallOnInputDepartureArrivalAirports("OEJN", "HECA");
        FMCEventManager.OnInputDepartureArrivalAirports -= onAirports;
        Assert.Equal(("OEJN", "HECA"), airports);

        // INIT is pressed before and after the direct AttemptInputDepArr call, so R1 is read from
        // a fresh page load.
        Host.Press("INIT");
        AirportsDB.Instance.AttemptInputDepArr("OEHL", "EGLL");
        Host.Press("INIT");
        Assert.Equal(("OEHL", "EGLL", "FROM/TO: OEHL/EGLL"), (Flightplan.GetDepartureAirport(), Flightplan.GetArrivalAirport(), Line("R1")));

        Enter("SV123", "L3");
        var sheet = GameObject.Find("FP Sheet").GetComponent<TextMeshProUGUI>();
        // The FP sheet text is rebuilt on UpdateFPSheetUI, called here after the flight number is
        // entered.
        GlobalFlightData.Instance.UpdateFPSheetUI();
        Assert.Contains("FLT NBR: SV123\nFROM/TO: OEHL/EGLL\n", sheet.text);
    }
}
