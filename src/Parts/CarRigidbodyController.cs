/*
 * Applies a torque impulse to the car's rigidbody.
 */
using UnityEngine;

public class CarRigidbodyController : BaseMonoBehaviour
{
    [SerializeField] private Rigidbody body;

    public void AddTorque(Vector3 torque)
    {
        body.AddTorque(torque, ForceMode.Impulse);
    }
}
