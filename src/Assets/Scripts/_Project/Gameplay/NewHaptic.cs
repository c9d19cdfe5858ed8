/*
 * Shows the on or off button to match Configs.IsVibroOn; the static buttons field holds the last
 * instance that woke.
 */
using UnityEngine;

public class NewHaptic : MonoBehaviour
{
	public static NewHaptic buttons;
	[SerializeField]
	private GameObject onButton;
	[SerializeField]
	private GameObject offButton;
	private void Awake()
	{
		buttons = this;
	}
	public void MyOnValueChanged()
	{
		onButton.SetActive(Configs.IsVibroOn);
		offButton.SetActive(!Configs.IsVibroOn);
	}
}
