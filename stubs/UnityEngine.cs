// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour,
// Transform and the inspector attributes the scripts use. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Destroys at once, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // A zero delay destroys at once here, while Unity waits until the end of the frame. No
            // OnDestroy or OnDisable message is sent either, unlike Unity.
            if (t > 0f)
                Engine.schedule(null, t, () => obj.destroy());
            else
                obj.destroy();
        }

        internal virtual void destroy()
        {
            destroyed = true;
        }

        /// <summary>Keeps the root object of obj through scene loads.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is GameObject go ? go.transform : ((Component)obj).transform;
            t.root.gameObject.kept = true;
        }

        static bool alive(Object o) => (object)o != null && !o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => alive(o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Scripts that were never awake wake when their object becomes active in hierarchy.</summary>
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable message is sent here, unlike Unity.
            active = value;
            if (activeInHierarchy)
                awake();
        }

        void awake()
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                script.awake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.awake();
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            Component component = (Component)Activator.CreateInstance(type);
            attach(component);
            if (activeInHierarchy && component is MonoBehaviour script)
                script.awake();
            return component;
        }

        void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Calls the method, public or private, on each script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no script receives is silently dropped here, while Unity's
            // SendMessage logs an error by default when there is no receiver.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                script.call(methodName, value);
        }

        internal override void destroy()
        {
            if (destroyed)
                return;
            base.destroy();
            foreach (Component component in components)
                component.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.destroy();
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal override void destroy()
        {
            base.destroy();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool awoken, started;

        internal void awake()
        {
            if (!awoken)
            {
                awoken = true;
                call("Awake");
            }
        }

        /// <summary>Calls a message method by name, as the engine does; an exception in it is logged.</summary>
        internal void call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        public void Invoke(string methodName, float time) => Engine.schedule(this, time, () => call(methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.schedule(this, time, () => { call(methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });

        int coroutineRound;

        /// <summary>Runs the routine to its first yield now, and each later part when its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine) => resume(routine, coroutineRound);

        void resume(IEnumerator routine, int round)
        {
            // A coroutine keeps running here after its object is deactivated, while Unity stops
            // it. Only destroying the script or StopAllCoroutines ends it.
            if (round == coroutineRound && routine.MoveNext())
                Engine.schedule(this, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => resume(routine, round));
        }

        /// <summary>No coroutine this script started resumes again.</summary>
        public void StopAllCoroutines() => coroutineRound++;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Position and rotation are world values; a parent only groups its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Transform root => parent ? parent.root : this;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
