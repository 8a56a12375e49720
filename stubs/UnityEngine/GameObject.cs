// Stand-in for the Unity engine (UnityEngine): GameObject, a named node of the scene holding components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal readonly bool template;
        [NonSerialized] bool active = true;
        [NonSerialized] internal bool dying;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        // A template object belongs to a loaded view (a prefab): it is never in the scene and never wakes.
        internal GameObject(string name, bool template)
        {
            this.name = name;
            this.template = template;
            transform = new Transform();
            Attach(transform);
            if (!template) Scene.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws a UnityException when the tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !template && !destroyed && ActiveInTree;
        internal bool ActiveInTree => active && (transform.parent == null || transform.parent.gameObject.ActiveInTree);
        internal GameObject Parent => transform.parent?.gameObject;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Scene.Activate(this);
            else if (was && !activeInHierarchy) Scene.Deactivate(this);
        }

        internal void SetActiveSilently(bool value) => active = value;

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError($"AddComponent: '{componentType}' is not a component type that can be added.");
                return null;
            }
            if (componentType == typeof(Transform)) return transform;
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    if (required != null && !required.IsAbstract && GetComponent(required) == null) AddComponent(required);
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogError($"Can't add component '{componentType.Name}' to {name} because it disallows multiple instances.");
                return null;
            }
            // Like Unity, a component without a parameterless constructor is made without running one.
            var component = (Component)Serialization.CreateInstance(componentType);
            Attach(component);
            if (activeInHierarchy) Scene.Wake(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() => Cast<T>(Collect(typeof(T), false, false, false));
        public Component[] GetComponents(Type type) => Collect(type, false, false, false).ToArray();

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = Collect(type, true, includeInactive, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, includeInactive, false));
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect(type, true, includeInactive, false).ToArray();

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (GameObject g = this; g != null; g = g.Parent)
                if (g.ActiveInTree && g.GetComponent(type) is Component c) return c;
            return null;
        }

        List<Component> Collect(Type type, bool children, bool includeInactive, bool firstOnly)
        {
            var found = new List<Component>();
            var pending = new Stack<GameObject>();
            pending.Push(this);
            while (pending.Count > 0 && !(firstOnly && found.Count > 0))
            {
                GameObject g = pending.Pop();
                if (children && !includeInactive && !g.ActiveInTree) continue;
                foreach (Component c in g.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
                if (!children) break;
                for (int i = g.transform.childCount - 1; i >= 0; i--) pending.Push(g.transform.GetChild(i).gameObject);
            }
            return found;
        }

        static T[] Cast<T>(List<Component> found) => found.ConvertAll(c => (T)(object)c).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>
        /// When no component has the method, nothing is reported here. Unity's SendMessage, with
        /// its default RequireReceiver option, logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            // The host's mouse messages are the device's press: Input holds it, for the frame, at the
            // screen point where Camera.main sees this object.
            if (methodName == "OnMouseDown" || methodName == "OnMouseUp")
                Input.SetMouse(Camera.main != null ? Camera.main.WorldToScreenPoint(transform.position) : transform.position, methodName == "OnMouseDown");
            Deliver(methodName, value);
        }

        // The message to this object's components, as the engine sends it.
        internal void Deliver(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = Messages.FindMethod(c.GetType(), methodName, value != null);
                if (method == null || c.destroyed) continue;
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] path = name.TrimStart('/').Split('/', 2);
            foreach (GameObject g in Scene.Objects())
            {
                if (!g.activeInHierarchy || g.name != path[0] || (name.StartsWith("/") && g.Parent != null)) continue;
                if (path.Length == 1) return g;
                Transform found = g.transform.Find(path[1]);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that no object carries gives null here, whatever the tag. Unity throws a
        /// UnityException when the tag is not defined in the project, or when it is null or empty.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Scene.Objects())
                if (g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
    }
}
