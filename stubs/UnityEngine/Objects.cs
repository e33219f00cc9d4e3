// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform. Plain C#: transforms hold world position and rotation only (parents carry no motion).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public Object() { }

        public string name
        {
            get => this is Component c && (object)c.go != null ? c.go.name : objectName;
            set { if (this is Component c && (object)c.go != null) c.go.name = value; else objectName = value ?? ""; }
        }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.DestroyLater(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if ((object)g != null) g.persistent = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);

        internal Object ShallowCopy()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++nextId;
            return o;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public Transform transform => go?.transform;
        public GameObject gameObject => go;
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public Component GetComponent(Type type) => go?.GetComponent(type);
        public T GetComponent<T>() where T : Component => go?.GetComponent<T>();
        public Component[] GetComponents(Type type) => go == null ? new Component[0] : go.FindAll(type).ToArray();
        public T[] GetComponents<T>() where T : Component
        {
            if (go == null) return new T[0];
            List<Component> all = go.FindAll(typeof(T));
            var result = new T[all.Count];
            for (int i = 0; i < all.Count; i++) result[i] = (T)all[i];
            return result;
        }

        // The copy Instantiate makes: same field values, new owner.
        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)ShallowCopy();
            c.go = owner;
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; Engine.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Life-cycle bookkeeping: Awake sent, Start sent, and whether OnEnable is the last of
        // OnEnable/OnDisable the script got.
        internal bool awoken, started, liveEnabled;

        public static void print(object message) => Debug.Log(message);
        /// <summary>
        /// Returns nothing here, unlike Unity's StartCoroutine, which returns a Coroutine handle;
        /// the routine and this script are handed to Engine.StartCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = c.liveEnabled = false;
            return c;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool selfActive = true, persistent;
        string objectTag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Engine.Register(this);
        }

        public Transform transform => tr;
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();

        public string tag { get => objectTag; set => objectTag = value ?? "Untagged"; }

        /// <summary>
        /// The getter is internal here, while Unity's obsolete active property can also be read
        /// publicly; assigning still goes through SetActive.
        /// </summary>
        public bool active { internal get => selfActive; set => SetActive(value); }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy =>
            !destroyed && selfActive && ((object)tr.parentTr == null || tr.parentTr.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Engine.SyncTree(this);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// Finds components on inactive objects too, unlike Unity's GetComponentInChildren(Type),
        /// which skips inactive GameObjects; this object is searched first, then each child's
        /// subtree depth first.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            Component c = GetComponent(type);
            if ((object)c != null) return c;
            foreach (Transform child in tr.children)
            {
                c = child.go.GetComponentInChildren(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.FindWithTag(tag);
        public static GameObject FindWithTag(string tag) => Engine.FindWithTag(tag);

        internal List<Component> FindAll(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) list.Add(c);
            return list;
        }

        // This object and all its descendants, parents first.
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].tr.children) list.Add(child.go);
            return list;
        }
    }

    public class Transform : Component
    {
        internal Vector3 pos;
        internal Quaternion rot = Quaternion.identity;
        internal Vector3 scale = new Vector3(1f, 1f, 1f);
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 position { get => pos; set => pos = value; }
        public Quaternion rotation { get => rot; set => rot = value; }
        /// <summary>
        /// Read-only here, unlike Unity's eulerAngles, which can also be assigned; the angles come
        /// from the stored world rotation.
        /// </summary>
        public Vector3 eulerAngles => rot.ToEuler();
        public Vector3 forward
        {
            get => rot * Vector3.forward;
            set => rot = Quaternion.LookRotation(value, Vector3.Up);
        }
        /// <summary>
        /// A stored value only: it never combines with a parent's scale, while Unity's localScale
        /// is relative to the parent.
        /// </summary>
        public Vector3 localScale { get => scale; set => scale = value; }

        // World placement only: re-parenting moves nothing.
        public Transform parent
        {
            get => parentTr;
            set
            {
                for (Transform p = value; (object)p != null; p = p.parentTr)
                    if (ReferenceEquals(p, this)) throw new InvalidOperationException("A transform cannot be its own ancestor.");
                parentTr?.children.Remove(this);
                parentTr = value;
                value?.children.Add(this);
                Engine.SyncTree(go);
            }
        }

        public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);
        /// <summary>
        /// relativeTo is ignored: the offset is always turned by this transform's rotation, as with
        /// Unity's Space.Self, even where Unity would move along world axes.
        /// </summary>
        public void Translate(float x, float y, float z, Space relativeTo) =>
            pos = Vector3.Add(pos, rot * new Vector3(x, y, z));

        public void Rotate(float xAngle, float yAngle, float zAngle) => rot = rot * Quaternion.Euler(xAngle, yAngle, zAngle);

        // Angle in radians about an axis given in local space.
        public void RotateAroundLocal(Vector3 axis, float angle) =>
            rot = rot * Quaternion.AngleAxis(angle * 180f / MathF.PI, axis);

        public void LookAt(Transform target)
        {
            if (!target) return;
            Vector3 dir = target.pos - pos;
            if (dir.Length > 1e-6f) rot = Quaternion.LookRotation(dir, Vector3.Up);
        }
    }
}
