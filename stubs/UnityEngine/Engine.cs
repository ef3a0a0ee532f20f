// Stand-in for the Unity engine's player loop. Not a Unity API: the one entry that the start and the
// tests drive (Step frames, register prefabs, reset between tests). It runs the MonoBehaviour
// lifecycle in Unity's order, coroutines, Invoke, SendMessage by reflection, Instantiate cloning and
// the end-of-frame Destroy. There is no physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal static bool s_buildingAssets;
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> s_invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<float, Object>> s_destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every warning, error and exception logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        /// <summary>Runs frames of dt seconds (before Time.timeScale) each.</summary>
        public static void Step(int frames = 1, float dt = 1f / 30f)
        {
            for (int i = 0; i < frames; i++) Frame(dt);
        }

        /// <summary>
        /// Builds a prefab on a blank placeholder root: what build makes under it is an asset, not in
        /// the scene, until Instantiate clones it. Resources.Load(path) answers it from then on.
        /// </summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            bool was = s_buildingAssets;
            s_buildingAssets = true;
            try
            {
                GameObject root = Placeholder(path.Substring(path.LastIndexOf('/') + 1), null, true);
                if (build != null) build(root);
                Resources.Register(path, root);
                return root;
            }
            finally { s_buildingAssets = was; }
        }

        /// <summary>Quits as the player does: OnApplicationQuit to every script, then the prefs are saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Empties the scene and the clock and reloads the scripts' statics, as entering play mode
        /// does, for a new start in the same process.
        /// </summary>
        public static void Reset()
        {
            ReloadScripts();
            foreach (GameObject go in s_scene.ToArray())
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_scene.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            Errors.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        static List<KeyValuePair<FieldInfo, Func<object>>> s_scriptStatics;

        /// <summary>
        /// Puts every static field of the script assemblies (those built against the engine, tests
        /// aside) back to the value its initializer gave it, as Unity's domain reload does.
        /// </summary>
        static void ReloadScripts()
        {
            if (s_scriptStatics != null)
            {
                foreach (KeyValuePair<FieldInfo, Func<object>> f in s_scriptStatics) f.Key.SetValue(null, f.Value());
                return;
            }
            s_scriptStatics = new List<KeyValuePair<FieldInfo, Func<object>>>();
            foreach (Assembly asm in ScriptAssemblies())
                foreach (Type t in asm.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly)
                            s_scriptStatics.Add(new KeyValuePair<FieldInfo, Func<object>>(f, Initial(f.GetValue(null))));
                }
        }

        static Func<object> Initial(object v)
        {
            if (v == null || v is string || v.GetType().IsValueType) return () => v;
            if (v is Array)
            {
                Array copy = (Array)((Array)v).Clone();
                return () => copy.Clone();
            }
            Type t = v.GetType();
            if (v is ICollection && ((ICollection)v).Count == 0 && t.GetConstructor(Type.EmptyTypes) != null)
                return () => Activator.CreateInstance(t);
            // A non-empty collection or any other reference object is handed back as the same
            // instance, so what a test puts into it survives Reset, unlike Unity's domain reload,
            // which runs every static initializer again and builds fresh objects.
            return () => v;
        }

        static IEnumerable<Assembly> ScriptAssemblies()
        {
            string engine = typeof(Engine).Assembly.GetName().Name;
            List<Assembly> found = new List<Assembly>(), todo = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            for (int i = 0; i < todo.Count; i++)
            {
                AssemblyName[] refs = todo[i].GetReferencedAssemblies();
                if (!Array.Exists(refs, r => r.Name == engine) || found.Contains(todo[i])) continue;
                foreach (AssemblyName r in refs)
                    if (!r.Name.StartsWith("System") && r.Name != engine)
                        try { todo.Add(Assembly.Load(r)); } catch (System.IO.IOException) { }
                if (!Array.Exists(refs, r => r.Name.StartsWith("xunit"))) found.Add(todo[i]);
            }
            return found;
        }

        static void Frame(float dt)
        {
            Time.Advance(dt);
            // One list a frame: what is added during it starts on the next, as in Unity.
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
                if (!mb.m_started && Live(mb)) StartBehaviour(mb);
            // FixedUpdate runs exactly once per frame whatever dt is, unlike Unity, which runs it
            // on its fixed timestep zero, one or several times within a frame.
            CallStarted(all, "FixedUpdate");
            CallStarted(all, "Update");
            RunInvokes();
            ResumeCoroutines(false);
            CallStarted(all, "LateUpdate");
            GUI.Drawn.Clear();
            // OnGUI is called once per frame here, unlike Unity, which calls it once per GUI event
            // (layout, repaint and input events), so often several times a frame.
            CallStarted(all, "OnGUI");
            ResumeCoroutines(true);
            for (int i = 0; i < s_destroyQueue.Count; i++)
            {
                if (s_destroyQueue[i].Key > Time.time) continue;
                Object o = s_destroyQueue[i].Value;
                s_destroyQueue.RemoveAt(i--);
                if (o) DestroyNow(o);
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_destroyed && mb.isActiveAndEnabled; }

        static void CallStarted(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour mb in all)
                if (mb.m_started && Live(mb)) Call(mb, message);
        }

        static void StartBehaviour(MonoBehaviour mb)
        {
            mb.m_started = true;
            object r = Call(mb, "Start");
            if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_scene.ToArray()) if (!go.m_destroyed) yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (GameObject go in s_scene.ToArray())
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour && !c.m_destroyed) r.Add((MonoBehaviour)c);
            return r;
        }

        internal static List<Transform> Subtree(Transform root)
        {
            List<Transform> r = new List<Transform>();
            Stack<Transform> todo = new Stack<Transform>();
            todo.Push(root);
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                r.Add(t);
                for (int i = t.m_children.Count - 1; i >= 0; i--) todo.Push(t.m_children[i]);
            }
            return r;
        }

        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (Transform t in Subtree(go.transform)) if (t.gameObject.activeInHierarchy) r.Add(t.gameObject);
            return r;
        }

        /// <summary>Awake and OnEnable for what has become active, OnDisable for what no longer is.</summary>
        internal static void ApplyActivation(List<GameObject> before, List<GameObject> after)
        {
            foreach (GameObject go in before)
                if (!after.Contains(go))
                    foreach (Component c in go.m_components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb == null) continue;
                        StopCoroutines(mb, null);
                        if (mb.m_enabled && mb.m_awoken) Call(mb, "OnDisable");
                    }
            foreach (GameObject go in after)
                if (!before.Contains(go))
                    foreach (Component c in go.m_components.ToArray()) Awaken(c as MonoBehaviour);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb == null || mb.m_destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject.activeInHierarchy) return;
            if (b.m_enabled) Awaken(mb);
            else if (mb.m_awoken) Call(mb, "OnDisable");
        }

        /// <summary>Types of the engine and of NGUI (this assembly), which a placeholder makes on demand.</summary>
        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        internal static GameObject Placeholder(string name, Transform parent, bool asset = false)
        {
            bool was = s_buildingAssets;
            s_buildingAssets = asset || (parent != null ? parent.gameObject.m_isAsset : was);
            try
            {
                GameObject go = new GameObject(name);
                go.m_placeholder = true;
                if (parent != null) go.transform.SetParent(parent, false);
                return go;
            }
            finally { s_buildingAssets = was; }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            Component c = (Component)Activator.CreateInstance(type, true);
            if (!IsEngineType(type)) FillSceneDefaults(c, go);
            go.AttachComponent(c);
            if (go.activeInHierarchy) Awaken(c as MonoBehaviour);
            return c;
        }

        /// <summary>
        /// What a scene gives a script before Awake: serialized arrays and lists empty rather than
        /// null, and the engine objects it points at (those the inspector shows) as blank placeholders.
        /// </summary>
        static void FillSceneDefaults(Component c, GameObject owner)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                Array items = f.GetValue(c) as Array;
                if (items != null && t.GetElementType() != null && IsEngineType(t.GetElementType()))
                    for (int i = 0; i < items.Length; i++)
                        if (items.GetValue(i) == null) items.SetValue(BlankOf(t.GetElementType(), f.Name + i), i);
                if (f.GetValue(c) != null) continue;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(string)) f.SetValue(c, "");
                else if (!f.IsDefined(typeof(HideInInspector), true)) f.SetValue(c, BlankOf(t, f.Name));
            }
        }

        /// <summary>A blank placeholder for a field of an engine type: the object, or its component.</summary>
        static object BlankOf(Type t, string name)
        {
            if (t == typeof(GameObject)) return Placeholder(name, null);
            if (typeof(Component).IsAssignableFrom(t) && IsEngineType(t) && !t.IsAbstract) return Placeholder(name, null).GetComponent(t);
            if (typeof(Object).IsAssignableFrom(t) && IsEngineType(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                Object asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            return null;
        }

        /// <summary>A blank placeholder object, as the start puts where the scene has art.</summary>
        public static GameObject Blank(string name, Transform parent = null)
        {
            return Placeholder(name, parent);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool was = s_buildingAssets;
            s_buildingAssets = true;
            GameObject copy;
            try { copy = CloneTree(src, null, map); }
            finally { s_buildingAssets = was; }
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            copy.name = src.name + "(Clone)";
            List<GameObject> before = new List<GameObject>();
            foreach (Transform t in Subtree(copy.transform))
            {
                t.gameObject.m_isAsset = was;
                if (!was) s_scene.Add(t.gameObject);
            }
            ApplyActivation(before, ActiveSubtree(copy));
            Object result;
            map.TryGetValue(original, out result);
            return result;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            go.m_placeholder = src.m_placeholder;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            Type type = from.GetType();
            if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
            IEnumerable<FieldInfo> fields = IsEngineType(type) ? EngineFields(type) : SerializedFields(type);
            foreach (FieldInfo f in fields) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object)
            {
                Object m;
                return map.TryGetValue((Object)v, out m) ? m : v;
            }
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CloneValue(e, map));
                return r;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Namespace != "UnityEngine")
            {
                object r = Activator.CreateInstance(t, true);
                // Only the public fields of a [Serializable] class are copied, so private
                // [SerializeField] fields inside it keep the new instance's defaults, unlike
                // Unity's Instantiate, which copies those as well.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (!f.IsInitOnly) f.SetValue(r, CloneValue(f.GetValue(v), map));
                return r;
            }
            // Any other value, for example a public Dictionary field, reaches the clone as the
            // same shared reference, while Unity's Instantiate does not serialize such a type and
            // leaves the clone's field as its own initializer set it.
            return v;
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            s_destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.gameObject.activeInHierarchy)
                {
                    StopCoroutines(mb, null);
                    if (mb.m_enabled && mb.m_awoken) Call(mb, "OnDisable");
                }
                if (mb != null && mb.m_awoken) Call(mb, "OnDestroy");
                c.m_destroyed = true;
                c.gameObject.m_components.Remove(c);
                return;
            }
            List<Transform> all = Subtree(go.transform);
            ApplyActivation(ActiveSubtree(go), new List<GameObject>());
            foreach (Transform t in all)
                foreach (Component c in t.gameObject.m_components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_awoken) Call(mb, "OnDestroy");
                }
            if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
            foreach (Transform t in all)
            {
                t.gameObject.m_destroyed = true;
                foreach (Component c in t.gameObject.m_components) c.m_destroyed = true;
                s_scene.Remove(t.gameObject);
            }
            s_invokes.RemoveAll(i => i.owner.m_destroyed);
        }

        // ---- Messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0)) m = mi;
            s_methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method if the script has one; an exception is logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            return Invoke(mb, m, m.GetParameters().Length == 0 ? null : args.Length > 0 ? args : new object[] { null });
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": " + e.Message); }
            return null;
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    MethodInfo m = mb == null ? null : FindMethod(mb.GetType(), name);
                    if (m == null) continue;
                    received = true;
                    if (m.GetParameters().Length == 1 && value == null && m.GetParameters()[0].ParameterType.IsValueType)
                        Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name +
                            ": calling function " + name + " with no parameters but the function requires 1.");
                    else Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, name);
            s_coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (co.m_owner == owner && (name == null || co.m_name == name)) { co.m_done = true; s_coroutines.Remove(co); }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
                if (co.m_owner == owner && co.m_stack.Count > 0 && co.m_stack.ToArray()[co.m_stack.Count - 1] == routine)
                { co.m_done = true; s_coroutines.Remove(co); }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || !s_coroutines.Contains(co)) continue;
                if (co.m_owner.m_destroyed) { co.m_done = true; s_coroutines.Remove(co); continue; }
                object w = co.m_waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.m_resumeAt && Time.frameCount > co.m_frame;
                else if (w is Coroutine) ready = ((Coroutine)w).m_done && Time.frameCount > co.m_frame;
                else ready = Time.frameCount > co.m_frame;
                if (ready) Resume(co);
            }
        }

        static void Resume(Coroutine co)
        {
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.m_stack.Clear();
                    break;
                }
                if (co.m_done) return;
                if (!more) { co.m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
                co.m_waitFor = y;
                co.m_frame = Time.frameCount;
                if (y is WaitForSeconds) co.m_resumeAt = Time.time + ((WaitForSeconds)y).m_seconds;
                return;
            }
            co.m_done = true;
            s_coroutines.Remove(co);
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_invokes.Add(new InvokeCall { owner = owner, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in s_invokes.ToArray())
            {
                if (call.due > Time.time || !s_invokes.Contains(call)) continue;
                if (call.rate > 0) call.due += call.rate; else s_invokes.Remove(call);
                MethodInfo m = FindMethod(call.owner.GetType(), call.method);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
                    continue;
                }
                Invoke(call.owner, m, null);
            }
        }
    }
}
