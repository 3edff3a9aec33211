// Stand-in for UnityEngine (Unity engine): the frame loop that plays Unity's part (lifecycle messages, coroutines, deferred destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Control surface of the stand-in engine (not Unity API): the host and the tests drive frames through it.</summary>
    public static partial class Engine
    {
        public static float FrameStep = 0.05f;
        public static event Action FrameTick;
        public static Func<string, bool> SceneBuilder;
        /// <summary>Scene names by build index, for SceneManager.LoadScene(int); a scene loaded by name is appended when missing.</summary>
        public static List<string> BuildScenes = new List<string>();
        /// <summary>True once Quit() ran (Application.Quit or the host); the host may stop its loop.</summary>
        public static bool QuitRequested { get; private set; }

        static string s_ResourcesRoot;
        public static string ResourcesRoot
        {
            get { return s_ResourcesRoot ?? (s_ResourcesRoot = DefaultResourcesRoot()); }
            set { s_ResourcesRoot = value; }
        }

        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        internal static int s_BuildDepth;
        internal static Scene s_ActiveScene = new Scene("", 0);
        static PendingScene s_Pending;
        internal static int s_SceneLoads;

        sealed class PendingScene { public string Name; public LoadSceneMode Mode; public AsyncOperation Op; public int Frame; }

        static string DefaultResourcesRoot()
        {
            var env = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
            if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return Path.Combine(d.FullName, "Resources");
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        // ================= frames =================
        public static void Step()
        {
            ApplyPendingScene();

            // Each Step advances time by the fixed FrameStep rather than the wall clock. In this
            // stub, realtimeSinceStartup moves by that same step and smoothDeltaTime is simply the
            // current deltaTime. Unity instead reads realtimeSinceStartup from the real clock and
            // averages smoothDeltaTime over recent frames.
            float dt = FrameStep;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.smoothDeltaTime = Time.deltaTime;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            Input.s_Frame.UnionWith(Input.s_Pending);
            Input.s_Pending.Clear();
            // a tap reaches only the scene it was made in: a scene loaded since drops it
            Input.s_FrameTap = Input.s_PendingTap && Input.s_TapSceneLoads == s_SceneLoads;
            Input.s_PendingTap = false;

            s_Live.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);

            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Started || !mb.m_EnabledState) continue;
                mb.m_Started = true;
                if (CallMessage(mb, "Start") is IEnumerator routine && !mb.m_Destroyed) StartCoroutine(mb, routine, null);
            }
            // No FixedUpdate message is ever sent here, unlike Unity, which calls FixedUpdate at
            // its fixed physics timestep before Update.
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.m_EnabledState) CallMessage(mb, "Update");

            RunCoroutines(false);

            var tick = FrameTick;
            if (tick != null)
                foreach (Action a in tick.GetInvocationList())
                {
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }

            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.m_EnabledState) CallMessage(mb, "LateUpdate");

            RunCoroutines(true);
            ProcessDestroys();
            Input.s_Frame.Clear();
            Input.s_FrameTap = false;
        }

        public static void RunFor(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            do { Step(); } while (FrameStep > 0f && Time.unscaledTime < end - 0.0001f);
        }

        public static IEnumerable<GameObject> Roots
        {
            get
            {
                var l = new List<GameObject>();
                foreach (var go in s_Live) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) l.Add(go);
                return l;
            }
        }

        public static void PressKey(KeyCode key) => Input.s_Pending.Add(key);

        /// <summary>A tap at a screen point: Input.GetMouseButtonDown(0)/GetMouseButtonUp(0) true and Input.mousePosition there during the next frame.</summary>
        public static void Tap(Vector3 screenPosition)
        {
            Input.s_MousePosition = screenPosition;
            Input.s_PendingTap = true;
            Input.s_TapSceneLoads = s_SceneLoads;
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed) continue;
                var m = FindMethod(mb.GetType(), "OnApplicationPause", 1);
                if (m != null) Invoke(m, mb, new object[] { paused });
            }
        }

        public static void Quit()
        {
            if (!QuitRequested)
            {
                QuitRequested = true;
                foreach (var mb in s_Behaviours.ToArray())
                    if (!mb.m_Destroyed) CallMessage(mb, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            foreach (var go in s_Live)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            foreach (var so in s_ScriptableObjects) so.m_Destroyed = true;
            s_Live.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_ScriptableObjects.Clear(); s_DestroyQueue.Clear();
            s_Pending = null; s_BuildDepth = 0; s_Placeholders.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.smoothDeltaTime = 0f;
            Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0f;
            Time.timeScale = 1f; Time.frameCount = 0;
            Input.s_Pending.Clear(); Input.s_Frame.Clear();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            s_ActiveScene = new Scene("", 0);
            SceneManager.ClearHandlers();
            QuitRequested = false;
        }

        // ================= registry =================
        internal static void Register(GameObject go)
        {
            go.m_Alive = s_BuildDepth == 0;
            if (go.m_Alive) s_Live.Add(go);
        }

        internal static void MarkAlive(GameObject go)
        {
            if (go.m_Alive || go.m_Destroyed) return;
            go.m_Alive = true;
            s_Live.Add(go);
            foreach (var c in go.m_Transform.m_Children) MarkAlive(c.m_GameObject);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_Live.Count; i++)
                if (!s_Live[i].m_Destroyed) yield return s_Live[i];
        }

        internal static List<GameObject> Descendants(GameObject root, bool includeInactive)
        {
            var l = new List<GameObject>();
            if (includeInactive || root.activeInHierarchy) Collect(root, includeInactive, l);
            return l;
        }
        static void Collect(GameObject go, bool includeInactive, List<GameObject> l)
        {
            l.Add(go);
            foreach (var c in go.m_Transform.m_Children)
                if (!c.m_Destroyed && (includeInactive || c.m_GameObject.m_ActiveSelf)) Collect(c.m_GameObject, includeInactive, l);
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in LiveObjects())
            {
                if (go.m_Name != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && go.m_Transform.m_Parent != null) continue;
                if (parts.Length == 1) return go;
                var t = go.m_Transform.Find(parts[1]);
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive, bool firstOnly)
        {
            var l = new List<Object>();
            if (type == null) return l;
            foreach (var go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { l.Add(go); if (firstOnly) return l; }
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) { l.Add(c); if (firstOnly) return l; }
            }
            foreach (var so in s_ScriptableObjects)
                if (!so.m_Destroyed && type.IsInstanceOfType(so)) { l.Add(so); if (firstOnly) return l; }
            return l;
        }

        // ================= lifecycle =================
        internal static Component AddComponent(GameObject go, Type t, bool placeholders, int depth)
        {
            if (t == null) throw new ArgumentNullException("componentType");
            if ((object)go == null || go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (typeof(Transform).IsAssignableFrom(t)) return t == typeof(RectTransform) ? MakeRectTransform(go) : go.m_Transform;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + t.FullName);
                return null;
            }
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && go.GetComponent(req) == null) AddComponent(go, req, placeholders, depth);
            var c = CreateComponent(t, go);
            if (c == null) return null;
            go.m_Components.Add(c);
            ApplyDefaults(c, c.GetType(), go, placeholders, depth, 0);
            if (go.m_Alive && go.activeInHierarchy) AwakeAndEnable(c);
            return c;
        }

        internal static Component CreateComponent(Type t, GameObject go)
        {
            try
            {
                var c = (Component)Activator.CreateInstance(t, true);
                c.m_GameObject = go;
                return c;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static RectTransform MakeRectTransform(GameObject go)
        {
            if (go.m_Transform is RectTransform rt0) return rt0;
            var old = go.m_Transform;
            var rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (var c in old.m_Children) { c.m_Parent = rt; rt.m_Children.Add(c); }
            old.m_Children.Clear();
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.m_Alive || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || go.m_Destroyed || !go.activeInHierarchy) continue;
                AwakeAndEnable(c);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_Parent == go.m_Transform) ActivateTree(child.m_GameObject);
        }

        static void AwakeAndEnable(Component c)
        {
            if (!(c is MonoBehaviour mb)) { c.m_Awoken = true; return; }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                CallMessage(mb, "Awake");
            }
            var go = mb.m_GameObject;
            if (mb.m_Destroyed || go.m_Destroyed || !go.activeInHierarchy) return;
            if (mb.m_EnabledFlag && !mb.m_EnabledState)
            {
                mb.m_EnabledState = true;
                CallMessage(mb, "OnEnable");
            }
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                StopCoroutines(mb, co => true);
                if (mb.m_EnabledState)
                {
                    mb.m_EnabledState = false;
                    CallMessage(mb, "OnDisable");
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) DeactivateTree(child.m_GameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_Destroyed) return;
            var go = mb.m_GameObject;
            if ((object)go == null || !go.m_Alive || go.m_Destroyed || !mb.m_Awoken || !go.activeInHierarchy) return;
            if (mb.m_EnabledFlag && !mb.m_EnabledState) { mb.m_EnabledState = true; CallMessage(mb, "OnEnable"); }
            else if (!mb.m_EnabledFlag && mb.m_EnabledState) { mb.m_EnabledState = false; CallMessage(mb, "OnDisable"); }
        }

        internal static void Reparent(Transform t, Transform newParent, bool worldPositionStays)
        {
            if ((object)newParent != null && newParent.m_Destroyed) newParent = null;
            if (t.m_Parent == newParent) return;
            if (newParent != null && newParent.IsChildOf(t))
            {
                Debug.LogError("SetParent: '" + t.name + "' can't become a child of its own descendant '" + newParent.name + "'.");
                return;
            }
            var go = t.m_GameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 wp = t.position; Quaternion wr = t.rotation; Vector3 ws = t.lossyScale;
            if (newParent == null && t.m_Parent != null) go.m_DontDestroy = t.root.m_GameObject.m_DontDestroy;
            t.m_Parent?.m_Children.Remove(t);
            t.m_Parent = newParent;
            newParent?.m_Children.Add(t);
            if (worldPositionStays)
            {
                t.position = wp; t.rotation = wr;
                var ps = newParent != null ? newParent.lossyScale : Vector3.one;
                t.m_LocalScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
            }
            if (!go.m_Alive) return;
            bool nowActive = go.activeInHierarchy;
            if (wasActive && !nowActive) DeactivateTree(go);
            else if (!wasActive && nowActive) ActivateTree(go);
        }

        // ================= messages =================
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Most-derived method of that name (any access) with that many parameters (-1: any), below the engine's base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (paramCount < 0 || m.GetParameters().Length == paramCount)) { found = m; break; }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object CallMessage(Object target, string name)
        {
            var m = FindMethod(target.GetType(), name, 0);
            return m == null ? null : Invoke(m, target, null);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static bool SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                MethodInfo m = hasValue ? FindMethod(mb.GetType(), name, 1) : null;
                if (m != null) { any = true; Invoke(m, mb, new[] { value }); continue; }
                m = FindMethod(mb.GetType(), name, 0);
                if (m != null) { any = true; Invoke(m, mb, null); }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        // ================= coroutines =================
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            var go = mb.m_GameObject;
            if (mb.m_Destroyed || (object)go == null || go.m_Destroyed || !go.m_Alive || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var co in s_Coroutines)
                if (co.m_Owner == (object)mb && !co.m_Done && match(co)) co.m_Done = true;
        }

        internal static bool HasCoroutine(MonoBehaviour mb, string methodName)
        {
            foreach (var co in s_Coroutines)
                if (co.m_Owner == (object)mb && !co.m_Done && co.m_MethodName == methodName) return true;
            return false;
        }

        static bool OwnerAlive(Coroutine co)
        {
            var mb = co.m_Owner;
            return !mb.m_Destroyed && !mb.m_GameObject.m_Destroyed && mb.m_GameObject.activeInHierarchy;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (!OwnerAlive(co)) { co.m_Done = true; return; }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is Coroutine)) { co.m_Stack.Push(nested); continue; }
                SetWait(co, y);
                return;
            }
        }

        static void SetWait(Coroutine co, object y)
        {
            co.m_Frame = Time.frameCount;
            co.m_Ready = null;
            co.m_Mode = 0;
            // A WaitForFixedUpdate yield is treated like a null yield and resumes on the next
            // frame's coroutine pass. Unity instead resumes it after the physics step that follows
            // FixedUpdate.
            if (y == null || y is WaitForFixedUpdate) return;
            if (y is WaitForSeconds w) { co.m_Mode = 1; co.m_Until = Time.time + w.m_Seconds; return; }
            if (y is WaitForEndOfFrame) { co.m_Mode = 2; return; }
            co.m_Mode = 3;
            if (y is Coroutine other) { co.m_Ready = () => other.m_Done; return; }
            if (y is AsyncOperation op) { co.m_Ready = () => op.isDone; return; }
            var pt = y.GetType();
            var keep = pt.GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (keep != null && keep.PropertyType == typeof(bool)) { co.m_Ready = () => !(bool)keep.GetValue(y); return; }
            var done = pt.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (done != null && done.PropertyType == typeof(bool)) { co.m_Ready = () => (bool)done.GetValue(y); return; }
            co.m_Mode = 0;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (!OwnerAlive(co)) { co.m_Done = true; continue; }
                if (endOfFrame) { if (co.m_Mode == 2) Advance(co); continue; }
                bool ready;
                switch (co.m_Mode)
                {
                    case 0: ready = Time.frameCount > co.m_Frame; break;
                    case 1: ready = Time.frameCount > co.m_Frame && Time.time >= co.m_Until - 0.0001f; break;
                    case 3:
                        try { ready = Time.frameCount > co.m_Frame && co.m_Ready(); }
                        catch (Exception e) { Debug.LogException(e); co.m_Done = true; continue; }
                        break;
                    default: ready = false; break;
                }
                if (ready) Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ================= destroy =================
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = new List<Object>();
                s_DestroyQueue.RemoveAll(kv =>
                {
                    if (kv.Value > Time.time + 0.0001f) return false;
                    due.Add(kv.Key);
                    return true;
                });
                if (due.Count == 0) return;
                foreach (var o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: DestroyComponent(c); break;
                case ScriptableObject so:
                    CallMessage(so, "OnDisable");
                    CallMessage(so, "OnDestroy");
                    so.m_Destroyed = true;
                    s_ScriptableObjects.Remove(so);
                    break;
                default: obj.m_Destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || go.m_Destroying) return;
            go.m_Destroying = true;
            if (go.m_Alive && go.activeInHierarchy) DeactivateTree(go);
            if (go.m_Destroyed) return;
            var parent = go.m_Transform.m_Parent;
            FinalizeTree(go);
            parent?.m_Children.Remove(go.m_Transform);
        }

        static void FinalizeTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            go.m_Destroying = true;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    StopCoroutines(mb, co => true);
                    if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) FinalizeTree(child.m_GameObject);
            go.m_Destroyed = true;
            foreach (var c in go.m_Components) c.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                if (mb.m_EnabledState) { mb.m_EnabledState = false; CallMessage(mb, "OnDisable"); }
                if (mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy");
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        // ================= scenes =================
        internal static void RequestScene(string name, LoadSceneMode mode, AsyncOperation op)
        {
            s_Pending = new PendingScene { Name = name, Mode = mode, Op = op, Frame = Time.frameCount };
        }

        internal static string SceneNameOf(int buildIndex)
        {
            if (buildIndex >= 0 && buildIndex < BuildScenes.Count) return BuildScenes[buildIndex];
            Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
            // Unity logs this same error for an unknown build index but loads nothing. This stub
            // still returns a name, "#" followed by the index.
            return "#" + buildIndex;
        }

        static void ApplyPendingScene()
        {
            var p = s_Pending;
            if (p == null) return;
            // While activation is held back, progress is set straight to 0.9. In Unity, progress
            // climbs gradually toward 0.9 as the load proceeds.
            if (p.Op != null && (!p.Op.allowSceneActivation || Time.frameCount <= p.Frame))
            {
                p.Op.progress = 0.9f;
                return;
            }
            s_Pending = null;
            LoadSceneNow(p.Name, p.Mode);
            p.Op?.SetDone();
        }

        static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            var old = s_ActiveScene;
            s_SceneLoads++;
            int index = BuildScenes.IndexOf(name);
            // Unity refuses a scene name that is missing from the build settings and logs an
            // error. Here the name is appended, so it gets a new build index and loading goes on.
            if (index < 0) { BuildScenes.Add(name); index = BuildScenes.Count - 1; }
            var scene = new Scene(name, index);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in Roots) if (!root.m_DontDestroy) DestroyGameObject(root);
                s_Live.RemoveAll(g => g.m_Destroyed);
                SceneManager.RaiseUnloaded(old);
                s_ActiveScene = scene;
                Time.timeSinceLevelLoad = 0f;
            }
            bool ok = false;
            try { ok = SceneBuilder != null && SceneBuilder(name); }
            catch (Exception e) { Debug.LogException(e); ok = true; }
            if (!ok) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            SceneManager.RaiseLoaded(scene, mode, old);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException() { }
        public UnassignedReferenceException(string message) : base(message) { }
    }
}
