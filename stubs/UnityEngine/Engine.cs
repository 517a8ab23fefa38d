// The engine stand-in's core (UnityEngine): the live objects, the frame loop, script messages,
// coroutines, timers, destroying and scene loading. The host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static List<GameObject> objects;
        internal static List<Object> destroyQueue;
        internal static List<Coroutine> coroutines;
        internal static List<Invocation> invokes;
        internal static List<(float due, Animator animator, string evt)> animationEvents;
        internal static List<string> gui, guiShown;
        internal static List<(string name, Action build)> scenes;
        internal static TextWriter output;
        internal static int frame, loadedLevel, pendingLevel;
        /// <summary>Counts changes to which objects exist, are active or hold which parts.</summary>
        internal static int version;
        internal static bool loading, inFixedStep, quit;
        static double fixedTime;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static void Reset(TextWriter writer)
        {
            objects = new List<GameObject>();
            destroyQueue = new List<Object>();
            coroutines = new List<Coroutine>();
            invokes = new List<Invocation>();
            animationEvents = new List<(float, Animator, string)>();
            gui = new List<string>();
            guiShown = new List<string>();
            scenes = new List<(string, Action)>();
            output = writer;
            frame = 0;
            loadedLevel = -1;
            pendingLevel = -1;
            fixedTime = 0;
            Physics.contacts = new Dictionary<(Collider, Collider), bool>();
        }

        internal static void Print(string line) => output.WriteLine(line);

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);

        // ---- script messages ----

        static MethodInfo Find(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0));
            methods[(type, name, withArgument)] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name, false) != null;

        /// <summary>Calls a script method by name; an exception is printed and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object argument = null)
        {
            MethodInfo m = Find(mb.GetType(), name, argument != null) ?? (argument != null ? Find(mb.GetType(), name, false) : null);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { argument } : null);
                // Any message that returns an IEnumerator starts a coroutine here; Unity allows
                // this for Start and some event messages but not for Awake or Update.
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Print($"error {mb.GetType().Name}.{name}: {e.InnerException.Message}");
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed && mb.started && mb.enabled && go.activeInHierarchy) yield return mb;
        }

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour mb in Running()) Call(mb, name);
        }

        /// <summary>Awake for every script that comes into the active hierarchy, unless a scene is being built.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (loading || !root.inScene || !root.activeInHierarchy) return;
            foreach (GameObject go in Subtree(root).ToArray()) Awake(go);
        }

        static void Awake(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.awoken && !mb.destroyed && go.inScene && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    // No OnEnable follows, which Unity sends right after Awake.
                    Call(mb, "Awake");
                }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
                foreach (GameObject go in Subtree(child.gameObject)) yield return go;
        }

        internal static void Deactivated(GameObject root)
        {
            // Scripts get no OnDisable message here, which Unity sends on deactivation.
            foreach (GameObject go in Subtree(root))
                foreach (Component c in go.components) c.Deactivated();
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        // ---- coroutines and timers ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        static void RunTimers()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                while (invokes.Contains(i) && Time.time >= i.due - 1e-4f)
                {
                    if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                    if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
                }
            }
            foreach (var e in animationEvents.Where(e => Time.time >= e.due - 1e-4f).ToArray())
            {
                animationEvents.Remove(e);
                if (e.animator && e.animator.gameObject.activeInHierarchy) e.animator.gameObject.SendMessage(e.evt);
            }
        }

        // ---- destroying and loading ----

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // No OnDisable or OnDestroy is sent to a destroyed script or object here, as Unity
                // would send before removing it.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                version++;
                return;
            }
            GameObject root = (GameObject)obj;
            GameObject[] all = Subtree(root).ToArray();
            root.transform.Detach();
            version++;
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component comp in go.components)
                {
                    comp.Deactivated();
                    comp.destroyed = true;
                }
            }
            coroutines.RemoveAll(co => co.owner.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queued) DestroyNow(o);
            }
        }

        internal static void Load(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            loadedLevel = index;
            int first = objects.Count;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            GameObject[] built = objects.Skip(first).ToArray();
            foreach (GameObject go in built) Awake(go);
            foreach (Animator a in built.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.GetComponents<Animator>()))
                if (a.startClip != null) a.Play(a.startClip);
            ProcessDestroys();
        }

        // ---- the frame ----

        internal static void Frame()
        {
            frame++;
            float dt = Time.frameDeltaTime;
            Time.time += dt;

            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }

            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step();
                inFixedStep = false;
            }

            Broadcast("Update");
            RunCoroutines(false);
            RunTimers();
            Broadcast("LateUpdate");

            foreach (GameObject go in objects.Where(g => g.activeInHierarchy).ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (c is AudioSource a) a.Advance(dt);
                    if (c is ParticleSystem p) p.Advance(dt);
                }

            // OnGUI is called once per frame here; Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            gui.Clear();
            Broadcast("OnGUI");
            guiShown = gui.ToList();
            RunCoroutines(true);
            ProcessDestroys();

            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }
    }
}
