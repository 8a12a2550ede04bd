// Stand-in of the Unity engine: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and ScriptableObject. Plain objects kept in memory; Runtime.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }
        /// <summary>
        /// worldPositionStays is ignored here: the clone always keeps the original's local position
        /// under the new parent, whereas Unity keeps its world position when the flag is true.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Place((T)Cloner.Clone(original, null), position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Place((T)Cloner.Clone(original, parent), position, rotation); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Place(Cloner.Clone(original, null), position, rotation); }

        static T Place<T>(T clone, Vector3 position, Quaternion rotation) where T : Object
        {
            Transform t = clone is GameObject go ? go.transform : (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        public static void Destroy(Object obj) { Runtime.Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This stub keeps the whole hierarchy the object is in, by marking its root; Unity's
            // DontDestroyOnLoad works only for root objects or components on them and warns
            // otherwise.
            if (go != null) go.transform.root.gameObject.sceneValue = Runtime.DontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Runtime.FindObjects(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Runtime.FindObjects(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return Runtime.FindObjects(type).ToArray(); }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal Scene sceneValue;
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform here, so casting its transform to RectTransform
            // always works; in Unity a plain GameObject has a Transform, and "as RectTransform"
            // gives null.
            var t = new RectTransform();
            t.gameObject = this;
            this.components.Add(t);
            Runtime.Register(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Scene scene { get { return sceneValue; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                var p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = Runtime.ActiveBehaviours(this);
            activeSelfValue = value;
            Runtime.ActiveChanged(this, before);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            if (!typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsInterface) throw new ArgumentException("GetComponent requires that the requested component '" + typeof(T).Name + "' derives from MonoBehaviour or Component or is an interface.");
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too; Unity's GetComponentInParent by default skips
            // components on inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Runtime.ComponentAdded(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                found |= Runtime.Send(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Options is ignored and a missing receiver is never reported, unlike SendMessage
            // above and unlike Unity's BroadcastMessage, which logs an error under
            // RequireReceiver.
            foreach (var mb in GetComponentsInChildren<MonoBehaviour>().ToList()) Runtime.Send(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in Runtime.Live().Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Runtime.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Runtime.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
        /// <summary>
        /// The primitive here is an empty object named after the type; Unity adds a mesh, a
        /// renderer and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return gameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public Vector3 position
        {
            // Only the parents' positions are added, and their rotation and scale are ignored,
            // unlike Unity. Example: a child at local (1,0,0) under a parent at (5,0,0) scaled by
            // 2 is at (6,0,0) here and at (7,0,0) in Unity.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }
        /// <summary>
        /// World rotation here is the local one, as lossyScale below is the local scale; Unity
        /// combines both with every parent's.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return localScale; } }
        /// <summary>
        /// These are fixed world axes whatever the rotation, whereas Unity turns them with the
        /// object.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 forward { get { return Vector3.forward; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (p != null && !gameObject.isAsset) gameObject.sceneValue = p.gameObject.sceneValue;
            if (worldPositionStays) position = world;
        }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }
        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int i) { if (parentValue == null) return; parentValue.children.Remove(this); parentValue.children.Insert(Math.Min(i, parentValue.children.Count), this); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void DetachChildren() { foreach (var c in children.ToList()) c.SetParent(null); }
        public void Translate(Vector3 d) { localPosition += d; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public void Rotate(Vector3 e) { localRotation = Quaternion.Euler(localRotation.eulerAngles + e); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
        /// <summary>
        /// LookAt does nothing here; in Unity it turns the object to face the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 target) { }
        /// <summary>
        /// As with position, these points only shift by the world position, with no rotation or
        /// scale applied.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// The rect here starts at 0,0; Unity's starts at minus pivot times size, so with the
        /// default pivot of 0.5 and size 100 it is (-50,-50,100,100).
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size); }
        public enum Axis { Horizontal, Vertical }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Runtime.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, wantsStart;
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Runtime.FindMethod(GetType(), methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutine(this, routine); }
        public void StopCoroutine(string methodName) { Runtime.StopCoroutine(this, methodName); }
        public void StopAllCoroutines() { Runtime.StopAllCoroutines(this); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Runtime.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedFields.FillDefaults(so, 0);
            return so;
        }
    }

    /// <summary>Copies objects as Instantiate does: the whole hierarchy, with its references remapped.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var rootGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var created = new List<GameObject>();
            var cloneRoot = CloneTree(rootGo, parent, map, created, true);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
            Runtime.Instantiated(created);
            return original is GameObject ? cloneRoot : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> created, bool isRoot)
        {
            var go = new GameObject(isRoot ? src.name + "(Clone)" : src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            if (src.transform is RectTransform sr && go.transform is RectTransform dr) dr.sizeDelta = sr.sizeDelta;
            go.transform.SetParent(parent, false);
            if (parent == null) go.sceneValue = SceneManager.GetActiveScene();
            created.Add(go);
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map, created, false);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and non-serialized ones included; Unity's
            // Instantiate copies only serialized fields, so other fields of a clone are left as
            // its constructor sets them.
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started" || f.Name == "wantsStart") continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array arr && arr.Rank == 1)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary dictionary && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary) copy.Add(entry.Key, Remap(entry.Value, map));
                return copy;
            }
            return value;
        }
    }
}
