// Stand-in for Unity's player loop, scenes, input, time, screen, application, preferences and
// resources. StandIn is the stand-in's own: the host's controls, which example/ and the tests use.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class StandIn
    {
        // The scene list by build index, and what builds a scene's objects when it loads.
        public static string[] scenes = new string[0];
        public static Action<int> build;
        // What was printed, what the last GUI pass drew and its buttons, and whether Quit was called.
        public static readonly List<string> log = new List<string>(), drawn = new List<string>();
        public static readonly List<(Rect rect, string background)> buttons = new List<(Rect, string)>();
        public static bool quit;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float time, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static Vector2? click;
        internal static int pending = -1, frameCount;
        internal static AsyncOperation loading;

        // One frame of that many seconds: a pending scene load, Start, FixedUpdate, Update, due
        // Invokes and coroutines, rigidbody motion, OnPreCull, one OnGUI pass, then destroys.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            frameCount++;
            LoadPending();
            Each("Start");
            // FixedUpdate runs once per frame whenever the time scale is above zero, where Unity
            // runs it on its fixed step, zero or several times a frame.
            if (Time.timeScale > 0)
                Each("FixedUpdate");
            Each("Update");
            foreach (var i in invokes.ToArray())
                if (!i.owner || i.time <= Time.time) {
                    invokes.Remove(i);
                    if (i.owner)
                        Call(i.owner, i.method);
                }
            foreach (var r in routines.ToArray())
                if (!r.owner || r.frame < frameCount && r.time <= Time.time) {
                    routines.Remove(r);
                    if (r.owner)
                        Resume(r.owner, r.routine);
                }
            // Bodies move only by their velocity, with no gravity, forces or collisions, unlike
            // Unity's physics.
            foreach (Rigidbody body in Live<Rigidbody>())
                if (!body.isKinematic)
                    body.transform.position += body.velocity * Time.deltaTime;
            foreach (Camera cam in Live<Camera>())
                if (cam.enabled)
                    cam.SendMessage("OnPreCull");
            drawn.Clear();
            buttons.Clear();
            Each("OnGUI");
            click = null;
            pressed.Clear();
            foreach (var d in destroys.ToArray())
                if (d.time <= Time.time) {
                    destroys.Remove(d);
                    d.obj.Kill();
                }
        }

        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
                go.Kill();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            log.Clear();
            drawn.Clear();
            buttons.Clear();
            pressed.Clear();
            held.Clear();
            PlayerPrefs.prefs.Clear();
            Physics.ignored.Clear();
            click = null;
            pending = -1;
            loading = null;
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Application.loadedLevel = 0;
            AudioListener.pause = false;
            Advertisement.initialized = false;
            SetScreen(800, 480);
        }

        // A prefab asset: active, but out of the scene until Instantiate copies it in.
        public static void Asset(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
                scene.Remove(t.gameObject);
        }

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Hold(KeyCode key) { pressed.Add(key); held.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);
        // A click at a GUI point (top-left origin) for the next GUI pass.
        public static void Click(float x, float y) => click = new Vector2(x, y);
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        public static IEnumerable<string> Texts() => Live<GUIText>().Where(t => t.enabled).Select(t => t.text);
        public static IEnumerable<Texture> Textures() => Live<GUITexture>().Where(t => t.enabled).Select(t => t.texture);

        static IEnumerable<T> Live<T>() where T : Component => scene.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb && mb.enabled && mb.gameObject.activeInHierarchy && mb.started != (method == "Start")) {
                    mb.started = true;
                    Call(mb, method);
                }
        }

        static void LoadPending()
        {
            if (loading != null && loading.progress < 0.9f) {
                loading.progress = 0.9f;
                return;
            }
            if (pending < 0)
                return;
            foreach (GameObject go in scene.ToArray())
                go.Kill();
            Application.loadedLevel = pending;
            pending = -1;
            Say("load scene " + Application.loadedLevel + " " + Application.loadedLevelName);
            build(Application.loadedLevel);
            if (loading != null) {
                loading.progress = 1;
                loading.isDone = true;
                loading = null;
            }
        }

        internal static void Call(MonoBehaviour mb, string method, object arg = null)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        // Runs a coroutine to its next yield; null waits a frame, WaitForSeconds scaled time.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
        }

        internal static bool Button(Rect rect, Texture background)
        {
            buttons.Add((rect, background ? background.name : "none"));
            if (click is Vector2 p && rect.Contains(p)) {
                click = null;
                return true;
            }
            return false;
        }

        internal static void Say(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only these keys exist here, and their numeric values differ from Unity's KeyCode values.
    /// </summary>
    public enum KeyCode { B, C, F, R, X, Z, Escape, Mouse1 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => StandIn.pressed.Contains(key);
        public static bool GetKey(KeyCode key) => StandIn.pressed.Contains(key) || StandIn.held.Contains(key);
    }

    public enum ScreenOrientation { Landscape }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => StandIn.scenes[loadedLevel];

        // The load happens at the start of the next frame.
        public static void LoadLevel(int index) => StandIn.pending = index;

        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(StandIn.scenes, name);
            if (index < 0)
                StandIn.Say("scene '" + name + "' couldn't be loaded");
            else
                LoadLevel(index);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return StandIn.loading = new AsyncOperation();
        }

        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => StandIn.Say("open " + url);

        /// <summary>
        /// Prints a line and raises the flag that ends the example's input loop, where Unity closes
        /// the player.
        /// </summary>
        public static void Quit()
        {
            StandIn.Say("quit");
            StandIn.quit = true;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        /// <summary>
        /// Both do nothing here; on a phone Unity shows the system's activity indicator.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        /// <summary>
        /// Save writes nothing, where Unity stores the preferences on the device.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        // The file under Resources/ with that path and any extension, as the type its extension
        // gives; null where there is none.
        public static Object Load(string path)
        {
            // Looks in a Resources folder beside the program's files rather than in built assets.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            string name = Path.GetFileNameWithoutExtension(file);
            // A .png gives a texture sized by the width and height in its PNG header, with no
            // pixels read. Any extension other than .png and .wav gives a Font.
            switch (Path.GetExtension(file)) {
                case ".png":
                    byte[] png = File.ReadAllBytes(file);
                    return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = name };
                case ".wav":
                    return new AudioClip { name = name };
                default:
                    return new Font { name = name };
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing, where Unity draws the ray in the editor's scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Application.loadedLevel };
    }
}
