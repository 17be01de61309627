// Part of a plain stand-in for the Unity engine (see README): objects, components and scripts,
// written from what the scripts in src/ call. No rendering, physics simulation or animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        // A destroyed or missing object is false and equals null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones the whole hierarchy; references inside it point at the clone's own objects, others
        /// stay. Scripts keep only their public fields, as serialization does. The clone wakes at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Unity also clones a lone component; here anything that isn't a GameObject fails this
            // cast with an InvalidCastException.
            var clone = CloneTree((GameObject)original, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component))
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            clone.transform.parentTransform = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var script in map.Values.OfType<MonoBehaviour>().ToList())
                Engine.Awake(script);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            foreach (var c in source.components)
                map[c] = c is Transform ? go.transform : go.AddComponent(c.GetType());
            foreach (var child in source.transform.children)
                go.transform.children.Add(CloneTree(child.gameObject, map).transform);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy))
                return copy;
            if (value is Array array)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            return value;
        }

        /// <summary>Removes the object at the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal bool active = true, keep;
        [NonSerialized] internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Unity runs OnEnable or OnDisable on the object's scripts when this changes; the stub
        /// only flips the flag, which activeInHierarchy and the Find methods then read.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Unlike Unity, adding a script here doesn't run its Awake; Instantiate wakes cloned
            // scripts itself after their fields are copied.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        /// <summary>Engine part: the host's inspector lists an object's components with it.</summary>
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        /// <summary>
        /// Unity skips inactive objects here by default; this search takes the object itself first,
        /// then each child in order, active or not.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>Calls the named method on each script of this object, enabled or not.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            var received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(script, methodName, value);
            // Unity reports a message without a receiver as an error by default; the stub only
            // writes this line to the console.
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Unity's Find also takes a slash-separated path; this matches the exact name only. The
        /// tag search gives null for any tag, where Unity throws for a tag that isn't defined.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Runs the routine at once to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        /// <summary>Stops that same enumerator only.</summary>
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(routine);
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation; the child then follows it.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
