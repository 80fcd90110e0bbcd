/*
 * Shows pages on the keypad screen. A singleton registered in Awake resets the screen on Start,
 * and LoadFMCPage applies a page's title, keypad font, wallpaper, page count and per-button reader
 * settings, then raises OnFMCPageLoaded. ApplyPageTitle builds a rich-text title with color tags
 * and, for channel-fed bracketed pages, appends a value read from the flight plan profile.
 * LoadRouteSelectionPage finds the route-selection page by category, loads it through
 * FMCController, then overwrites the title and fills three left-side sub texts. In editor builds,
 * F12 rebuilds the page and element caches and hands the element cache to every cached page.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using TMPro;

public class FMCPageManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if several managers exist the last one to wake is the one every static
    /// caller reaches.
    /// </summary>
    public static FMCPageManager instance;

    /// <summary>
    /// Raised at the end of LoadFMCPage with the page just applied; the null-conditional invoke
    /// makes having no subscribers harmless.
    /// </summary>
    public static event Action<FMCPage> OnFMCPageLoaded;

    public bool loadSavedOnPageReady = true;

    public bool resetFMCOnStart = true;

    [SerializeField] FMCController controller;



    /// <summary>
    /// Dirty flag set and cleared by callers through the three methods below; nothing inside this
    /// class reads it.
    /// </summary>
    bool pageChangesMade = false;

    public void FlagPageHasChanged() { pageChangesMade = true; }
    public void ResetFlagPageHasChanged() { pageChangesMade = false; }
    public bool GetPageChangedStatus() { return pageChangesMade; }

    [SerializeField] TMP_FontAsset defaultFMCFont;

    public TMP_FontAsset GetDefaultFont() { return defaultFMCFont; }


    private void Awake()
    {
        instance = this;
        // The controller must be on the same GameObject, or GetComponent leaves this field null;
        // the rest of the class goes through FMCController.Instance instead.
        controller = instance.GetComponent<FMCController>();
    }

    void Start()
    {
        AMFMCVersionManager.UpdateTextsToGameVersion();
        FMCScreenRenderer.Instance.ClearKeypad();

        // Runs after the version texts are updated and the keypad is cleared, so readers are
        // refilled on an empty keypad.
        ResetFMC(resetFMCOnStart);
    }

    private void Update()
    {
        // Because PopulateFMCPagesWithElements is marked Conditional("UNITY_EDITOR"), this call is
        // compiled out of player builds and F12 does nothing there.
        if (Input.GetKeyDown(KeyCode.F12))
        {
            PopulateFMCPagesWithElements();
        }
    }

    [Conditional("UNITY_EDITOR")]
    protected virtual void PopulateFMCPagesWithElements()
    {
        if (FMCScreenRenderer.Instance != null) FMCScreenRenderer.Instance.ThrowFMCError("Caching pages/elements...".ToUpper());

        // The element cache is built first so it can be handed to each page in the loop below.
        FMCPageElement.CacheAllFMCPagesElements(out var pageElementCache);
        FMCPage.CacheInstances(out var pageCache);

        foreach (FMCPage _ in pageCache)
        {
            _.SetPageElements(pageElementCache);
        }
    }

    [Obsolete("NEEDS REVIEW TO MAKE SURE IT WORKS WITH RECENT UPDATES.")]
    void ResetFMC(bool resetFMCOnStart)
    {
        // The page count drops back to 1 before readers re-read the page current in FMCController.
        FMCScreenRenderer.Instance.maxNumberOfPagesInPage = 1;
        FMCScreenUIElement[] btnReaders = FMCScreenRenderer.Instance.GetButtonUIReaders();

        FMCPage _page = FMCController.Instance.GetCurrentPage();
        foreach (FMCScreenUIElement element in btnReaders)
        {
            element.SetReaderFromLoadedPage();

            SetReadersTextSettingsFromPage(_page);


            // Nested readers get an empty sub text; all others re-read their content from the
            // loaded page.
            if (element.GetIsNested())
            {
                element.SetEmptySubText();
            }
            else
            {
                element.SetReaderFromLoadedPage();
            }
        }
    }

    protected virtual void SetReadersTextSettingsFromPage(FMCPage _FMCpage)
    {
        FMCScreenUIElement[] uielements = FMCScreenRenderer.Instance.GetButtonUIReaders();

        for (int i = 0; i < uielements.Length; i++)
        {
            FMCScreenUIElement element = uielements[i];
            FmclrButton.FmcFunc btnReaderChannel = element.GetUIReaderDataChannel();

            element.SetReaderFontSize(_FMCpage.GetFontSize());
            // The page's own keypad font is used only when it overrides; otherwise the manager's
            // default font applies.
            if (_FMCpage.KeypadFontOverride()) element.SetReaderFont(_FMCpage.GetKeypadFont());
            else element.SetReaderFont(instance.GetDefaultFont());
            element.SetColorMain(_FMCpage.GetMainColorOfLR(element.ButtonLRSide));
            element.SetColorSub(_FMCpage.GetSubColorOfLR(element.ButtonLRSide));
            // Renames the reader's GameObject to its data channel, so each reader appears in the
            // hierarchy under its channel name.
            element.name = btnReaderChannel.ToString();
        }
    }

    [Obsolete("CALL THRU FMC CONTROLLER OR BUGS WILL OCCUR! DONT CALL THRU PAGE MANAGER!")]
    public virtual void LoadFMCPage(FMCScreenRenderer _FMCRenderer, FMCPage _FMCpage)
    {
        UnityEngine.Debug.Log("Loading FMC Page Has Started...");

        ApplyPageTitle(_FMCpage);

        _FMCRenderer.SetKeypadFont(_FMCpage.KeypadFontOverride() ? _FMCpage.GetKeypadFont() : defaultFMCFont);

        FMCScreenUIElement[] elements = _FMCRenderer.GetButtonUIReaders();

        _FMCRenderer.SetFMCWallpaperSprite(_FMCpage.GetFMCPageSprite());

        // Only pages flagged to reset recompute the count; otherwise maxNumberOfPagesInPage keeps
        // its previous value, which the next log reports.
        if (_FMCpage.ResetsPageCount())
        {
            _FMCRenderer.maxNumberOfPagesInPage = 1;
            _FMCpage.PopulateNumberOfAvailablePages(_FMCpage);
            FMCScreenRenderer.ResetPageNumber();
            UnityEngine.Debug.Log("Populated FMC page numbers.");
        }

        UnityEngine.Debug.Log($"This page has {_FMCRenderer.maxNumberOfPagesInPage} total pages.");

        for (int i = 0; i < elements.Length; i++)
        {
            FMCScreenUIElement element = elements[i];
            element.SetReaderFromLoadedPage();

            SetReadersTextSettingsFromPage(_FMCpage);


            if (element.GetIsNested())
            {
                element.SetEmptySubText();
            }
            else
            {
                element.SetReaderFromLoadedPage();
            }
        }

        OnFMCPageLoaded?.Invoke(_FMCpage);
    }

    protected virtual void ApplyPageTitle(FMCPage _FMCpage)
    {
        // The title is written through FMCController's renderer, not through the renderer passed
        // to LoadFMCPage.
        TextMeshProUGUI pageTitle = FMCController.Instance.GetFMCRenderer().GetPageTitleText();

        pageTitle.text = _FMCpage.GetPageTitle();

        // Wraps the title in a TextMeshPro color tag; for example, title "INIT" with main color
        // "red" becomes "<color=red>INIT</color>".
        pageTitle.text = pageTitle.text.Insert(0, $"<color={_FMCpage.GetTitleMainColor()}>");
        pageTitle.text += "</color>";

        if (_FMCpage.FedByChannel())
        {
            FmclrButton.FmcFunc feederChannel = _FMCpage.GetTitleFeederChannel();

            string titleText = GlobalFlightData.Instance._flightplanProfile.GetDataString(feederChannel);

            titleText = titleText.Insert(0, $"<color={_FMCpage.GetTitleSubColor()}>");
            titleText += "</color>";

            if (_FMCpage.GetIsBracketed())
            {
                // The bracket form needs at least two characters, or this indexing throws; with
                // "[]" and feeder text "ABC" the title gains " [<color=…>ABC</color>]".
                char openningBrac = _FMCpage.GetBracketsForm()[0], closingBrac = _FMCpage.GetBracketsForm()[1];

                string nestedTitleFeeder = $"{openningBrac}{titleText}{closingBrac}";

                pageTitle.text += $" {nestedTitleFeeder}";
            }
        }        

        UnityEngine.Debug.Log($"Applied FMC Page Title for {_FMCpage.GetPageTitle()}...");
    }


    public static void LoadRouteSelectionPage(string dep, string arr)
    {
        FMCScreenRenderer renderInstance = FMCScreenRenderer.Instance;
        // With no page of this category the lookup yields null and the method does nothing.
        FMCPage selectRoutePage = FMCPage.GetFMCPageByCategory(FMCPage.FMCPageCategory.ROUTESEL);

        if (selectRoutePage != null)
        {
            selectRoutePage.SetPageTitle($"{dep} / {arr}");

            FMCController.Instance.LoadFMCPage(selectRoutePage, false);
            
            // Replaces whatever title the load produced with the airports joined by "/" and no
            // spaces or color tags.
            renderInstance.GetPageTitleText().text = $"{dep}/{arr}";

            FMCScreenUIElement btnL1 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.L1);
            FMCScreenUIElement btnL2 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.L2);
            FMCScreenUIElement btnL3 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.L3);
            FMCScreenUIElement btnR1 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.R1);
            FMCScreenUIElement btnR2 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.R2);
            FMCScreenUIElement btnR3 = FMCScreenRenderer.Instance.GetButtonUIReader(FmclrButton.FmclrSide.R3);

            // Sub texts join both airport codes and a two-digit index; for example, dep "ABC" and
            // arr "XYZ" give "ABCXYZ01\t SV138" on L1.
            btnL1.SetSubTextAndClear($"{dep}{arr}01\t SV138");
            btnL2.SetSubTextAndClear($"{dep}{arr}02\t SV42");
            btnL3.SetSubTextAndClear($"{dep}{arr}03\t SV26");
        }
    }
}
