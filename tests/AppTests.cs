/*
 * Each test starts the example afresh through Program.start and types commands through
 * Program.command, as standard input would. The console goes to one StringWriter, so the text
 * holds every effect in the order it happened. Assertions read that text or read fields straight
 * off components found with Engine.find. PlayerPrefs and the frame clock are static and carry over
 * from run to run.
 */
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

    /// <summary>
    /// The phone's diagonal is about 2203 px, or 5.0 inches at 441 dpi; the tablet's is 2560 px, or
    /// 9.7 inches at 264 dpi.
    /// </summary>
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
        // PlayerPrefs outlives each run, so RETURN_TO is set to -1 before any scene script can
        // read a value left by an earlier test.
        PlayerPrefs.SetInt("RETURN_TO", -1);
        Program.start(device.Split(' '));
        // start always loads splash-scene first, so another scene replaces it before any frame
        // runs.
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
        // 14 is the length of "level loaded: ". Every run prints at least one such line, since
        // start loads a scene.
        return output.Substring(output.LastIndexOf("level loaded: ") + 14).Split('\n')[0];
    }

    static bool shown(string name) {
        // This sees hidden objects too; a name not in the scene throws.
        return Engine.find(name).active;
    }

    [Fact]
    public void fadeIsOpaqueOnlyOnceItsTimeHasRun() {
        run(PHONE, "menu-scene");
        float seconds = GameObject.Find("Main Camera").GetComponent<FadingScript>().BeginFade(1);
        // At the default fade of one second, this runs Round(63/64 × 64) = 63 frames. Each adds
        // 1/64 to alpha, giving 63/64, and the next frame clamps it to 1.
        Engine.run(seconds - Engine.mStep);
        Assert.True(GUI.mDrawnColor.a < 1);
        Engine.run(Engine.mStep);
        Assert.Equal(1, GUI.mDrawnColor.a);
    }

    [Fact]
    public void splashEndsInTheMenuInPortrait() {
        // "wait 0.05" is Round(3.2) = 3 frames and "wait 0.1" is 6, so the button must go between
        // frames 3 and 9.
        run(PHONE, "splash-scene", "wait 0.05");
        Assert.True(shown("SplashButton"));
        type("wait 0.1");
        Assert.False(shown("SplashButton"));
        string output = type("wait 4", "wait 1");
        Assert.Contains("orientation: LandscapeLeft\n", output);
        // The line reads 0 s because Stop zeroes the position before it prints.
        Assert.Contains("SplashPlane video stopped at 0 s\norientation: Portrait\nlevel loaded: menu-scene\n", output);
    }

    [Fact]
    public void phoneKeepsItsLayoutAndThePanelHides() {
        // "wait 0.005" rounds to 0 frames, so this checks the menu as built, before any Start.
        run(PHONE, "menu-scene", "wait 0.005");
        Assert.True(shown("MenuPanel"));
        type("wait 0.1");
        Assert.False(shown("MenuPanel"));
        Assert.True(shown("normalLayout"));
        Assert.False(shown("iPadLayout"));
    }

    [Fact]
    public void menuPanelOpensClosesAndTheBackKeyQuits() {
        run(PHONE, "menu-scene", "wait 0.1", "click MenuButton");
        Assert.True(shown("MenuPanel"));
        Assert.False(shown("MenuButton"));
        foreach (string close in new string[] { "click BackButton", "click BackButton closeMenu", "back" }) {
            type("click MenuButton", close);
            Assert.False(shown("MenuPanel"));
            Assert.True(shown("MenuButton"));
        }
        // With the panel closed, the back key quits right after the line from the last close.
        Assert.EndsWith("MenuButton shown\napp quit\n", type("back"));
    }

    [Fact]
    public void linksOpenTheirAddresses() {
        string output = run(PHONE, "menu-scene", "wait 0.1", "click GetHeadsetButton", "click OfficialSiteButton",
            "click SupportLinkButton", "click GetTheWalkButton", "click BlurayMainButton", "click DigitalHDMainButton");
        Assert.EndsWith("URL opened: https://headsets.example/goggles-checkout?apply_coupon=walkvr\n"
            + "URL opened: http://www.studio.example/movies/thewalk/\n"
            + "URL opened: mailto:app_support@studio.example\n"
            + "URL opened: http://google.com\n"
            + "URL opened: http://www.amazon.com/Walk-Blu-ray-UltraViolet-Benedict-Samuel/dp/B01603ANBQ/?tag=YOUR_AFFILIATE_TAG\n"
            + "URL opened: https://play.google.com/store/movies/details/The_Walk?id=dTY_5emulvQ&hl=en\n", output);
    }

    [Fact]
    public void trailerPlaysAndTheBackKeyReturnsToTheMenu() {
        // The word after the name makes click call trailerClicked; "wait 1" is 64 frames, as long
        // as the default fade.
        string output = run(PHONE, "menu-scene", "wait 0.1", "click TrailerButton trailerClicked", "wait 1");
        // RETURN_TO is 0 from the trailer button here; it is 1 from 360 and 2 from VR below.
        Assert.Equal(0, PlayerPrefs.GetInt("RETURN_TO"));
        Assert.Contains("fade begun\nAudioSourceBirds sound stopped\nAudioSourceCity sound stopped\nAudioSourceDrone sound stopped\n"
            + "AudioSourceWind sound stopped\nAudioSourceWire sound stopped\norientation: LandscapeLeft\nlevel loaded: trailer-scene\n", output);
        type("wait 1");
        Assert.Equal("playing", Engine.find("TrailerPlane").GetComponent<MediaPlayerCtrl>().mState);
        output = type("back", "wait 1");
        Assert.EndsWith("TrailerPlane video stopped at 0 s\norientation: Portrait\nlevel loaded: menu-scene\n", output);
    }

    [Fact]
    public void threeSixtyGoesThroughTheTrailerWithoutVR() {
        string output = run(PHONE, "menu-scene", "wait 0.1", "click 360Button", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("RETURN_TO"));
        Assert.Contains("fade begun\norientation: LandscapeLeft\nlevel loaded: vr-trailer-scene\n", output);
        type("wait 0.1");
        Assert.False(Engine.find("CardboardMain").GetComponent<Cardboard>().VRModeEnabled);
        output = type("back", "wait 1");
        Assert.EndsWith("trailerSurface video stopped at 0 s\nlevel loaded: 360-scene\n", output);
    }

    [Fact]
    public void vrGoesThroughBothInstructionScreensAndTheTrailerInVR() {
        string output = run(PHONE, "menu-scene", "wait 0.1", "click VRButton", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("RETURN_TO"));
        Assert.Contains("AudioSourceWire sound stopped\norientation: LandscapeLeft\nlevel loaded: instructions-scene\n", output);
        Assert.Equal("instructions-two-scene", lastLevel(type("click InstructionsContinueButton", "wait 1")));
        Assert.Equal("vr-trailer-scene", lastLevel(type("click InstructionsTwoContinueButton", "wait 1")));
        type("wait 0.1");
        Assert.True(Engine.find("CardboardMain").GetComponent<Cardboard>().VRModeEnabled);
        Assert.Equal("vr-scene", lastLevel(type("wait 6", "wait 1")));
    }

    [Fact]
    public void trailerPausesWithoutFocus() {
        run(PHONE, "vr-trailer-scene", "wait 0.1", "focus false");
        MediaPlayerCtrl trailer = Engine.find("trailerSurface").GetComponent<MediaPlayerCtrl>();
        Assert.Equal("paused", trailer.mState);
        type("focus true");
        Assert.Equal("playing", trailer.mState);
    }

    [Fact]
    public void leavingThreeSixtyRestoresTheMenu() {
        foreach (string leave in new string[] { "back", "wait 10", "click CardboardMain onBackClick" }) {
            string output = run(PHONE, "360-scene", "wait 0.1");
            Assert.False(shown("BackButton"));
            Assert.Contains("orientation: LandscapeLeft\n", output);
            output = type(leave, "wait 1");
            Assert.Contains("VideoSurface video stopped at 0 s\nback button Off\nVR mode off\nHead hidden\n"
                + "orientation: Portrait\nlevel loaded: menu-scene\n", output);
        }
        // A VideoSurface without a video player, which Start allows, still leaves for the menu.
        run(PHONE, "360-scene");
        // After the rename, Engine.find gives the new object, which holds only a Transform.
        Engine.find("VideoSurface").name = "Player";
        new GameObject("VideoSurface");
        Assert.Equal("menu-scene", lastLevel(type("wait 0.1", "back", "wait 1")));
    }

    [Fact]
    public void gazeCountsDownThenPlays() {
        run(PHONE, "vr-scene", "wait 0.1", "click StartButtonBox onPointerEnter");
        TextMesh text = Engine.find("StartText").GetComponent<TextMesh>();
        // Pairs of command and expected text. "wait 0.9" is 58 frames and "wait 0.1" is 6, so the
        // text reads 3 after 58 frames, 2 after 64, still 2 after 122 and 1 after 128. Leaving
        // restores Continue, and entering again starts over at 3.
        string[] steps = { "wait 0.9", "3", "wait 0.1", "2", "wait 0.9", "2", "wait 0.1", "1",
            "click StartButtonBox onPointerExit", "Continue", "click StartButtonBox onPointerEnter", "3", "wait 1", "2" };
        for (int i = 0; i < steps.Length; i += 2) {
            type(steps[i]);
            Assert.Equal(steps[i + 1], text.text);
        }
        type("wait 2");
        Assert.Equal("playing", Engine.find("VideoSurface").GetComponent<MediaPlayerCtrl>().mState);
        Assert.True(shown("StartButtonBox"));
        type("wait 0.5");
        foreach (string name in new string[] { "vrInnerSphere", "StartButtonBox", "ReticlePlane", "StartText" }) {
            Assert.False(shown(name));
        }
    }

    [Fact]
    public void vrBackReloadsTheVRScene() {
        string output = run(PHONE, "vr-scene", "wait 0.1", "back", "wait 1");
        Assert.Contains("back button Off\nVideoSurface video stopped at 0 s\nlevel loaded: vr-scene\n", output);
    }

    [Fact]
    public void menuTracksAlternate() {
        // "wait 8.1" is 518 frames, past the 512 of the first eight-second track; the next 512
        // frames cover the second track's end.
        string output = run(PHONE, "menu-scene", "wait 8.1");
        Assert.Contains("MenuMusic video stopped at 0 s\nMenuMusicTwo video playing at 0 s\n", output);
        output = type("wait 8");
        Assert.Contains("MenuMusicTwo video stopped at 0 s\nMenuMusic video playing at 0 s\n", output);
    }

    [Fact]
    public void menuMoves() {
        run(PHONE, "menu-scene", "wait 0.1");
        Mesh clouds = Engine.find("Clouds").GetComponent<MeshFilter>().mesh;
        CloudScrolling scrolling = Engine.find("Clouds").GetComponent<CloudScrolling>();
        float cloudsAt = clouds.uv[0].x;
        Transform wire = Engine.find("WirePlane").transform, image = Engine.find("TheWalkImage").transform;
        int wireJumps = 0, imageJumps = 0;
        // 192 frames are three seconds; each frame's x is bounded and counted when it changes.
        for (int frame = 0; frame < 192; frame++) {
            float wireAt = wire.position.x, imageAt = image.position.x;
            Engine.run(Engine.mStep);
            wireJumps += wire.position.x != wireAt ? 1 : 0;
            imageJumps += image.position.x != imageAt ? 1 : 0;
            Assert.InRange(wire.position.x, 1.6f, 2.4f);
            Assert.InRange(image.position.x, -0.5f, 0.5f);
        }
        Assert.InRange(wireJumps, 9, 10);
        Assert.Equal(3, imageJumps);
        Assert.Equal(1, wire.position.z);
        Assert.Equal(1, image.position.z);
        // The x must have moved by 192 steps of scrollSpeed times the script's own deltaTime, to
        // five decimal places.
        Assert.Equal(cloudsAt + 192 * scrolling.scrollSpeed * scrolling.deltaTime, clouds.uv[0].x, 5);
        Assert.False(shown("FadePanel"));
        Assert.Equal("RGBA(0, 0, 0, 0.1)", Engine.find("FadePanel").GetComponent<UnityEngine.UI.Image>().color.ToString());
    }

    [Fact]
    public void vrBackdropScrolls() {
        run(PHONE, "vr-scene", "wait 1");
        // "wait 1" is 64 frames; with Scroll at (0.1, 0) the x must read 0.1.
        Assert.Equal(0.1, Engine.find("vrInnerSphere").GetComponent<Renderer>().material.mTextureOffset.x, 5);
    }

    [Fact]
    public void menuTrailerShowsItsThirdSecond() {
        string output = run(PHONE, "menu-scene", "wait 1");
        Assert.Contains("TrailerPlane video playing at 0 s\nTrailerPlane video sought to 3 s\nTrailerPlane video paused at 3 s\n", output);
        Assert.Equal(3, Engine.find("TrailerPlane").GetComponent<MediaPlayerCtrl>().mPosition);
    }

    [Fact]
    public void sceneLoadsOnlyOnceTheFadeHasRun() {
        run(PHONE, "menu-scene", "wait 0.1", "click TrailerButton trailerClicked");
        // After the click's frame and 63 more, alpha is already 1 yet the menu is still loaded;
        // one more frame brings the load.
        Engine.run(Engine.find("Main Camera").GetComponent<FadingScript>().mFadeSeconds - Engine.mStep);
        Assert.Equal(1, GUI.mDrawnColor.a);
        Assert.Equal("menu-scene", lastLevel(type()));
        Assert.Equal("trailer-scene", lastLevel(type("wait " + Engine.mStep)));
    }

    [Fact]
    public void tabletsAreSevenInchesOrMore() {
        // Both screens have a 700-pixel diagonal: 7.0 inches at 100 dpi and about 6.99 at 100.1.
        // Only the first must use the tablet layout and skip the landscape instructions load.
        foreach (string device in new string[] { "420x560 100", "420x560 100.1" }) {
            bool tablet = device == "420x560 100";
            run(device, "menu-scene", "wait 0.1");
            Assert.Equal(tablet, shown("iPadLayout"));
            Assert.Equal(!tablet, shown("normalLayout"));
            string output = type("click VRButton", "wait 1");
            Assert.Equal(!tablet, output.Contains("orientation: LandscapeLeft\nlevel loaded: instructions-scene"));
        }
    }

    [Fact]
    public void tabletsTurnByTheirModel() {
        foreach (string device in new string[] { TABLET + " SGP611", TABLET }) {
            // The third word becomes SystemInfo.deviceModel, which picks the orientation expected
            // both on the way to the VR trailer and in the 360 scene.
            string orientation = device.EndsWith("SGP611") ? "LandscapeLeft" : "PortraitUpsideDown";
            string output = run(device, "menu-scene", "wait 0.1", "click 360Button", "wait 1");
            Assert.Contains("orientation: " + orientation + "\nlevel loaded: vr-trailer-scene", output);
            Assert.Contains("orientation: " + orientation, run(device, "360-scene", "wait 0.1"));
        }
    }

    [Fact]
    public void trailerEndsWhereReturnToSays() {
        // Each case holds the command that ends the trailer, the RETURN_TO value and the level
        // expected. "wait 6" is 384 frames, the whole six-second trailer.
        string[][] cases = {
            new[] { "back", "1", "360-scene" }, new[] { "back", "2", "instructions-scene" }, new[] { "back", "7", "trailer-scene" },
            new[] { "wait 6", "0", "menu-scene" }, new[] { "wait 6", "1", "360-scene" },
            new[] { "wait 6", "2", "instructions-scene" }, new[] { "wait 6", "7", "trailer-scene" } };
        foreach (string[] exit in cases) {
            run(PHONE, "trailer-scene", "wait 0.1");
            PlayerPrefs.SetInt("RETURN_TO", int.Parse(exit[1]));
            Assert.Equal(exit[2], lastLevel(type(exit[0], "wait 1")));
        }
    }

    [Fact]
    public void instructionsBackGoesToTheScreenBefore() {
        Assert.Equal("instructions-scene", lastLevel(run(PHONE, "instructions-two-scene", "wait 0.1", "back", "wait 1")));
        // The same run goes on from the first instructions screen, whose back key returns to the
        // menu in portrait.
        Assert.EndsWith("orientation: Portrait\nlevel loaded: menu-scene\n", type("wait 0.1", "back", "wait 1"));
    }
}
