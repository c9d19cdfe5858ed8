/*
 * Shows one popup at a time over a fading backdrop and queues any further requests. When nothing
 * is shown, ShowPopupWithId instantiates the matching prefab under popupsRoot and fades the
 * backdrop in. When a popup is already open, the new request is queued and the current popup is
 * closed. Its hide callback destroys it and calls DequeuePopup, which shows the next queued popup
 * or, when none is left, restores the UI buttons layer. Static events report each show and close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIPopupManager : MonoBehaviourSingleton<GUIPopupManager>
{
	public static event Action<PopupId> OnPopupShowed;
	public static event Action<PopupId> OnPopupClosed;
	public static event Action OnPopupManagerReseted;

	public static bool AllowCut
	{
		get;
		private set;
	}

	public GUIPopup CurrentPopup
	{
		get;
		set;
	}

	[SerializeField]
	private Color fadeColorFrom;
	[SerializeField]
	private Color fadeColorTo;
	[SerializeField]
	private float fadeTime;
	[SerializeField]
	private LeanTweenType fadeType;

	[SerializeField]
	private List<GUIPopup> popups;
	/// <summary>
	/// Requests waiting for the current popup to close, served in first-in, first-out order.
	/// </summary>
	private Queue<PopupQueueArgs> popupsQueue;

	[SerializeField]
	private Image fade;
	[SerializeField]
	private Transform popupsRoot;

	private bool isInTransition;

	private bool IsInTransition
	{
		get { return isInTransition; }
		set { isInTransition = value; }
	}

	private void Awake()
	{
		base.Awake();
		gameObject.SetActive(true);

		popupsQueue = new Queue<PopupQueueArgs>();

		fade.gameObject.SetActive(false);
		fade.color = fadeColorFrom;
	}

	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// ShowPopupWithId uses this check to drop duplicate requests, so the same id is never shown
	/// and queued at once.
	/// </summary>
	public bool IsCurrentOrQueued(PopupId id)
	{
		var result = false;

		if (CurrentPopup != null)
		{
			if (CurrentPopup.Id == id)
			{
				return true;
			}
		}

		foreach (var queueItem in popupsQueue)
		{
			if (queueItem.popupId == id)
			{
				result = true;

				break;
			}
		}
		
		return result;
	}

	public void CloseCurrentPopup()
	{
		if (CurrentPopup == null)
		{
			return;
		}

		// The closed event fires before Destroy, so CurrentPopup.Id is still readable.
		// CurrentPopup is cleared before DequeuePopup so the next ShowPopupWithId takes the
		// instantiate branch.
		CurrentPopup.Hide(false, () =>
		{
			if (OnPopupClosed != null)
			{
				OnPopupClosed(CurrentPopup.Id);
			}

			Destroy(CurrentPopup.gameObject);

			CurrentPopup = null;
			// The backdrop is hidden only when nothing is waiting; otherwise it stays up for the
			// next popup.
			if (popupsQueue.Count == 0)
			{

				UIController.Instance.HideUiButtonsLayer();
				fade.gameObject.SetActive(false);
				LeanTween.color(fade.rectTransform, fadeColorFrom, fadeTime).setEase(fadeType);
			}

			DequeuePopup();
		});
	}

	public void ShowPopupWithId(PopupId id, PopupArgs args)
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlaySound("ClickButton", true);
		if (IsCurrentOrQueued(id))
		{
			return;
		}

		if (IsInTransition)
		{
			HideAllPopups();
		}

		// For example, with A open and B requested, B is queued and A hides; A's callback then
		// dequeues B and shows it.
		if (CurrentPopup)
		{
			QueuePopup(id, args);

			CloseCurrentPopup();
		}
		else
		{
			var prefab = popups.Find(x => x.Id == id);

			gameObject.SetActive(true);
			fade.gameObject.SetActive(true);

			LeanTween.color(fade.rectTransform, fadeColorTo, fadeTime).setEase(fadeType);

			CurrentPopup = Instantiate(prefab, popupsRoot);
			CurrentPopup.gameObject.SetActive(false);
			CurrentPopup.gameObject.SetActive(true);
			CurrentPopup.Show(args);

			if (OnPopupShowed != null)
			{
				OnPopupShowed(CurrentPopup.Id);
			}
		}

		if (!AllowCut)
		{
			return;
		}

		GUIPopupManager.AllowCut = false;
	}

	private void HidePopupWithId(PopupId id)
	{
		if (CurrentPopup != null && CurrentPopup.Id == id)
		{
			CloseCurrentPopup();

			return;
		}
		if (popupsQueue.Count > 0)
		{
			// Queue has no remove-by-item, so it is copied to a list, the first match is removed,
			// and the queue is rebuilt in the same order.
			var list = new List<PopupQueueArgs>(popupsQueue);

			foreach (var queueItem in list)
			{
				if (queueItem.popupId == id)
				{
					list.Remove(queueItem);

					popupsQueue =  new Queue<PopupQueueArgs>(list);

					break;
				}
			}
		}
	}


	private void DequeuePopup()
	{
		if (popupsQueue.Count > 0)
		{
			var item = popupsQueue.Dequeue();

			ShowPopupWithId(item.popupId, item.popupArgs);
		}
		else
		{
			UIController.Instance.ShowUiButtonsLayer();
		}
	}

	private void QueuePopup(PopupId id, PopupArgs args)
	{
		// The buttons layer stays hidden until DequeuePopup finds the queue empty.
		UIController.Instance.HideUiButtonsLayer();

		popupsQueue.Enqueue(new PopupQueueArgs { popupId = id, popupArgs = args });
	}

	private void HideAllPopups()
	{
		IsInTransition = false;

		CurrentPopup = null;

		// Cancels tweens only on the manager's direct children.
		foreach (Transform child in transform)
		{
			LeanTween.cancel(child.gameObject);
		}
	}

	/// <summary>
	/// One pending request: which popup to show and the arguments passed to its Show.
	/// </summary>
	public class PopupQueueArgs
	{
		public PopupId popupId;
		public PopupArgs popupArgs;
	}
}
