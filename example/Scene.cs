/*
 * Builds the game's object tree in code and fills each component's fields as a scene file would,
 * then wakes it all at once. Make starts every root inactive and queues it in roots, so Add can
 * set fields through Set before anything wakes. Build then activates the roots in creation order.
 * Several components receive objects or components made earlier in Build, so the order of creation
 * also carries those links.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's Unity scene holds: the objects, their components and serialized values.
/// Art, audio and fonts are blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Resource folder prefix for suite assets: Suites + "A320" names the operating suite, and each
    /// page key loads Suites plus its page name, e.g. "INIT A".
    /// </summary>
    const string Suites = "Self Load/FMC ScriptableObjects/FMC Suites/";

    /// <summary>
    /// Root objects from Make, inactive and in creation order, until Build turns them on and
    /// empties the list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Build()
    {
        // Made first because FMCController, at the end of the MCDU block, receives it as
        // FMCScreenPrefab.
        var screenPrefab = BuildScreenPrefab();

        // The MCDU. Its components wake in this order, as the scene's script execution order has it.
        var mcdu = Make("MCDU", null, 6, 6, 1);
        Add<GameManager>(mcdu);
        Add<FMCThreadRelay>(mcdu);
        // Text makes the FP Sheet text object as a child of the MCDU, so the field holds a
        // reference to an object that already exists.
        Add<GlobalFlightData>(mcdu, ("FPSheetUIText", Text("FP Sheet", mcdu.transform)));
        // Kept so that FMCController can receive this same FMCPageManager as pageManager.
        var pageManager = Add<FMCPageManager>(mcdu, ("defaultFMCFont", Resources.Load<TMP_FontAsset>("Self Load/Fonts/FMC Font")));
        Add<FMCDataRelay>(mcdu, ("selectedFMCDatabase", Resources.Load<FMCDataDB>("Self Load/FMC ScriptableObjects/FMC Memory/FMCData Databases/FMC Save")));
        Add<FMCRegex>(mcdu);
        Add<FMCInputProcessor>(mcdu);
        Add<FMCFlightplan>(mcdu);
        Add<FMCDataWriter>(mcdu);
        var fromTo = FmclrButton.FmcFunc.SetDepartureArrival;
        var airport = FMCInputProcessor.FMCDataType.Airport;
        // maxInputCount is 2, and both arrays hold two entries, so each of the two positions pairs
        // the SetDepartureArrival channel with the Airport type.
        Add<FMCDualValidation>(mcdu, ("maxInputCount", 2), ("channels", new[] { fromTo, fromTo }), ("validationFMCDataType", new[] { airport, airport }));
        Add<FMCInputManager>(mcdu, ("clickLayerMask", (LayerMask)~0)); // Reads the clicks of a frame before the FMC checks whether it is ready.
        Add<FMCStarter>(mcdu);
        Add<AirportsDB>(mcdu);
        Add<FMCDataLoader>(mcdu);
        Add<FMCInputAudio>(mcdu, ("FMCAudioMixer", Placeholder<UnityEngine.Audio.AudioMixerGroup>("FMC Mixer")),
            ("_buttonDownClip", Placeholder<AudioClip>("Click Down")), ("_buttonUpClip", Placeholder<AudioClip>("Click Up")));
        Add<FMCEventManager>(mcdu);
        Add<Animator>(mcdu);
        Add<FMCAnimationController>(mcdu);
        Add<Starter>(mcdu);
        Add<FMCController>(mcdu, ("FMCScreenPrefab", screenPrefab), ("operatingSuite", Resources.Load<FMCSuite>(Suites + "A320")), ("pageManager", pageManager));

        Add<FMCPhysicalScreen>(Make("MCDU Screen", mcdu.transform, 6, 8.5f, -1));
        // i runs from 0 to 5, so i = 2 makes L3 at (0, 9) and R3 at (12, 9) with sides L1 + 2 and
        // R1 + 2; this needs L1..L6 and R1..R6 each to be consecutive enum values.
        for (int i = 0; i < 6; i++)
        {
            Add<FmclrButton>(Make("L" + (i + 1), mcdu.transform, 0, 11 - i), ("fMclrSide", FmclrButton.FmclrSide.L1 + i));
            Add<FmclrButton>(Make("R" + (i + 1), mcdu.transform, 12, 11 - i), ("fMclrSide", FmclrButton.FmclrSide.R1 + i));
        }

        // The keys, on a grid below the screen.
        int key = 0;
        // Lays keys out ten to a row, from column 1 and row 5 downward, in call order through the
        // captured counter key. Key 10, the letter A after the five page keys and PREV, NEXT, BRT,
        // DIM and KBD, lands at (1, 4), and key 50, CLR, lands at (1, 0). Reordering these calls
        // moves the keys.
        GameObject Key(string name) { var go = Make(name, mcdu.transform, 1 + key % 10, 5 - key / 10); key++; return go; }
        foreach (var (name, page) in new[] { ("INIT", "INIT A"), ("PERF", "PERF"), ("F-PLN", "F-PLN"), ("PROG", "PROG"), ("DATA", "DATA") })
            Add<FMCPageLoaderButton>(Key(name), ("targetFMCPage", Resources.Load<FMCPage>(Suites + page)));
        Add<FMCNextPrevButton>(Key("PREV PAGE"), ("flipDir", FMCNextPrevButton.FlipDir.Prev));
        Add<FMCNextPrevButton>(Key("NEXT PAGE"), ("flipDir", FMCNextPrevButton.FlipDir.Next));
        Add<FMCBrightnessButton>(Key("BRT"), ("brightnessMode", FMCBrightnessButton.BrightnessMode.Add));
        Add<FMCBrightnessButton>(Key("DIM"), ("brightnessMode", FMCBrightnessButton.BrightnessMode.Dim));
        Add<FMCKeyboardModeButton>(Key("KBD"));
        // One FMCNumpad per character, 38 in all, each typing its own character as a one-letter
        // string.
        foreach (char c in "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789./")
            Add<FMCNumpad>(Key(c.ToString()), ("character", c.ToString()));
        Add<FMCNumpad>(Key("SP"), ("character", " "));
        Add<FMCNumpadSpecial>(Key("+/-"));
        Add<FMCClearButton>(Key("CLR"));

        var camera = Make("Main Camera", null, 6, 6, -10);
        Add<Camera>(camera, ("fieldOfView", 70f), ("orthographicSize", 3f));
        Add<FMCCameraFocus>(camera, ("_keybind_focus_FMC", KeyCode.Tab));
        Add<FMCCameraController>(camera);

        // The UI canvas: pilot cursor, key descriptions, airport search, quickbar.
        var canvas = Make("Canvas", null);
        Add<Canvas>(canvas);
        var cursor = Make("Pilot Cursor", canvas.transform);
        Add<Image>(cursor);
        // Stored because UIInputMapping on the next line takes this component as its target, so
        // the cursor has to exist first.
        var pilotCursor = Add<UIPilotCursor>(cursor, ("_hoverSprite", Placeholder<Sprite>("Hand Hover")), ("_clickSprite", Placeholder<Sprite>("Hand Click")),
            ("_minPos_screen", new Vector3(0, 0)), ("_maxPos_screen", new Vector3(12, 12)));
        Add<UIInputMapping>(Make("Input Mapping", canvas.transform), ("keys", new[] { KeyCode.LeftAlt }), ("component", pilotCursor));

        var description = Make("Button Description", canvas.transform);
        // The CanvasGroup starts at alpha 0, so the panel stays collapsed until
        // ConfigureFMCLRDescription calls SetExpand(true) for a button.
        Add<UIButtonDescription>(description, ("titleText", Text("Description Title", description.transform)),
            ("descriptionText", Text("Description Text", description.transform)), ("canvasGroup", Add<CanvasGroup>(description, ("alpha", 0f))));

        var search = Make("Airport Search", canvas.transform, 20, -20);
        // Make has already stored (20, -20) on the plain Transform; this RectTransform takes that
        // Transform's place, and anchoredPosition gets the same offset.
        var searchRect = search.AddComponent<RectTransform>();
        searchRect.anchoredPosition = new Vector2(20, -20);
        Add<AirportSearchUI>(Make("SEARCH", search.transform, 20, 10), ("pageRect", searchRect),
            ("airportCodeTextField", Text("SearchCode", search.transform)), ("airportRunwaysTextField", Text("Search Runways", search.transform)),
            ("_airportName_ICAO_IATA_Size", Text("Search Name", search.transform)), ("_airportElev_Lat_Long", Text("Search Elevation", search.transform)),
            ("_airportCont_Country_Region", Text("Search Region", search.transform)));

        Add<UIQuickbarStartButton>(Make("QB START", canvas.transform, 20, -3));
        var audioButton = Make("QB AUDIO", canvas.transform, 21, -3);
        // AmbientAudioManager reuses this Image as image and its starting sprite as defaultIcon,
        // so this button must be built before the Ambient Audio object.
        var audioIcon = Add<Image>(audioButton, ("sprite", Placeholder<Sprite>("Audio On")));
        Add<UIQuickbarAudioButton>(audioButton);
        Add<UIQuickbarPilotHandButton>(Make("QB HAND", canvas.transform, 22, -3));
        Add<UIRotateImage>(Make("Spinner", canvas.transform), ("_vec", new Vector3(0, 0, 90)));

        var ambience = Make("Ambient Audio", null);
        Add<AmbientAudioManager>(ambience, ("ambientAudioSource", Add<AudioSource>(ambience, ("clip", Placeholder<AudioClip>("Ambience")))),
            ("defaultIcon", audioIcon.sprite), ("mutedIcon", Placeholder<Sprite>("Audio Muted")), ("image", audioIcon));

        var bgm = Make("BGM", null);
        Add<AudioSource>(bgm, ("clip", Placeholder<AudioClip>("Music")));
        Add<BGMAudioManager>(bgm);
        Add<DontDestroyOnLoad>(Make("Persistent", null));

        var sun = Make("Sun", null);
        Add<Light>(sun);
        Add<Sun>(sun, ("motionVector", new Vector3(1, 0, 0)), ("dynamicIntensity", true));

        var clouds = Make("Clouds", null);
        Add<Image>(clouds, ("sprite", Placeholder<Sprite>("Clouds")), ("material", Placeholder<Material>("Clouds")));
        Add<GlobalTexEnvironmentalLighting>(clouds);
        Add<CloudTexUVWarp>(clouds);
        Add<EnvironmentalTexAmbientLighting>(clouds);

        var strobes = Make("Strobes", null);
        Add<StrobeLightSystem>(strobes, ("light1", Add<Light>(Make("Strobe Left", strobes.transform))), ("light2", Add<Light>(Make("Strobe Right", strobes.transform))));

        // Load the scene: the root objects wake in order.
        foreach (var root in roots) root.SetActive(true);
        // Emptied so that a later Build activates only its own roots.
        roots.Clear();
    }

    // The MCDU screen, kept under an inactive parent so that only its instance wakes.
    static GameObject BuildScreenPrefab()
    {
        // Created directly instead of through Make, so it never enters roots and stays inactive.
        // Switching it off before any child is added keeps every component below it from waking.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var screen = Make("FMC Screen", prefabs.transform);
        var splash = Make("Splash Canvas", screen.transform);
        var main = Make("Main Canvas", screen.transform);
        // Twelve line elements, one per side from L1 on. Each text object is named after the enum
        // member, so i = 0 gives "Line L1".
        for (int i = 0; i < 12; i++)
        {
            var side = FmclrButton.FmclrSide.L1 + i;
            Add<FMCScreenUIElement>(Text("Line " + side, main.transform).gameObject, ("ButtonLRSide", side));
        }
        // The CanvasGroup starts at alpha 0, and the main canvas is disabled by writing
        // Behaviour's private m_Enabled, which skips the enabled setter. The splash canvas stays
        // enabled and shows "Awaiting Launch...".
        Add<FMCScreenRenderer>(screen, ("pageTitleText", Text("Title", main.transform)), ("_pageCounterText", Text("Page Counter", main.transform)),
            ("_canvasGroup", Add<CanvasGroup>(screen, ("alpha", 0f))), ("keypadText", Text("Scratchpad", main.transform)),
            ("_FMCPageWallpaperImage", Add<Image>(Make("Wallpaper", main.transform))), ("FMC_LoadingScreen_text", Add<TextMeshProUGUI>(Make("Loading", splash.transform), ("text", "Awaiting Launch..."))),
            ("FMC_splash_canvas", Add<Canvas>(splash)), ("FMC_main_canvas", Add<Canvas>(main, ("m_Enabled", false))));
        return screen;
    }

    /// <summary>
    /// A null parent makes an inactive root queued in roots. Any other parent leaves the object
    /// active itself, but it is not active in the hierarchy until its root is.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Adds the component, then assigns each (field, value) pair through Set in the given order.
    /// </summary>
    static T Add<T>(GameObject go, params (string field, object value)[] values) where T : Component
    {
        var component = go.AddComponent<T>();
        foreach (var (field, value) in values) Set(component, field, value);
        return component;
    }

    static TextMeshProUGUI Text(string name, Transform parent) => Add<TextMeshProUGUI>(Make(name, parent));

    static T Placeholder<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>Sets a serialized field, as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        // Walks from the runtime type up through its base types with DeclaredOnly, because
        // GetField never returns a base class's private field. For example, "m_Enabled" on a
        // Canvas is found only when the loop reaches Behaviour.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var info = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info == null) continue;
            info.SetValue(target, value);
            return;
        }
        // A name that no type in the chain declares stops Build with MissingFieldException instead
        // of being ignored.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
