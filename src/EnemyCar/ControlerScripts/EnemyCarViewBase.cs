/*
 * Enemy car view adding a gun transform and a list of shoot positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyCarViewBase : CarViewBase
{
	[SerializeField] private Transform gun;
	[SerializeField] private List<Transform> shootPoses;

	public Transform Gun => gun;
	public List<Transform> ShootPoses => shootPoses;
}
