// The host side of the engine stand-in: what Unity's player did around the scripts. It keeps the scene's
// objects, calls the MonoBehaviour messages by reflection (Awake, OnEnable, Start, Update, LateUpdate,
// FixedUpdate, OnDisable, OnDestroy, ...), runs invokes and coroutines, loads levels through scene builders
// and prefabs through prefab builders that the host program registers, and steps one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            public string m_Method;
            public float m_Time;
            public float m_Repeat;
        }

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<string> s_SceneOrder = new List<string>();
        static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> s_Tracked = new HashSet<MonoBehaviour>();
        static readonly List<Component> s_PendingAwake = new List<Component>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly List<Action> s_FixedSystems = new List<Action>();
        static readonly List<Action> s_FrameSystems = new List<Action>();
        static int s_DeferDepth;
        static int s_AssetDepth;
        static bool s_InFrame;
        static float s_FixedAccumulator;
        static bool s_NextMouse;
        static readonly HashSet<KeyCode> s_NextKeys = new HashSet<KeyCode>();
        internal static string s_PendingLevel;

        /// <summary>Where Debug writes; standard output unless a test sets another writer.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>How many errors (LogError, exceptions in scripts) were logged.</summary>
        public static int ErrorCount;
        internal static bool BuildingAsset { get { return s_AssetDepth > 0; } }

        #region Registration (the host program)
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
            s_Scenes[name] = build;
        }
        public static void RegisterPrefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; }
        /// <summary>Registers an engine system run every fixed step (physics) or every frame (animation).</summary>
        public static void AddFixedSystem(Action step) { s_FixedSystems.Add(step); }
        public static void AddFrameSystem(Action step) { s_FrameSystems.Add(step); }
        internal static int SceneIndex(string name) { return s_SceneOrder.IndexOf(name); }
        #endregion

        #region Frames and input
        public static void LoadFirstScene(string name)
        {
            RequestLevel(name);
        }

        /// <summary>Builds objects as a scene file would: the components wake once all of them are made.</summary>
        public static void Build(Action build)
        {
            s_DeferDepth++;
            try { build(); }
            finally { s_DeferDepth--; }
            Flush();
        }

        public static void SetMouse(bool pressed) { s_NextMouse = pressed; }
        /// <summary>The key is down during the next frame only.</summary>
        public static void PressKey(KeyCode key) { s_NextKeys.Add(key); }

        public static void Step(float dt)
        {
            s_InFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.s_MousePrev = Input.s_Mouse;
                Input.s_Mouse = s_NextMouse;
                Input.s_KeysPrev.Clear();
                Input.s_KeysPrev.UnionWith(Input.s_Keys);
                Input.s_Keys.Clear();
                Input.s_Keys.UnionWith(s_NextKeys);
                s_NextKeys.Clear();

                s_FixedAccumulator += Time.deltaTime;
                float frameDelta = Time.deltaTime;
                while (Time.fixedDeltaTime > 0 && s_FixedAccumulator >= Time.fixedDeltaTime)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    foreach (MonoBehaviour b in Live()) if (b.m_Started && b.isActiveAndEnabled) Call(b, "FixedUpdate", null);
                    foreach (Action s in s_FixedSystems) s();
                }
                Time.deltaTime = frameDelta;

                foreach (MonoBehaviour b in Live())
                {
                    if (b.m_Started || b.m_Destroyed || !b.m_Awoken || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    object r = Call(b, "Start", null, true);
                    if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
                }
                foreach (MonoBehaviour b in Live()) if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) Call(b, "Update", null);
                RunInvokes();
                RunCoroutines();
                foreach (MonoBehaviour b in Live()) if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) Call(b, "LateUpdate", null);
                foreach (Action s in s_FrameSystems) s();
                EndOfFrame();
            }
            finally { s_InFrame = false; }
            if (s_PendingLevel != null) LoadPendingLevel();
        }

        static List<MonoBehaviour> Live()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            return new List<MonoBehaviour>(s_Behaviours);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.m_Invokes.Count == 0) continue;
                foreach (Invocation inv in b.m_Invokes.ToArray())
                {
                    if (b.m_Destroyed || inv.m_Time > Time.time || !b.m_Invokes.Contains(inv)) continue;
                    if (inv.m_Repeat < 0) b.m_Invokes.Remove(inv);
                    else inv.m_Time += Math.Max(inv.m_Repeat, 1e-4f);
                    if (!Call(b, inv.m_Method, null)) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + inv.m_Method + " couldn't be called.");
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.m_Coroutines.Count == 0) continue;
                foreach (Coroutine c in b.m_Coroutines.ToArray())
                    if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy && c.Ready) c.Advance();
                b.m_Coroutines.RemoveAll(c => c.m_Done);
            }
        }

        static void EndOfFrame()
        {
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_DelayedDestroy[i].Value > Time.time) continue;
                QueueDestroy(s_DelayedDestroy[i].Key);
                s_DelayedDestroy.RemoveAt(i);
            }
            while (s_DestroyQueue.Count > 0)
            {
                Object o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        /// <summary>Sends OnApplicationPause/OnApplicationQuit as a device does when the game is left.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Live()) if (b.isActiveAndEnabled) Call(b, "OnApplicationPause", true);
            foreach (MonoBehaviour b in Live()) if (b.isActiveAndEnabled) Call(b, "OnApplicationQuit", null);
        }

        /// <summary>For tests: destroys every object and starts time and input again.</summary>
        public static void Reset()
        {
            s_PendingLevel = null;
            s_DestroyQueue.Clear();
            s_DelayedDestroy.Clear();
            foreach (GameObject go in new List<GameObject>(s_Objects))
                if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Tracked.Clear();
            s_PendingAwake.Clear();
            Resources.Clear();
            Time.frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            s_FixedAccumulator = 0f;
            s_NextMouse = Input.s_Mouse = Input.s_MousePrev = false;
            s_NextKeys.Clear();
            Input.s_Keys.Clear();
            Input.s_KeysPrev.Clear();
            Input.acceleration = Vector3.zero;
            ErrorCount = 0;
            Application.loadedLevelName = "";
        }
        #endregion

        #region Levels and prefabs
        internal static void RequestLevel(string name)
        {
            s_PendingLevel = name;
            if (!s_InFrame) LoadPendingLevel();
        }

        static void LoadPendingLevel()
        {
            string name = s_PendingLevel;
            s_PendingLevel = null;
            Action build;
            if (!s_Scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EndOfFrame();
            foreach (GameObject go in new List<GameObject>(s_Objects))
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            Build(build);
            int index = SceneIndex(name);
            foreach (MonoBehaviour b in Live()) if (b.isActiveAndEnabled) Call(b, "OnLevelWasLoaded", index);
        }

        internal static GameObject BuildPrefab(string path)
        {
            Func<GameObject> build;
            if (!s_Prefabs.TryGetValue(path, out build)) return null;
            s_AssetDepth++;
            try { return build(); }
            finally { s_AssetDepth--; }
        }
        #endregion

        #region Object registry
        internal static void Register(GameObject go) { if (!go.m_IsAsset) s_Objects.Add(go); }

        internal static List<GameObject> SceneObjects()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            return new List<GameObject>(s_Objects);
        }

        internal static GameObject FindGameObject(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in SceneObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        internal static Camera MainCamera()
        {
            foreach (Object o in FindObjects(typeof(Camera)))
            {
                Camera c = (Camera)o;
                if (c.enabled && c.gameObject.tag == "MainCamera") return c;
            }
            return null;
        }
        #endregion

        #region Lifecycle
        internal static void Track(MonoBehaviour b)
        {
            if (s_Tracked.Add(b)) s_Behaviours.Add(b);
        }

        internal static void ComponentAdded(Component c)
        {
            foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                if (c.gameObject.GetComponent(r.m_Type0) == null) c.gameObject.AddComponent(r.m_Type0);
            if (c.gameObject.m_IsAsset) return;
            if (s_DeferDepth > 0) s_PendingAwake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Flush()
        {
            if (s_DeferDepth > 0) return;
            List<Component> pending = new List<Component>(s_PendingAwake);
            s_PendingAwake.Clear();
            foreach (Component c in pending)
                if (!c.m_Destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.m_Awoken) return;
            b.m_Awoken = true;
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null) return;
            Track(mb);
            Call(mb, "Awake", null);
            if (!mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.m_IsAsset || s_DeferDepth > 0) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (active)
                {
                    if (!b.m_Awoken) Wake(b);
                    else if (b.enabled && b is MonoBehaviour) Call(b, "OnEnable", null);
                }
                else if (b.m_Awoken && b.enabled && b is MonoBehaviour)
                {
                    Call(b, "OnDisable", null);
                    ((MonoBehaviour)b).StopAllCoroutines();
                }
            }
            foreach (Transform t in go.transform)
                if (t.gameObject.m_ActiveSelf) ActivationChanged(t.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.m_Awoken || !(b is MonoBehaviour) || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            Call(b, b.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object o)
        {
            if (!s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o);
            if (o is GameObject) ((GameObject)o).m_PendingDestroy = true;
        }
        internal static void DestroyLater(Object o, float t) { s_DelayedDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                return;
            }
            Component c = o as Component;
            if (c is Transform) { DestroyNow(c.gameObject); return; }
            if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b is MonoBehaviour && b.m_Awoken)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
                    Call(b, "OnDestroy", null);
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                return;
            }
            o.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b is MonoBehaviour && b.m_Awoken && !c.m_Destroyed) Call(b, "OnDestroy", null);
            }
            foreach (Transform t in go.transform) DestroyTree(t.gameObject);
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            go.m_Destroyed = true;
        }
        #endregion

        #region Messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethod) continue;
                    if (found == null || m.GetParameters().Length == 0) found = m;
                }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        static bool Call(Component c, string method, object arg) { bool found; CallMethod(c, method, arg, out found); return found; }
        static object Call(Component c, string method, object arg, bool wantResult) { bool found; return CallMethod(c, method, arg, out found); }

        static object CallMethod(Component c, string method, object arg, out bool found)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static bool SendMessage(GameObject go, string method, object arg)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) any |= Call(c, method, arg);
            return any;
        }

        internal static void Write(object message) { Out.WriteLine(message == null ? "Null" : message.ToString()); }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null) return CloneAsset(original);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            s_DeferDepth++;
            int assetDepth = s_AssetDepth;
            s_AssetDepth = 0;
            try
            {
                copy = CloneObjects(source, null, map);
                foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { s_DeferDepth--; s_AssetDepth = assetDepth; }
            Flush();
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            if (parent != null) { copy.transform.m_Parent = parent; parent.m_Children.Add(copy.transform); }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                map[c] = cc;
                s_PendingAwake.Add(cc);
            }
            foreach (Transform t in source.transform) CloneObjects(t.gameObject, copy.transform, map);
            return copy;
        }

        static readonly HashSet<Type> s_EngineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && !s_EngineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    object v = CopyValue(f.GetValue(from), map);
                    if (v != s_Skip) f.SetValue(to, v);
                }
        }

        // Values Unity does not serialize (dictionaries, delegates, plain classes) keep the copy's own.
        static readonly object s_Skip = new object();

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Material) return map[v] = new Material((Material)v);
            if (v is Object) return v;
            if (v is Delegate || v is IDictionary) return s_Skip;
            Type type = v.GetType();
            if (v is Array)
            {
                Array a = (Array)v;
                Array c = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList c = (IList)Activator.CreateInstance(type);
                map[v] = c;
                foreach (object e in l) c.Add(CopyValue(e, map));
                return c;
            }
            if (type.IsValueType) return v;
            if (!type.IsSerializable) return s_Skip;
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            map[v] = copy;
            CopyFields(v, copy, type, map);
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            map[original] = copy;
            CopyFields(original, copy, original.GetType(), map);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        #endregion
    }
}
