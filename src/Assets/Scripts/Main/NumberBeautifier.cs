/*
 * Groups digits in threes with the given separator and rounds away decimals, e.g. 1234.6 becomes
 * "1 235".
 */
using System.Globalization;

public static class NumberBeautifier
{
	// 1234567 -> "1 234 567"
	public static string Beautify(double value, string separator)
	{
		var format = new NumberFormatInfo { NumberGroupSeparator = separator };
		return value.ToString("#,0", format);
	}
}
