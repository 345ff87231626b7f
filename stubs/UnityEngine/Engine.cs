// A stand-in for the Unity engine: the world, its frame loop and scene loads, driven by a host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does around the scripts: the host registers scene set-ups, starts the first
    /// scene, feeds input and steps frames; nothing is drawn.
    /// </summary>
    public static partial class Engine
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> sceneSetups = new Dictionary<string, Action>();
        static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static bool loadingScene;
        static string pendingScene;

        /// <summary>Where every output line goes, already led by the unscaled time.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static int FrameCount { get; private set; }
        public static string SceneName { get; private set; }
        public static int SceneIndex => sceneNames.IndexOf(SceneName);
        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> Drawn = new List<string>();

        public static void Print(string line) => Output(string.Format("{0:F3} {1}", Time.realtimeSinceStartup, line));

        /// <summary>Empties the world and forgets the scenes, time, input and settings.</summary>
        public static void Reset()
        {
            foreach (GameObject go in world.ToList()) Remove(go);
            world.Clear();
            destroyQueue.Clear();
            frameActions.Clear();
            overlaps.Clear();
            sceneNames.Clear();
            sceneSetups.Clear();
            Drawn.Clear();
            pendingScene = SceneName = null;
            FrameCount = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            AudioListener.pause = false;
            Application.targetFrameRate = -1;
            Screen.width = 1920;
            Screen.height = 1080;
        }

        /// <summary>Scenes load by name, or by index in the order they were registered.</summary>
        public static void RegisterScene(string name, Action setup)
        {
            sceneNames.Add(name);
            sceneSetups[name] = setup;
        }

        internal static string SceneAt(int index) => sceneNames[index];

        public static void StartGame() => Load(sceneNames[0]);

        internal static void RequestLoad(string name)
        {
            if (!sceneSetups.ContainsKey(name)) throw new ArgumentException("No scene set-up named " + name);
            pendingScene = name;
        }

        static void Load(string name)
        {
            foreach (GameObject go in world.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Remove(go);
            SceneName = name;
            Print("load " + name);
            int first = world.Count;
            loadingScene = true;
            try { sceneSetups[name](); }
            finally { loadingScene = false; }
            foreach (GameObject go in world.Skip(first).Where(g => g.transform.parent == null).ToList())
                if (!go.destroyed && go.activeInHierarchy) ActiveChanged(go, true);
        }

        /// <summary>Takes an object and its children out of the world: it becomes a prefab to copy.</summary>
        public static T MakePrefab<T>(T go) where T : Object
        {
            foreach (GameObject g in Tree((go as GameObject) ?? (go as Component).gameObject))
            {
                world.Remove(g);
                g.registered = false;
            }
            return go;
        }

        internal static void Register(GameObject go)
        {
            world.Add(go);
            go.registered = true;
        }

        internal static bool IsLive(GameObject go) => go.registered && !go.destroyed && !loadingScene;

        internal static GameObject Find(Func<GameObject, bool> match) => world.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && match(g));

        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => world.Where(g => !g.destroyed);

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        static IEnumerable<Behaviour> ActiveBehaviours() =>
            world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is Behaviour b) || go.destroyed) continue;
                if (active) Enable(b);
                else
                {
                    Send(b, "OnDisable");
                    (b as MonoBehaviour)?.StopAll();
                }
            }
            foreach (Transform child in go.transform.children.ToList()) ActiveChanged(child.gameObject, active);
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly);
            return methods[(type, name)] = found;
        }

        static void Send(Behaviour b, string message, params object[] args)
        {
            if (!(b is MonoBehaviour)) return;
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Calls the method on every component of the object that has it, as an animation event would.</summary>
        public static void SendMessage(GameObject go, string message)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Send(b, message);
        }

        /// <summary>OnApplicationPause to the scene's active components.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Behaviour b in ActiveBehaviours()) Send(b, "OnApplicationPause", paused);
        }

        internal static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext() || c.stopped)
            {
                c.stopped = true;
                c.owner.coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays a coroutine; any other yielded value, such as a nested
            // coroutine or WaitForEndOfFrame, resumes it in the next frame, whereas Unity waits
            // for the nested coroutine to finish or for the end of the frame.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
        }

        static readonly List<Action> frameActions = new List<Action>();

        /// <summary>Runs the action in the next frame before the scripts' Update, as the event system would.</summary>
        public static void Do(Action action) => frameActions.Add(action);

        public static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        /// <summary>One frame of 1/targetFrameRate seconds (60 when unset).</summary>
        public static void Step()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            Input.BeginFrame();
            MovePhysics();

            foreach (Behaviour b in ActiveBehaviours().Where(b => !b.started))
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (Action action in frameActions.ToList()) action();
            frameActions.Clear();
            foreach (Behaviour b in ActiveBehaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");

            foreach (MonoBehaviour mb in ActiveBehaviours().OfType<MonoBehaviour>())
                foreach (RepeatingInvoke inv in mb.invokes.ToList())
                    while (!mb.destroyed && inv.method != null && Time.time >= inv.next)
                    {
                        inv.next += inv.rate;
                        inv.method.Invoke(mb, null);
                    }

            foreach (Coroutine c in world.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).SelectMany(m => m.coroutines).ToList())
                if (!c.stopped && !c.owner.destroyed && c.startFrame != FrameCount && Time.time >= c.resumeAt) Advance(c);

            foreach (Behaviour b in ActiveBehaviours())
                if (b is Animator a && a.enabled) a.Tick(Time.deltaTime);

            foreach (AudioSource s in world.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<AudioSource>()).ToList())
                s.Tick(Time.unscaledDeltaTime);

            Drawn.Clear();
            foreach (Behaviour b in ActiveBehaviours())
                if (b.enabled && !b.destroyed) Send(b, "OnGUI");

            foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                if (d.target is GameObject go) Remove(go);
                else if (d.target is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        internal static void QueueDestroy(Object target, float time) => destroyQueue.Add((target, time));

        /// <summary>
        /// Destroying here sends no OnDisable or OnDestroy to the removed objects or their
        /// components, and neither does a scene load, which removes objects the same way; Unity
        /// sends both messages.
        /// </summary>
        static void Remove(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject go in Tree(root).ToList())
            {
                go.destroyed = true;
                world.Remove(go);
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    (c as MonoBehaviour)?.StopAll();
                    (c as MonoBehaviour)?.invokes.Clear();
                }
            }
        }

        /// <summary>
        /// Bodies move once a frame by velocity times scaled deltaTime, with no gravity, forces or
        /// collision response, whereas Unity moves them in its fixed physics steps.
        /// </summary>
        static void MovePhysics()
        {
            foreach (Rigidbody rb in world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (rb.velocity.x != 0f || rb.velocity.y != 0f || rb.velocity.z != 0f)
                    rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;

            var colliders = world.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
            // Only OnTriggerEnter is sent, only to the trigger's own object, and only when the
            // other collider's object has a Rigidbody; Unity also sends it to the other object,
            // sends OnTriggerStay and OnTriggerExit, and accepts the Rigidbody on either side.
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => c != trigger && c.gameObject.GetComponent<Rigidbody>() != null))
                {
                    bool touching = trigger.bounds.Intersects(other.bounds);
                    if (!touching) overlaps.Remove((trigger, other));
                    else if (overlaps.Add((trigger, other)))
                        foreach (Behaviour b in trigger.gameObject.components.OfType<Behaviour>().ToList()) Send(b, "OnTriggerEnter", other);
                }
        }

        /// <summary>
        /// Copies an object with its children and components: references into the copied hierarchy
        /// point at the copies, others stay; each renderer gets its own material.
        /// </summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                // Scripts are added without their Awake; it comes once the fields are copied.
                Component cc;
                if (c is Transform) cc = c.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(c.GetType());
                else
                {
                    cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
                map[c] = cc;
            }
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Material m) v = new Material(m);
                    f.SetValue(to, v);
                }
        }
    }
}
