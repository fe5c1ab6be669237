// Stand-in for the Unity engine: GameObject (scene graph node: components, active state, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isPrefab, kept;

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform as its transform, where a GameObject created in
            // Unity without UI components has a plain Transform.
            Attach(new RectTransform());
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(GameObject copyOf)
        {
            name = copyOf.name; tag = copyOf.tag; active = copyOf.active;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>OnEnable/OnDisable (Awake on first activation) for the subtree whose activeInHierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            Engine.ChangeActivation(this, () => active = value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform; // every transform is already a RectTransform
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && !isPrefab) Engine.Wake(c);
            return c;
        }

        /// <summary>Active objects only; "A/B" looks for B under a parent named A ("/A/B": A is a root).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            if (rooted) parts = parts.Skip(1).ToArray();
            foreach (var g in Engine.Live())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--) { t = t.parent; if (t == null || t.name != parts[i]) break; }
                if (i < 0 && (!rooted || t.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined just finds nothing in this stub, where Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(new[] { this }, methodName, value, options);
    }
}
