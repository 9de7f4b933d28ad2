// Stand-in for the Unity engine (UnityEngine): the frame loop, scene loading, Resources and
// Instantiate. The host (the example or a test) registers scenes and prefabs, sets input and
// steps frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public object target; public string method; public float time; }
        internal class Routine { public IEnumerator body; public object wait; public float resumeAt; public int frame; public Coroutine handle; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Behaviour> waking;
        static bool inFrame;
        static string levelToLoad;
        internal static bool buildingPrefab;

        /// <summary>Seconds of game time one frame lasts at timeScale 1.</summary>
        public static float frameTime = 1f / 30f;

        /// <summary>Clears the world, the registrations, the time, the input and the saved prefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear(); resources.Clear(); loaded.Clear();
            levelToLoad = null; inFrame = false; waking = null;
            Time.Reset(); Input.Clear(); Input.held.Clear(); PlayerPrefs.DeleteAll(); GUI.Reset();
            Physics.overlaps.Clear();
            Application.loadedLevelName = string.Empty; Application.platform = RuntimePlatform.Android; Application.openedURLs.Clear();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { resources[path] = build; }
        public static void RegisterResource(string path, Object asset) { resources[path] = () => asset; }

        /// <summary>Builds objects as a scene does: Awake and OnEnable run after build returns, all before any Start.</summary>
        public static void Build(Action build)
        {
            var outer = waking;
            waking = new List<Behaviour>();
            build();
            var woken = waking;
            waking = outer;
            foreach (Behaviour b in woken) Wake(b);
        }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

        /// <summary>Steps frames until the condition holds; false when it did not within maxFrames.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
            return condition();
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g); }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToList())
                foreach (GameObject g in Tree(c.gameObject)) yield return g;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[key] = found;
        }

        internal static bool Call(Component c, string name, object value = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null || !c) return false;
            ParameterInfo[] ps = m.GetParameters();
            object arg = ps.Length == 0 ? null : (value == null ? null : Convert(value, ps[0].ParameterType));
            // Outside a frame, such as while the host builds or loads a scene, a script's
            // exception is rethrown to the caller. Unity logs such an exception and goes on.
            try
            {
                object result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartRoutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception in a frame is logged and the frame goes on.
                if (!inFrame) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogError(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message);
            }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type);
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                received |= Call(mb, name, value);
            return received;
        }

        /// <summary>As the engine's serializer does, a script's public array and string fields start empty, not null.</summary>
        internal static void Serialized(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.GetValue(c) == null && f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isPrefab || !(c is Behaviour b)) return;
            if (waking != null) waking.Add(b);
            else Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
        {
            return Tree(root).ToDictionary(g => g, g => g.activeInHierarchy);
        }

        internal static void ActivationChanged(Dictionary<GameObject, bool> before)
        {
            foreach (var pair in before)
            {
                GameObject g = pair.Key;
                if (!g || g.isPrefab || pair.Value == g.activeInHierarchy) continue;
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (g.activeInHierarchy)
                    {
                        if (!b.awoken) { if (waking == null) Wake(b); }
                        else if (b.enabled) Call(b, "OnEnable");
                    }
                    else if (b.awoken && b.enabled)
                    {
                        Call(b, "OnDisable");
                        if (b is MonoBehaviour mb) mb.routines.Clear();
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay <= 0 && !inFrame) Kill(obj);
            else destroys.Add(new Pending { target = obj, time = Time.time + delay });
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) KillComponent(c, wasActive);
                go.destroyed = true;
                go.transform.SetParentKeepLocal(null);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) Kill(c.gameObject);
                else { KillComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            }
            else obj.destroyed = true;
        }

        static void KillComponent(Component c, bool wasActive)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (wasActive && b.enabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb) { mb.routines.Clear(); invokes.RemoveAll(p => p.target == (object)mb); }
            c.destroyed = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { body = body, handle = new Coroutine() };
            owner.routines.Add(r);
            Advance(owner, r);
            return r.handle;
        }

        static void Advance(MonoBehaviour owner, Routine r)
        {
            if (!r.body.MoveNext()) { r.handle.done = true; owner.routines.Remove(r); return; }
            r.wait = r.body.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
        }

        static bool Ready(Routine r)
        {
            if (r.frame >= Time.frameCount) return false;
            if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
            if (r.wait is WWW www) return www.isDone;
            if (r.wait is Coroutine c) return c.done;
            return true;
        }

        /// <summary>Loads a level now, as Application.LoadLevel does at the end of a frame.</summary>
        public static void LoadLevel(string name)
        {
            if (inFrame) { levelToLoad = name; return; }
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Kill(g);
            invokes.RemoveAll(p => !(p.target as Object));
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            Build(build);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Frame()
        {
            inFrame = true;
            Time.Advance(frameTime);
            foreach (Behaviour b in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
                if (b && b.awoken && b.enabled && !b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            // No FixedUpdate message is sent, and physics steps once per frame. Unity sends
            // FixedUpdate and steps physics on a fixed timestep, zero or more times per frame.
            Physics.Step();
            Each("Update");
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).ToList())
                if (invokes.Remove(p)) Call((Component)p.target, p.method);
            foreach (MonoBehaviour mb in Running())
                foreach (Routine r in mb.routines.ToList())
                    if (mb && mb.routines.Contains(r) && Ready(r)) Advance(mb, r);
            Each("LateUpdate");
            GUI.Begin();
            Each("OnGUI");
            GUI.End();
            foreach (Pending p in destroys.Where(p => p.time <= Time.time).ToList()) { destroys.Remove(p); Kill((Object)p.target); }
            Input.Clear();
            inFrame = false;
            if (levelToLoad != null) { string name = levelToLoad; levelToLoad = null; LoadLevel(name); }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        /// <summary>Sends OnApplicationPause to every running script, as when the app goes to the background.</summary>
        public static void PauseApplication()
        {
            foreach (MonoBehaviour mb in Running()) if (mb.awoken) Call(mb, "OnApplicationPause", true);
        }

        internal static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset) && asset) return asset;
            if (resources.TryGetValue(path, out Func<Object> make))
            {
                bool outer = buildingPrefab;
                buildingPrefab = true;
                try { asset = make(); } finally { buildingPrefab = outer; }
            }
            else
            {
                // A path with no registration still gives an asset: an empty texture, material or
                // audio clip chosen by its folder, or otherwise an empty prefab. Unity's
                // Resources.Load gives null for a path it cannot find.
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (path.StartsWith("Textures/")) asset = new Texture2D { name = name };
                else if (path.StartsWith("Materials/")) asset = new Material { name = name };
                else if (path.StartsWith("Audio/")) asset = new AudioClip { name = name };
                else { buildingPrefab = true; asset = new GameObject(name); buildingPrefab = false; }
            }
            return loaded[path] = asset;
        }

        /// <summary>Instantiate: a deep copy of a GameObject's tree whose references inside it point into the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            GameObject root = CloneTree(source, null, map, made);
            root.name = source.name + "(Clone)";
            foreach (GameObject g in made)
                foreach (Component c in g.components.Skip(1)) Remap(c, map);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            else { root.transform.position = source.transform.position; root.transform.rotation = source.transform.rotation; }
            foreach (GameObject g in made) foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Added(b);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            made.Add(go);
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform, s = source.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (parent != null) t.SetParentKeepLocal(parent);
            foreach (Component c in source.components.Skip(1).Where(c => c))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = go;
                copy.Cloned();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.children.ToList()) CloneTree(child.gameObject, t, map, made);
            return go;
        }

        /// <summary>
        /// Only fields holding an Object, or an array of Objects, are pointed into the copy.
        /// References held in lists are left as Copy gave them, whereas Unity's Instantiate also
        /// remaps references in serialized lists.
        /// </summary>
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
