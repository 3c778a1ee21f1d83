// Stand-in for the Unity engine (UnityEngine.dll), written from this game's calls: the scene's
// objects and components, and the host's part that sends MonoBehaviour messages and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>Copies a GameObject's whole hierarchy and components; fields that point inside
        /// the original point inside the copy. The copy then gets Awake and OnEnable.</summary>
        public static Object Instantiate(Object original) {
            // Only a GameObject can be copied; the cast throws for a component, which Unity's
            // Instantiate accepts. The copy also keeps the original's name, where Unity adds
            // "(Clone)".
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = ((GameObject)original).CloneTree(null, map);
            foreach (KeyValuePair<object, object> pair in map) {
                // Every field but readonly ones is copied, private and unserialized ones included,
                // while Unity copies only serialized fields.
                if (pair.Key is Component && !(pair.Key is Transform)) Engine.CopyFields(pair.Key, pair.Value, map);
            }
            copy.Refresh();
            return copy;
        }

        public static void Destroy(Object obj) {
            // Destruction happens at once: the object is deactivated, detached and dropped from
            // the lookup list, where Unity waits for the end of the frame. A component passed in
            // makes the cast throw.
            GameObject target = (GameObject)obj;
            target.SetActive(false);
            target.transform.SetParent(null);
            foreach (GameObject each in target.Tree()) GameObject.all.Remove(each);
        }

        public static T FindObjectOfType<T>() where T : Object {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component {
        bool awoken, started, live;

        internal void Refresh() {
            bool on = gameObject.activeInHierarchy;
            if (on == live) return;
            live = on;
            if (on) {
                Engine.live.Add(this);
                if (!awoken) { awoken = true; Engine.Call(this, "Awake"); }
                Engine.Call(this, "OnEnable");
            } else {
                Engine.live.Remove(this);
                Engine.Call(this, "OnDisable");
            }
        }

        internal void Tick() {
            if (!live) return;
            if (!started) { started = true; Engine.Call(this, "Start"); }
            Engine.Call(this, "Update");
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            Refresh();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value) {
            activeSelf = value;
            Refresh();
        }

        /// <summary>
        /// Matches the exact name only; unlike Unity, a path with slashes finds nothing.
        /// </summary>
        public static GameObject Find(string name) {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToArray()) {
                // A component without the method is skipped silently, where Unity by default
                // reports a missing receiver as an error. Engine.Call takes the first method with
                // the same parameter count, whatever its parameter types.
                Engine.Call(component, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
        }

        internal void Refresh() {
            foreach (Component component in components.ToArray()) (component as MonoBehaviour)?.Refresh();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal IEnumerable<GameObject> Tree() {
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map) {
            GameObject copy = new GameObject(name);
            copy.activeSelf = parent == null ? false : activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Where(c => !(c is Transform))) {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            if (parent == null) copy.activeSelf = activeSelf;
            return copy;
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>World position: the parents' positions added up (rotation and scale left out).</summary>
        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent) {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Adds each angle to the Euler angles and wraps it to 0–360, where Unity composes the
        /// rotations as quaternions.
        /// </summary>
        public void Rotate(float x, float y, float z) {
            Vector3 e = localEulerAngles;
            localEulerAngles = new Vector3(Mathf.Repeat(e.x + x, 360f), Mathf.Repeat(e.y + y, 360f), Mathf.Repeat(e.z + z, 360f));
        }
    }

    /// <summary>The host's part: the messages the engine sends to MonoBehaviours, one frame at a time.</summary>
    public static class Engine {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        /// <summary>Runs one frame of the given length: Time advances by dt × timeScale, then each
        /// enabled MonoBehaviour gets Start (before its first Update) and Update.</summary>
        public static void Frame(float dt) {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in live.ToArray()) behaviour.Tick();
        }

        /// <summary>The app leaving (true) or coming back (false).</summary>
        public static void ApplicationPause(bool paused) {
            foreach (MonoBehaviour behaviour in live.ToArray()) Call(behaviour, "OnApplicationPause", paused);
        }

        /// <summary>Unloads every object and resets the clock, as a fresh scene load would.</summary>
        public static void Reset() {
            foreach (GameObject each in GameObject.all.ToArray()) if (each.transform.parent == null) Object.Destroy(each);
            GameObject.all.Clear();
            live.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
        }

        internal static void Call(object target, string methodName, params object[] args) {
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method != null) { method.Invoke(target, args); return; }
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map) {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!field.IsInitOnly) field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map) {
            if (value is Array array && !(value is string)) {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            object mapped;
            return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
        }
    }
}
