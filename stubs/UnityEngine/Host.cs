// Stand-in for the Unity player's loop (UnityEngine): the host-facing part that the start and the
// tests call to register and load scenes, run frames, send input and read what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public int frame;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, string[]> sceneAtlases = new Dictionary<string, string[]>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Pending> invokes = new List<Pending>();
        static List<Pending> routines = new List<Pending>();
        static Scene active = new Scene { name = "", buildIndex = -1, isLoaded = true };
        static Scene building;
        static string requested;
        static Action loaded;
        static int frameCount;
        static bool buildingAsset;

        /// <summary>Runs once a frame after the scripts' Update, for the packages' running operations.</summary>
        internal static event Action Tick;

        /// <summary>Raised with the scene's name once a scene has loaded and woken.</summary>
        internal static event Action<string> SceneLoaded;

        internal static bool Building { get { return building != null; } }
        internal static Scene ActiveScene { get { return active; } }
        internal static InputField Focused { get; private set; }

        /// <summary>What the last OnGUI pass drew, in order.</summary>
        public static List<GuiControl> Controls { get; private set; } = new List<GuiControl>();

        /// <summary>Points saved preferences at this file.</summary>
        public static string PrefsFile { get { return PlayerPrefs.File; } set { PlayerPrefs.File = value; } }

        /// <summary>
        /// Adds a scene at the next build index; build makes its objects. Once they are awake, the
        /// sprite atlases that the scene's UI uses are requested through SpriteAtlasManager.
        /// </summary>
        public static void RegisterScene(string name, Action build, params string[] atlases)
        {
            if (!builders.ContainsKey(name)) buildOrder.Add(name);
            builders[name] = build;
            sceneAtlases[name] = atlases;
        }

        /// <summary>The atlases bound in the loaded scene, by tag.</summary>
        public static Dictionary<string, U2D.SpriteAtlas> BoundAtlases { get; } = new Dictionary<string, U2D.SpriteAtlas>();

        /// <summary>Makes an asset, such as a prefab: its objects belong to no scene and never wake.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = false; }
        }

        public static void AddResource(string name, Object asset) { Resources.assets[name] = asset; }

        /// <summary>Forgets every object, scene and pending call, and starts the clock anew.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.scene = null;
            objects.Clear();
            buildOrder.Clear();
            builders.Clear();
            Resources.assets.Clear();
            AddressableAssets.Catalogue.Clear();
            PhotonNetwork.Reset();
            invokes.Clear();
            routines.Clear();
            Input.held.Clear();
            Input.released.Clear();
            active = new Scene { name = "", buildIndex = -1, isLoaded = true };
            requested = null;
            loaded = null;
            Tick = null;
            BoundAtlases.Clear();
            Focused = null;
            Controls = new List<GuiControl>();
            GUI.clickText = GUI.typeLabel = null;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        /// <summary>Unloads the loaded scenes and builds this one, as a Single load does.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' is not in the build."); return; }
            foreach (GameObject go in objects.ToArray())
                if (go.scene != null && go.transform.parent == null) Unload(go);
            active.isLoaded = false;
            active = new Scene { name = name, buildIndex = buildOrder.IndexOf(name), isLoaded = true };
            building = active;
            try { builders[name](); }
            finally { building = null; }
            foreach (GameObject go in objects.ToArray())
                if (go.scene == active && go.transform.parent == null) Wake(go);
            BoundAtlases.Clear();
            foreach (string tag in sceneAtlases[name])
                U2D.SpriteAtlasManager.Request(tag, atlas => { if (atlas != null) BoundAtlases[tag] = atlas; });
            if (SceneLoaded != null) SceneLoaded(name);
        }

        /// <summary>Loads the scene at the end of the frame, then calls done.</summary>
        internal static void RequestLoad(string name, Action done = null)
        {
            requested = name;
            loaded = done;
        }

        static void Unload(GameObject go)
        {
            foreach (Behaviour b in LiveBehaviours(go)) b.Deactivate();
            StopCoroutines(go);
            ForSubtree(go, o =>
            {
                foreach (Component c in o.components)
                    c.destroyed = true;
                objects.Remove(o);
                o.scene = null;
            });
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        public static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode k in keys) Input.held.Add(k);
        }

        /// <summary>GetKeyUp sees these keys during the next frame.</summary>
        public static void Release(params KeyCode[] keys)
        {
            foreach (KeyCode k in keys) { Input.held.Remove(k); Input.released.Add(k); }
        }

        /// <summary>Clicks the nth button or toggle with this text in the next OnGUI pass.</summary>
        public static void Click(string text, int n = 1)
        {
            GUI.clickText = text;
            GUI.clickIndex = n;
        }

        /// <summary>Types text into the text field drawn right after the label with this text.</summary>
        public static void Type(string label, string text)
        {
            GUI.typeLabel = label;
            GUI.typeText = text;
        }

        public static void Focus(InputField field) { Focused = field; }

        /// <summary>Sends OnCollisionEnter to the object's active scripts.</summary>
        public static void Collide(GameObject target, Collision collision)
        {
            foreach (Component c in target.components.ToArray())
                if (c is Behaviour b && b.live) Send(c, "OnCollisionEnter", collision);
        }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, cameras, OnGUI, then a requested load.</summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (MonoBehaviour m in LiveScripts())
                if (m.live && !m.started) { m.started = true; Send(m, "Start"); }
            foreach (MonoBehaviour m in LiveScripts())
                if (m.live && m.started) Send(m, "Update");
            if (Tick != null) Tick();

            foreach (Pending p in invokes.ToArray())
                if (p.due <= Time.time && invokes.Remove(p) && !p.owner.destroyed) Send(p.owner, p.method);
            foreach (Pending p in routines.ToArray())
                if (p.frame < frameCount && p.due <= Time.time && routines.Remove(p)) Step(p);

            foreach (GameObject go in LiveObjects())
            {
                Camera cam = go.GetComponent<Camera>();
                if (cam == null || !cam.live) continue;
                foreach (Component c in go.components.ToArray()) Send(c, "OnPreCull");
                foreach (Component c in go.components.ToArray()) Send(c, "OnPostRender");
            }

            GUI.drawn = new List<GuiControl>();
            foreach (MonoBehaviour m in LiveScripts())
                if (m.live && m.started && Find(m.GetType(), "OnGUI") != null)
                {
                    GUI.changed = false;
                    Send(m, "OnGUI");
                }
            Controls = GUI.drawn;
            GUI.clickText = GUI.typeLabel = null;
            GUI.clickSeen = 0;

            Input.released.Clear();
            if (requested != null)
            {
                string name = requested;
                Action done = loaded;
                requested = null;
                loaded = null;
                LoadScene(name);
                if (done != null) done();
            }
        }

        /// <summary>Runs frames of deltaTime until this many seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int frames = (int)Math.Round(seconds / deltaTime); frames > 0; frames--) RunFrame(deltaTime);
        }

        internal static Scene SceneForNewObject() { return buildingAsset ? null : building ?? active; }
        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>The objects that are active in a loaded scene, in creation order.</summary>
        public static List<GameObject> LiveObjects()
        {
            return objects.FindAll(go => go.scene != null && go.activeInHierarchy);
        }

        static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) scripts.Add(m);
            return scripts;
        }

        static void ForSubtree(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform) ForSubtree(child.gameObject, action);
        }

        internal static List<Behaviour> LiveBehaviours(GameObject go)
        {
            List<Behaviour> live = new List<Behaviour>();
            ForSubtree(go, o =>
            {
                foreach (Component c in o.components)
                    if (c is Behaviour b && b.live) live.Add(b);
            });
            return live;
        }

        /// <summary>Awake, then OnEnable if enabled, for what is active; OnEnable for what comes back.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.awake)
                {
                    c.awake = true;
                    Send(c, "Awake");
                }
                if (c is Behaviour b && b.enabled && !b.live && go.activeInHierarchy) b.Activate();
            }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static void StopCoroutines(GameObject go)
        {
            routines.RemoveAll(p => p.owner.transform.IsChildOf(go.transform));
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = Time.time + delay });
        }

        internal static object StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Pending p = new Pending { owner = owner, routine = routine };
            Step(p);
            return p;
        }

        static void Step(Pending p)
        {
            if (p.owner.destroyed || !p.routine.MoveNext()) return;
            WaitForSeconds wait = p.routine.Current as WaitForSeconds;
            p.due = wait != null ? Time.time + wait.seconds : 0;
            p.frame = frameCount;
            routines.Add(p);
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { found = mi; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the method by name on every script of the active objects.</summary>
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (c.awake) Send(c, name, args);
        }

        /// <summary>Calls a script's method by name, at any access level, as the engine's messages do.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo mi = Find(c.GetType(), name);
            if (mi == null) return;
            try
            {
                mi.Invoke(c, mi.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
