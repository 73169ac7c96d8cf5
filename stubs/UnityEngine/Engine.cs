// Stand-in for Unity's UnityEngine assembly (not Unity's code): the host's side of the engine.
// The host registers scenes and prefabs and runs the frames; a frame runs Start before an object's
// first Update, then Update, then the coroutines that are ready, then the destroys and the level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static bool buildingAsset;
        internal static int requests;
        private static string pendingLevel;
        private static bool pendingAdditive;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static int frameCount { get; private set; }

        // Coroutines running, a level waiting to load, behaviours waiting to start or requests in flight.
        public static bool Busy
        {
            get
            {
                return coroutines.Count > 0 || pendingLevel != null || Loading || Objects().Any(go => go.activeInHierarchy
                    && go.components.OfType<MonoBehaviour>().Any(mb => !mb.started && mb.enabled));
            }
        }
        public static bool Loading { get { return Thread.VolatileRead(ref requests) > 0; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

        internal static GameObject Prefab(string path)
        {
            GameObject prefab;
            if (!prefabs.TryGetValue(path, out prefab) && prefabBuilders.ContainsKey(path))
            {
                buildingAsset = true;
                try { prefab = prefabs[path] = prefabBuilders[path](); }
                finally { buildingAsset = false; }
            }
            return prefab;
        }

        internal static void LoadLevel(string name, bool additive)
        {
            pendingLevel = name;
            pendingAdditive = additive;
        }

        // Every object of the scene, depth first, active or not.
        public static IEnumerable<GameObject> Objects() { return roots.ToList().SelectMany(Tree); }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject descendant in Tree(child.gameObject)) yield return descendant;
        }

        // Awake runs once, when the behaviour's object is first active in the scene.
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy || !go.InScene()) return;
            foreach (GameObject each in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in each.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            c.Advance();
            if (c.done) coroutines.Remove(c);
            return c;
        }

        public static void Step()
        {
            frameCount++;
            // Time advances by a fixed 1/60 s per step, whereas Unity's Time.time follows the real
            // time elapsed between frames.
            Time.time += 1 / 60f;
            List<MonoBehaviour> live = Objects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.started))
            {
                // The behaviour is marked started even when it is disabled, so its Start never
                // runs; Unity instead runs Start when such a script is first enabled, before its
                // first Update.
                mb.started = true;
                if (!mb.destroyed && mb.enabled) Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.enabled) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.Ready) c.Advance();
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            while (destroying.Count > 0)
            {
                Object obj = destroying[0];
                destroying.RemoveAt(0);
                if (obj is GameObject) Remove((GameObject)obj);
                else if (obj is Component && !obj.destroyed) Remove((Component)obj);
            }
            if (pendingLevel == null) return;
            string level = pendingLevel;
            pendingLevel = null;
            if (!pendingAdditive)
                foreach (GameObject go in roots.Where(r => !r.persistent).ToList()) Remove(go);
            if (scenes.ContainsKey(level)) scenes[level]();
            else Debug.LogError("Scene '" + level + "' is not registered");
        }

        private static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject each in Tree(go).ToList())
            {
                each.destroyed = true;
                foreach (Component c in each.components.ToList()) Remove(c);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        private static void Remove(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            foreach (Coroutine co in coroutines.Where(co => co.owner == (object)c)) co.done = true;
        }

        // Empties the scene, persistent objects and coroutines too, as a fresh start of the player.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) Remove(go);
            coroutines.Clear();
            destroying.Clear();
            pendingLevel = null;
        }

        private static void Call(MonoBehaviour mb, string name)
        {
            string key = mb.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = mb.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                IEnumerator routine = method.Invoke(mb, null) as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
