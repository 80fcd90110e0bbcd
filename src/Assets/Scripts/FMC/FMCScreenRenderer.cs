/*
 * Singleton front end for the FMC display, reached by other code through the static Instance. It
 * owns the title, page counter, keypad line, wallpaper, brightness group, and the splash and main
 * canvases. Awake registers the instance and gathers every FMCScreenUIElement under it into a
 * static list, which the lookup methods search by side or by data channel. Channels are not stored
 * here; they are asked of FMCController's current page on each call. The keypad error and message
 * methods upper-case the text and switch FMCClearButton to Entire deletion, and ClearKeypad sets
 * it back to Default. The screen starts fully dark and dims again on FMCStarter's shutdown event.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FMCScreenRenderer : MonoBehaviour
{
    public static FMCScreenRenderer Instance;

    [SerializeField]
    private TextMeshProUGUI pageTitleText;
    [SerializeField]
    private TextMeshProUGUI _pageCounterText;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private TextMeshProUGUI keypadText;

    [SerializeField]
    private Image _FMCPageWallpaperImage;

    [SerializeField]
    private TextMeshProUGUI FMC_LoadingScreen_text;
    [SerializeField]
    private Canvas FMC_splash_canvas;
    [SerializeField]
    private Canvas FMC_main_canvas;

    [SerializeField]
    private string FMCEmptyLRString = "---.-/----";
    public string GetFMCEmptyLRString()
    {
        return FMCEmptyLRString;
    }

    [SerializeField]
    private char FMCNestedChar = '>';
    public char GetFMCNestedChar()
    {
        return FMCNestedChar;
    }

    [SerializeField]
    private static FMCScreenUIElement[] buttonUIReaders = new FMCScreenUIElement[]{};

    /// <summary>
    /// The page within the current FMC page, shown as "n/max" in the counter; SetPageNumber keeps
    /// it between 1 and maxNumberOfPagesInPage.
    /// </summary>
    public int _pageNumber = 1;
    public int maxNumberOfPagesInPage = 1;

    /// <summary>
    /// Returns the first reader on the given side, skipping null entries, or null when none
    /// matches.
    /// </summary>
    public static FMCScreenUIElement GetUIReader(FmclrButton.FmclrSide LRID)
    {
        foreach (var reader in buttonUIReaders)
        {
            if (reader != null && reader.ButtonLRSide == LRID)
            {
                return reader;
            }
        }
        return null;
    }

    /// <summary>
    /// Each reader's channel is looked up from the currently loaded page, so the result follows
    /// page changes. Returns null when the list is empty or nothing matches.
    /// </summary>
    public static FMCScreenUIElement GetUIReader(FmclrButton.FmcFunc _chnl)
    {
        Debug.Log("Looking for a reader with channel: " + _chnl.ToString() + "...");
        var rdrs = buttonUIReaders;
        if (rdrs.Length > 0)
        {
            foreach (var reader in rdrs)
            {
                if (reader.GetUIReaderDataChannel() == _chnl)
                {
                    return reader;
                }
            }
        }
        return null;
    }

    public FmclrButton.FmcFunc GetUIReaderDataChannel(FmclrButton.FmclrSide LRID)
    {
        return FMCController.Instance.GetCurrentPage().GetFMCDataChannel(LRID);
    }

    public string GetUIReaderRegularExpression(FMCScreenUIElement _reader)
    {
        var _chnl = GetUIReaderDataChannel(_reader.ButtonLRSide);
        return FMCRegex.instance.GetChannelRegex(_chnl);
    }

    public FMCScreenUIElement[] GetButtonUIReaders()
    {
        return buttonUIReaders;
    }

    public FMCScreenUIElement GetButtonUIReader(FmclrButton.FmclrSide _side)
    {
        var rdrs = GetButtonUIReaders();
        foreach (var reader in rdrs)
        {
            if (reader.ButtonLRSide == _side)
            {
                return reader;
            }
        }
        return null;
    }

    public FMCScreenUIElement GetButtonUIReader(FmclrButton.FmcFunc CH)
    {
        var rdrs = GetButtonUIReaders();
        foreach (var reader in rdrs)
        {
            if (reader.GetUIReaderDataChannel() == CH)
            {
                return reader;
            }
        }
        return null;
    }

    public TextMeshProUGUI GetPageTitleText()
    {
        return pageTitleText;
    }

    public TextMeshProUGUI GetPageCounterText()
    {
        return _pageCounterText;
    }

    public CanvasGroup GetCanvasGroup()
    {
        return _canvasGroup;
    }

    public static void SetPageNumber(int p)
    {
        // The value is clamped into range and written to the counter: with 3 pages, 4 becomes 3
        // and shows "3/3", and 0 becomes 1 and shows "1/3".
        p = Mathf.Clamp(p, 1, Instance.maxNumberOfPagesInPage);
        Instance._pageNumber = p;
        string pgn = Instance._pageNumber.ToString();
        Instance._pageCounterText.text = pgn + "/" + Instance.maxNumberOfPagesInPage;
    }

    /// <summary>
    /// Stops at the last page because SetPageNumber clamps, whereas DecrementPageNumber wraps
    /// around.
    /// </summary>
    public static void IncrementPageNumber()
    {
        SetPageNumber(Instance._pageNumber + 1);
    }

    public static void DecrementPageNumber()
    {
        // Going back from page 1 wraps to the last page, so 1 of 3 becomes 3.
        if (Instance._pageNumber == 1)
            SetPageNumber(Instance.maxNumberOfPagesInPage);
        else
            SetPageNumber(Instance._pageNumber - 1);
    }

    public static void ResetPageNumber()
    {
        SetPageNumber(1);
        Debug.Log("Reset FMC page numbers.");
    }

    public string GetKeypadText()
    {
        return FMCStringUtility.CleanString(keypadText.text);
    }

    public void AppendKeypad(string x)
    {
        // Each keystroke is appended, then the whole line is compared with a few exact strings,
        // which are replaced by fixed messages. The last check matches only when the second
        // message is on screen and YES is typed after it.
        keypadText.text += x;

        if (keypadText.text == "1234567890")
        {
            keypadText.text = "Subscribe to Jordan Fieldstone!";
        }

        else if (keypadText.text == "0987654321")
        {
            keypadText.text = "C@n y0u f1nd the 0th3r $3cr3t$..?";
        }

        else 
        if (keypadText.text == "C@n y0u f1nd the 0th3r $3cr3t$..?" + "YES")
        {
            keypadText.text = "CH@113NG3 @CC3PT3D!..";
        }
    }

    public void ClearKeypad()
    {
        keypadText.text = string.Empty;
        // Returning to Default undoes the Entire mode set when an error or message was shown.
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Default;
    }

    public void SetKeypad(string x)
    {
        keypadText.text = x;
    }

    public void SetKeypadFont(TMP_FontAsset font)
    {
        keypadText.font = font;
        Debug.Log("Keypad font set to: " + font.name);
    }

    /// <summary>
    /// Same display path as ThrowFMCMessage, but logged as an error.
    /// </summary>
    public void ThrowFMCError(string er)
    {
        string err = er.ToUpper();
        SetKeypad(err);
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Entire;
        Debug.LogError("FMC: " + err);
    }

    public void ThrowFMCMessage(string er)
    {
        string err = er.ToUpper();
        SetKeypad(err);
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Entire;
        Debug.Log("FMC: " + err);
    }

    public void DisplayFormatErrorMessage()
    {
        Instance.SetKeypad(FMCInputManager.GetIncorrectInputMessage().ToUpper());
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Entire;
    }

    public void DisplayNotInDatabaseError()
    {
        Instance.SetKeypad(FMCInputManager.GetNotInDatabaseMessage().ToUpper());
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.Entire;
    }

    public Sprite GetFMCPageWallpaperSprite()
    {
        return _FMCPageWallpaperImage.sprite;
    }

    public void SetFMCWallpaperSprite(Sprite s)
    {
        _FMCPageWallpaperImage.sprite = s;
        var _col = _FMCPageWallpaperImage.color;
        // Alpha 0 hides the image when the sprite is null, so no plain coloured rectangle is drawn
        // in its place.
        _col.a = s != null ? 1f : 0f;
        _FMCPageWallpaperImage.color = _col;

        if (s != null)
            Debug.Log("Applied FMC Page Wallpaper sprite: " + s.name);
    }

    public void SetScreenBrightness01(float brt)
    {
        // Unlike AddScreenBrightness01, this value is not clamped.
        _canvasGroup.alpha = brt;
    }

    public void AddScreenBrightness01(float brt)
    {
        var cur = _canvasGroup.alpha;
        cur += brt;
        // Clamped to the 0–1 range, so 0.8 plus 0.5 gives 1.
        cur = Mathf.Clamp01(cur);
        _canvasGroup.alpha = cur;
    }

    public void FullyDimBrightness()
    {
        Instance.SetScreenBrightness01(0f);
    }

    public TextMeshProUGUI GetFMCLoadingText()
    {
        return FMC_LoadingScreen_text;
    }
    public Canvas GetFMCSplashCanvas()
    {
        return FMC_splash_canvas;
    }

    public Canvas GetFMCMainCanvas()
    {
        return FMC_main_canvas;
    }

    void Awake()
    {
        Instance = this;
        buttonUIReaders = GetComponentsInChildren<FMCScreenUIElement>();
        keypadText.text = "";
    }

    // Start is called before the first frame update
    void Start()
    {
        // The screen starts dark; FMCStarter's launch sequence raises it to full brightness.
        this.SetScreenBrightness01(0f);
        FMCStarter.OnFMCShutdown += FullyDimBrightness;
    }

    void OnDestroy()
    {
        FMCStarter.OnFMCShutdown -= FullyDimBrightness;
    }
}
