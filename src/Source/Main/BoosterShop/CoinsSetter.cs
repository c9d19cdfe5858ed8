/*
 * Unity component holding a Text field and a Coroutine handle, with a handler that takes the
 * previous and new coin values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
{
	private Text textField;

	private Coroutine counterCoroutine;

	public Text TextField
	{
		get
		{
			return null;
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void BonusManagerOnCoinsChanged(int prev, int coins)
	{
	}
}
