using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Тексты по ключам
/// </summary>
public class LocalizationManager : MonoBehaviourSingleton<LocalizationManager>
{
	[Serializable]
	public class KeyText
	{
		public string key;
		public string text;
	}

	[SerializeField] private List<KeyText> texts = new List<KeyText>();

	public static string GetText(string key)
	{
		return Instance.GetKey(key);
	}

	// Текст по ключу, нет перевода - сам ключ
	public string GetKey(string key)
	{
		var item = texts.Find(x => x.key == key);
		return item != null ? item.text : key;
	}
}
