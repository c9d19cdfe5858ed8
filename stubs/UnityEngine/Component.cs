// Stand-in for UnityEngine.Component: a part of a GameObject, with the GetComponent family.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        internal override string GetName() => owner.name;

        internal override void SetName(string value) => owner.name = value;

        public T GetComponent<T>() => owner.GetComponent<T>();

        public Component GetComponent(Type type) => owner.GetComponent(type);

        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);

        // Brings the component's callbacks in line with its object's activation (and its enabled flag).
        internal virtual void Refresh()
        {
        }

        // Called as the component or its object is destroyed.
        internal virtual void Shutdown()
        {
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            Shutdown();
            destroyed = true;
            owner.components.Remove(this);
        }
    }
}
