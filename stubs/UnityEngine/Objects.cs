// Stand-in for Unity's UnityEngine assembly (Unity itself can't be had here; this is not its code):
// the scene's objects, components and behaviours, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj)
        {
            if ((object)obj != null) Engine.destroying.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.persistent = true;
        }

        public static Object Instantiate(Object original)
        {
            // The copy keeps the original's name, where Unity appends (Clone), and only a
            // GameObject can be copied here, since any other Object fails the cast, unlike Unity,
            // which accepts it.
            GameObject copy = ((GameObject)original).Clone(null);
            Engine.Awaken(copy);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            // The rotation argument is ignored, whereas Unity applies it to the copy.
            copy.transform.position = position;
            return copy;
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            if (!Engine.buildingAsset) Engine.roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Engine.Awaken(this);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(this).Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        // Active objects only; "A/B/C" finds a C whose parent is a B whose parent is an A.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.Objects().FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, path, path.Length - 1));
        }

        private static bool Matches(Transform t, string[] path, int i)
        {
            if (t == null || t.name != path[i]) return false;
            return i == 0 || Matches(t.parent, path, i - 1);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal bool InScene()
        {
            Transform root = transform;
            while (root.parent != null) root = root.parent;
            return Engine.roots.Contains(root.gameObject);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            if (transform is RectTransform) ((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
            if (parent != null) copy.transform.SetParent(parent);
            foreach (Component c in components.Where(c => !(c is Transform))) copy.Attach(c.CloneFor(copy));
            foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set { if (gameObject != null) gameObject.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual Component CloneFor(GameObject owner)
        {
            // The copy is shallow, so fields that refer to objects in the original hierarchy still
            // refer to them, whereas Unity points such references at the matching objects of the
            // copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; }

        public Transform() { localScale = new Vector3(1, 1, 1); }

        /// <summary>
        /// worldPositionStays is ignored and position is a single value, so re-parenting never
        /// moves the object, unlike Unity, where this choice decides whether the world or the local
        /// position is kept.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else Engine.roots.Add(gameObject);
            Engine.Awaken(gameObject);
        }

        // The children, as Unity enumerates them.
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// The rect is computed as if the pivot were centred and the anchors were together, whereas
        /// Unity derives it from the anchors and pivot as well.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int waitFrame;
        internal bool done;

        // null waits a frame, a Coroutine waits for its end, a request waits until it is done.
        internal bool Ready
        {
            get
            {
                if (waitFor == null) return Engine.frameCount > waitFrame;
                if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
                if (waitFor is CustomYieldInstruction) return !((CustomYieldInstruction)waitFor).keepWaiting;
                // Any other yielded value is ready at once, at the next pass over the coroutines,
                // which can fall in the same frame; Unity waits a frame for a plain object and
                // waits out a timed instruction.
                return true;
            }
        }

        internal void Advance()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
                waitFor = routine.Current;
                waitFrame = Engine.frameCount;
                if (waitFor is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)waitFor);
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
        }
    }
}
