/*
 * Drives the game scripts from a console. Main builds the scene, runs one frame and prints the
 * screen, then reads one command per line until input ends or a line reads "quit". Run splits each
 * command into a word and an argument and turns it into mouse, key or text changes through
 * StandIn. It then advances frames and returns the screen text from Screen, or the object listing
 * from SceneState. Every step of time goes through Frames, which sleeps FrameMilliseconds of real
 * time per frame so that work on other threads advances alongside the frames. Screen and
 * SceneState only read state; they strip colour tags and runs of spaces before printing.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, runs the frames, turns typed commands into mouse and keyboard input, prints the screen.
/// </summary>
public static class Host
{
    /// <summary>Real time a frame takes, so that the caching threads run beside the frames as they would in the game.</summary>
    public static int FrameMilliseconds = 16;

    public static void Main()
    {
        // The scene is built first because the frame and Screen look up FMCScreenRenderer.Instance
        // and named objects.
        Scene.Build();
        Frames(1);
        Console.WriteLine(Screen());
        string line;
        // Stops at end of input, where ReadLine gives null, or at a line that reads "quit" once
        // trimmed; blank lines are skipped without an echo.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            // Only argument, format and overflow errors are printed, and the loop goes on: an
            // unknown object or key name, or an unparsable number for wait. Any other exception
            // ends the program.
            try { Console.WriteLine(Run(line)); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException) { Console.WriteLine("error: " + e.Message); }
        }
        // Runs after quit or end of input; an exception that escapes the loop skips it.
        StandIn.DestroyAll();
    }

    /// <summary>Runs one command and returns what it shows.</summary>
    public static string Run(string command)
    {
        // Split(' ', 2) keeps everything after the first space as one argument, so "fill
        // Scratchpad -12-" yields the field name and the text with its spaces; "wait" with no
        // argument passes "" to int.Parse, which throws FormatException.
        var parts = command.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "press": Press(arg); break;
            case "hover": Hover(arg); break;
            // Each character presses the object named by it, and a space presses "SP"; "type AB1"
            // makes three presses of two frames each.
            case "type": foreach (char c in arg) Press(c == ' ' ? "SP" : c.ToString()); break;
            // Key names parse case-insensitively, so "key tab" works; an unknown name throws
            // ArgumentException, which Main prints.
            case "key": StandIn.PressKey(Enum.Parse<KeyCode>(arg, true)); Frames(1); break;
            // Sets the text directly, with no key presses or frames; an object without a
            // TextMeshProUGUI throws, and a command with no text clears the field.
            case "fill": var field = arg.Split(' ', 2); (Find(field[0]).GetComponent<TextMeshProUGUI>() ?? throw new ArgumentException(field[0] + " holds no text")).text = field.Length > 1 ? field[1] : ""; break;
            // A zero or negative count runs no frames.
            case "wait": Frames(int.Parse(arg)); break;
            case "scene": return SceneState();
            // An unknown word returns a message instead of throwing and skips the screen.
            default: return "unknown command: " + parts[0];
        }
        return Screen();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            StandIn.Frame();
            if (FrameMilliseconds > 0) Thread.Sleep(FrameMilliseconds);
        }
    }

    /// <summary>The mouse onto the object, then a click: the button down one frame, up the next.</summary>
    public static void Press(string name)
    {
        // Hover runs no frame of its own, so the button goes down in the frame the mouse arrives:
        // a press takes exactly two frames.
        Hover(name, false);
        StandIn.MouseButton(0, true);
        Frames(1);
        StandIn.MouseButton(0, false);
        Frames(1);
    }

    public static void Hover(string name, bool frame = true)
    {
        // Find throws ArgumentException for an unknown name before the mouse moves.
        StandIn.MoveMouse(Find(name).transform.position);
        if (frame) Frames(1);
    }

    /// <summary>
    /// A missing object becomes an ArgumentException, which Main reports instead of stopping on a
    /// NullReferenceException.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>What the MCDU screen shows.</summary>
    public static string Screen()
    {
        var r = FMCScreenRenderer.Instance;
        var text = new StringBuilder();
        // The header shows the canvas group's alpha to one decimal as the brightness. It also
        // names which canvases are enabled, so both show as "mainsplash canvas" and neither as "
        // canvas".
        text.AppendLine($"[{Title()}] {r.GetPageCounterText().text}   brightness {r.GetCanvasGroup().alpha:0.0}   " +
                        $"{(r.GetFMCMainCanvas().enabled ? "main" : "")}{(r.GetFMCSplashCanvas().enabled ? "splash" : "")} canvas   loading: {r.GetFMCLoadingText().text}");
        // Sides are reached by offset from L1 and R1, so FmclrSide must list L1 to L6 and R1 to R6
        // consecutively; the left line is padded to 36 characters.
        for (int i = 0; i < 6; i++)
            text.AppendLine($"L{i + 1} {Line(FmclrButton.FmclrSide.L1 + i),-36} R{i + 1} {Line(FmclrButton.FmclrSide.R1 + i)}");
        text.Append($"scratchpad: {Scratchpad()}");
        return text.ToString();
    }

    /// <summary>
    /// The title gets the same clean-up as the lines: colour tags removed and runs of spaces cut to
    /// one.
    /// </summary>
    public static string Title() => Shown(FMCScreenRenderer.Instance.GetPageTitleText().text);

    /// <summary>
    /// The scratchpad is printed as the renderer gives it, without that clean-up.
    /// </summary>
    public static string Scratchpad() => FMCScreenRenderer.Instance.GetKeypadText();

    /// <summary>A line as "TITLE: value".</summary>
    public static string Line(FmclrButton.FmclrSide side) =>
        string.Join(": ", Shown(FMCScreenRenderer.GetUIReader(side).GetReaderText()).Split('\n').Select(s => s.Trim()).Where(s => s != ""));

    // Rich text as it shows: without colour tags or zero-width spaces.
    static string Shown(string richText) =>
        Regex.Replace(FMCStringUtility.CleanString(Regex.Replace(richText, "</?color[^>]*>", "")), " {2,}", " ");

    /// <summary>Every live object with the state of what it shows.</summary>
    public static string SceneState()
    {
        // Cursor visibility comes first because no object carries it.
        var text = new StringBuilder($"cursor visible: {UnityEngine.Cursor.visible}\n");
        foreach (var go in StandIn.Objects)
        {
            // Inactive objects stay in the listing, marked rather than skipped.
            text.Append($"{go.name}{(go.activeInHierarchy ? "" : " (inactive)")}{(StandIn.KeptOnLoad(go) ? " (DontDestroyOnLoad)" : "")}");
            // Rotation is printed only when some Euler angle is non-zero.
            if (go.transform.eulerAngles.magnitude > 0) text.Append($" euler {go.transform.eulerAngles}");
            foreach (var c in go.GetComponents<Component>())
                if (State(c) is string state) text.Append($" | {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (off)" : "")}{state}");
            text.AppendLine();
        }
        // TrimEnd drops the final line break.
        return text.ToString().TrimEnd();
    }

    static string State(Component c)
    {
        switch (c)
        {
            // Empty text gives null, which leaves that component out of the line; line breaks
            // print as " / ".
            case TextMeshProUGUI t: return t.text == "" ? null : $" \"{Shown(t.text).Replace("\n", " / ")}\"";
            // The texture offset is read only when a material is set, and a null sprite prints as
            // an empty name.
            case Image i: return $" {i.sprite?.name} {i.color}" + (i.material ? $" offset {i.material.GetTextureOffset("_MainTex")}" : "");
            case CanvasGroup g: return $" alpha {g.alpha:0.00}";
            case RectTransform rect: return $" anchored at {rect.anchoredPosition}";
            case Light l: return $" intensity {l.intensity:0.00}";
            case Camera cam: return $" at {cam.transform.position} {(cam.orthographic ? $"orthographic size {cam.orthographicSize:0.00}" : $"fov {cam.fieldOfView:0.0}")}";
            case AudioSource a: return $" {a.clip?.name}{(a.isPlaying ? " playing" : "")}{(a.mute ? " muted" : "")} pitch {a.pitch:0.00}";
            case Animator anim: return $" Ready={anim.GetBool("Ready")}";
            // Returning "" rather than null keeps the type name in the listing with no state after
            // it.
            case Canvas _: case MonoBehaviour _: return "";
            // A plain Transform and any other component type are left out.
            default: return null;
        }
    }
}
