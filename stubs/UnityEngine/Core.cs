// Stand-in for the Unity engine (UnityEngine), not the engine: objects, game objects, components and
// transforms, with Instantiate copying serialized fields as Unity's serializer does.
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
        internal bool destroyed;

        /// <summary>Clones the hierarchy under parent; public and [SerializeField] fields are copied, pointing into the clone where they pointed into the original.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var clone = Copy(original, parent, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                        var value = field.GetValue(pair.Key);
                        // Fields pointing outside the cloned hierarchy keep the same object here,
                        // so a List field is shared by original and clone, whereas Unity's
                        // serializer gives the clone its own copy of a serializable list.
                        field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var copy) ? copy : value);
                    }
                }
            }
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform))) map[component] = copy.AddComponent(component.GetType());
            foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Destroys a game object and its children at once, calling OnDestroy on each component.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction here is immediate, while Unity's Destroy delays the actual destruction
            // until after the current frame's update loop.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                foreach (var child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var component in gameObject.components)
                {
                    component.destroyed = true;
                    Player.Call(component, "OnDestroy");
                }
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        static int _count;
        internal readonly int id = ++_count;
        internal readonly List<Component> components = new List<Component>();
        internal readonly string scene = Player.building;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            if (scene != null) Player.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A null parent only detaches: scene roots are the objects that a scene's builder makes.</summary>
        public void SetParent(Transform value)
        {
            if (parent != null) parent.children.Remove(this);
            else Player.roots.Remove(gameObject);
            parent = value;
            value?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
    }

    /// <summary>A running coroutine: yield null waits a frame, WaitForSeconds game time, a nested IEnumerator runs to its end.</summary>
    public class Coroutine
    {
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        float _resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        /// <summary>Runs to the next wait; false once it has ended or its owner is destroyed.</summary>
        internal bool Step()
        {
            // Only destruction of the owner ends the coroutine here; in Unity, deactivating the
            // owner's game object also stops its coroutines.
            if (_owner != null && _owner.destroyed) return false;
            if (Time.time < _resumeAt) return true;
            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                if (!top.MoveNext()) _stack.Pop();
                else if (top.Current is IEnumerator nested) _stack.Push(nested);
                else
                {
                    if (top.Current is WaitForSeconds wait) _resumeAt = Time.time + wait.seconds;
                    return true;
                }
            }
            return false;
        }
    }
}
