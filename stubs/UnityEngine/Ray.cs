// Stand-in for UnityEngine.Ray and Ray2D: an origin and a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get => _direction;
            set => _direction = value.normalized;
        }
    }

    public struct Ray2D
    {
        private Vector2 _direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector2 origin { get; set; }

        public Vector2 direction
        {
            get => _direction;
            set => _direction = value.normalized;
        }
    }
}
