// Stand-in for the Unity engine's object model (UnityEngine): objects, components, transforms and
// the script lifecycle, only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike UnityEngine.Object, this class overrides neither == nor the bool conversion, so a
    /// component the host has marked destroyed still compares unequal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.LiveObjects())
                foreach (Component c in go.components)
                    if (c is T found)
                        return found;
            return null;
        }

        /// <summary>
        /// Gives the short type name, as in "Player (Transform)", where Unity's Object.ToString
        /// writes the full name, as in "Player (UnityEngine.Transform)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// Copies an object and its children into the active scene, then wakes the copy. Like the
        /// engine, it copies the scripts' public fields, pointing references within the copied
        /// hierarchy at their copies; the scripts' private fields start anew.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        /// <summary>As Instantiate, with prepare run on the copy before it wakes.</summary>
        internal static GameObject Instantiate(GameObject original, Action<GameObject> prepare)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            if (prepare != null) prepare(copy);
            Host.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.parent = parent;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            for (int i = 1; i < original.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(original.components[i].GetType(), true);
                c.gameObject = copy;
                copy.components.Add(c);
                map[original.components[i]] = c;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineOwn = t.Assembly == typeof(Object).Assembly;
                    // Public fields are copied whatever their type, by reference unless remapped,
                    // and private fields of game scripts are always skipped; Unity copies only
                    // serializable fields, including private ones marked SerializeField.
                    if (f.IsNotSerialized || (!f.IsPublic && !engineOwn)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object copy;
            if (value != null && map.TryGetValue(value, out copy)) return copy;
            // A mesh is duplicated and a material is replaced by a new one that holds only its
            // color, whereas Unity's Instantiate leaves references to meshes and materials outside
            // the copied hierarchy pointing at the same objects.
            if (value is Mesh mesh) return mesh.Copy();
            if (value is Material material) return new Material { color = material.color };
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++)
                    result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal Scene scene;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene = Host.SceneForNewObject();
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active) return false;
                Transform parent = transform.parent;
                return parent != null ? parent.gameObject.activeInHierarchy : scene != null && scene.isLoaded;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value)
            {
                List<Behaviour> live = Host.LiveBehaviours(this);
                active = false;
                foreach (Behaviour b in live)
                    b.Deactivate();
                Host.StopCoroutines(this);
            }
            else
            {
                active = true;
                if (activeInHierarchy)
                    Host.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!Host.Building && activeInHierarchy)
                Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T match)
                    found.Add(match);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : class
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T match)
                    found.Add(match);
            foreach (Transform child in t)
                Collect(child, found);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal bool awake, destroyed;
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        /// <summary>True between the OnEnable and the OnDisable that the lifecycle delivered.</summary>
        [NonSerialized] internal bool live;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!value && live)
                    Deactivate();
                else if (value && awake && !live && gameObject.activeInHierarchy)
                    Activate();
            }
        }

        internal void Activate()
        {
            live = true;
            Host.Send(this, "OnEnable");
        }

        internal void Deactivate()
        {
            live = false;
            Host.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time);
        }

        /// <summary>
        /// Returns the host's pending record, not a Coroutine. The host waits out a WaitForSeconds
        /// and waits one frame for any other yielded value, so yielding a nested coroutine does not
        /// wait for it to finish as it does in Unity.
        /// </summary>
        public object StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting parent keeps the local values, so the world position moves with the new
            // parent; in Unity this setter keeps the world position, as SetParent(p, true) does.
            set { SetParent(value); }
        }

        /// <summary>Keeps the local values, as SetParent(p, false) does.</summary>
        void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
                gameObject.scene = value.gameObject.scene;
            }
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
            set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Turns by Euler angles in degrees around the local axes.</summary>
        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * Quaternion.Euler(x, y, z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform != null ? parentTransform.TransformPoint(inParent) : inParent;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        /// <summary>World to local direction; scale does not change it.</summary>
        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == other) return true;
            return false;
        }

        /// <summary>Finds a descendant by a slash-separated path of names.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }
}
