/*
 * Defines a page asset for the FMC screen: title text and styling, colors and font, a chain of
 * sub-pages used for page counting, and the left and right line elements shown on the page.
 * CacheInstances loads the pages from Resources into the static Instances list, and
 * GetFMCPageByCategory can then find them there. SetPageElements sorts elements into a left array
 * and a right array. The per-side getters read those arrays by the first letter of the side enum's
 * name. Title assembly combines the page title with optional subtext, which may be wrapped in
 * configurable bracket characters and a TextMeshPro color tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

[CreateAssetMenu(fileName = "FMCPage", menuName = "FMC/Pages/FMCPage")]
public class FMCPage : ScriptableObject
{
    public enum FMCPageCategory
    {
        UNDEFINED,
        DIR,
        PROG,
        PERF,
        INIT,
        DATA,
        BLANK0,
        F_PLN,
        RAD_NAV,
        FUEL_PRED,
        SEC_F_PLN,
        ATC_COMM,
        MCDU_MENU,
        BLANK1,
        BLANK2,
        BLANK3,
        ROUTESEL
    }

    public enum FeederChannel
    {
        GET_DEP_ARR_APT,
        GET_DEP_APT,
        GET_ARR_APT,
        GET_ALT_APT,
        GET_DEP_SID,
        GET_ARR_SID
    }

    /// <summary>
    /// Filled only by CacheInstances, so it is empty until that runs and category lookups return
    /// null before then.
    /// </summary>
    public static List<FMCPage> Instances = new List<FMCPage>();

    [SerializeField] FMCSuite suite;
    [SerializeField] FMCPageCategory pageCategory;
    [SerializeField] FMCPage subPage;
    [SerializeField] FMCPage prevPage;



    //bool valuses
    [Header("Booleans")]
    [SerializeField] private bool _ResetsPageCount = false;
    [SerializeField] private string pageTitle = "Page ##";
    [SerializeField] private bool protectedTitle = true;
    [SerializeField] private bool bracketedTitle = false;
    [SerializeField] private bool feedTitle = false;

    [Header("Title Feeding")]
    [SerializeField] FmclrButton.FmcFunc _titleFeedChannel;

    [TextArea(32, 32)]
    [SerializeField] private string resourceLinks;

    /// <summary>
    /// Loads every FMCPage asset under the Resources path, appends each one to Instances and also
    /// hands the loaded array back through cache. It appends rather than replacing, so Instances
    /// keeps whatever it already held.
    /// </summary>
    public static void CacheInstances(out FMCPage[] cache)
    {
        var loadedPages = Resources.LoadAll<FMCPage>("Self Load/FMC ScriptableObjects/FMC Suites/");

        foreach (var _ in loadedPages)
        {
            Instances.Add(_);
        }

        cache = loadedPages;
        Debug.Log($"Cached {loadedPages.Length} FMC pages.");
    }


    public FMCPageCategory GetFMCPageCategory() { return pageCategory; }
    /// <summary>
    /// Linear search of Instances that returns the first page with the category, in load order, or
    /// null when none matches.
    /// </summary>
    public static FMCPage GetFMCPageByCategory(FMCPageCategory cat) {
        foreach (var page in FMCPage.Instances)
        {
            if (page.GetFMCPageCategory() == cat) { return page; }
        }

        return null;
    }


    public bool ResetsPageCount() => _ResetsPageCount;

    public bool FedByChannel() { return this.feedTitle; }

    public bool GetIsBracketed() { return this.bracketedTitle; }
    public FmclrButton.FmcFunc GetTitleFeederChannel() { return _titleFeedChannel; }
    #region HANDLE PAGE NUMBER
    /// <summary>
    /// Recursively follows the subPage chain and adds one to the renderer's page counter per hop,
    /// stopping at a page with no sub-page or whose sub-page is root. For A -&gt; B -&gt; C -&gt; A
    /// with root A, A and B each add one and C stops, so the counter rises by 2. The counter is
    /// never reset here, so the caller sets its starting value.
    /// </summary>
    public void PopulateNumberOfAvailablePages(FMCPage root)
    {
        if (subPage != null && subPage != root)
        {
            FMCScreenRenderer.Instance.maxNumberOfPagesInPage++;
            subPage.PopulateNumberOfAvailablePages(root);
            Debug.Log("Page number ++");

            return;
        }
        Debug.Log("No further page number added. total: " + $"{FMCScreenRenderer.Instance.maxNumberOfPagesInPage}"); 
    }

    public FMCPage GetSubPage() {  return subPage; }
    public FMCPage GetPrevPage() { return prevPage; }
    #endregion

    [SerializeField] TMP_FontAsset keypadFont;
    public TMP_FontAsset GetKeypadFont() { return keypadFont; }
    public bool KeypadFontOverride() { return keypadFont != null; }

    #region DIRECT PAGE TITLE CONTROLS
    [HeaderAttribute("Type opening & closing brackets.")]
    [SerializeField] private string bracketsForm = "[]";//Type two characters to declare brackets.
    [Header("")]
    [SerializeField] private string titleSubtext = "";
    private string titlePrefix = "";
    [SerializeField] private string _titleMainColor = "white";
    [SerializeField] private string _titleSubColor = "orange";
    [SerializeField] private TMP_FontAsset _titleFont;

    /// <summary>
    /// titlePrefix is never assigned in this class, so it stays empty and the result starts with a
    /// space: a title of INIT with no subtext gives " INIT ".
    /// </summary>
    public string GetPageTitle()
    {
        return titlePrefix + " " + pageTitle + " " + GetSubText();
    }

    public bool GetTitleIsProtected() { return this.protectedTitle; }

    public void SetPageTitle(string t)
    {
        //Rejects modification if active page has a protected title.
        if (protectedTitle) return;

        pageTitle = t;
    }

    public TMP_FontAsset GetTitleFont() 
    {
        // Falls back to the page manager's default font when this page has no title font set.
        if (_titleFont == null) return FMCPageManager.instance.GetDefaultFont();

        return _titleFont; 
    }

    public string GetBracketsForm() { return this.bracketsForm; }

    public void SetTitleSubtext(string x) { titleSubtext = x; }
    /// <summary>
    /// Builds the subtext part of the title. When the title is bracketed and has subtext, the
    /// colored subtext is inserted after the first bracket character: bracketsForm [] with subtext
    /// A and sub color Orange gives [&lt;color="orange"&gt;A&lt;/color&gt;]. Unbracketed subtext
    /// comes back raw with no color tag. Empty subtext gives an empty string whether bracketed or
    /// not.
    /// </summary>
    public string GetSubText()
    {
        bool hasValue = titleSubtext != string.Empty;
        string nestedText = bracketsForm;
        if (bracketedTitle && hasValue)
        {

            nestedText = nestedText.Insert(1, $"<color=\"{GetTitleSubColor().ToLower()}\">{titleSubtext}</color>");
            return nestedText; 
        }

        if(hasValue)
        {
            return titleSubtext;
        }
        return "";
    }

    public string GetTitleMainColor() { return this._titleMainColor; }
    public string GetTitleSubColor() { return this._titleSubColor; }
    #endregion

    #region FORMATTING AND DATA CONTROLS

    [SerializeField] float fontSize = 24;
    [SerializeField] Color BGColor = Color.black;
    [SerializeField] Color BGSpriteColor = Color.gray;

    public float GetFontSize() { return fontSize; }
    public Color GetFMCPageColor() { return BGColor; }
    [SerializeField] Sprite FMCPageSprite;
    public Sprite GetFMCPageSprite() { return FMCPageSprite; }
    public Color GetFMCPageSpriteColor() { return BGSpriteColor; }

    #endregion

    #region PAGE ELEMENT
    [Header("Auto-filled:")]
    [SerializeField] FMCPageElement[] _pageElements_L;
    [Header("Auto-filled:")]
    [SerializeField] FMCPageElement[] _pageElements_R;

    /// <summary>
    /// Rebuilds both side arrays from scratch. Elements owned by another page are skipped, and the
    /// rest go left or right by the first letter of their side name. A side whose name starts with
    /// any other letter is dropped. Earlier contents are replaced, not merged.
    /// </summary>
    public void SetPageElements (FMCPageElement[] val)
    {
        List<FMCPageElement> L = new List<FMCPageElement>(); //create a blank list to hold the left page elements.
        List<FMCPageElement> R = new List<FMCPageElement>(); //create a blank list to hold the right page elements.

        foreach (FMCPageElement element in val)
        {
            if (element.GetOwnerPage() != this) continue;

            char side;
            side = GetLRSideLetter(element.GetLRID());

            if (side == 'L')
            {
                L.Add(element);
                Debug.Log($"Assigned {element.GetTitle()} (L) to {GetPageTitle()}.");
            }
            else if (side == 'R')
            {
                R.Add(element);
                Debug.Log($"Assigned {element.GetTitle()} (R) to {GetPageTitle()}.");
            }
        }

        this._pageElements_L = L.ToArray();
        this._pageElements_R = R.ToArray();

        Debug.Log($"Page {GetPageTitle()} has been assigned {_pageElements_L.Length + _pageElements_R.Length} elements.");
    }

    /// <summary>
    /// Returns the stored array itself, or null for a side name that begins with neither L nor R.
    /// </summary>
    public FMCPageElement[] GetElementsOnLRSide (FmclrButton.FmclrSide LRID)
    {
        switch (GetLRSideLetter(LRID))
        {
            case 'L':
            return _pageElements_L;
            case 'R':
            return _pageElements_R;
            default:
            return null;
        }
    }

    /// <summary>
    /// Several side values can share the same letter, so this narrows the side's array to the first
    /// element whose side value equals LRID exactly.
    /// </summary>
    public FMCPageElement GetFMCPageElement(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] elementsOnRequestedSide = GetElementsOnLRSide(LRID);
        foreach (FMCPageElement element in elementsOnRequestedSide)
        {
            if (element.GetLRID() == LRID) return element;
        }

        return null;
    }

    /// <summary>
    /// Returns one color per element across the whole side, in array order, not only the color of
    /// the element at LRID.
    /// </summary>
    public string[] GetColors(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] page_elements = GetElementsOnLRSide(LRID);
        List<string> _colorArray = new List<string>();

        foreach (FMCPageElement element in page_elements)
        {
            _colorArray.Add(element.GetColor());
        }
        return _colorArray.ToArray();
    }

    /// <summary>
    /// The first exact match on the side wins, and the result is null when no element sits at LRID.
    /// </summary>
    public string GetMainColorOfLR(FmclrButton.FmclrSide LRID) 
    {
        FMCPageElement[] elementsOnRequestedSide = GetElementsOnLRSide(LRID);
        foreach (FMCPageElement element in elementsOnRequestedSide)
        {
            if (element.GetLRID() == LRID) return element.GetColor();
        }

        return null;
    }
    /// <summary>
    /// Same lookup as GetMainColorOfLR, but returns the element's sub color.
    /// </summary>
    public string GetSubColorOfLR(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] elementsOnRequestedSide = GetElementsOnLRSide(LRID);
        foreach (FMCPageElement element in elementsOnRequestedSide)
        {
            if (element.GetLRID() == LRID) return element.GetSubColor();
        }

        return null;
    }

    /// <summary>
    /// Like GetColors, this returns one channel per element across the whole side.
    /// </summary>
    public FmclrButton.FmcFunc[] GetFMCDataChannels(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] page_element = GetElementsOnLRSide(LRID);
        List<FmclrButton.FmcFunc> channelsArray = new List<FmclrButton.FmcFunc>();

        foreach (FMCPageElement element in page_element)
        {
            channelsArray.Add(element.GetChannel());
        }
        return channelsArray.ToArray();
    }

    /// <summary>
    /// FmcFunc.None signals that no element sits at this exact side value.
    /// </summary>
    public FmclrButton.FmcFunc GetFMCDataChannel(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] elementsOnRequestedSide = GetElementsOnLRSide(LRID);
        foreach (FMCPageElement element in elementsOnRequestedSide)
        {
            if (element.GetLRID() == LRID) return element.GetChannel();
        }

        return FmclrButton.FmcFunc.None;
    }

    /// <summary>
    /// Returns one entry per element on the side, in order, each holding that element's sub-page.
    /// </summary>
    public FMCPage[] GetPages(FmclrButton.FmclrSide LRID)
    {
        FMCPageElement[] page_element = GetElementsOnLRSide(LRID);
        List<FMCPage> childsPage = new List<FMCPage>();
        foreach (FMCPageElement element in page_element)
        {
            childsPage.Add(element.GetSubpage());
        }
        return childsPage.ToArray();
    }

    /// <summary>
    /// Takes the uppercased first character of the enum name, so any value whose name starts with L
    /// or R maps to that side.
    /// </summary>
    char GetLRSideLetter(FmclrButton.FmclrSide LRID) { return LRID.ToString().ToUpper()[0]; }
    #endregion

}
