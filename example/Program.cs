/*
 * Runs the example without a device. start sets the screen from the arguments, hands buildScene to
 * Engine as the level builder and loads the splash scene. Main then feeds each input line to
 * command until the input ends or the app quits. Each command either advances whole frames or acts
 * on the live scene, and every visible effect comes out as a printed line. A level is rebuilt from
 * nothing whenever Engine loads it, so no object or script outlives its scene.
 */
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds each scene from code when it is loaded, runs the frames at a
/// fixed step and feeds the commands typed on standard input, one a line.
/// </summary>
public class Program {

    static void Main(string[] args) {
        start(args);
        string line;
        // The quit flag is checked before each read, so a command that quits ends the loop without
        // waiting for another line.
        while (!Engine.mQuit && (line = System.Console.ReadLine()) != null) {
            command(line);
        }
    }

    /// <summary>
    /// Sets the device from WIDTHxHEIGHT DPI [MODEL] (a phone of 1080x1920 at 441 dpi with none)
    /// and loads the first scene.
    /// </summary>
    public static void start(params string[] args) {
        // "1536x2048" gives width 1536 and height 2048; a size without an 'x' or with non-digits
        // throws here.
        string[] size = (args.Length > 0 ? args[0] : "1080x1920").Split('x');
        Screen.width = int.Parse(size[0]);
        Screen.height = int.Parse(size[1]);
        Screen.dpi = args.Length > 1 ? float.Parse(args[1]) : 441;
        SystemInfo.deviceModel = args.Length > 2 ? args[2] : "";
        Engine.mQuit = false;
        Engine.mOnLoadLevel = buildScene;
        Engine.loadLevel("splash-scene");
    }

    public static void command(string line) {
        // Splitting into at most two parts keeps all after the first space as one argument: "click
        // BackButton closeMenu" gives "click" and "BackButton closeMenu". An empty line gives one
        // empty word and is reported as unknown.
        string[] words = line.Trim().Split(' ', 2);
        float seconds;
        // wait runs whole frames of 1/64 s, with the count rounded: "wait 0.5" runs 32 frames and
        // "wait 0.005" runs none.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds)) {
            Engine.run(seconds);
        } else if (words[0] == "back" && words.Length == 1) {
            // back is one frame in which Input.GetKeyDown(KeyCode.Escape) is true; the key is
            // cleared when the frame ends.
            Engine.runFrame(KeyCode.Escape, null);
        } else if (words[0] == "focus" && words.Length == 2 && (words[1] == "true" || words[1] == "false")) {
            // Focus reaches the started scripts of active objects at once, without running a
            // frame.
            Engine.sendFocus(words[1] == "true");
        } else if (words[0] == "click" && words.Length == 2) {
            click(words[1]);
        } else if (words[0] == "show" && words.Length == 2) {
            show(words[1]);
        } else {
            Engine.print("unknown command: " + line);
        }
    }

    /// <summary>
    /// Calls METHOD (onClick when none is given) of the scripts on the named active object, in a
    /// frame, as the scene's button or gaze trigger would.
    /// </summary>
    static void click(string words) {
        int split = words.LastIndexOf(' ');
        string name = words, method = "onClick";
        // The whole argument is tried as a name first, so "Main Camera" is clicked with onClick.
        // Only when no active object has that name and a space follows the first character is the
        // last word split off: "BackButton closeMenu" gives BackButton and closeMenu.
        if (GameObject.Find(name) == null && split > 0) {
            name = words.Substring(0, split);
            method = words.Substring(split + 1);
        }
        GameObject target = GameObject.Find(name);
        if (target == null) {
            Engine.print("no active object: " + name);
            return;
        }
        bool found = false;
        // The call is the frame's input: after Start, before Update, and only while no level load
        // is pending. If a Start in this frame asked for a level, found stays false and the
        // no-method line is printed.
        Engine.runFrame(null, () => {
            foreach (Component component in target.components()) {
                // Every script with the method is called, not only the first; Engine.send matches
                // only methods without parameters, and one that throws still counts as found.
                if (component is MonoBehaviour && Engine.send((MonoBehaviour)component, method)) {
                    found = true;
                }
            }
        });
        if (!found) {
            Engine.print("no method " + method + " on " + name);
        }
    }

    /// <summary>
    /// Engine.find reports hidden objects too, unlike click, which needs an active one.
    /// </summary>
    static void show(string name) {
        GameObject shown = Engine.find(name);
        if (shown == null) {
            Engine.print("no object: " + name);
            return;
        }
        string line = name + ": " + (shown.active ? "shown" : "hidden") + ", position " + shown.transform.position;
        TextMesh text = shown.GetComponent<TextMesh>();
        if (text != null) {
            line += ", text " + text.text;
        }
        MediaPlayerCtrl video = shown.GetComponent<MediaPlayerCtrl>();
        if (video != null) {
            line += ", video " + video.mState + " at " + video.mPosition + " s";
        }
        AudioSource sound = shown.GetComponent<AudioSource>();
        if (sound != null) {
            line += ", sound " + (sound.mPlaying ? "playing" : "stopped");
        }
        UnityEngine.UI.Image image = shown.GetComponent<UnityEngine.UI.Image>();
        if (image != null) {
            line += ", colour " + image.color;
        }
        MeshFilter mesh = shown.GetComponent<MeshFilter>();
        if (mesh != null) {
            line += ", first UV " + mesh.mesh.uv[0];
        }
        Renderer renderer = shown.GetComponent<Renderer>();
        if (renderer != null) {
            line += ", texture offset " + renderer.material.mTextureOffset;
        }
        Engine.print(line);
    }

    /// <summary>
    /// Each new GameObject registers itself and gets a Transform first. Components keep the given
    /// order, which is the order in which broadcasts reach them. Names need not be unique; lookups
    /// by name return the first object added.
    /// </summary>
    static GameObject add(string name, params System.Type[] types) {
        GameObject added = new GameObject(name);
        foreach (System.Type type in types) {
            added.AddComponent(type);
        }
        return added;
    }

    /// <summary>
    /// The object must carry a MediaPlayerCtrl, or the first assignment throws; playOnLoad decides
    /// whether its Start plays it.
    /// </summary>
    static void video(GameObject o, float length, bool playOnLoad) {
        o.GetComponent<MediaPlayerCtrl>().mLength = length;
        o.GetComponent<MediaPlayerCtrl>().mPlayOnLoad = playOnLoad;
    }

    /// <summary>
    /// Builds the level's objects by their exact names, with their components. Art is blank: a
    /// video has a length and no picture.
    /// </summary>
    static void buildScene(string level) {
        // Engine.loadLevel calls this after emptying the scene, so each case builds the whole
        // level; an unknown name leaves it empty.
        switch (level) {
        case "splash-scene":
            video(add("SplashPlane", typeof(MediaPlayerCtrl), typeof(SplashVideoEnd), typeof(FadingScript)), 4, true);
            add("SplashButton");
            break;
        case "menu-scene":
            add("Main Camera", typeof(DeviceCheckScript), typeof(FadingScript), typeof(BackScript), typeof(MainScreenScript));
            add("MenuPanel");
            add("normalLayout");
            add("iPadLayout", typeof(iPadLayoutScript));
            foreach (string name in new string[] { "MenuButton", "BackButton", "360Button", "VRButton", "TrailerButton",
                "GetHeadsetButton", "OfficialSiteButton", "SupportLinkButton", "GetTheWalkButton", "BlurayMainButton",
                "DigitalHDMainButton" }) {
                add(name, typeof(ClickScript));
            }
            foreach (string name in new string[] { "Birds", "City", "Drone", "Wind", "Wire" }) {
                add("AudioSource" + name, typeof(AudioSource));
            }
            video(add("MenuMusic", typeof(MediaPlayerCtrl), typeof(MenuAudioScript)), 8, true);
            video(add("MenuMusicTwo", typeof(MediaPlayerCtrl), typeof(MenuAudioScript)), 8, false);
            video(add("TrailerPlane", typeof(MediaPlayerCtrl), typeof(SeekToScript), typeof(TrailerVideo)), 6, false);
            // The clouds' mesh starts with four UVs at (0, 0).
            add("Clouds", typeof(MeshFilter), typeof(CloudScrolling)).GetComponent<MeshFilter>().mesh = new Mesh { uv = new Vector2[4] };
            add("WirePlane", typeof(WiggleScript)).transform.position = new Vector3(2, 0, 1);
            add("TheWalkImage", typeof(NewBehaviourScript)).transform.position = new Vector3(0, 1, 1);
            add("FadePanel", typeof(UnityEngine.UI.Image), typeof(MenuAnimation));
            break;
        case "trailer-scene":
            video(add("TrailerPlane", typeof(MediaPlayerCtrl), typeof(TrailerVideoEnd), typeof(FadingScript)), 6, true);
            add("TrailerButton");
            break;
        case "instructions-scene":
        case "instructions-two-scene":
            // Both instruction scenes share this layout; only the prefix of the button names
            // differs.
            string screen = level == "instructions-scene" ? "Instructions" : "InstructionsTwo";
            add("Main Camera", typeof(DeviceCheckScript), typeof(FadingScript), typeof(InstructionsScript));
            add(screen + "ContinueButton", typeof(ClickScript));
            add(screen + "BackButton", typeof(InstructionsScript));
            break;
        case "vr-trailer-scene":
            add("Main Camera", typeof(FadingScript));
            add("CardboardMain", typeof(Cardboard));
            video(add("trailerSurface", typeof(MediaPlayerCtrl), typeof(VRTrailerScript)), 6, true);
            break;
        case "360-scene":
            add("Main Camera", typeof(FadingScript));
            add("CardboardMain", typeof(Cardboard), typeof(GameBackScript), typeof(DeviceCheckScript));
            add("Head");
            add("BackButton");
            video(add("VideoSurface", typeof(MediaPlayerCtrl)), 10, true);
            break;
        case "vr-scene":
            add("Main Camera", typeof(FadingScript));
            add("CardboardMain", typeof(Cardboard), typeof(vrScript), typeof(DeviceCheckScript));
            add("Head");
            add("ReticlePlane");
            video(add("VideoSurface", typeof(MediaPlayerCtrl)), 10, false);
            add("StartButtonBox", typeof(StartScript));
            add("StartText", typeof(TextMesh)).GetComponent<TextMesh>().text = "Continue";
            GameObject sphere = add("vrInnerSphere", typeof(Renderer), typeof(VRLoad));
            sphere.GetComponent<Renderer>().material = new Material();
            sphere.GetComponent<VRLoad>().Scroll = new Vector2(0.1f, 0);
            break;
        default:
            Engine.print("no such scene: " + level);
            break;
        }
    }
}
