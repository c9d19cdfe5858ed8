/*
 * Loading screen holding an image and a handle to the coroutine started for the loading process.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
	[SerializeField]
	private Image loading;

	private Coroutine loadingCoroutine;

	private void Start()
	{
	}

	private IEnumerator InitLoading()
	{
		return null;
	}
}
