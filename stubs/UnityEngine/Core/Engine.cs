// Stand-in for Unity's player loop (engine stand-in: the host's API; scenes built in code, fixed 1/30 s frames, lifecycle messages by reflection).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Messages
        {
            internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnLevelWasLoaded;
        }

        const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        // Above zero while a scene is built or a copy is made: Awake/OnEnable wait.
        internal static int suspend;
        internal static int activeSceneIndex = -1;

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static bool busy;
        static int pendingLoad = -1;
        static string dataPath;

        public static Action<string> LogHandler = message => Console.Out.WriteLine(message);

        public static string DataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("SANIC_DATA");
                    if (string.IsNullOrEmpty(dataPath))
                        dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sanic");
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
                PlayerPrefs.loaded = false;
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void ClearScenes()
        {
            scenes.Clear();
        }

        // By name, or by build index written as a number.
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0 && !int.TryParse(name, out index)) index = -1;
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else LoadScene(index);
        }

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            bool wasBusy = busy;
            busy = true;
            foreach (GameObject go in gameObjects.ToArray())
                if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.dontDestroyOnLoad) DestroyNow(go);
            activeSceneIndex = index;
            suspend++;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                suspend--;
            }
            if (suspend == 0)
            {
                for (int i = 0; i < components.Count; i++)
                {
                    Component c = components[i];
                    if (!c.destroyed && c.m_gameObject.activeInHierarchy) Activate(c);
                }
            }
            var args = new object[] { index };
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (c.activeState && c.messages.OnLevelWasLoaded != null) Call(c, c.messages.OnLevelWasLoaded, args);
            }
            busy = wasBusy;
            Compact();
        }

        // SceneManager.LoadScene / Application.LoadLevel from scripts: at the end of the current frame.
        internal static void RequestLoad(int index)
        {
            if (busy) pendingLoad = index;
            else LoadScene(index);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : "";
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(Math.Round(seconds * 30.0, 4));
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            busy = true;
            Time.Advance();
            Input.BeginFrame();

            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.activeState || c.started) continue;
                c.started = true;
                if (c.messages.Start != null) Call(c, c.messages.Start, null);
            }

            // FixedUpdate runs exactly once per Step, so its rate is tied to the fixed 1/30 s
            // frame; in Unity it runs zero or more times a frame, according to elapsed time and
            // the fixed timestep.
            Send(m => m.FixedUpdate);
            Physics.Step();
            Send(m => m.Update);
            Coroutines.Resume();
            Send(m => m.LateUpdate);
            GUI.BeginFrame();
            // OnGUI is called once per frame here, unlike Unity, which may call it several times a
            // frame, once per GUI event.
            Send(m => m.OnGUI);
            GUI.EndFrame();

            ProcessDestroys();
            busy = false;
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadScene(index);
            }
            Compact();
        }

        // Calls a per-frame message on every started component that is active and enabled.
        static void Send(Func<Messages, MethodInfo> message)
        {
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                MethodInfo m = message(c.messages);
                if (m != null && c.activeState && c.started) Call(c, m, null);
            }
        }

        public static void Reset()
        {
            busy = true;
            foreach (GameObject go in gameObjects.ToArray())
                if (!go.destroyed && ReferenceEquals(go.transform.parent, null)) DestroyNow(go);
            gameObjects.Clear();
            components.Clear();
            Coroutines.running.Clear();
            pendingDestroys.Clear();
            pendingLoad = -1;
            suspend = 0;
            activeSceneIndex = -1;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load();
            busy = false;
        }

        internal static Messages MessagesOf(Type type)
        {
            Messages m;
            if (messageCache.TryGetValue(type, out m)) return m;
            m = new Messages
            {
                Awake = Lookup(type, "Awake", Type.EmptyTypes),
                OnEnable = Lookup(type, "OnEnable", Type.EmptyTypes),
                Start = Lookup(type, "Start", Type.EmptyTypes),
                FixedUpdate = Lookup(type, "FixedUpdate", Type.EmptyTypes),
                Update = Lookup(type, "Update", Type.EmptyTypes),
                LateUpdate = Lookup(type, "LateUpdate", Type.EmptyTypes),
                OnGUI = Lookup(type, "OnGUI", Type.EmptyTypes),
                OnDisable = Lookup(type, "OnDisable", Type.EmptyTypes),
                OnDestroy = Lookup(type, "OnDestroy", Type.EmptyTypes),
                OnLevelWasLoaded = Lookup(type, "OnLevelWasLoaded", new[] { typeof(int) }),
            };
            messageCache[type] = m;
            return m;
        }

        static MethodInfo Lookup(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, DeclaredInstance, null, parameters, null);
                if (m != null) return m;
            }
            return null;
        }

        // A method by name with no or one parameter (SendMessage, StartCoroutine by name).
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        // Runs a script method; an exception is logged and the frame goes on, as in Unity.
        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            LogHandler(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Awake once, then OnEnable if the component is enabled and its object active.
        internal static void Activate(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c.messages.Awake != null) Call(c, c.messages.Awake, null);
                if (c.destroyed) return;
            }
            Behaviour b = c as Behaviour;
            if (c.activeState || !ReferenceEquals(b, null) && !b.m_enabled || !c.m_gameObject.activeInHierarchy) return;
            c.activeState = true;
            if (c.messages.OnEnable != null) Call(c, c.messages.OnEnable, null);
        }

        internal static void Deactivate(Component c)
        {
            if (!c.activeState) return;
            c.activeState = false;
            if (c.messages.OnDisable != null) Call(c, c.messages.OnDisable, null);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (active)
            {
                if (suspend == 0) ActivateTree(go);
                return;
            }
            var list = new List<GameObject>();
            CollectActiveSelf(go, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    Deactivate(c);
                    if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
                }
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            var list = new List<GameObject>();
            CollectActiveSelf(go, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!g.activeInHierarchy) break;
                    Activate(c);
                }
            }
        }

        static void CollectActiveSelf(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                if (child.m_gameObject.m_activeSelf) CollectActiveSelf(child.m_gameObject, list);
        }

        internal static void QueueDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        // Destroys queued meanwhile (by OnDestroy) go in the same pass.
        static void ProcessDestroys()
        {
            for (int i = 0; i < pendingDestroys.Count; i++) DestroyNow(pendingDestroys[i]);
            pendingDestroys.Clear();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (!ReferenceEquals(go, null))
            {
                var list = new List<GameObject>();
                CollectAll(go, list);
                foreach (GameObject g in list)
                    foreach (Component c in g.components.ToArray()) Deactivate(c);
                foreach (GameObject g in list)
                    foreach (Component c in g.components.ToArray())
                        if (!c.destroyed) Kill(c);
                foreach (GameObject g in list) g.destroyed = true;
                Transform parent = go.transform.m_parent;
                if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (!ReferenceEquals(component, null))
            {
                Deactivate(component);
                Kill(component);
                component.m_gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        // OnDestroy if it woke, then the component is gone and its coroutines stop.
        static void Kill(Component c)
        {
            if (c.awoken && c.messages.OnDestroy != null) Call(c, c.messages.OnDestroy, null);
            c.destroyed = true;
            if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
        }

        static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) CollectAll(child.m_gameObject, list);
        }

        static void Compact()
        {
            gameObjects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }
    }
}
