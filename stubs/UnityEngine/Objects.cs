// Stand-in for the Unity 4 engine (UnityEngine), only what the game's scripts call:
// Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, coroutine yields, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value ?? ""; }

        // A destroyed object compares equal to null, as in Unity.
        internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (!ReferenceEquals(g, null)) g.keep = true;
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject || original is Component) return Engine.Instantiate(original, position, rotation);
            var copy = (Object)original.MemberwiseClone(); // plain assets (clips, sprites)
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, asset, keep;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.assetDepth > 0;
            transform = new Transform();
            transform.go = this;
            transform.awoken = true;
            comps.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parentT is null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// Internal here, so scripts only have the generic form, unlike Unity, where
        /// GetComponent(Type) is public.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (var c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value, true);

        public static GameObject Find(string name) => Engine.Find(name);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, pendingWake;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        // Unity 4 shortcuts
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        // Called when the component wakes or its object is activated again.
        internal virtual void OnActivate() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Method(GetType(), methodName, false);
            if (m == null || m.GetParameters().Length > 0 || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Engine.Error("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        // Stops the coroutines started by that name.
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// A field, not a property, and internal, unlike Unity, where localRotation is a public
        /// property.
        /// </summary>
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT is null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>
        /// Internal here, unlike Unity, where lossyScale is public; Reparent uses it to keep world
        /// scale, e.g. world scale 2 under a parent of scale 4 gives localScale 0.5.
        /// </summary>
        internal Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        /// <summary>
        /// Internal here, unlike Unity, where TransformPoint is public; it scales, rotates and
        /// offsets by this transform, then by each parent up the chain.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT is null ? q : parentT.TransformPoint(q);
        }

        /// <summary>
        /// Internal here, unlike Unity, where InverseTransformPoint is public; a zero scale axis
        /// gives 0 on that axis instead of dividing by zero.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        static float D(float a, float b) => b == 0f ? 0f : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));

        // Keeps world position, rotation and scale (Unity's worldPositionStays).
        public Transform parent
        {
            get => parentT;
            set => Reparent(value);
        }

        void Reparent(Transform newParent)
        {
            if (ReferenceEquals(newParent, parentT)) return;
            for (var t = newParent; !ReferenceEquals(t, null); t = t.parentT)
                if (ReferenceEquals(t, this)) return;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            position = wp;
            rotation = wr;
            localScale = newParent is null ? ws : Div(ws, newParent.lossyScale);
            Engine.ActiveChanged(go, was);
        }

        public int childCount => children.Count;

        // Immediate children, inactive ones too; "a/b" walks down a path.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int frame;     // earliest frame to resume in
        internal double at;     // earliest game time to resume at
        internal bool endOfFrame, done;
        internal Coroutine child, waiter;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        /// <summary>
        /// Takes a single type here, unlike Unity, which also has constructors for two and three
        /// required types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
