// Stand-in for the Unity engine: objects, components and transforms, only what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// A component passed here reaches Engine.Destroy as null, while Unity's Destroy also
        /// removes a single component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj as GameObject, false); }
        public static void DestroyImmediate(Object obj) { Engine.Destroy(obj as GameObject, true); }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent is not null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is copied here, and a component original gives null,
            // while Unity clones that component's GameObject and returns the matching component.
            return Engine.Instantiate(original as GameObject, position, rotation) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        internal GameObject(GameObject original)
        {
            name = original.name;
            tag = original.tag;
            activeSelf = original.activeSelf;
            Engine.objects.Add(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t) transform = t;
            components.Add(component);
            Engine.components.Add(component);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour script) Engine.Added(script);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.enabledCalled = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        private Vector3 localPosition;
        private float localAngle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }
        internal List<Transform> Children { get { return children; } }
        internal float Angle { get { return localAngle + (parentTransform is null ? 0 : parentTransform.Angle); } }

        public Vector3 position
        {
            // The world position here is the parent's position plus the local offset, without the
            // parent's rotation and scale, which Unity applies.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, Angle); }
            set { localAngle = value.angle - (parentTransform is null ? 0 : parentTransform.Angle); }
        }

        public Vector3 right
        {
            get { double a = Angle * Math.PI / 180; return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0); }
        }

        internal Vector3 Scale
        {
            get
            {
                Vector3 s = parentTransform is null ? new Vector3(1, 1, 1) : parentTransform.Scale;
                return new Vector3(Math.Abs(s.x * localScale.x), Math.Abs(s.y * localScale.y), Math.Abs(s.z * localScale.z));
            }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Quaternion turn = rotation;
            if (parentTransform is not null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is not null) newParent.children.Add(this);
            position = world;
            rotation = turn;
        }

        internal void Link(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        /// <summary>
        /// Only direct children are matched here, by exact name, while Unity's Find also follows a
        /// path with '/' into deeper levels.
        /// </summary>
        public Transform Find(string name) { return children.Find(c => c.name == name); }
        public Transform GetChild(int index) { return children[index]; }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
