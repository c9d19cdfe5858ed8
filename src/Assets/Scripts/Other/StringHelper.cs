/*
 * String extensions for turning URLs into key strings, replacing numbered placeholders, expanding
 * suffixed numbers and checking for rich-text tags. Each method works on plain string replacement
 * and searching, without regular expressions.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Методы-расширения для string
/// </summary>
public static class StringHelper
{
	#region Константы

	// Месяцы года
	private static List<string> months =  new List<string>()
	{
		"Январь", "Февраль", "Март", "Апрель", "Май", "Июнь", "Июль", "Август", "Сентябрь", "Октябрь", "Ноябрь", "Декабрь",
	};

	#endregion


	#region Методы


	/// <summary>
	/// Создание хэша из ссылки
	/// </summary>
	public static string GetHash(this string url)
	{
		string res = url.Replace(".", "");
		res = res.Replace(":", "");
		res = res.Replace("/", "");

		return res;
	}

	/// <summary>
	/// Безопасное форматирование
	/// </summary>
	public static string SafeFormat(this string input, params object[] values)
	{
		string[] stringArr = new string[values.Length];

		for (int index = 0; index < stringArr.Length; index++)
		{
			if (values[index] is string)
				stringArr[index] = values[index].ToString();
			else
				stringArr[index] = values[index].ToString();
		}

		// Placeholders are replaced in index order, so text inserted for "{0}" that itself
		// contains "{1}" gets replaced on the next pass. Placeholders with no matching value are
		// left in place.
		for (int index = 0; index < stringArr.Length; index++)
		{
			input = input.Replace("{" + index + "}", stringArr[index]);
		}

		return input;
	}

	/// <summary>
	/// 2к -> 2000
	/// 2.5к -> 2500
	/// 7.5м -> 7500000
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public static string ConvertToNumberString(this string str)
	{
		// Takes the last character as the multiplier, so the string must not be empty.
		char multiply = str[str.Length - 1];
		string rawValue = str.Substring(0, str.Length - 1);
		string result = str;

		double resValue = 0f;

		// Parsing uses the current culture. If the prefix does not parse, as with "2" whose prefix
		// is empty, or if the suffix is not 'k', 'm' or 'b', the input is returned unchanged.
		// "7.5m" gives 7500000.
		if (double.TryParse(rawValue, out resValue))
		{
			if (multiply == 'k')
			{
				resValue = resValue * 1000;
				result = resValue.ToString();
			}
			else if (multiply == 'm')
			{
				resValue = resValue * 1000 * 1000;
				result = resValue.ToString();
			}
			else if (multiply == 'b')
			{
				resValue = resValue * 1000 * 1000 * 1000;
				result = resValue.ToString();
			}

		}

		return result;
	}

	/// <summary>
	/// Наличие html тэга
	/// </summary>
	/// <param name="str"></param>
	/// <param name="tagName"></param>
	/// <returns></returns>
	public static bool HasHTMLTag(this string str, string tagName)
	{
		// Matches an opening tag with or without a value, so "color" is found in "<color=red>".
		bool result = str.Contains("<" + tagName + ">") || str.Contains("<" + tagName + "=");

		if (result)
			return result;

		// Falls back to a closing tag alone, such as "</b>".
		result = str.Contains("</" + tagName + ">");

		return result;
	}

	#endregion
}
