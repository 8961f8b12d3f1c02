// Stand-in for the Unity engine (not the real product): Object, GameObject, Component, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects are kept in a static list, and component lookups walk that list and each
    /// Transform's children. Activation, destruction and instantiation are passed on to Lifecycle,
    /// PlayerLoop and Cloner. Cloner copies fields by reflection, so the copy rules differ from
    /// Unity serialization. Placeholder objects, which Unity has no counterpart for, create any
    /// component, child or serialized reference asked of them on demand. As a result, lookups on
    /// them give blank content instead of null.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int _nextId;
        [NonSerialized] readonly int _id = ++_nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name;
        public string name { get { return _name ?? ""; } set { _name = value; } }

        public int GetInstanceID() { return _id; }
        public override int GetHashCode() { return _id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f) { PlayerLoop.DestroyLater(obj, Time.time + t); return; }
            PlayerLoop.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored here, so an asset is destroyed like any
        /// other object. Unity refuses to destroy an asset unless this argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (obj) obj.DestroyNow(); }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object is handled through its root, so the whole hierarchy moves to the
            // persistent scene. Unity only accepts root objects here and only warns for a child.
            if (go != null) go.transform.root.gameObject.sceneName = SceneManagement.SceneManager.DontDestroyOnLoadScene;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, position, rotation); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, false, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) result.Add(c);
            }
            return result.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        /// <summary>The scene a root object belongs to (children belong to their root's).</summary>
        [NonSerialized] internal string sceneName = SceneManagement.SceneManager.GetActiveScene().name;
        [NonSerialized] bool _activeSelf = true;
        /// <summary>A blank stand-in for an engine asset (prefab): components asked of it are added on first request.</summary>
        [NonSerialized] public bool isPlaceholder;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.SceneOf(transform.root.gameObject); } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), false)
        {
            foreach (Type t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool placeholder)
        {
            this.name = name;
            isPlaceholder = placeholder;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
        }
        /// <summary>A prefab asset: a blank placeholder outside the scene (never active, no lifecycle); Instantiate gives live copies.</summary>
        internal static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name, true, true) { isAsset = true };
            all.Remove(go);
            // It sits in a blank holder of its own (a scene's template object has its layout as parent).
            var holder = new GameObject(name + "Holder", true, true) { isAsset = true };
            all.Remove(holder);
            go.transform.SetParent(holder.transform, false);
            return go;
        }
        [NonSerialized] internal bool isAsset;

        public bool activeSelf { get { return _activeSelf; } }
        internal void SetActiveSilently(bool value) { _activeSelf = value; }
        public bool activeInHierarchy { get { return !destroyed && !isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Lifecycle.Activate(this);
            else if (was && !now) Lifecycle.Deactivate(this);
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal here. Unity reports an error for a tag
        /// missing from its tag list.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
            if (isPlaceholder && c is MonoBehaviour) Placeholders.FillFields(c);
            if (c is Behaviour b) Lifecycle.Added(b);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        void ReplaceTransform()
        {
            Transform old = transform;
            var rt = new RectTransform { gameObject = this };
            rt.CopyLocal(old);
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform ch in rt.children) ch.parentT = rt;
            components[components.IndexOf(old)] = rt;
            transform = rt;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            // This is where the stub departs from Unity, which returns null for a missing
            // component. A placeholder instead first looks up its ancestors, then adds a new
            // component of the type and returns it. For an abstract type or interface, Concrete
            // picks the class to add. The ancestor search is skipped for engine types and while
            // Placeholders is filling fields (depth above 0).
            if (isPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type))
            {
                // A game component the code asks of blank content is the one up the chain (in a prefab it sits on that object or
                // above it); blank content made for a field gets its own.
                for (Transform t = transform.parent; t != null && !Placeholders.IsEngineType(type) && Placeholders.depth == 0; t = t.parent)
                    foreach (Component up in t.gameObject.components) if (type.IsInstanceOfType(up)) return up;
                Type concrete = type.IsAbstract ? Placeholders.Concrete(type, name) : type;
                if (concrete != null) return AddComponent(concrete);
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(components.OfType<T>()); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component own = components.FirstOrDefault(type.IsInstanceOfType);
            if (own != null) return own;
            foreach (Transform ch in transform.children)
            {
                Component c = ch.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return isPlaceholder ? GetComponent(type) : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            Collect(this, type, includeInactive, result);
            return result.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            result.AddRange(go.components.Where(type.IsInstanceOfType));
            foreach (Transform ch in go.transform.children.ToArray()) Collect(ch.gameObject, type, includeInactive, result);
        }
        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }
        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.components.FirstOrDefault(type.IsInstanceOfType);
                if (c != null) return c;
            }
            return isPlaceholder ? GetComponent(type) : null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) result.AddRange(t.gameObject.components.OfType<T>());
            return result.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
            {
                if (!go || !go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    int i = path.IndexOf('/');
                    if (go.transform.parent == null && go.name == path.Substring(0, i))
                    {
                        Transform t = go.transform.Find(path.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Lifecycle.Deactivate(this);
            foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) Lifecycle.Destroyed(c);
            if (transform.parentT != null) transform.parentT.children.Remove(transform);
            transform.parentT = null;
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public new string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public void GetComponents<T>(List<T> results) { go.GetComponents(results); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> result) { go.GetComponentsInChildren(result); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { go.GetComponentsInChildren(includeInactive, result); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return go.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T GetComponentInParent<T>(bool includeInactive) { return go.GetComponentInParent<T>(includeInactive); }
        public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
        public bool CompareTag(string t) { return go.CompareTag(t); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform destroys its whole GameObject here. Unity refuses to destroy
            // a Transform component and reports an error instead.
            if (this is Transform) { go.DestroyNow(); return; }
            if (this is Behaviour b && b.enabled && go.activeInHierarchy) Lifecycle.Disabled(b);
            Lifecycle.Destroyed(this);
            go.components.Remove(this);
            destroyed = true;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        internal void CopyLocal(Transform o) { _localPosition = o._localPosition; _localRotation = o._localRotation; _localScale = o._localScale; }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public bool hasChanged { get; set; }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; hasChanged = true; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; hasChanged = true; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
                return parentT == null ? m : parentT.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return parentT == null ? _localPosition : parentT.TransformPoint(_localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? _localRotation : parentT.rotation * _localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT == null ? _localScale : Vector3.Scale(parentT.lossyScale, _localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformVector(Vector3 v) { return localToWorldMatrix.MultiplyVector(v); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = _localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = _localRotation * q; else rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // As the engine: a transform can't go under itself or its own children (no cycles).
            if (p == parentT || destroyed || (p != null && p.IsChildOf(this))) return;
            bool wasActive = go.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            if (parentT != null) { go.sceneName = root.gameObject.sceneName; parentT.children.Remove(this); }
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive) Lifecycle.Activate(go);
            else if (wasActive && !nowActive) Lifecycle.Deactivate(go);
        }
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform child = t.children.FirstOrDefault(c => c.name == part);
                if (child == null && t.gameObject.isPlaceholder)
                {
                    // A placeholder stands for content that is there: its named child is a blank placeholder too.
                    child = new GameObject(part, t is RectTransform, true).transform;
                    child.SetParent(t, false);
                }
                t = child;
                if (t == null) return null;
            }
            return t;
        }
        /// <summary>
        /// A root transform always reports index 0 here, and the setter below ignores roots. Unity
        /// orders roots among the other roots of their scene.
        /// </summary>
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        Rect ParentRect { get { return parentT is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); } }
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return pr.position + Vector2.Scale(a, pr.size);
            }
        }
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set { Vector2 p = value + AnchorReference; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }
        public Rect rect
        {
            get
            {
                // A root screen-space canvas covers the screen.
                if (parentT == null && gameObject.components.OfType<Canvas>().FirstOrDefault() is Canvas c && c.renderMode != RenderMode.WorldSpace)
                {
                    float f = c.scaleFactor <= 0 ? 1f : c.scaleFactor;
                    return new Rect(-Screen.width / f * pivot.x, -Screen.height / f * pivot.y, Screen.width / f, Screen.height / f);
                }
                Vector2 size = Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 parentSize = ParentRect.size;
            Vector2 sd = sizeDelta;
            sd[(int)axis] = size - parentSize[(int)axis] * (anchorMax[(int)axis] - anchorMin[(int)axis]);
            sizeDelta = sd;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float v = end ? 1 : 0;
            Vector2 a = anchorMin; a[axis] = v; anchorMin = a;
            a = anchorMax; a[axis] = v; anchorMax = a;
            Vector2 sd = sizeDelta; sd[axis] = size; sizeDelta = sd;
            Vector2 ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1 - pivot[axis]) : inset + size * pivot[axis];
            anchoredPosition = ap;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }

    /// <summary>Copies objects the way Instantiate does: the hierarchy, the components and their serialized fields.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Objects that are not GameObjects or components get a shallow MemberwiseClone, so
                // lists, arrays and class-typed fields stay shared with the original. Unity's
                // Instantiate copies serialized data in depth.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            foreach (var pair in map.ToArray()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            root.name = srcGo.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
                if (worldStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            }
            else if (srcGo.transform.parent != null) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (root.isPlaceholder)
                foreach (var pair in map.ToArray()) if (pair.Value is MonoBehaviour mb) Placeholders.FillFields(mb);
            foreach (var pair in map) if (pair.Value is Behaviour b) Lifecycle.Added(b, false);
            if (root.activeInHierarchy) Lifecycle.Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, src.isPlaceholder);
            go.tag = src.tag; go.layer = src.layer;
            if (!src.activeSelf) go.SetActiveSilently(false);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CopyTree(ch.gameObject, map);
                cg.transform.parentT = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = Placeholders.IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !engineType) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
            if (src is Transform st) ((Transform)dst).CopyLocal(st);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Events.UnityEventBase e: return e.CopyPersistent();
                case Array a when a.GetType().GetElementType() is Type et && (typeof(Object).IsAssignableFrom(et) || !et.IsValueType):
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                        return copy;
                    }
                case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in l) copy.Add(Remap(item, map));
                        return copy;
                    }
                // Anything not matched above is returned as it is. That means arrays of value
                // types (int[], Vector3[]) and instances of serializable classes end up shared
                // between the original and the clone. Unity gives the clone its own copies.
                default: return value;
            }
        }
    }

    /// <summary>Blank stand-ins for engine assets: components and serialized references filled on demand.</summary>
    static class Placeholders
    {
        const int MaxDepth = 6;

        /// <summary>
        /// The component that stands for an abstract type (or interface) asked of a placeholder: a plain engine component for an
        /// engine type, else the class of that type named as the placeholder is (a prefab is named after its class), else the
        /// first concrete class of an abstract class.
        /// </summary>
        internal static Type Concrete(Type abstractType, string objectName)
        {
            foreach (Type t in new[] { typeof(UI.Image), typeof(UI.Button), typeof(UI.VerticalLayoutGroup), typeof(MeshRenderer), typeof(BoxCollider), typeof(BoxCollider2D), typeof(UI.GraphicRaycaster), typeof(EventSystems.StandaloneInputModule), typeof(UI.Outline) })
                if (abstractType.IsAssignableFrom(t)) return t;
            string baseName = (objectName ?? "").Replace("(Clone)", "").Trim();
            Type[] types;
            try { types = abstractType.Assembly.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            var candidates = types.Where(t => !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && abstractType.IsAssignableFrom(t)).OrderBy(t => t.FullName).ToList();
            // The class named as the placeholder, else (for an abstract class) its first concrete class: blank content of any kind will do.
            return candidates.FirstOrDefault(t => t.Name == baseName) ?? (abstractType.IsClass ? candidates.FirstOrDefault() : null);
        }

        /// <summary>The engine's own classes (in UnityEngine namespaces): copied whole, never filled.</summary>
        internal static bool IsEngineType(Type t) { return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.")); }
        [ThreadStatic] internal static int depth;

        public static void FillFields(Component c)
        {
            if (depth >= MaxDepth) return;
            depth++;
            try { Fill(c); } finally { depth--; }
        }

        static void Fill(Component c)
        {
            FillObject(c, typeof(MonoBehaviour), c.transform);
        }

        [ThreadStatic] static bool prefabs;

        /// <summary>
        /// A list of prefabs of an abstract component type holds one prefab of each kind (each concrete class, as an asset named after it);
        /// null for any other list.
        /// </summary>
        static List<object> PrefabOfEachKind(Type element, string name)
        {
            if (!element.IsAbstract || !typeof(Component).IsAssignableFrom(element) || IsEngineType(element) || depth >= MaxDepth
                || !(prefabs || name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)) return null;
            Type[] types;
            try { types = element.Assembly.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            return types.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && element.IsAssignableFrom(t)).OrderBy(t => t.FullName)
                .Select(t => (object)GameObject.CreateAsset(t.Name).GetComponent(t)).ToList();
        }

        /// <summary>
        /// Only placeholders are filled, Unity has nothing like this. Every serialized field that
        /// is null, or holds a destroyed Object, gets blank content from Blank. Serializable
        /// structs are filled field by field and written back, because the box is a copy. Depth
        /// stops at MaxDepth (6), and the prefabs flag carries a "prefab" field name down into
        /// nested values.
        /// </summary>
        static void FillObject(object target, Type stopAt, Transform owner)
        {
            for (Type t = target.GetType(); t != null && t != stopAt; t = t.BaseType)
            {
                if (IsEngineType(t)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    if (f.FieldType.IsValueType)
                    {
                        // A serializable struct of the game is serialized field by field too.
                        Type st = f.FieldType;
                        if (st.IsPrimitive || st.IsEnum || IsEngineType(st) || !st.IsDefined(typeof(SerializableAttribute), false) || depth >= MaxDepth) continue;
                        object box = f.GetValue(target);
                        bool outer = prefabs;
                        depth++;
                        prefabs = outer || f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                        try { FillObject(box, typeof(ValueType), owner); } finally { depth--; prefabs = outer; }
                        f.SetValue(target, box);
                        continue;
                    }
                    if (f.GetValue(target) is object existing && !(existing is Object eo && !eo)) continue;
                    object blank = Blank(f.FieldType, f.Name, owner);
                    if (blank != null) f.SetValue(target, blank);
                }
            }
        }

        static object Blank(Type type, string name, Transform owner)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray)
            {
                // The scene's list of objects holds one blank object (scene content is there, but blank).
                Type element = type.GetElementType();
                List<object> kinds = PrefabOfEachKind(element, name);
                if (kinds != null)
                {
                    Array prefabArray = Array.CreateInstance(element, kinds.Count);
                    for (int i = 0; i < kinds.Count; i++) prefabArray.SetValue(kinds[i], i);
                    return prefabArray;
                }
                // Named "<field>_0": scene lists are often named by number (e.g. a zone's "Cloud_7").
                object item = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element) ? Blank(element, name + "_0", owner) : null;
                Array array = Array.CreateInstance(element, item == null ? 0 : 1);
                if (item != null) array.SetValue(item, 0);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                List<object> kinds = PrefabOfEachKind(type.GetGenericArguments()[0], name);
                if (kinds != null) foreach (object kind in kinds) list.Add(kind);
                return list;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (depth >= MaxDepth || type.IsAbstract && Concrete(type, name) == null) return null;
                // A field holding a prefab refers to an asset, not to an object of the scene: it never runs (Instantiate gives live copies).
                var go = prefabs || name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? GameObject.CreateAsset(name) : new GameObject(name, true, true);
                if (!go.isAsset) go.transform.SetParent(owner, false);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Placeholder("placeholder/" + name, type);
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.IsClass && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                // A serializable class's own fields are serialized too; held by a field that says prefab, its objects are prefabs.
                object instance = Activator.CreateInstance(type);
                if (depth >= MaxDepth) return instance;
                bool outer = prefabs;
                depth++;
                prefabs = outer || name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                try { FillObject(instance, typeof(object), owner); } finally { depth--; prefabs = outer; }
                return instance;
            }
            return null;
        }
    }
}
