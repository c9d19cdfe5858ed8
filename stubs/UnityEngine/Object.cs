// Stand-in for UnityEngine.Object: names, ids, Destroy, Instantiate, FindObjectOfType and Unity's null checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private static readonly List<(Object target, double time)> pendingDestroys = new List<(Object, double)>();

        private int instanceId = ++lastId;
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;

        internal virtual void SetName(string value) => objectName = value;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        private static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                pendingDestroys.Add((obj, Time.current + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The stand-in has one scene that is never unloaded.
        }

        internal virtual void DestroyNow() => destroyed = true;

        internal static void RunPendingDestroys()
        {
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                if (pendingDestroys[i].time > Time.current + 1e-6)
                    continue;
                Object target = pendingDestroys[i].target;
                pendingDestroys.RemoveAt(i--);
                target.DestroyNow();
            }
        }

        internal static void ClearPendingDestroys() => pendingDestroys.Clear();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object =>
            (T)FindObjectOfType(typeof(T), includeInactive);

        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object found in FindAll(type, includeInactive))
                return found;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Object o in FindAll(typeof(T), false))
                found.Add((T)o);
            return found.ToArray();
        }

        private static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // A null original reaches CopyAsset and fails with a NullReferenceException in this
            // stub, where Unity's Instantiate throws an ArgumentException.
            if (!(original is GameObject) && !(original is Component))
                return (T)CopyAsset(original);
            var copy = Clone(original, out GameObject root);
            Transform source = GameObjectOf(original).transform;
            root.transform.position = source.position;
            root.transform.rotation = source.rotation;
            root.Register();
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = Clone(original, out GameObject root);
            root.transform.AttachTo(parent);
            root.Register();
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Clone(original, out GameObject root);
            root.transform.AttachTo(parent);
            root.transform.position = position;
            root.transform.rotation = rotation;
            root.Register();
            return copy;
        }

        private static GameObject GameObjectOf(Object o) => o is Component c ? c.gameObject : (GameObject)o;

        private static Object CopyAsset(Object original)
        {
            // MemberwiseClone makes a shallow copy, so reference-type fields such as arrays and
            // lists stay shared with the original, whereas Unity's Instantiate of an asset gives
            // the copy its own serialized data.
            var copy = (Object)original.MemberwiseClone();
            copy.instanceId = ++lastId;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Copies the object's whole hierarchy; the copy is not yet in the scene and has had no callbacks.
        private static T Clone<T>(T original, out GameObject root) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = GameObjectOf(original);
            root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Transform from)
                    ((Transform)pair.Value).CopyFrom(from);
                else if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map, 0);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = GameObject.Detached(source.name, source.transform.GetType());
            copy.CopySettings(source);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.owner = copy;
                if (c is Behaviour b)
                    ((Behaviour)component).enabledValue = b.enabledValue;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.AttachTo(copy.transform);
            return copy;
        }

        // Copies what Unity would serialize: public and [SerializeField] fields of scripts, every field of engine types.
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f))
                        continue;
                    object value = f.GetValue(from);
                    if (TryCopy(value, map, depth, out object copy))
                        f.SetValue(to, copy);
                }
            }
        }

        private static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || IsEngineType(f.DeclaringType));

        private static bool IsEngineType(Type t) =>
            t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        private static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
                return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped))
                    copy = mapped;
                return true;
            }
            if (depth > 10)
                return false;
            Type type = value.GetType();
            if (value is Array array)
            {
                var newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    newArray.SetValue(CopyElement(array.GetValue(i), map, depth), i);
                copy = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyElement(item, map, depth));
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(type))
            {
                copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return true;
            }
            return false;
        }

        private static object CopyElement(object item, Dictionary<Object, Object> map, int depth) =>
            TryCopy(item, map, depth + 1, out object copy) ? copy : item;
    }
}
