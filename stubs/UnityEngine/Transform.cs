// Stand-in for UnityEngine.Transform: the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => (object)parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
                return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            AttachTo(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = (object)p == null ? worldScale : Divide(worldScale, p.lossyScale);
            }
            gameObject.RefreshTree();
        }

        // Changes the parent keeping the local values, without callbacks.
        internal void AttachTo(Transform p)
        {
            if ((object)parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if ((object)p != null)
                p.children.Add(this);
        }

        // Hands this transform's place in the hierarchy over to a replacement (a RectTransform).
        internal void MoveTo(Transform replacement)
        {
            replacement.CopyFrom(this);
            replacement.parentTransform = parentTransform;
            if ((object)parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
            foreach (Transform child in children)
                child.parentTransform = replacement;
            replacement.children.AddRange(children);
            children.Clear();
        }

        internal virtual void CopyFrom(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if ((object)current == null)
                    return null;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get => localPositionValue;
            set => localPositionValue = value;
        }

        public Quaternion localRotation
        {
            get => localRotationValue;
            set => localRotationValue = value;
        }

        public Vector3 localScale
        {
            get => localScaleValue;
            set => localScaleValue = value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotationValue.eulerAngles;
            set => localRotationValue = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => (object)parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue);
            set => localPositionValue = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => (object)parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue;
            set => localRotationValue = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale =>
            (object)parentTransform == null ? localScaleValue : Multiply(parentTransform.lossyScale, localScaleValue);

        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);

        public Vector3 up
        {
            get => rotation * new Vector3(0f, 1f, 0f);
            set => rotation = FromUpTo(value);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPositionValue + localRotationValue * Multiply(localScaleValue, point);
            return (object)parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = (object)parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue), localScaleValue);
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        private static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        private static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

        // The shortest rotation that turns the up axis onto the given direction.
        private static Quaternion FromUpTo(Vector3 direction)
        {
            Vector3 to = direction.normalized;
            float cos = to.y;
            if (cos < -0.999999f)
                return new Quaternion(1f, 0f, 0f, 0f);
            // axis = up x to = (to.z, 0, -to.x); q = (axis, 1 + cos) normalized
            float w = 1f + cos;
            float length = (float)System.Math.Sqrt(to.z * to.z + to.x * to.x + w * w);
            return new Quaternion(to.z / length, 0f, -to.x / length, w / length);
        }
    }
}
