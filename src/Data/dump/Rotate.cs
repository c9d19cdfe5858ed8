/*
 * Once a car is set, spins it about its local Y axis at speed degrees per second, every frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviourSingleton<Rotate>
{
	[SerializeField] private float speed;

	private Transform mainCar;

	public void SetMainCar(CarViewBase car)
	{
		mainCar = car.Transform;
	}

	private void Update()
	{
		if (mainCar != null)
			mainCar.localRotation *= Quaternion.Euler(0f, speed * Time.deltaTime, 0f);
	}
}
