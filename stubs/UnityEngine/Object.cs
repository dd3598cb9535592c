// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones the object with its children and components, as a prefab is cloned: public and
        /// serialized fields are copied, and references into the clone, listeners included, point at
        /// the clone. An active clone wakes at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = source.Copy(map);
            foreach (var pair in map.Where(p => p.Key is Component)) ((Component)pair.Value).CopyFields((Component)pair.Key, map);
            clone.name = source.name + "(Clone)";
            clone.transform.parent = null;
            clone.transform.position = source.transform.position;
            Engine.Add(clone);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Add(this);
        }

        GameObject() { }

        /// <summary>An empty copy of the tree, outside the scene, recording each copy in map.</summary>
        internal GameObject Copy(IDictionary<object, object> map)
        {
            var copy = new GameObject { name = name, tag = tag, active = active };
            map[this] = copy;
            foreach (var c in components)
            {
                var n = (Component)System.Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            copy.transform = (Transform)map[transform];
            foreach (var child in transform.children) child.gameObject.Copy(map);
            return copy;
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is Transform t) transform = t;
            Engine.Wake(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// Copies the public and serialized fields of a script, and every field of an engine
        /// component, pointing references found in map at their copies.
        /// </summary>
        internal void CopyFields(Component from, IDictionary<object, object> map)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Namespace?.StartsWith("UnityEngine") == true)
                        f.SetValue(this, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, IDictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var copy)) return copy;
            if (value is Events.UnityEvent e) return e.Copy(map);
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var items = (IList)System.Activator.CreateInstance(value.GetType());
                foreach (var item in list) items.Add(Remap(item, map));
                return items;
            }
            return value;
        }

        /// <summary>Called each time the component's object becomes active.</summary>
        internal virtual void OnActive() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    /// <summary>Keeps its position relative to its parent, so children move with it.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Vector3 local;

        public Transform parent { get; internal set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        /// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
