using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's scene, built once per test run (the scripts keep static state), started as the host starts it.
/// </summary>
public sealed class SceneFixture : IDisposable
{
    public readonly string ColdScreen; // As the scene loads.
    public readonly float BrightnessAfterEarlyBrt; // BRT clicked in the first frame.

    public SceneFixture()
    {
        Console.SetError(TextWriter.Null); // The scripts log every step.
        Host.FrameMilliseconds = 0;
        Scene.Build();
        // Taken before any key, so it holds the cold screen.
        ColdScreen = Host.Screen();
        // Pressed before the FMC is ready, which is how the launch path is tested.
        Host.Press("BRT");
        BrightnessAfterEarlyBrt = FMCScreenRenderer.Instance.GetCanvasGroup().alpha;
        // Tests start only once the FMC is ready.
        WaitUntil(FMCStarter.GetFMCReady);
    }

    /// <summary>Runs frames until the condition holds; the caching threads run in real time.</summary>
    public static void WaitUntil(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            // Fails after 20 s rather than hanging the run.
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out");
            Host.Frames(1);
            // Gives the caching threads time to run between frames.
            Thread.Sleep(1);
        }
    }

    public void Dispose() => StandIn.DestroyAll();
}

[CollectionDefinition("Scene")]
public class SceneCollection : ICollectionFixture<SceneFixture>
{
}

/// <summary>Drives the scene as a user would, through the host's commands.</summary>
public abstract class SceneTests
{
    /// <summary>
    /// The live plan that the pages write to.
    /// </summary>
    protected static FlightplanProfile Flightplan => GlobalFlightData.Instance._flightplanProfile;

    protected static string Line(string lsk) => Host.Line(Enum.Parse<FmclrButton.FmclrSide>(lsk));

    /// <summary>Types the text into an empty scratchpad and presses the LSK.</summary>
    protected static void Enter(string text, string lsk)
    {
        // Emptied first, so a message left in the scratchpad is not sent with the text.
        FMCScreenRenderer.Instance.ClearKeypad();
        Host.Run("type " + text);
        Host.Press(lsk);
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
}
