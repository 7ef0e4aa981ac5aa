// Stand-in for Unity's engine core (UnityEngine): objects, components, the lifecycle, coroutines, invokes,
// Resources and the frame loop, enough for the game's scripts to run outside Unity. It leaves out rendering,
// physics, real input devices, scenes on disk and prefab files: the host (tests, example) builds the objects
// in code, hands taps and drags to the scripts' handlers and steps frames through Host.
// Transforms compose positions by translation only; rotation and scale are kept per object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
    public class Object {
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }
        internal virtual bool Dead { get { return false; } }

        static bool IsNull(Object o) { return o is null || o.Dead; }
        public static bool operator ==(Object a, Object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name here; Unity's ToString adds the type in brackets, such as Cube
        /// (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Builds a fresh copy of a prefab (Resources.Load), named "name(Clone)".</summary>
        public static Object Instantiate(Object original) {
            // Only prefabs from Resources.Load or Host.RegisterPrefab can be copied here, and each
            // copy is built afresh by the prefab's builder; Unity clones any object, scene objects
            // and components included.
            GameObject prefab = original as GameObject;
            if (prefab is null || prefab.build == null)
                throw new NotSupportedException("The stand-in instantiates prefabs only");
            GameObject clone;
            Host.suspend++;
            try { clone = prefab.build(); }
            finally { Host.suspend--; }
            clone.name = prefab.name + "(Clone)";
            Host.WakeAll();
            return clone;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
        /// <summary>Destroyed at the end of the frame, with OnDisable and OnDestroy.</summary>
        public static void Destroy(Object obj) {
            if (obj) Host.destroyQueue.Add(obj);
        }
        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in Host.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> build;
        internal bool dead;
        bool active = true;
        /// <summary>
        /// Takes any string here; Unity throws when a tag that has not been defined in the project
        /// is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) {
            this.name = name;
            // Every object gets a RectTransform as its transform here; in Unity a new GameObject
            // has a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            Host.objects.Add(this);
        }
        internal GameObject(string name, Func<GameObject> build) {
            this.name = name;
            this.build = build;
            components.Add(new RectTransform { gameObject = this });
        }
        internal override bool Dead { get { return dead; } }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return !dead && build == null && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Host.Fill(c);
            components.Add(c);
            if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
            if (c is Behaviour b && Host.suspend == 0 && !dead) b.Sync(activeInHierarchy);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInParent<T>() {
            // Inactive objects are searched too here; Unity's GetComponentInParent, by default,
            // returns only components on active objects.
            for (Transform t = transform; !(t is null); t = t.parent) {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        /// <summary>Calls the method of that name, at any accessibility, on every script of the object.</summary>
        public void SendMessage(string methodName, object value) {
            // A missing method is skipped silently here; Unity's SendMessage, with its default
            // option, logs an error when no script has a receiver.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                Host.Call(mb, methodName, value);
        }
        public static GameObject Find(string name) {
            // Matches the whole name only; Unity also accepts a path such as a/b through the
            // hierarchy.
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        internal bool removed;
        internal override bool Dead { get { return removed || gameObject is null || gameObject.dead; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Transform : Component {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return _parent; } }
        public Vector3 position {
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }
        public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return _parent is null ? this : _parent.root; } }
        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 world = position;
            if (!(_parent is null)) _parent.children.Remove(this);
            _parent = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            Host.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        /// <summary>
        /// Simply localPosition here; in Unity the anchored position is measured from the anchors'
        /// reference point, so it differs from localPosition unless that point sits at the parent's
        /// pivot.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        /// <summary>Bottom-left, top-left, top-right, bottom-right, around the centred rectangle.</summary>
        public void GetWorldCorners(Vector3[] corners) {
            Vector3 p = position;
            float w = sizeDelta.x * localScale.x / 2, h = sizeDelta.y * localScale.y / 2;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public class Behaviour : Component {
        bool _enabled = true;
        public bool enabled {
            get { return _enabled; }
            set { _enabled = value; if (gameObject) Host.Refresh(gameObject); }
        }
        internal virtual void Sync(bool active) { }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
        internal void Step() {
            if (!routine.MoveNext()) { done = true; return; }
            resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays beyond the next frame; a yielded Coroutine, IEnumerator
            // or WaitForEndOfFrame just waits one frame here, whereas Unity waits for the nested
            // routine to finish or for the frame's end.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Time.now + wait.seconds;
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, live, started;

        /// <summary>Awake once the object is active, OnEnable/OnDisable as it becomes live or not.</summary>
        internal override void Sync(bool active) {
            if (active && !awoken) { awoken = true; Host.Call(this, "Awake"); }
            bool on = active && enabled && !Dead;
            if (on && !live) {
                live = true;
                Host.Call(this, "OnEnable");
                if (!started) Host.pendingStarts.Add(this);
            }
            else if (!on && live) {
                live = false;
                Host.Call(this, "OnDisable");
            }
            if (!active) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }
        public void StopAllCoroutines() {
            foreach (Coroutine c in Host.coroutines)
                if (c.owner == (object)this) c.done = true;
        }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.now + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) {
            foreach (Host.Invocation i in Host.invokes)
                if (i.owner == (object)this && i.method == methodName) i.cancelled = true;
        }
        public bool IsInvoking(string methodName) {
            return Host.invokes.Any(i => i.owner == (object)this && i.method == methodName && !i.cancelled);
        }
    }

    public static class Resources {
        /// <summary>The prefab the host registered under that path, or a blank placeholder prefab.</summary>
        public static Object Load(string path) {
            GameObject prefab;
            if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
            // An unknown path yields a blank prefab named after its last segment here; Unity's
            // Resources.Load returns null when nothing is found.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            return new GameObject(name, () => new GameObject(name));
        }
        /// <summary>
        /// The type is ignored here; Unity returns only an asset of that type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) { return Load(path); }
        /// <summary>
        /// Does nothing here; Unity unloads assets that are no longer referenced and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>
    /// Not Unity's API: the host's side of the engine. It runs frames, registers prefab builders and resets
    /// the scene between runs; Log keeps every Debug.Log line.
    /// </summary>
    public static class Host {
        internal class Invocation {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float repeat;
            internal bool cancelled;
        }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int suspend;
        public static readonly List<string> Log = new List<string>();

        /// <summary>Registers what Resources.Load(path) returns; Instantiate runs build for each copy.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) {
            prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build);
        }

        /// <summary>One frame: pending Starts, Updates, coroutines, invokes, tweens, then destroys.</summary>
        public static void Frame(float seconds = 0.02f) {
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            while (pendingStarts.Count > 0) {
                MonoBehaviour[] starting = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour mb in starting)
                    if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
            }
            // Only Start and Update are called by this loop; Unity also calls FixedUpdate,
            // LateUpdate and other per-frame messages.
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.Dead) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.done) continue;
                if (c.owner.Dead || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (Time.frameCount >= c.resumeFrame && Time.now + 1e-6 >= c.resumeAt) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray()) {
                while (!i.cancelled && Time.now + 1e-6 >= i.at) {
                    if (i.owner.Dead) { i.cancelled = true; break; }
                    if (i.repeat > 0) i.at += i.repeat; else i.cancelled = true;
                    Call(i.owner, i.method);
                }
            }
            invokes.RemoveAll(i => i.cancelled);
            LeanTween.Update(Time.deltaTime);
            while (destroyQueue.Count > 0) {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        /// <summary>Frames of the given length until that many seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f) {
            for (double t = frame; t <= seconds + 1e-6; t += frame) Frame(frame);
        }

        /// <summary>An empty scene, clock, prefab list, tween list, store and log; PlayerPrefs re-read from file.</summary>
        public static void Reset() {
            foreach (GameObject go in objects) go.dead = true;
            objects.Clear(); behaviours.Clear(); pendingStarts.Clear(); coroutines.Clear();
            invokes.Clear(); destroyQueue.Clear(); prefabs.Clear(); Log.Clear();
            suspend = 0;
            Time.now = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            Input.mousePosition = Vector3.zero;
            AudioListener.volume = 1;
            LeanTween.tweens.Clear();
            Store.AppStore.paid.Clear();
            PlayerPrefs.values = null;
        }

        static void DestroyNow(Object obj) {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go is null) {
                Component c = (Component)obj;
                Disable(c);
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.removed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> tree = Subtree(go);
            foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) Disable(c);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            foreach (GameObject g in tree) {
                g.dead = true;
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == (object)g);
            }
            go.transform.SetParent(null, true);
        }

        static void Disable(Component c) {
            if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
        }

        static List<GameObject> Subtree(GameObject root) {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
            return list;
        }

        internal static void Refresh(GameObject root) {
            if (suspend > 0 || root.build != null || root.dead) return;
            foreach (GameObject g in Subtree(root)) {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour b) b.Sync(active);
            }
        }

        internal static void WakeAll() {
            if (suspend > 0) return;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null) Refresh(go);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name at any accessibility, the most derived declaration first.</summary>
        internal static object Call(object target, string name, params object[] args) {
            Type type = target.GetType();
            MethodInfo method;
            if (!methods.TryGetValue((type, name + args.Length), out method)) {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name + args.Length)] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>As Unity's serializer: a null serialized array, string or [Serializable] class field gets an empty value.</summary>
        internal static void Fill(object target) {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(string)) f.SetValue(target, string.Empty);
                    else if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false)
                             && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)) {
                        object value = Activator.CreateInstance(ft);
                        Fill(value);
                        f.SetValue(target, value);
                    }
                }
            }
        }
    }
}
