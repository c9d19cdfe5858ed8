// Stand-in for UnityEngine.Rigidbody: forces change the velocities; nothing moves the body by itself.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        // The body's inertia is taken as its mass about every axis.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                angularVelocity += Change(torque, mode);
        }

        // Pushes away from the explosion (its centre lowered by upwardsModifier), falling off
        // linearly to nothing at explosionRadius; a radius of 0 pushes with the full force.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 position = transform.position;
            float distance = Vector3.Distance(position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
                return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            if (direction == Vector3.zero)
                direction = Vector3.up;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        private Vector3 Change(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return force / mass;
                case ForceMode.VelocityChange: return force;
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                default: return force * Time.fixedDeltaTime / mass;
            }
        }
    }
}
