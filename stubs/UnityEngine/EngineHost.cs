// Stand-in for the Unity engine (not the engine): the player loop that a host program drives.
// The host fills the scene table, loads a build index and runs frames; the engine calls the
// scripts' messages by name, runs coroutines and Invokes on game time, destroys objects at the
// end of the frame and loads scenes by destroying every object that is not kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator root;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public readonly Coroutine handle = new Coroutine();
            public float wakeTime;
            public int minFrame;
            public bool endOfFrame;
        }

        sealed class Scene
        {
            public string name;
            public Action build;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
        static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        static int pendingLoad = -1;
        static AsyncOperation pendingAsync;
        static int frame;

        /// <summary>Every line the engine and the scripts logged, in order.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>The errors among them (exceptions in scripts, missing receivers).</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Called with each line as it is logged.</summary>
        public static event Action<string> LogWritten;
        /// <summary>What Application.OpenURL was asked to open.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Adds a scene to the build: loading its index destroys the old objects and runs build.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new Scene { name = name, build = build };
        }

        /// <summary>Destroys everything, clears time, input and logs, and rereads PlayerPrefs.</summary>
        public static void Reset()
        {
            loading = true;
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            loading = false;
            objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Logs.Clear(); Errors.Clear(); OpenedUrls.Clear();
            QuitRequested = false;
            pendingLoad = -1; pendingAsync = null; frame = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load();
            // Seeding with 1 makes every reset replay the same Random.Range sequence, unlike
            // Unity, which seeds its generator differently at each start.
            Random.source = new System.Random(1);
        }

        /// <summary>Loads a build index at once, as the player does at start.</summary>
        public static void LoadScene(int buildIndex) { DoLoad(buildIndex); }

        /// <summary>A prefab: an object outside the scene that is never updated; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        /// <summary>Any object of the scene by name, active or not.</summary>
        public static GameObject FindAny(string name)
        {
            return SceneObjects().FirstOrDefault(go => go.name == name);
        }

        /// <summary>Runs frames of one fixed step for the given seconds of real time.</summary>
        public static void Run(float seconds, float step)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < n && !QuitRequested; i++) Frame(step);
        }

        /// <summary>One frame: Start, Update, Invokes, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame(float step)
        {
            frame++;
            Time.Advance(step);
            Input.BeginFrame();

            foreach (Component c in ActiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.started && Runs(mb))
                {
                    mb.started = true;
                    object result;
                    if (Call(mb, "Start", null, out result) && result is IEnumerator) StartRoutine(mb, (IEnumerator)result);
                }
            }
            // Only Start, Update and LateUpdate are sent in this frame; FixedUpdate and OnGUI are
            // never called here, unlike Unity, which calls them on each physics step and GUI
            // event.
            foreach (Component c in ActiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) { if (mb.started && Runs(mb)) Call(mb, "Update"); }
                else if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled)) c.EngineUpdate();
            }
            RunInvokes();
            RunRoutines(false);
            foreach (Component c in ActiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.started && Runs(mb)) Call(mb, "LateUpdate");
            }
            RunRoutines(true);

            foreach (var d in destroys.Where(d => Time.time >= d.Key).ToList())
            {
                destroys.Remove(d);
                if (d.Value) DestroyNow(d.Value);
            }
            if (pendingAsync != null)
            {
                pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
                if (pendingAsync.progress >= 0.9f)
                {
                    AsyncOperation op = pendingAsync;
                    pendingAsync = null;
                    DoLoad(op.buildIndex);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                DoLoad(index);
            }
        }

        internal static void RequestLoad(int buildIndex) { pendingLoad = buildIndex; }

        internal static AsyncOperation RequestLoadAsync(int buildIndex)
        {
            pendingAsync = new AsyncOperation { buildIndex = buildIndex };
            return pendingAsync;
        }

        static void DoLoad(int index)
        {
            Scene scene;
            if (!scenes.TryGetValue(index, out scene))
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scene.name;
            Log("Loaded level " + index + " (" + scene.name + ")", false);
            loading = true;
            try { scene.build(); }
            finally { loading = false; }
            foreach (GameObject go in SceneObjects().ToList()) WakeObject(go);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Every object of the scene, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => go.IsLive).ToList();
        }

        static List<Component> ActiveComponents()
        {
            var list = new List<Component>();
            foreach (GameObject go in objects.ToList())
                if (go.IsLive && go.activeInHierarchy) list.AddRange(go.components);
            return list;
        }

        static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        // ---- messages -------------------------------------------------------------------

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        static void Call(Component target, string name) { object ignored; Call(target, name, null, out ignored); }

        /// <summary>Calls a method by name, private ones too; a numeric value is converted to the parameter's type.</summary>
        internal static bool Call(Component target, string name, object value, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0]) };
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return true;
        }

        static object Convert(object value, ParameterInfo p)
        {
            Type t = p.ParameterType;
            if (value == null) return p.HasDefaultValue ? p.DefaultValue : (t.IsValueType ? Activator.CreateInstance(t) : null);
            if (t.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void LogException(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" at ")) ?? "";
            Log(e.GetType().Name + ": " + e.Message + "\n" + where.Trim(), true);
        }

        /// <summary>SendMessage: every script of the object with that method receives it.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToList())
            {
                object ignored;
                if (c is MonoBehaviour && !c.destroyed && Call(c, name, value, out ignored)) received = true;
            }
            return received;
        }

        internal static void Wake(Component c)
        {
            if (loading || c.awoken || c.destroyed) return;
            c.awoken = true;
            if (!(c is MonoBehaviour)) return;
            Call(c, "Awake");
            if (((Behaviour)c).enabled && c.gameObject.activeInHierarchy && !c.destroyed) Call(c, "OnEnable");
        }

        static void WakeObject(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Wake(c);
        }

        static IEnumerable<GameObject> Tree(GameObject go, bool onlyActiveChildren)
        {
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (!onlyActiveChildren || child.activeSelf)
                    foreach (GameObject g in Tree(child, onlyActiveChildren)) yield return g;
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading || !go.IsLive) return;
            foreach (GameObject g in Tree(go, true).ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (nowActive)
                    {
                        if (!c.awoken) Wake(c);
                        else if (mb != null && mb.enabled) Call(mb, "OnEnable");
                    }
                    else if (mb != null && mb.awoken)
                    {
                        if (mb.enabled) Call(mb, "OnDisable");
                        StopRoutines(mb, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (loading || !b.awoken || !(b is MonoBehaviour) || !b.gameObject.IsLive || !b.gameObject.activeInHierarchy) return;
            Call(b, value ? "OnEnable" : "OnDisable");
        }

        // ---- destruction and copies ----------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<float, Object>(Time.time + Math.Max(0f, t), obj));
        }

        /// <summary>
        /// Destroying sends no OnDestroy in this stub, only OnDisable to scripts that were enabled
        /// on an active object, unlike Unity, which calls OnDestroy on each script of a destroyed
        /// object.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.IsLive && go.activeInHierarchy) ActivationChanged(go, false);
                foreach (GameObject g in Tree(go, false).ToList())
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.DetachForDestroy();
            }
            else if (comp is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && mb.gameObject.IsLive && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        /// <summary>Instantiate: copies the object with its children and components; references
        /// inside the copied tree point at the copies.</summary>
        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here: a component passed in throws an
            // InvalidCastException, unlike Unity, which copies that component's whole object and
            // returns the copied component.
            GameObject src = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CloneTree(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            finally { loading = wasLoading; }
            copy.name = src.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!loading) foreach (GameObject g in Tree(copy, true).ToList()) WakeObject(g);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            copy.activeSelfValue = src.activeSelfValue;
            map[src] = copy;
            map[src.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localRotation = src.transform.localRotation;
            copy.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            for (int i = 0; i < src.transform.childCount; i++)
                CloneTree(src.transform.GetChild(i).gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every field is copied, private and unserialised ones too, and a list, or an
                    // array whose elements are not engine objects, stays the same instance in
                    // original and copy; Unity copies only serialised fields and gives the copy
                    // its own lists and arrays.
                    object v = f.GetValue(from);
                    Object o = v as Object;
                    Array a = v as Array;
                    if (o != null && map.ContainsKey(o)) v = map[o];
                    else if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                        {
                            Object e = na.GetValue(i) as Object;
                            if (e != null && map.ContainsKey(e)) na.SetValue(map[e], i);
                        }
                        v = na;
                    }
                    f.SetValue(to, v);
                }
            }
        }

        // ---- Invoke and coroutines -------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
        {
            invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + delay, new KeyValuePair<MonoBehaviour, string>(owner, name)));
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 1000; guard++)
            {
                if (!invokes.Any(i => i.Key <= Time.time)) return;
                var due = invokes.Where(i => i.Key <= Time.time).OrderBy(i => i.Key).First();
                invokes.Remove(due);
                MonoBehaviour owner = due.Value.Key;
                object ignored;
                if (owner && !Call(owner, due.Value.Value, null, out ignored))
                    Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + due.Value.Value + " couldn't be called.");
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, root = routine };
            r.stack.Push(routine);
            Step(r);
            if (!r.handle.done) routines.Add(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Routine r in routines.ToList())
                if (r.owner == (object)owner && (routine == null || r.root == routine))
                {
                    r.handle.done = true;
                    routines.Remove(r);
                }
        }

        static void Step(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; r.stack.Clear(); }
                if (!more)
                {
                    if (r.stack.Count > 0) r.stack.Pop();
                    if (r.stack.Count == 0) { r.handle.done = true; return; }
                    continue;
                }
                // Only a nested IEnumerator is followed to its end; a yielded Coroutine handle
                // waits just one frame here, whereas Unity holds the caller until that coroutine
                // finishes.
                object y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                r.minFrame = frame + 1;
                r.wakeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
                r.endOfFrame = y is WaitForEndOfFrame;
                return;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.handle.done || !r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                bool ready = endOfFrame ? r.endOfFrame
                    : !r.endOfFrame && frame >= r.minFrame && Time.time >= r.wakeTime;
                if (!ready) continue;
                r.endOfFrame = false;
                Step(r);
                if (r.handle.done) routines.Remove(r);
            }
        }

        // ---- logging ---------------------------------------------------------------------

        internal static void Log(string line, bool error)
        {
            Logs.Add(line);
            if (error) Errors.Add(line);
            if (LogWritten != null) LogWritten(line);
        }
    }
}
