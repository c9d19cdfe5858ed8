using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кликалка ожидания видосика
/// </summary>
public class VideoWait : BaseMonoBehaviour
{
	[SerializeField] private Button mainButton;

	[SerializeField] private Transform normalImage;
	[SerializeField] private Transform loadingImage;


	// Корутина ожидания 
	private Coroutine waitForVideoCoroutine;

	private void OnDisable()
	{
		// Unity also stops coroutines when the object is disabled, so the button is reset here
		// rather than at the end of WaitForVideo.
		StopWaitCoroutineCoroutine();
		SetButtonState (true);
	}

	#region Ожидание вида

	// Проверка placement, может ли он показать видос
	public void CheckPlacement(string placement)
	{
		// When the ad is not ready, a single polling coroutine waits for it. Any previous wait is
		// stopped first so two never run together.
		if(!_AD.API.Can_Show_Ad (placement))
		{
			// Идет закачка, стопорим коорутину
			StopWaitCoroutineCoroutine();
			waitForVideoCoroutine =StartCoroutine(WaitForVideo(placement));
		}
		else
			_AD.API.Show_Ad (placement);
	}

	// Ставит состояние кнопки
	void SetButtonState(bool ready)
	{
		mainButton.interactable = ready;

		normalImage.gameObject.SetActive (ready);
		loadingImage.gameObject.SetActive (!ready);
	}

	// Корутинка ожидания и показа видеика
	IEnumerator WaitForVideo(string placement)
	{
		SetButtonState(false);

		// По плану ждем загрузки видика
		float waitPeriod = GlobalConfig.waitVideoDelay;

		while(waitPeriod>0f)
		{
			waitPeriod -= Time.deltaTime;
			
			// Видик придет - сразу покажем, иначе ждем что будет 
			if (_AD.API.Can_Show_Ad (placement))
				break;
					
			yield return null;
		}

		// Reached either when the ad becomes ready or when waitVideoDelay runs out, so Show_Ad is
		// called in both cases.
		_AD.API.Show_Ad (placement);
		SetButtonState(true);
	}


	#endregion


	#region Остановка

	// Остановка
	private void StopWaitCoroutineCoroutine()
	{
		if (waitForVideoCoroutine != null) 
		{
			StopCoroutine (waitForVideoCoroutine);
			waitForVideoCoroutine = null;
		}
	}

	#endregion

}
