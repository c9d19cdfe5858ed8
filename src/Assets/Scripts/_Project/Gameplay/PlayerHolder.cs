/*
 * Turns the referenced player object on or off.
 */
using UnityEngine;

public class PlayerHolder : MonoBehaviour
{
	[SerializeField]
	private GameObject player;
	public void ActivatePlayerHolder(bool activate)
	{
		player.SetActive(activate);
	}
}
