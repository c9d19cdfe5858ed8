// Stand-in for UnityEngine.GameObject: components, activation and the scene's list of live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        private Transform transformValue;
        private bool active = true;
        private bool dying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(new Transform(), name)
        {
            live.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
                AddComponent(type);
        }

        private GameObject(Transform transform, string name)
        {
            this.name = name;
            transform.owner = this;
            transformValue = transform;
            components.Add(transform);
        }

        internal static GameObject Detached(string name, Type transformType) =>
            new GameObject((Transform)Activator.CreateInstance(transformType, true), name);

        public Transform transform => transformValue;

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is taken here; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// No range check here; Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !dying && ((object)transformValue.parentTransform == null || transformValue.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(transformValue))
                    UseTransform((Transform)Activator.CreateInstance(componentType, true));
                return transformValue;
            }
            // RequireComponent and DisallowMultipleComponent are ignored here; Unity adds the
            // required components first and refuses a second disallowed one.
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            components.Add(component);
            component.Refresh();
            return component;
        }

        private void UseTransform(Transform replacement)
        {
            replacement.owner = this;
            transformValue.MoveTo(replacement);
            transformValue.destroyed = true;
            transformValue = replacement;
            components[0] = replacement;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default;
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transformValue.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            // Results come level by level, as Tree lists objects breadth first; Unity returns them
            // in depth-first hierarchy order.
            foreach (GameObject go in Tree())
                if (includeInactive || go.activeInHierarchy)
                    found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transformValue; (object)t != null; t = t.parentTransform)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy)
                    continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        // This object and all below it, parents first.
        internal List<GameObject> Tree()
        {
            var all = new List<GameObject> { this };
            for (int i = 0; i < all.Count; i++)
                foreach (Transform child in all[i].transformValue.children)
                    all.Add(child.gameObject);
            return all;
        }

        internal void RefreshTree()
        {
            foreach (GameObject go in Tree())
                foreach (Component c in go.components.ToArray())
                    c.Refresh();
        }

        internal void CopySettings(GameObject source)
        {
            active = source.active;
            tag = source.tag;
            layer = source.layer;
        }

        internal void Register()
        {
            live.AddRange(Tree());
            RefreshTree();
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            List<GameObject> all = Tree();
            foreach (GameObject go in all)
                go.dying = true;
            foreach (GameObject go in all)
                foreach (Component c in go.components.ToArray())
                    c.Shutdown();
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
                live.Remove(go);
            }
            transformValue.AttachTo(null);
        }

        // Unloads the scene: each root is destroyed as Destroy does it, OnDisable and OnDestroy included.
        internal static void DestroyAll()
        {
            foreach (GameObject go in live.ToArray())
                if (go.transformValue.parent == null)
                    go.DestroyNow();
            live.Clear();
        }
    }
}
