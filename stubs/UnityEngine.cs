// Stand-in for the Unity engine, which is not here: only the members that the scripts call, and a
// plain frame loop (Engine) that a host drives. It renders nothing and plays nothing; it prints a
// line for each effect that a person would see or hear.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public float this[int index] {
            // Any index other than 0 reads or writes y here, where Unity throws for an index
            // outside 0 and 1.
            get { return index == 0 ? x : y; }
            set { if (index == 0) x = value; else y = value; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color {
        public float r, g, b, a;
        public static Color black = new Color(0, 0, 0, 1);
        public static Color white = new Color(1, 1, 1, 1);

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public struct Rect {
        /// <summary>
        /// The arguments are dropped, where Unity's Rect keeps its position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) {
        }
    }

    public class Texture2D {
        public static Texture2D whiteTexture = new Texture2D();
    }

    public class Component {
        public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
    }

    public class MonoBehaviour : Component {
        internal bool mStarted;

        public void StartCoroutine(IEnumerator routine) {
            Engine.startCoroutine(this, routine);
        }
    }

    public class GameObject {
        public string name;
        public Transform transform;
        bool mActive = true;
        List<Component> mComponents = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.mObjects.Add(this);
        }

        public bool active {
            get { return mActive; }
        }

        public Component AddComponent(System.Type type) {
            Component component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            mComponents.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in mComponents) {
                if (component is T) {
                    return (T)component;
                }
            }
            return null;
        }

        public List<Component> components() {
            return new List<Component>(mComponents);
        }

        public void SetActive(bool value) {
            if (mActive != value) {
                mActive = value;
                Engine.print(name + (value ? " shown" : " hidden"));
            }
        }

        /// <summary>
        /// Finds only active objects, as the engine does.
        /// </summary>
        public static GameObject Find(string name) {
            GameObject found = Engine.find(name);
            return found != null && found.active ? found : null;
        }
    }

    public class Mesh {
        Vector2[] mUV = new Vector2[0];

        public Vector2[] uv {
            get { return (Vector2[])mUV.Clone(); }
            set { mUV = (Vector2[])value.Clone(); }
        }
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class Material {
        public Vector2 mTextureOffset;

        public void SetTextureOffset(string name, Vector2 offset) {
            // The property name is ignored and each material keeps one offset, where Unity sets
            // the offset of the named texture.
            mTextureOffset = offset;
        }
    }

    public class Renderer : Component {
        public Material material;
    }

    public class AudioSource : Component {
        // Plays from the load of its scene, as an audio source that plays on awake.
        public bool mPlaying = true;

        public void Stop() {
            mPlaying = false;
            Engine.print(gameObject.name + " sound stopped");
        }
    }

    public class TextMesh : Component {
        string mText = "";

        public string text {
            get { return mText; }
            set {
                if (mText != value) {
                    Engine.print(gameObject.name + " text: " + value);
                }
                mText = value;
            }
        }
    }

    public enum KeyCode { Escape }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) {
            return Engine.mKeyDown == key;
        }
    }

    public static class Application {
        public static void LoadLevel(string name) {
            Engine.mNextLevel = name;
        }

        public static void OpenURL(string url) {
            Engine.print("URL opened: " + url);
        }

        public static void Quit() {
            Engine.mQuit = true;
            Engine.print("app quit");
        }
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Values live only in memory for the process, where Unity keeps them on the device between
        /// runs.
        /// </summary>
        static Dictionary<string, int> mInts = new Dictionary<string, int>();

        public static void SetInt(string key, int value) {
            mInts[key] = value;
        }

        public static int GetInt(string key) {
            int value;
            return mInts.TryGetValue(key, out value) ? value : 0;
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3 }

    public static class Screen {
        /// <summary>
        /// These are writable fields set by the host, where Unity's screen width, height and dpi
        /// are read-only.
        /// </summary>
        public static int width;
        public static int height;
        public static float dpi;
        static ScreenOrientation mOrientation = ScreenOrientation.Portrait;

        public static ScreenOrientation orientation {
            get { return mOrientation; }
            set {
                mOrientation = value;
                Engine.print("orientation: " + value);
            }
        }
    }

    public static class SystemInfo {
        public static string deviceModel = "";
    }

    public static class Time {
        /// <summary>
        /// Every frame lasts exactly 1/64 s here, where Unity measures each frame's real time.
        /// </summary>
        public static float deltaTime = Engine.mStep;
        public static float time;
    }

    public static class Random {
        static System.Random mRandom = new System.Random();

        public static float Range(float min, float max) {
            return min + (float)mRandom.NextDouble() * (max - min);
        }
    }

    public static class Mathf {
        public static float Sqrt(float f) {
            return (float)System.Math.Sqrt(f);
        }

        public static float Clamp01(float value) {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public class WaitForSeconds {
        public float mSeconds;

        public WaitForSeconds(float seconds) {
            mSeconds = seconds;
        }
    }

    /// <summary>
    /// Keeps the colour of what was drawn last, and prints when a clear overlay starts to darken;
    /// it renders nothing.
    /// </summary>
    public static class GUI {
        public static Color color = Color.white;
        public static Color mDrawnColor;

        public static void DrawTexture(Rect position, Texture2D image) {
            if (mDrawnColor.a == 0 && color.a > 0) {
                Engine.print("fade begun");
            }
            mDrawnColor = color;
        }
    }

    /// <summary>
    /// The engine's part, for the host: the scene's objects, the frames, the key, the focus and
    /// the loading of levels, which the host builds through mOnLoadLevel.
    /// </summary>
    public static class Engine {
        public const float mStep = 1 / 64f;
        public static System.Action<string> mOnLoadLevel;
        public static bool mQuit;
        internal static List<GameObject> mObjects = new List<GameObject>();
        internal static KeyCode? mKeyDown;
        internal static string mNextLevel;
        static List<Routine> mRoutines = new List<Routine>();

        class Routine {
            public MonoBehaviour mOwner;
            public IEnumerator mRoutine;
            public float mWake;
        }

        public static void print(string line) {
            System.Console.WriteLine(line);
        }

        /// <summary>
        /// Finds an object of the scene by name, active or not.
        /// </summary>
        public static GameObject find(string name) {
            return mObjects.Find(o => o.name == name);
        }

        /// <summary>
        /// Drops every object of the scene with its coroutines, and has the host build the level.
        /// </summary>
        public static void loadLevel(string name) {
            mObjects.Clear();
            mRoutines.Clear();
            mNextLevel = null;
            GUI.mDrawnColor = new Color();
            print("level loaded: " + name);
            mOnLoadLevel(name);
        }

        /// <summary>
        /// Calls a script's method by name, public or not, and prints what it throws, as the
        /// engine does. Returns false when the script has no such method.
        /// </summary>
        public static bool send(MonoBehaviour script, string method, params object[] args) {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || info.GetParameters().Length != args.Length) {
                return false;
            }
            try {
                info.Invoke(script, args);
            } catch (TargetInvocationException e) {
                print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Routine started = new Routine { mOwner = owner, mRoutine = routine };
            if (step(started)) {
                mRoutines.Add(started);
            }
        }

        static bool step(Routine routine) {
            try {
                if (!routine.mRoutine.MoveNext()) {
                    return false;
                }
            } catch (System.Exception e) {
                print(e.GetType().Name + ": " + e.Message);
                return false;
            }
            WaitForSeconds wait = routine.mRoutine.Current as WaitForSeconds;
            routine.mWake = Time.time + (wait != null ? wait.mSeconds : 0);
            return true;
        }

        static List<MonoBehaviour> scripts() {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject o in mObjects.ToArray()) {
                foreach (Component component in o.components()) {
                    if (component is MonoBehaviour) {
                        scripts.Add((MonoBehaviour)component);
                    }
                }
            }
            return scripts;
        }

        /// <summary>
        /// Sends a message to every script of an active object that has started (for Start, that
        /// has not), until a level is loaded.
        /// </summary>
        static void broadcast(string method, bool started, params object[] args) {
            foreach (MonoBehaviour script in scripts()) {
                if (mNextLevel == null && script.gameObject.active && script.mStarted == started) {
                    script.mStarted = true;
                    send(script, method, args);
                }
            }
        }

        /// <summary>
        /// One frame: Start, the host's input, Update, the coroutines that are due, then OnGUI.
        /// Application.LoadLevel ends the frame and the level is loaded after it.
        /// </summary>
        public static void runFrame(KeyCode? key, System.Action input) {
            Time.time += Time.deltaTime;
            mKeyDown = key;
            broadcast("Start", false);
            if (input != null && mNextLevel == null) {
                input();
            }
            broadcast("Update", true);
            mRoutines.RemoveAll(r => !r.mOwner.gameObject.active);
            foreach (Routine routine in mRoutines.ToArray()) {
                if (mNextLevel == null && Time.time >= routine.mWake && !step(routine)) {
                    mRoutines.Remove(routine);
                }
            }
            broadcast("OnGUI", true);
            mKeyDown = null;
            if (mNextLevel != null) {
                loadLevel(mNextLevel);
            }
        }

        public static void run(float seconds) {
            for (int i = 0; i < System.Math.Round(seconds / mStep) && !mQuit; i++) {
                runFrame(null, null);
            }
        }

        public static void sendFocus(bool focus) {
            broadcast("OnApplicationFocus", true, focus);
        }
    }
}

namespace UnityEngine.UI {

    /// <summary>
    /// Cross-fades its colour and its alpha, each over its own time.
    /// </summary>
    public class Image : Component {
        Color mFrom = Color.white, mTo = Color.white;
        float mAlphaFrom = 1, mAlphaTo = 1;
        float mColorStart, mColorSeconds, mAlphaStart, mAlphaSeconds;

        /// <summary>
        /// The getter gives the cross-faded colour of the moment, where Unity tweens the canvas
        /// renderer's colour and leaves Image.color as it was set.
        /// </summary>
        public Color color {
            get {
                float t = Mathf.Clamp01(mColorSeconds > 0 ? (Time.time - mColorStart) / mColorSeconds : 1);
                float alpha = Mathf.Clamp01(mAlphaSeconds > 0 ? (Time.time - mAlphaStart) / mAlphaSeconds : 1);
                return new Color(lerp(mFrom.r, mTo.r, t), lerp(mFrom.g, mTo.g, t), lerp(mFrom.b, mTo.b, t),
                    lerp(mAlphaFrom, mAlphaTo, alpha));
            }
        }

        static float lerp(float from, float to, float t) {
            return from * (1 - t) + to * t;
        }

        /// <summary>
        /// ignoreTimeScale and useAlpha are ignored, so this fade never touches alpha, where Unity
        /// fades alpha too when useAlpha is true.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
            mFrom = color;
            mTo = targetColor;
            mColorStart = Time.time;
            mColorSeconds = duration;
            Engine.print(gameObject.name + " fade begun to " + targetColor + " over " + duration + " s");
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
            mAlphaFrom = color.a;
            mAlphaTo = alpha;
            mAlphaStart = Time.time;
            mAlphaSeconds = duration;
            Engine.print(gameObject.name + " fade begun to alpha " + alpha + " over " + duration + " s");
        }
    }
}
