using System.IO;
using UnityEngine;
using Xunit;

// The engine's stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as a person would (waits, back key, clicks, focus) and checks what a person
/// would see: one test a job of shared/jobs.md, then the rules that the jobs rest on.
/// </summary>
public class AppTests {

    const string PHONE = "1080x1920 441";
    const string TABLET = "1536x2048 264";
    static StringWriter mOutput;

    /// <summary>
    /// Starts the example on the device, loads the scene and types the commands; returns what it
    /// printed.
    /// </summary>
    static string run(string device, string scene, params string[] commands) {
        mOutput = new StringWriter();
        System.Console.SetOut(mOutput);
        Program.start(device.Split(' '));
        if (scene != "splash-scene") {
            Engine.loadLevel(scene);
        }
        return type(commands);
    }

    /// <summary>
    /// Types more commands; returns all that the run has printed.
    /// </summary>
    static string type(params string[] commands) {
        foreach (string command in commands) {
            Program.command(command);
        }
        return mOutput.ToString();
    }

    static string lastLevel(string output) {
        return output.Substring(output.LastIndexOf("level loaded: ") + 14).Split('\n')[0];
    }

    static bool shown(string name) {
        return Engine.find(name).active;
    }

    [Fact]
    public void fadeIsOpaqueOnlyOnceItsTimeHasRun() {
        run(PHONE, "menu-scene");
        float seconds = GameObject.Find("Main Camera").GetComponent<FadingScript>().BeginFade(1);
        Engine.run(seconds - Engine.mStep);
        Assert.True(GUI.mDrawnColor.a < 1);
        Engine.run(Engine.mStep);
        Assert.Equal(1, GUI.mDrawnColor.a);
    }

    [Fact]
    public void j1SplashEndsInTheMenuInPortrait() {
        run(PHONE, "splash-scene", "wait 0.05");
        Assert.True(shown("SplashButton"));
        type("wait 0.1");
        Assert.False(shown("SplashButton"));
        string output = type("wait 4", "wait 1");
        Assert.Contains("orientation: LandscapeLeft\n", output);
        Assert.Contains("SplashPlane video stopped at 0 s\norientation: Portrait\nlevel loaded: menu-scene\n", output);
    }
}
