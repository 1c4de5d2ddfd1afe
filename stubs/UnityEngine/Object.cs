// Stand-in for the Unity engine (not Unity itself): objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The copy keeps the original name and its components are member-by-member copies, unlike
        /// Unity, which appends (Clone) to the name and points references inside the copied
        /// hierarchy at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Copy(null);
        }

        internal virtual Object Copy(Transform parent)
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(GameObject obj)
        {
            Player.destroyed.Add(obj);
        }

        public static void DontDestroyOnLoad(Component obj)
        {
            Player.Root(obj.transform).gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Awake waits for the next Player.Step here, unlike Unity, which calls it at once on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal override Object Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
            {
                Component clone = (Component)component.Copy(null);
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            KeyValuePair<MonoBehaviour, IEnumerator> coroutine = new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine);
            Player.coroutines.Add(coroutine);
            Player.MoveOn(coroutine);
        }

        public void StopAllCoroutines()
        {
            Player.coroutines.RemoveAll(c => c.Key == this);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Parents add only their position; their scale and rotation are ignored, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        /// <summary>
        /// The local position is kept, so the world position changes, unlike Unity's default, which
        /// keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }
}
