// Stands in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only the object's own components are copied, member by member; unlike Unity, its child
        /// objects are not cloned.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.position = position;
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is Behaviour b) b.awoken = b.started = false;
                clone.components.Add(copy);
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Takes only a GameObject, so a component passed here fails the cast, where Unity
            // would remove just that component.
            Engine.destroyed.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components<T>().FirstOrDefault();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string tag) { return this.tag == tag; }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Awake waits for the next Engine.Frame here; Unity calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(o => o.name == name); }
        public static GameObject FindWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Run(new Engine.Coroutine { owner = this, routine = routine }); }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPosition;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { Vector3 p = parent == null ? new Vector3(0, 0, 0) : parent.position; return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z); }
            set { Vector3 p = parent == null ? new Vector3(0, 0, 0) : parent.position; localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z); }
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }
}
