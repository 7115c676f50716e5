// Stand-in for the Unity engine: objects, components and the scene graph. Not Unity's code; only
// the members that the scripts and the player call, doing what Unity does with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original);
        /// <summary>
        /// Only a GameObject can be passed here; a component throws on the cast, whereas Unity's
        /// Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.DestroyLater((GameObject)obj, t);
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag. Coroutines of an object made inactive are dropped when RunCoroutines
        /// next runs, whereas Unity stops them at once.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Matches the whole name only, whereas Unity's GameObject.Find also accepts a hierarchy
        /// path written with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            if (component is Transform rect)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                var old = transform;
                rect.gameObject = this;
                rect.localPosition = old.localPosition;
                rect.localScale = old.localScale;
                rect.parentTransform = old.parentTransform;
                if (old.parentTransform != null)
                    old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
                rect.children = old.children;
                foreach (var child in rect.children)
                    child.parentTransform = rect;
                components[0] = rect;
                return component;
            }
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // After Instantiate: a field that refers to an object of the copied tree refers to its copy.
        internal virtual void Remap(Func<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(this) is Object value)
                        field.SetValue(this, map(value));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Run((IEnumerator)GetType().GetMethod(methodName, Any, Type.EmptyTypes).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (var routine in routines.Where(r => r.name == methodName))
                routine.done = true;
        }

        Coroutine Run(IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { routine = routine, name = name };
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // The loop calls the script's own Start and Update, private as they are, as Unity does.
        internal void Call(string method)
        {
            try
            {
                GetType().GetMethod(method, Any, Type.EmptyTypes)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal void RunCoroutines()
        {
            if (!gameObject.activeInHierarchy)
                routines.Clear();
            foreach (var routine in routines.ToList())
                if (routine.frame <= Engine.frameCount && routine.until <= Time.time)
                    routine.Step();
            routines.RemoveAll(r => r.done);
        }

        internal override void Remap(Func<Object, Object> map)
        {
            started = false;
            routines = new List<Coroutine>();
            base.Remap(map);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal int frame;
        internal float until;

        // Runs to the next yield: null (or anything else) waits a frame, WaitForSeconds its time.
        internal void Step()
        {
            if (done)
                return;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
            frame = Engine.frameCount + 1;
            // Only WaitForSeconds delays by time. A yielded Coroutine or IEnumerator waits one
            // frame here, whereas Unity waits until it has finished.
            until = !done && routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // World position is the sum of the local positions up the chain; unlike Unity, parent
            // scale and rotation are ignored.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent => parentTransform;

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    public sealed class RectTransform : Transform
    {
        // Anchors sit at the parent's centre here, so the anchored position is the local one.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get; set; }
    }
}
