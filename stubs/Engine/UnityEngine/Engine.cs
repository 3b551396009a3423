// Stand-in for the Unity engine's player loop (not a Unity type): it keeps the live objects, runs
// one frame at a time (Start, Update, coroutines, Invoke, Animators, LateUpdate), loads scenes
// through builders that the host program registers, keeps assets for Resources, and takes the
// host's input. Scripts' Awake, Start, Update and the other messages are called by name, as Unity
// does, private and inherited ones included.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static string s_pendingScene;
        internal static bool s_loading;
        static List<GameObject> s_loaded = new List<GameObject>();
        internal static bool s_makingAsset;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public int frame;
        }

        /// <summary>The scene loaded last.</summary>
        public static string sceneName { get; private set; }

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        /// <summary>Builds an asset (a prefab, or a clip) that Resources.Load finds under path.</summary>
        public static Object AddAsset(string path, Func<Object> build)
        {
            s_makingAsset = true;
            try
            {
                Object asset = build();
                s_assets[path] = asset;
                return asset;
            }
            finally
            {
                s_makingAsset = false;
            }
        }

        internal static Object FindAsset(string path)
        {
            Object asset;
            return s_assets.TryGetValue(path, out asset) ? asset : null;
        }

        /// <summary>Destroys every object and clears time, input and pending work: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                    c.m_destroyed = true;
            }
            s_objects.Clear();
            s_invokes.Clear();
            s_pendingScene = null;
            sceneName = null;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        internal static void Register(GameObject go)
        {
            if (go.m_isAsset)
                return;
            s_objects.Add(go);
            if (s_loading)
                s_loaded.Add(go);
        }

        /// <summary>The live objects, active or not, in the order they were made.</summary>
        public static GameObject[] Objects()
        {
            s_objects.RemoveAll(go => go.m_destroyed);
            return s_objects.ToArray();
        }

        internal static void RequestScene(string name) { s_pendingScene = name; }

        /// <summary>Unloads the scene's objects (not those kept by DontDestroyOnLoad) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Objects())
            {
                if (!go.transform.root.gameObject.m_dontDestroy && go.transform.parent == null)
                    Destroy(go);
            }
            s_invokes.RemoveAll(i => !i.target);
            sceneName = name;
            // Fields are set by the builder before any Awake runs, as a scene file sets them.
            s_loading = true;
            s_loaded = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                s_loading = false;
            }
            foreach (GameObject go in s_loaded)
            {
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                        Wake(c);
            }
        }

        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.m_started && Runs(mb))
                {
                    mb.m_started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in scripts)
                if (mb.m_started && Runs(mb))
                    Call(mb, "Update", null);
            foreach (Invocation inv in s_invokes.ToArray())
            {
                if (inv.frame == Time.frameCount)
                    continue;
                inv.time -= Time.deltaTime;
                if (inv.time <= 0f)
                {
                    s_invokes.Remove(inv);
                    if (inv.target)
                        Call(inv.target, inv.method, null);
                }
            }
            foreach (MonoBehaviour mb in scripts)
            {
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                {
                    if (!mb || !mb.gameObject.activeInHierarchy)
                        break;
                    if (co.m_frame != Time.frameCount && !co.m_done)
                    {
                        co.m_wait -= Time.deltaTime;
                        if (co.m_wait <= 0f)
                            Resume(co);
                    }
                    if (co.m_done)
                        mb.m_coroutines.Remove(co);
                }
            }
            foreach (Animator anim in Active<Animator>())
                if (anim && anim.enabled && anim.gameObject.activeInHierarchy)
                    anim.Tick();
            foreach (MonoBehaviour mb in scripts)
                if (mb.m_started && Runs(mb))
                    Call(mb, "LateUpdate", null);
            Input.EndFrame();
            if (s_pendingScene != null)
            {
                string name = s_pendingScene;
                s_pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Sends OnApplicationQuit to every script.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in ActiveScripts())
                Call(mb, "OnApplicationQuit", null);
        }

        static bool Runs(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> ActiveScripts() { return Active<MonoBehaviour>(); }

        static List<T> Active<T>() where T : Behaviour
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                    if (c is T && ((T)c).enabled)
                        list.Add((T)c);
            }
            return list;
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_awoken || mb.m_destroyed)
                return;
            mb.m_awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && mb)
                Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.activeInHierarchy != nowActive)
                return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                    continue;
                if (nowActive)
                {
                    if (!mb.m_awoken)
                        Wake(mb);
                    else if (mb.enabled)
                        Call(mb, "OnEnable", null);
                }
                else
                {
                    // Deactivating an object stops its coroutines, as in Unity.
                    mb.m_coroutines.Clear();
                    if (mb.enabled)
                        Call(mb, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                if (child.gameObject.m_active)
                    ActiveChanged(child.gameObject, nowActive);
        }

        /// <summary>
        /// Destroy and DestroyImmediate both land here, so the object is marked destroyed at once
        /// and no OnDisable or OnDestroy is sent. Unity instead delays Destroy until after the
        /// current Update loop and calls OnDestroy.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (!obj)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                // A Transform is taken off here like any other component, unlike Unity, which
                // refuses to destroy a Transform and logs an error.
                Component c = (Component)obj;
                c.m_destroyed = true;
                c.gameObject.m_components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.m_children.ToArray())
                Destroy(child.gameObject);
            foreach (Component c in go.m_components)
                c.m_destroyed = true;
            go.m_destroyed = true;
            if (go.transform.m_parent != null)
                go.transform.m_parent.m_children.Remove(go.transform);
        }

        /// <summary>Copies a GameObject with its children and components; references inside the copy point at the copy.</summary>
        internal static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject;
            // Only a GameObject can be copied here. Unity also takes a component, copying its
            // GameObject and returning the copied component, and other kinds of object.
            if (src == null)
                throw new NotSupportedException("Instantiate takes a GameObject here");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool loading = s_loading;
            s_loading = false;
            GameObject copy = CopyTree(src, null, map);
            s_loading = loading;
            copy.name = src.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                Component c = o as Component;
                if (c != null)
                    Remap(c, map);
            }
            if (copy.activeInHierarchy)
                WakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.m_active = src.m_active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_parent = parent;
            if (parent != null)
                parent.m_children.Add(go.transform);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and Remap below redirects them all. Unity copies only serialized fields and
                // leaves the others as a newly made script has them.
                Component cc = c.CloneComponent();
                cc.m_gameObject = go;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null)
                {
                    mb.m_awoken = false;
                    mb.m_started = false;
                    mb.m_coroutines = new List<Coroutine>();
                }
                go.m_components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t.Namespace == "UnityEngine" && f.Name.StartsWith("m_"))
                        continue;
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    Object mapped;
                    if (o != null && map.TryGetValue(o, out mapped))
                        f.SetValue(c, mapped);
                    else if (v is Array)
                        f.SetValue(c, CopyList((Array)((Array)v).Clone(), map));
                    else if (v is System.Collections.IList && v.GetType().IsGenericType)
                        f.SetValue(c, CopyList((System.Collections.IList)Activator.CreateInstance(v.GetType(), v), map));
                }
            }
        }

        static object CopyList(System.Collections.IList list, Dictionary<Object, Object> map)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Object o = list[i] as Object;
                Object mapped;
                if (o != null && map.TryGetValue(o, out mapped))
                    list[i] = mapped;
            }
            return list;
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                WakeTree(child.gameObject);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            Invocation inv = new Invocation();
            inv.target = target;
            inv.method = method;
            inv.time = time;
            inv.frame = Time.frameCount;
            s_invokes.Add(inv);
        }

        /// <summary>Moves a coroutine on to its next yield.</summary>
        internal static void Resume(Coroutine co)
        {
            co.m_frame = Time.frameCount;
            bool more = false;
            Guard(() => more = co.m_routine.MoveNext());
            if (!more || co.m_done)
            {
                co.m_done = true;
                return;
            }
            // A yielded Coroutine counts as a wait of zero here, so the routine resumes on the
            // next frame. Unity instead waits for that coroutine to finish.
            WaitForSeconds wait = co.m_routine.Current as WaitForSeconds;
            co.m_wait = wait != null ? wait.m_seconds : 0f;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method of the script, with the value when it takes one; false when it has none.</summary>
        internal static bool Call(Component target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            if (m == null || !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                m = FindMethod(target.GetType(), name, 0);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            Guard(() => m.Invoke(target, args));
            return true;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            exceptionCount++;
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>How many script exceptions were logged since the process started.</summary>
        public static int exceptionCount { get; private set; }
    }
}
