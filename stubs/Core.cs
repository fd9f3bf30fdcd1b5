// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, scripts and transforms.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public string name { get => this is Component c && c.go != null ? c.go.name : _name; set { if (this is Component c && c.go != null) c.go.name = value; else _name = value; } }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj)
        {
            if (obj) Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity keeps only a root object, or a component on one, and warns otherwise. This
            // stub instead walks up and marks the topmost ancestor, so the whole tree survives.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map) if (pair.Value is Component c) c.Remap(pair.Key, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.AwakeTree();
            return (T)map[original];
        }

        /// <summary>
        /// Gives only the name, while Unity's ToString also appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keepOnLoad, asset;
        internal int order = Host.nextOrder++;
        Transform _transform;
        string _tag = "Untagged";

        public GameObject()
        {
            _transform = new Transform();
            Attach(_transform);
            Host.objects.Add(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && !asset && activeInHierarchy;

        /// <summary>
        /// Accepts any string here, where Unity throws for a tag not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get => _tag; set => _tag = value; }

        /// <summary>
        /// Only Awake is ever called on activation here. Unity also calls OnEnable on activation
        /// and OnDisable on deactivation, which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) AwakeTree();
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy || asset) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Host.Call(mb, "Awake"); }
            foreach (var child in transform.children.ToArray()) child.gameObject.AwakeTree();
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.scripts.Add(mb);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)System.Activator.CreateInstance(typeof(T), true);
            if (c is RectTransform rt)
            {
                rt.CopyPose(_transform);
                components[components.IndexOf(_transform)] = rt;
                rt.go = this;
                _transform.destroyed = true;
                _transform = rt;
                return c;
            }
            if (c is UI.Graphic && GetComponent<RectTransform>() == null) AddComponent<RectTransform>();
            if (c is UI.Graphic && GetComponent<CanvasRenderer>() == null) AddComponent<CanvasRenderer>();
            Attach(c);
            if (c is TextMesh && GetComponent<MeshRenderer>() == null) AddComponent<MeshRenderer>();
            if (c is MonoBehaviour mb && activeInHierarchy && !asset) { mb.awoken = true; Host.Call(mb, "Awake"); }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Host.objects) if (go.InScene && go.name == name) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.objects) if (go.InScene && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in Host.objects) if (go.InScene && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName) => Host.Send(this, methodName, null);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value);

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, _tag = _tag, active = active, asset = false };
            map[this] = copy;
            var t = _transform.Duplicate(copy);
            copy.components[0] = copy._transform = t;
            map[_transform] = t;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = c.CloneFor(copy);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (var child in _transform.children) child.gameObject.CloneTree(t, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);

        // Instantiate: scripts get a fresh instance with their public fields copied, engine parts a member-wise copy.
        internal virtual Component CloneFor(GameObject owner)
        {
            Component n;
            if (GetType().Assembly != typeof(Component).Assembly)
            {
                n = (Component)System.Activator.CreateInstance(GetType(), true);
                ((Behaviour)n).enabled = ((Behaviour)this).enabled;
                // Only public, non-readonly fields are copied, and arrays are cloned one level
                // deep. Unity also copies [SerializeField] private fields and serializes lists
                // into fresh copies, where here such lists stay shared with the original.
                foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (!f.IsInitOnly) f.SetValue(n, Copy(f.GetValue(this)));
            }
            else
            {
                // An engine part's copy keeps its settings but none of the run-time records (sounds played, parameters set).
                n = (Component)MemberwiseClone();
                for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(n);
                        if (v is System.Array a) f.SetValue(n, a.Clone());
                        else if (v is System.Collections.ICollection) f.SetValue(n, System.Activator.CreateInstance(f.FieldType));
                    }
            }
            if (n is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
            n.go = owner;
            return n;
        }

        static object Copy(object v) => v is System.Array a ? a.Clone() : v;

        internal void Remap(Object original, Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == nameof(go)) continue;
                    object v = f.GetValue(this);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(this, m);
                    else if (v is Object[] arr && f.FieldType.IsArray)
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out var e)) copy[i] = e;
                        f.SetValue(this, copy);
                    }
                }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub: Unity calls OnEnable and OnDisable when it changes, and
        /// nothing is called here.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = new Vector3(1, 1, 1);
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        internal Transform Duplicate(GameObject owner)
        {
            var t = (Transform)MemberwiseClone();
            t.children = new List<Transform>();
            t.parentT = null;
            t.go = owner;
            return t;
        }

        internal void CopyPose(Transform t)
        {
            localPos = t.localPos; localRot = t.localRot; scale = t.scale; parentT = t.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(t)] = this;
            foreach (var c in t.children) { children.Add(c); c.parentT = this; }
            t.children.Clear();
        }

        internal Vector3 WorldPoint(Vector3 p)
        {
            p = localPos + localRot * new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            return parentT == null ? p : parentT.WorldPoint(p);
        }

        internal Vector3 LocalPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.LocalPoint(p);
            p = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
        }

        internal Vector3 lossyScale => parentT == null ? scale : Vector3Scale(parentT.lossyScale, scale);
        static Vector3 Vector3Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.WorldPoint(localPos);
            set => localPos = parentT == null ? value : parentT.LocalPoint(value);
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle, axis) * rotation;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void SetParent(Transform parent)
        {
            Vector3 pos = position, lossy = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
            scale = new Vector3(lossy.x / ps.x, lossy.y / ps.y, lossy.z / ps.z);
            if (parent != null && !go.asset && !parent.go.asset) go.AwakeTree();
        }

        internal override Component CloneFor(GameObject owner) => null;
    }

    public class RectTransform : Transform
    {
        Vector2 _anchoredPosition, _sizeDelta, _pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => _anchoredPosition; set => _anchoredPosition = value; }
        public Vector2 sizeDelta { get => _sizeDelta; set => _sizeDelta = value; }
        public Vector2 pivot { get => _pivot; set => _pivot = value; }

        public Vector2 offsetMin
        {
            get => new Vector2(_anchoredPosition.x - _sizeDelta.x * _pivot.x, _anchoredPosition.y - _sizeDelta.y * _pivot.y);
            set
            {
                Vector2 d = value - offsetMin;
                _sizeDelta = _sizeDelta - d;
                _anchoredPosition = _anchoredPosition + new Vector2(d.x * (1 - _pivot.x), d.y * (1 - _pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(_anchoredPosition.x + _sizeDelta.x * (1 - _pivot.x), _anchoredPosition.y + _sizeDelta.y * (1 - _pivot.y));
            set
            {
                Vector2 d = value - offsetMax;
                _sizeDelta = _sizeDelta + d;
                _anchoredPosition = _anchoredPosition + new Vector2(d.x * _pivot.x, d.y * _pivot.y);
            }
        }
    }
}
