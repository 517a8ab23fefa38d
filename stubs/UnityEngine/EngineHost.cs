// The host side of the engine stand-in (UnityEngine): what the program that hosts the scripts does.
// It registers scenes, steps frames, sets input and the device, marks prefabs and wires animation
// events, and reads back what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static Dictionary<FieldInfo, object> initialStatics;

        /// <summary>
        /// Starts a run as a fresh start of the program does: every static of the engine and of the
        /// script assemblies is put back to its first value, and the prefs are read from their file.
        /// </summary>
        public static void Boot(TextWriter output, string prefsFile, int seed, params Assembly[] scripts)
        {
            Assembly[] assemblies = new[] { typeof(EngineHost).Assembly }.Concat(scripts).Distinct().ToArray();
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                foreach (Type t in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && f.DeclaringType != typeof(EngineHost)) initialStatics[f] = f.GetValue(null);
            }
            else
            {
                foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
            }
            Engine.Reset(output);
            Random.source = new System.Random(seed);
            Input.keys = new HashSet<KeyCode>();
            GUI.skin = new GUISkin();
            PlayerPrefs.Open(prefsFile);
        }

        public static void AddScene(string name, Action build) => Engine.scenes.Add((name, build));

        public static int SceneIndex(string name) => Engine.scenes.FindIndex(s => s.name == name);

        public static string SceneName(int index) => Engine.scenes[index].name;

        public static int LoadedScene => Engine.loadedLevel;

        /// <summary>Loads a scene now: the old objects go, the builder runs, then Awake.</summary>
        public static void Load(int index) => Engine.Load(index);

        public static void Frame() => Engine.Frame();

        public static bool QuitRequested => Engine.quit;

        /// <summary>Writes the prefs, as the program does when it ends.</summary>
        public static void Finish() => PlayerPrefs.Save();

        public static void SetDevice(RuntimePlatform platform, bool accelerometer, int width, int height)
        {
            Application.platform = platform;
            SystemInfo.supportsAccelerometer = accelerometer;
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetBundleIdentifier(string id) => Application.bundleIdentifier = id;

        public static void SetInput(IEnumerable<KeyCode> keys, Vector2[] touches, Vector3 acceleration, bool mouseHeld, bool mousePressed, Vector3 mousePosition)
        {
            Input.keys = new HashSet<KeyCode>(keys);
            Input.touches = touches.Select(p => new Touch { position = p }).ToArray();
            Input.acceleration = acceleration;
            Input.mouseHeld = mouseHeld;
            Input.mousePressed = mousePressed;
            Input.mousePosition = mousePosition;
        }

        /// <summary>Takes the object and its children out of the scene: no lifecycle, not found by Find.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in Engine.Subtree(go)) g.isPrefab = true;
            Engine.objects.RemoveAll(g => g.isPrefab);
            Engine.version++;
        }

        /// <summary>The clip or trigger ends after the given seconds in the animation event.</summary>
        public static void Wire(Animator animator, string clip, float seconds, string animationEvent) => animator.events.Add((clip, seconds, animationEvent));

        /// <summary>The clip that plays when the scene starts.</summary>
        public static void StartClip(Animator animator, string clip) => animator.startClip = clip;

        public static void Play(Animator animator, string clip) => animator.Play(clip);

        /// <summary>Every object of the loaded scenes, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => Engine.Live().ToArray();

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static IEnumerable<string> Drawn => Engine.guiShown;

        /// <summary>The sources that are heard: playing, past their delay, on active objects.</summary>
        public static IEnumerable<AudioSource> Sounding =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.audible).ToArray();

        public static Vector3 ScreenPoint(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

        /// <summary>Calls the method on the first script of the object that has it; false when none has it.</summary>
        public static bool Call(GameObject go, string method)
        {
            MonoBehaviour mb = go.GetComponents<MonoBehaviour>().FirstOrDefault(m => Engine.Has(m, method));
            if (mb == null) return false;
            Engine.Call(mb, method);
            return true;
        }

        public static void Print(string line) => Engine.Print(line);
    }
}
