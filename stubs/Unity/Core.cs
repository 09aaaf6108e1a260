/*
 * Stand-in for the Unity engine, which cannot be had here (a whole engine is not rebuilt).
 * This file stands in for its core: objects, components, the transform hierarchy, Instantiate,
 * the lifecycle messages (Awake, Start, Update, OnApplicationQuit), coroutines, and the frame
 * loop, which the player program drives through Engine. It holds only the members the game calls.
 *
 * No scenes are written, so missing parts are supplied as blank placeholders:
 * - Transform.Find of a missing child makes an empty active child of that name ("a/b" paths too);
 * - GetComponent<T> that finds no T adds one;
 * - a public or [SerializeField] field of a Component or GameObject type, declared on the
 *   component's class or its bases (not on the engine's own base classes), that is still null when
 *   the component is added gets a new object named after the field: a child of the component's
 *   object carrying a component of the field's type (just the object for GameObject fields, its
 *   transform for Transform fields). A field whose name ends in "Prefab" gets an inactive object
 *   outside the scene instead, which Instantiate copies. Base-class fields come first, then each
 *   class's fields in declaration order. A field of a type whose placeholders are being made further
 *   up (a class holding its own type) stays null, so that the making ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Copies the object (or the component's object) with its children and components;
        /// references into the copied hierarchy point at the copies. The copy is an active scene root.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_IsActive = true;

        /// <summary>A new active scene root with a RectTransform.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            transform = new RectTransform { m_GameObject = this };
            components.Add(transform);
            if (sceneRoot) Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => m_IsActive;

        public bool activeInHierarchy => m_IsActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_IsActive == value) return;
            bool wasActive = activeInHierarchy;
            m_IsActive = value;
            Engine.ActiveChanged(this, wasActive);
        }

        /// <summary>The first component that is a T; when there is none, a new T is added (a blank placeholder).</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            Type type = typeof(T);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return default;
            return (T)(object)AddComponent(type);
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            component = components.FirstOrDefault(type.IsInstanceOfType);
            return component != null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the [RequireComponent] types first when missing, then the component; fills its
        /// null object fields with placeholders; calls Awake when the object is active in the hierarchy.</summary>
        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => required.m_Type0.IsInstanceOfType(c))) AddComponent(required.m_Type0);

            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = this;
            components.Add(component);
            component.OnAdded();
            Engine.FillPlaceholders(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Awake(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject.transform;

        public override string name
        {
            get => m_GameObject.name;
            set => m_GameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            return m_GameObject.TryGetComponent(out component);
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            return m_GameObject.TryGetComponent(type, out component);
        }

        /// <summary>Lets an engine component set itself up when added (not when copied).</summary>
        internal virtual void OnAdded() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the body at once up to its first yield; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalScale = new Vector3(1, 1, 1);

        public Transform parent => m_Parent;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        /// <summary>The child at that name or "a/b" path; missing children are made (empty and active).</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = current.children.Find(child => child.name == part);
                if (next == null)
                {
                    next = new GameObject(part, false).transform;
                    next.SetParent(current);
                }
                current = next;
            }
            return current;
        }

        /// <summary>Moves the object under p, as its last child; null makes it a scene root.</summary>
        public void SetParent(Transform p)
        {
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            Engine.ActiveChanged(gameObject, wasActive);
        }

        /// <summary>Moves the object to the end of its parent's children (scene roots keep creation order).</summary>
        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Add(this);
        }
    }

    /// <summary>The transform of every GameObject. Its rect is 100 x 100 until sized.</summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        [SerializeField] private Vector2 m_Size = new Vector2(100, 100);
        [SerializeField] private Vector2 m_AnchoredPosition;

        public Rect rect => new Rect(-m_Size.x / 2, -m_Size.y / 2, m_Size.x, m_Size.y);

        public Vector2 anchoredPosition
        {
            get => m_AnchoredPosition;
            set => m_AnchoredPosition = value;
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) m_Size.x = size;
            else m_Size.y = size;
        }
    }

    public class YieldInstruction { }

    /// <summary>Resumes a coroutine once that many seconds of real time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Resumes a coroutine once the operation is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Task m_Task;

        public bool isDone => m_Task.IsCompleted;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal object waitFor;
        internal int readyFrame;
        internal float readyTime;
    }

    /// <summary>The frame loop and scene that the player program and the tests drive.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<GameObject> prefabs = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(float time, Action action)> laterActions = new List<(float, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<Type> filling = new HashSet<Type>();
        private static int frameCount;
        private static float lastFrameTime;

        /// <summary>Scene root objects in creation order (not prefab placeholders).</summary>
        public static IReadOnlyList<GameObject> Roots => roots.AsReadOnly();

        /// <summary>Set by Application.Quit after OnApplicationQuit ran.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>Runs the action during a frame once that many seconds of real time have passed.</summary>
        public static void Later(float seconds, Action action)
        {
            laterActions.Add((Time.realtimeSinceStartup + seconds, action));
        }

        /// <summary>One frame: Start where pending, Update, due coroutines, due Later actions.</summary>
        public static void RunFrame()
        {
            frameCount++;
            float now = Time.realtimeSinceStartup;
            Time.deltaTime = now - lastFrameTime;
            lastFrameTime = now;

            List<MonoBehaviour> behaviours = SceneBehaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    SendMessage(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) SendMessage(b, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && IsDue(co, now)) Step(co);

            var due = laterActions.Where(a => a.time <= now).OrderBy(a => a.time).ToList();
            laterActions.RemoveAll(a => a.time <= now);
            foreach (var a in due) Run(a.action);
        }

        /// <summary>Destroys the scene and prefab placeholders, drops coroutines and Later actions,
        /// clears HasQuit and the selection, and makes PlayerPrefs reload from its file.</summary>
        public static void Clear()
        {
            foreach (GameObject go in roots.Concat(prefabs).ToList()) Destroy(go);
            roots.Clear();
            prefabs.Clear();
            coroutines.Clear();
            laterActions.Clear();
            HasQuit = false;
            EventSystem.current.SetSelectedGameObject(null);
            PlayerPrefs.Reload();
            lastFrameTime = Time.realtimeSinceStartup;
        }

        private static void Destroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Destroy(child.gameObject);
        }

        /// <summary>Every MonoBehaviour of the scene, in hierarchy order.</summary>
        internal static List<MonoBehaviour> SceneBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            list.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        /// <summary>Calls the parameterless method of that name (any access) if the class has one.
        /// Like Unity, an exception is logged and the frame goes on.</summary>
        internal static void SendMessage(MonoBehaviour b, string methodName)
        {
            var key = (b.GetType(), methodName);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method != null) Run(() => method.Invoke(b, null));
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            SendMessage(b, "Awake");
        }

        /// <summary>Awakes what became active in the hierarchy; stops coroutines of what became inactive.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive) AwakeTree(go);
            if (wasActive && !isActive)
                coroutines.RemoveAll(co => !co.owner || !co.owner.gameObject.activeInHierarchy);
        }

        private static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && go.activeInHierarchy) Awake(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.routines.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static bool IsDue(Coroutine co, float now)
        {
            if (frameCount < co.readyFrame) return false;
            if (co.waitFor is WaitForSeconds) return now >= co.readyTime;
            if (co.waitFor is AsyncOperation operation) return operation.isDone;
            return true;
        }

        /// <summary>Runs the coroutine to its next yield (into nested IEnumerators); drops it when it ends.</summary>
        private static void Step(Coroutine co)
        {
            try
            {
                while (co.routines.Count > 0)
                {
                    IEnumerator top = co.routines.Peek();
                    if (!top.MoveNext())
                    {
                        co.routines.Pop();
                        continue;
                    }
                    if (top.Current is IEnumerator nested)
                    {
                        co.routines.Push(nested);
                        continue;
                    }
                    co.waitFor = top.Current;
                    co.readyFrame = frameCount + 1;
                    if (co.waitFor is WaitForSeconds wait) co.readyTime = Time.realtimeSinceStartup + wait.m_Seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            coroutines.Remove(co);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            return type.GetFields(flags).Where(IsSerialized).OrderBy(f => f.MetadataToken);
        }

        internal static void FillPlaceholders(Component component)
        {
            bool added = filling.Add(component.GetType());
            try
            {
                FillFields(component);
            }
            finally
            {
                if (added) filling.Remove(component.GetType());
            }
        }

        private static void FillFields(Component component)
        {
            var types = new List<Type>();
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                types.Insert(0, t);

            foreach (FieldInfo field in types.SelectMany(SerializedFields))
            {
                Type type = field.FieldType;
                bool isGameObject = type == typeof(GameObject);
                if (field.GetValue(component) != null) continue;
                if (!isGameObject && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || filling.Contains(type))) continue;

                var go = new GameObject(field.Name, false);
                if (field.Name.EndsWith("Prefab", StringComparison.Ordinal))
                {
                    go.m_IsActive = false;
                    prefabs.Add(go);
                }
                else
                {
                    go.transform.SetParent(component.transform);
                }
                object value = isGameObject ? go : typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                field.SetValue(component, value);
            }
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, copies);

            foreach (var pair in copies)
            {
                if (!(pair.Key is Component from)) continue;
                for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in SerializedFields(t))
                    {
                        object value = field.GetValue(from);
                        if (value is Object o && copies.TryGetValue(o, out Object copied)) value = copied;
                        field.SetValue(pair.Value, value);
                    }
                }
            }

            copy.name = source.name + "(Clone)";
            copy.m_IsActive = true;
            roots.Add(copy);
            AwakeTree(copy);
            return copies[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, false) { m_IsActive = source.m_IsActive };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.m_GameObject = copy;
                copy.components.Add(component);
                copies[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, copies).transform;
                childCopy.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }
    }
}
