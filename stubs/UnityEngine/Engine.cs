// Stand-in for the Unity engine: the frame loop and the host's handle on it (Engine), Time, Debug, Screen, Application, Resources, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine (not Unity API): scenes, frames, output.</summary>
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<string> sceneNames = new List<string>();
        static List<Action> builders = new List<Action>();
        internal static int pendingScene = -1, activeScene = -1;
        static bool building;
        static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static void Print(string line) { Output(line); }

        public static void RegisterScene(string name, Action builder)
        {
            sceneNames.Add(name);
            builders.Add(builder);
        }

        public static List<GameObject> Live() { return objects.FindAll(g => !g.InTemplate); }

        public static void MakeTemplate(GameObject go) { go.m_Template = true; }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.t += Time.deltaTime;
            Time.frameCount++;
            if (pendingScene >= 0) LoadScene();
            for (int i = 0; i < behaviours.Count; i++)
            {
                Behaviour b = behaviours[i];
                if (!b.m_Dead && b.m_On && !b.m_Started) { b.m_Started = true; Call(b, "Start"); }
            }
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.m_Dead && b.m_On && b.m_Started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame != Time.frameCount && (c.until < 0 || (Time.timeScale != 0 && Time.t >= c.until))) Step(c);
            for (int i = 0; i < doomed.Count; i++) Kill(Collect(doomed[i], new List<Object>()));
            doomed.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.m_Dead = true;
                foreach (Component c in g.m_Components) c.m_Dead = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            pendingScene = activeScene = -1;
            building = false;
            Time.timeScale = 1;
            Time.t = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            QuitRequested = false;
            PlayerPrefs.Drop();
        }

        static void LoadScene()
        {
            int s = pendingScene;
            pendingScene = -1;
            Print("scene " + sceneNames[s]);
            List<Object> all = new List<Object>();
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.m_Keep) Collect(g, all);
            Kill(all);
            activeScene = s;
            building = true;
            builders[s]();
            building = false;
            Sync();
        }

        static List<Object> Collect(Object o, List<Object> list)
        {
            GameObject g = o as GameObject;
            if ((object)g == null) { list.Add(o); return list; }
            list.Add(g);
            list.AddRange(g.m_Components);
            foreach (Transform kid in g.transform.kids) Collect(kid.gameObject, list);
            return list;
        }

        // Destroys at once: OnDisable, OnDestroy, then the objects are gone.
        static void Kill(List<Object> list)
        {
            list.RemoveAll(o => o.m_Dead);
            foreach (Object o in list) o.m_Dying = true;
            Sync();
            foreach (Object o in list)
                if (o is Behaviour && ((Behaviour)o).m_Awoken) Call((Behaviour)o, "OnDestroy");
            foreach (Object o in list)
            {
                o.m_Dead = true;
                Component c = o as Component;
                if ((object)c != null) c.m_GameObject.m_Components.Remove(c);
                GameObject g = o as GameObject;
                if ((object)g != null && (object)g.transform.par != null) g.transform.par.kids.Remove(g.transform);
            }
            objects.RemoveAll(g => g.m_Dead);
            behaviours.RemoveAll(b => b.m_Dead);
        }

        // Brings every behaviour's Awake/OnEnable/OnDisable in line with its state; stops the coroutines of inactive owners.
        internal static void Sync()
        {
            if (building) return;
            for (int i = 0; i < behaviours.Count; i++)
            {
                Behaviour b = behaviours[i];
                if (b.m_Dead || b.m_Waking) continue;
                if (!b.m_Awoken && !b.m_Dying && b.m_GameObject.Runs)
                {
                    b.m_Awoken = b.m_Waking = true;
                    Call(b, "Awake");
                    b.m_Waking = false;
                }
                bool on = b.m_Awoken && !b.m_Dying && b.m_Enabled && b.m_GameObject.Runs;
                if (on && !b.m_On) { b.m_On = true; Call(b, "OnEnable"); }
                else if (!on && b.m_On) { b.m_On = false; Call(b, "OnDisable"); }
            }
            StopCoroutines(c => c.owner.m_Dying || c.owner.m_Dead || !c.owner.m_GameObject.activeInHierarchy);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[key] = m;
        }

        static void Call(Behaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            object r = m == null ? null : m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            // Any message that returns an IEnumerator runs as a coroutine here. Unity does this
            // for Start but not for Awake, Update, OnEnable, OnDisable or OnDestroy.
            if (r is IEnumerator) ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Print("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name, frame = Time.frameCount };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { StopCoroutines(x => x == c); return; }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Any other yield resumes on the next frame, a nested IEnumerator or a Coroutine
            // included. Unity would run the nested routine and wait for it to finish.
            c.until = w == null ? -1 : Time.t + w.seconds;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            coroutines.RemoveAll(c => which(c) && (c.done = true));
        }
    }

    public static class Time
    {
        internal static double t;
        public static float time { get { return (float)t; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed starting sizes; Unity reports the real screen or window.
        /// </summary>
        public static int width { get; private set; } = 854;
        public static int height { get; private set; } = 480;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises the flag that the host reads, whereas Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Finds Resources/<path>.* beside the program, once; only AudioClips.
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return (T)asset;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full);
            if (typeof(T) != typeof(AudioClip) || !Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            if (files.Length == 0) return null;
            return (T)(loaded[path] = new AudioClip { name = Path.GetFileNameWithoutExtension(files[0]) });
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class HideInInspectorAttribute : Attribute { }
}
