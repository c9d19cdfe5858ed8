/*
 * Shared helpers for the game: iTween bounce animations, localized string lookup with placeholder
 * filling, short suffix formatting of large numbers, and small collection, vector and colour
 * conveniences. The bounce helpers queue two iTween moves, out and back, and the translation
 * helper builds on StringHelper.SafeFormat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Полезные методы для вычисления
/// </summary>
public static class ExtensionMethods
{
	#region Поля

	/// <summary>
	/// Maps how many thousand-groups a number has to the suffix BigValueToString appends; keys run
	/// from 1 to 34, and the method caps its index at 34 to stay within them.
	/// </summary>
	private static Dictionary<int, string> divisors = new Dictionary<int, string> {

		{ 1, "k" },
		{ 2, "m" },
		{ 3, "b" },
		{ 4, "t" },
		{ 5, "q" },
		{ 6, "Q" },
		{ 7, "s" },
		{ 8, "S" },
		{ 9, "o" },
		{ 10, "n" },
		{ 11, "d" },
		{ 12, "A" },
		{ 13, "B" },
		{ 14, "C" },
		{ 15, "D" },
		{ 16, "E" },
		{ 17, "F" },
		{ 18, "G" },
		{ 19, "H" },
		{ 20, "I" },
		{ 21, "J" },
		{ 22, "K" },
		{ 23, "L" },
		{ 24, "M" },
		{ 25, "N" },
		{ 26, "O" },
		{ 27, "P" },
		{ 28, "R" },
		{ 29, "T" },
		{ 30, "U" },
		{ 31, "V" },
		{ 32, "W" },
		{ 33, "X" },
		{ 34, "Y" },

	};

	#endregion

	#region Эффекты

	/// <summary>
	/// Общий бунсинг в одну сторону, через iTween, до возвращения в ту же позицию
	/// Бунсинг ректтрансформа
	/// </summary>
	/// <param name="rt"></param>
	public static void BounceOnce(this RectTransform rt, Vector3 bounce, float duration, float delay = 0, System.Action onComplete = null)
	{
		Vector3 curPos = new Vector3(rt.transform.localPosition.x, rt.transform.localPosition.y, rt.transform.localPosition.z);
		Vector3 pos = new Vector3(curPos.x + bounce.x, curPos.y + bounce.y, curPos.z + bounce.z);

		// The outgoing move takes half the duration and the return move the other half.
		Hashtable bounceArgs = new Hashtable
		{
			{ "position", pos },
			{ "time", duration * 0.5f},
			{ "easetype", iTween.EaseType.easeOutBack},
			{ "islocal", true }
		};
		Hashtable returnArgs = new Hashtable
		{ 
			{ "position", curPos },
			{ "time", duration * 0.5f},
			{ "easetype", iTween.EaseType.easeOutBack},
			{ "islocal", true }
		};

		// onComplete is attached only to the return move, so it fires once the element is back at
		// its starting point.
		if (onComplete != null)
			returnArgs.Add("oncomplete", onComplete);
		// The return move is delayed by the caller's delay plus half the duration, so it starts
		// just as the outgoing move ends. With delay 0.2 and duration 0.1 it starts at 0.25.
		returnArgs.Add("delay", delay + duration * 0.5f);

		if (delay > 0)
		{
			bounceArgs.Add("delay", delay);
		}

		iTween.MoveTo(rt.gameObject, bounceArgs);
		iTween.MoveTo(rt.gameObject, returnArgs);
	}

	/// <summary>
	/// Видимый бунсинг через iTection
	/// </summary>
	/// <param name="rt"></param>
	/// <param name="delay"></param>
	public static void BounceOnce(this RectTransform rt, float delay = 0f)
	{
		Vector3 bounce = new Vector3(4, 4, 0);
		// A 4-unit diagonal offset over 0.1 seconds, so each leg lasts 0.05 seconds.
		BounceOnce(rt, bounce, 0.1f, delay);
	}

	/// <summary>
	/// Бунсинг видимый, юнити стандарт
	/// </summary>
	/// <param name="tr"></param>
	public static void BounceOnce(this Transform tr)
	{
		Vector3 curPos = new Vector3(tr.localPosition.x, tr.localPosition.y, tr.localPosition.z);
		Vector3 pos = new Vector3(curPos.x, curPos.y + 4f, curPos.z);

		Hashtable bounceArgs = new Hashtable
		{
			{ "position", pos },
			{ "time", 0.05f},
			{ "easetype", iTween.EaseType.linear},
			{ "islocal", true }
		};
		// Its 0.05-second delay equals the length of the upward move, which puts the two 4-unit
		// moves back to back.
		Hashtable returnArgs = new Hashtable
		{
			{ "position", curPos },
			{ "time", 0.05f},
			{ "delay", 0.05f},
			{ "easetype", iTween.EaseType.linear},
			{ "islocal", true }
		};

		iTween.MoveTo(tr.gameObject, bounceArgs);
		iTween.MoveTo(tr.gameObject, returnArgs);
	}

	#endregion

	#region << Переводы >>

	/// <summary>
	/// Форматирует с переводом из ключа
	/// </summary>
	public static string Translate(this string str,
		string key, string val1 = null, string val2 = null, string val3 = null, string val4 = null, string val5 = null)
	{
		// The string the method is called on is not used; only the key argument is looked up.
		string result = LocalizationManager.Instance.GetKey(key);

		if (string.IsNullOrEmpty(val1))
			return result;

		// val1 goes through SafeFormat to replace "{0}". Each later value fills the next
		// placeholder, and the first null or empty value stops the chain, leaving any later
		// placeholders as they are.
		result = result.SafeFormat(val1);

		if (string.IsNullOrEmpty(val2))
			return result;
		result = result.Replace("{1}", val2);

		if (string.IsNullOrEmpty(val3))
			return result;
		result = result.Replace("{2}", val3);

		if (string.IsNullOrEmpty(val4))
			return result;
		result = result.Replace("{3}", val4);

		if (string.IsNullOrEmpty(val5))
			return result;
		result = result.Replace("{4}", val5);

		return result;
	}

	/// <summary>
	/// Переводит большое число в strng-стилизованный вариант
	/// </summary>
	public static string BigValueToString(this double val)
	{
		// Counts thousand-groups: 5,000,000 gives floor(log 5e6 / log 1000) = 2, while 999,999
		// gives 1. Anything below one million, including 0 (log gives negative infinity), is
		// returned as a plain integer.
		float valueLogBin = Mathf.Floor(Mathf.Log((float)val) / Mathf.Log(1000f));

		if (valueLogBin <= 1)
		{
			int res = (int)val;
			return res.ToString();
		}

		string result = string.Format("01234", val);

		// Если мы сильно ебанули - ставим предел великой вхуйни 
		if (result.Length > 36 || valueLogBin > 34)
			valueLogBin = 34;

		int divNum = (int)valueLogBin;
		double divVal = val / System.Math.Pow(1000, valueLogBin);

		// 2,500,000 gives 2.5 rounded to one decimal plus divisors[2], which is "2.5m".
		result = System.Math.Round(divVal, 1) + divisors[divNum];

		return result;
	}

	#endregion

	#region << Общие >>

	public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
	{
		// A missing key yields default(TValue) instead of throwing.
		TValue value;
		dict.TryGetValue(key, out value);
		return value;
	}

	public static T GetSafe<T>(this List<T> list, int index)
	{
		// A null list or an out-of-range index yields default(T).
		return list != null && index >= 0 && index < list.Count ? list[index] : default(T);
	}

	public static T PickRandom<T>(this List<T> list)
	{
		// The upper bound of the integer Random.Range is exclusive, so every index can be chosen;
		// the list must not be empty.
		return list[Random.Range(0, list.Count)];
	}

	public static WaitForSeconds Sec(this float seconds)
	{
		return new WaitForSeconds(seconds);
	}

	public static void SetChildrenActive(this Transform tr, bool active)
	{
		foreach (Transform child in tr)
			child.gameObject.SetActive(active);
	}

	public static Transform SetRigidBodyLocalRot(this Transform tr, Quaternion rot)
	{
		tr.localRotation = rot;
		// Returns the same transform so calls can be chained.
		return tr;
	}

	/// <summary>
	/// Точка экрана с глубиной z
	/// </summary>
	public static Vector3 WithZ<T>(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	/// <summary>
	/// Turns a 2D point into a 3D one with the given depth.
	/// </summary>
	public static Vector3 WithZ<T>(this Vector2 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Color WithAlpha(this Color c, float alpha)
	{
		return new Color(c.r, c.g, c.b, alpha);
	}

	#endregion
}
