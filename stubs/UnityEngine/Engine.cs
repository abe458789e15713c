// Stand-in for the engine's player loop. The host program builds a scene, then drives frames through
// Tick; the lifecycle (Awake, OnEnable, Start, Update, Invoke, coroutines, deferred Destroy, level
// loads) follows the engine's order. Events records what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Action> deferred = new List<Action>();
        static bool registering = true;
        static string pendingLevel;

        /// <summary>While true, added components wait for AwakeAll instead of waking at once.</summary>
        public static bool Loading;
        public static bool QuitRequested;
        public static float Time;
        public static readonly List<string> Events = new List<string>();
        /// <summary>Builds the named level; set by the host.</summary>
        public static Action<string> LevelBuilder;
        public static string LoadedLevel;

        public static IEnumerable<GameObject> Scene { get { return scene.Where(g => !g.destroyed).ToList(); } }

        /// <summary>Drops every object and pending call, as a fresh start of the player does.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in scene) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            scene.Clear(); kept.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); deferred.Clear(); Events.Clear();
            pendingLevel = null; QuitRequested = false; Time = 0; LoadedLevel = null;
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
            Input.EndFrame();
            PelleNo.Velnelin.Reset();
            PelleNo.VelnelinHandler.Reset();
            global::AdstirVideoReward.Reset();
            Purchasing.StoreStandIn.Reset();
        }

        public static void Log(string line) { Events.Add(line); }

        internal static void Register(GameObject go) { if (registering) scene.Add(go); }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go)) scene.Remove(g);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.transform.parentTransform = null;
            return go;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) foreach (GameObject g in Hierarchy(go)) kept.Add(g);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !Loading && c.gameObject.activeInHierarchy && scene.Contains(c.gameObject)) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; CallByName(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed) CallByName(mb, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            if (Loading || !scene.Contains(go)) return;
            foreach (GameObject g in Hierarchy(go).ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        /// <summary>Runs Awake and OnEnable for everything the host built while Loading.</summary>
        public static void AwakeAll()
        {
            Loading = false;
            foreach (GameObject go in scene.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                        if (!mb.awoken) Wake(mb);
        }

        internal static Object Clone(Object original)
        {
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = Loading;
            Loading = true;
            GameObject copy = CopyHierarchy(go, null, map);
            foreach (Object o in map.Values) RemapFields(o, map);
            Loading = wasLoading;
            if (copy.activeInHierarchy) Activated(copy);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(go.name + (parent == null ? "(Clone)" : ""));
            if (!go.activeSelf) copy.SetActive(false);
            map[go] = copy;
            copy.components.Clear();
            foreach (Component c in go.components)
            {
                Component cc = (Component)c.CopyShallow();
                cc.Attach(copy);
                cc.destroyed = false;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null) { mb.awoken = false; mb.started = false; }
                Transform t = cc as Transform;
                if (t != null) { t.children = new List<Transform>(); copy.SetTransform(t); }
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform ct = copy.transform;
            ct.parentTransform = null;
            if (parent != null) ct.SetParent(parent, false);
            foreach (Transform child in go.transform.children) CopyHierarchy(child.gameObject, ct, map);
            return copy;
        }

        /// <summary>
        /// As with Instantiate, references into the copied hierarchy are pointed at the copies.
        /// Unlike Unity, every UnityEvent field comes back empty, so listeners set on the original
        /// are dropped.
        /// </summary>
        static void RemapFields(Object o, Dictionary<Object, Object> map)
        {
            if (o is GameObject || o is Transform) return;
            for (Type t = o.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o);
                    Object uo = v as Object;
                    if (uo != null && map.ContainsKey(uo)) f.SetValue(o, map[uo]);
                    else if (v is Events.UnityEvent) f.SetValue(o, new Events.UnityEvent());
                }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                // For an enabled component, Unity calls OnDisable before OnDestroy; this stub
                // calls only OnDestroy.
                if (c is MonoBehaviour) CallByName(c, "OnDestroy");
                return;
            }
            foreach (GameObject g in Hierarchy(go).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                // OnDestroy runs here for every script, even one whose Awake never ran. Unity
                // calls it only on objects that had been active, and it calls OnDisable first.
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) CallByName(mb, "OnDestroy");
                scene.Remove(g);
                kept.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time + delay, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (co.routine.MoveNext())
                {
                    co.waitingOn = co.routine.Current;
                    WaitForSeconds w = co.waitingOn as WaitForSeconds;
                    co.resumeAt = w != null ? Time + w.seconds : Time;
                    return;
                }
            }
            catch (Exception e) { Log("Exception: " + e); }
            co.done = true;
        }

        /// <summary>A WaitForSeconds resumes once its time has passed; anything else (null, a WWW, whose request is done) on the next frame.</summary>
        static bool Ready(Coroutine co)
        {
            // Any yielded value other than WaitForSeconds, a nested coroutine included, resumes
            // here on the next frame. Unity waits for a nested coroutine to finish.
            return co.waitingOn is WaitForSeconds ? Time >= co.resumeAt : Time > co.resumeAt;
        }

        /// <summary>Queues work for the start of the next frame, as a native plugin's answer comes.</summary>
        public static void Defer(Action action) { deferred.Add(action); }

        static IEnumerable<MonoBehaviour> Live()
        {
            return scene.ToList().Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
        }

        /// <summary>Plays one frame of dt seconds.</summary>
        public static void Tick(float dt)
        {
            Time += dt;
            UnityEngine.Time.deltaTime = dt;
            List<Action> now = deferred;
            deferred = new List<Action>();
            foreach (Action a in now) Guard(a);
            foreach (MonoBehaviour mb in Live())
                if (mb.enabled && mb.awoken && !mb.started && !mb.destroyed) { mb.started = true; CallByName(mb, "Start"); }
            // This loop never calls LateUpdate or FixedUpdate, which Unity also calls.
            foreach (MonoBehaviour mb in Live())
                if (mb.enabled && mb.started && !mb.destroyed) CallByName(mb, "Update");
            foreach (Invocation inv in invokes.ToList())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.at > Time + 1e-4f || !inv.owner.gameObject.activeInHierarchy) continue;
                inv.at += inv.repeat;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method);
                if (m != null) Call(inv.owner, m, null);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || co.done) { coroutines.Remove(co); continue; }
                // A coroutine on an inactive object is only paused here and resumes once the
                // object is active again. Unity stops coroutines when their object is deactivated.
                if (co.owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
            }
            EndOfFrame();
        }

        /// <summary>Runs what the engine does at the end of every frame.</summary>
        public static void EndOfFrame()
        {
            Input.EndFrame();
            Application.WriteScreenshot();
            foreach (var d in destroyQueue.Where(d => d.Value <= Time + 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in scene.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) DestroyNow(go);
                invokes.RemoveAll(i => i.owner.destroyed);
                coroutines.RemoveAll(c => c.owner.destroyed);
                LoadedLevel = level;
                LevelBuilder(level);
            }
        }

        internal static void LoadLevel(string level) { pendingLevel = level; }

        /// <summary>Sends a message to every live component, as the engine does for OnApplicationPause and OnApplicationQuit.</summary>
        public static void Broadcast(string method, object arg)
        {
            foreach (GameObject go in scene.ToList())
                if (!go.destroyed) go.SendMessage(method, arg);
        }

        public static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        static void CallByName(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Call(target, m, null);
        }

        /// <summary>Calls a script method; an exception is logged and play goes on, as in the engine.</summary>
        public static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e) { Log("Exception: " + e.InnerException); return null; }
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return Enum.Parse(type, arg.ToString());
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Log("Exception: " + e); }
        }
    }
}
