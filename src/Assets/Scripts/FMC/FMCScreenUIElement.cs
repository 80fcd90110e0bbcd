/*
 * One labelled line of the FMC screen, tied to a left or right button side, showing a main caption
 * and a sub value as coloured rich text. The data channel is never stored as fixed: each lookup
 * asks FMCScreenRenderer for the current page's channel on this side. That channel picks the
 * matching element in FMCDataRelay's selected database, which supplies the reset and saved values.
 * Each sub-text change goes through SetSubText, which first pushes the old sub value onto
 * subInputHistory. SetReaderText then rebuilds the displayed string and renames the GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FMCScreenUIElement : MonoBehaviour
{
    public FmclrButton.FmclrSide ButtonLRSide;

    private FmclrButton.FmcFunc _channel;

    [SerializeField]
    private TextMeshProUGUI FMCReaderText;

    [SerializeField]
    private string mainText = "";
    [SerializeField]
    private string mainColorString = "white";

    // Sub text is used for the default value (as blank), resetting value, and saved value.
    [SerializeField]
    private string subText = "";
    [SerializeField]
    private string subColorString = "yellow";

    /// <summary>
    /// Seeded with two empty entries; SetSubText appends the previous sub value on every change,
    /// and no code in this class removes entries.
    /// </summary>
    public List<string> subInputHistory = new List<string>(){"", ""};

    public FmclrButton.FmcFunc GetUIReaderDataChannel()
    {
        _channel = FMCScreenRenderer.Instance.GetUIReaderDataChannel(ButtonLRSide);
        return _channel;                
    }

    public FmclrButton GetCorrespondingFMCLRButton()
    {
        _channel = FMCScreenRenderer.Instance.GetUIReaderDataChannel(ButtonLRSide);
        var allbtns = FmclrButton.Instances;
        foreach (var b in allbtns)
        {
            if (b.GetFmclrid() == ButtonLRSide)
                return b;
        }
        return null;
    }

    public FMCDataElement GetCorrespondingFMCSaveElement()
    {
        var db = FMCDataRelay.instance.GetSelectedFMCDatabase();
        FmclrButton.FmcFunc chl = GetUIReaderDataChannel();

        foreach (var el in db.GetFMCDataElements())
        {
            if (el._FMCDataChannel == chl)
            {
                return el;
            }
        }
        return null;
    }

    public void SetColorMain(string color_s)
    {
        mainColorString = color_s;
    }

    public string GetColorMain()
    {
        return mainColorString;
    }

    public void SetMainText(string x)
    {
        SetReaderText(x, subText);
    }

    public string GetReaderText()
    {
        return FMCReaderText.text;
    }

    public string GetMainText()
    {
        return mainText;
    }

    public string GetSubText()
    {
        return subText;
    }

    public void SetReaderText(string m, string s = "")
    {
        // An empty main text clears both parts and the display, even when a sub text is passed.
        if (m == "")
        {
            mainText = "";
            subText = "";
            FMCReaderText.text = "";
            return;
        }

        FMCReaderText.richText = true;

        mainText = m;
        subText = s;

        string mf = "<color=" + mainColorString + ">" + mainText + "</color>";
        if (s != "")
        {
            mf = mf + " ";
        }
        string sf = "<color=" + this.subColorString + ">" + this.subText + "</color>";
        // For main "FLT NBR" and sub "----" with the default colours, the result is
        // "<color=white>FLT NBR</color> \n <color=yellow>----</color>". With an empty sub, only
        // the first tag is shown.
        FMCReaderText.text = mf + (s != "" ? "\n " + sf : "");
        this.name = mainText + " " + subText;
    }

    public void SetReaderFontSize(float s)
    {
        FMCReaderText.fontSize = s;
    }

    public void SetReaderFont(TMP_FontAsset font)
    {
        FMCReaderText.font = font;
        Debug.Log("Applied font to FMC UI reader: " + font.name);
    }

    public void SetReaderFromLoadedPage()
    {
        var rdr = this;
        var _pageEl = FMCController.Instance.GetCurrentPage().GetFMCPageElement(rdr.ButtonLRSide);

        if (_pageEl != null)
        {
            rdr.SetReaderText(_pageEl.GetTitle(), _pageEl.GetEmptyString());
        }
        else
        {
            // Clearing the main text first empties the display; SetSubText("") then keeps it empty
            // while still recording the old sub value in the history.
            SetMainText(string.Empty);
            SetSubText(string.Empty);
        }

        Debug.Log("Configured an FMC UI reader from loaded FMC Page. -- Main/Sub texts: " + GetMainText() + "/" + GetSubText());
    }

    public void SetColorSub(string color_s)
    {
        subColorString = color_s;
    }

    public string GetColorSub()
    {
        return subColorString;
    }    

    public void SetSubText(string x)
    {
        subInputHistory.Add(GetSubText());
        SetReaderText(mainText, x);
    }

    public void SetSubTextAndClear(string x)
    {
        this.SetSubText(x);
        FMCScreenRenderer.Instance.ClearKeypad();
    }

    public void SetEmptySubText()
    {
        // Nested lines are blanked. Other lines take the save element's reset value, or the
        // renderer's placeholder when the channel has no save element.
        if (GetIsNested())
        {
            SetSubText("");
        }
        else
        {
            var save = this.GetCorrespondingFMCSaveElement();
            if (save != null)
            {
                var defaultValue = save.resetValue;
                this.SetSubText(defaultValue);
            }
            else
            {
                this.SetSubText(FMCScreenRenderer.Instance.GetFMCEmptyLRString());
            }
        }

        Debug.Log("Emptied FMC UI Reader.");
    }

    // Returns true if successful save load && save != reset.
    public bool ApplySavedValue()
    {
        bool hasSave = this.HasSaveElement();
        bool valLoaded = false;

        if (hasSave)
        {
            var save = this.GetCorrespondingFMCSaveElement();
            var reset = save.resetValue;
            var savedValue = save.dataValue;

            // An empty saved value, or one equal to the reset value, counts as not loaded and
            // leaves the sub text unchanged; for example, reset "---" with saved "---" returns
            // false.
            if (savedValue != reset && savedValue != "")
            {
                valLoaded = true;
            }

            if (valLoaded)
                this.SetSubText(save.dataValue);
        }

        return hasSave && valLoaded;
    }

    public bool GetIsNested()
    {
        // Nested means the main text starts with '<' or ends with '>', so "<RETURN" and "INIT>"
        // both qualify.
        bool a = this.GetMainText().Length > 0 && this.GetMainText()[0] == '<';
        bool b = this.GetMainText().Length > 0 && this.GetMainText()[this.GetMainText().Length - 1] == '>';
        
        return (a || b);
    }

    public bool GetIsBracketed(params char[] bracketChars)
    {
        foreach (char x in bracketChars)
        {
            var m = this.GetMainText();
            
            // Returns true as soon as any listed character appears anywhere in the main text. The
            // characters need not form a pair, so "[A" counts as bracketed.
            for (int i = 0; i < m.Length; i++)
            {
                if (m[i] == x)
                    return true;
            }
        }
        return false;
    }

    public bool GetIsBracketed()
    {
        return GetIsBracketed('[', ']');
    }

    public bool NoChannelAssigned()
    {
        return GetUIReaderDataChannel() == FmclrButton.FmcFunc.None;
    }

    public bool HasSaveElement()
    {
        var saves = FMCDataRelay.instance.GetSelectedFMCDatabase().GetFMCDataElements();
        var chl = GetUIReaderDataChannel();
        var _has = false;
        // Scans every element rather than stopping at the first match; the result agrees with
        // GetCorrespondingFMCSaveElement returning non-null.
        foreach (var el in saves)
        {
            if (el._FMCDataChannel == chl)
            {
                _has = true;
            }
        }
        return _has;
    }

    void Awake()
    {
        // Replaces any Inspector text reference with the TextMeshProUGUI on this GameObject.
        FMCReaderText = GetComponent<TextMeshProUGUI>();
    }
}
