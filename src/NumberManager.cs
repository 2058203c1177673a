/*
 * Formats a decimal digit string for display. Strings of up to 9 digits are grouped in threes with
 * spaces, and longer ones become a short leading number plus a scale name. The string overload
 * picks the path, NumberDigit decides where the decimal point goes, and Number10To36, or the int
 * overload with LatinPrefix, supplies the name.
 */
using UnityEngine;

public static class NumberManager
{
	public static string NumberToText(string number)
	{
		string text = string.Empty;
		int length = number.Length;

		// For example, "1234567890" has 10 digits, so NumberDigit gives 1 and the point goes after
		// index 1. Remove(4) then keeps two decimals, giving "1.23 billion". At 12 digits the
		// insert point is 3 and the decimals are dropped, giving "123 billion".
		if (number.Length >= 10 && number.Length <= 36)
		{
			int insert = NumberDigit(length);
			text = Number10To36(length);
			number = number.Insert(insert, ".");
			if (insert == 3)
				number = number.Remove(insert);
			else
				number = number.Remove(insert+3);
			return number + " " + text;
		}
		else if (number.Length >= 34)
		{
			int insert = NumberDigit(length);
			text = NumberToText(length);
			number = number.Insert(insert, ".");
			if (insert == 3)
				number = number.Remove(insert);
			else
				number = number.Remove(insert+3);
			return number + " " + text;
		}
		else
		{
			// Spaces go in from the right after every third digit, so "1234567" becomes "1 234
			// 567".
			for (int i = length-3; i > 0; i -= 3)
				number = number.Insert(i, " ");
			return number;
		}
	}

	public static int NumberDigit(int length)
	{
		if (length < 10)
			return 0;

		int digit = length % 3;
		if (digit == 0)
			digit = 3;

		return digit;
	}

	public static string NumberToText(int length)
	{
		// Each band covers 30 lengths, which LatinPrefix splits into ten groups of three. Length
		// 37, for example, gives offset 3, which maps to "un", so the result is "undecillion".
		// Past 333 digits the fixed message is returned.
		if (length >= 34 && length <= 63)
			return LatinPrefix(length-34) + "decillion";
		else if (length >= 64 && length <= 93)
			return LatinPrefix(length-64) + "vigintillion";
		else if (length >= 94 && length <= 123)
			return LatinPrefix(length-94) + "trigintillion";
		else if (length >= 124 && length <= 153)
			return LatinPrefix(length-124) + "quadragintillion";
		else if (length >= 154 && length <= 183)
			return LatinPrefix(length-154) + "quinquagintillion";
		else if (length >= 184 && length <= 213)
			return LatinPrefix(length-184) + "sexagintillion";
		else if (length >= 214 && length <= 243)
			return LatinPrefix(length-214) + "septuagintillion";
		else if (length >= 244 && length <= 273)
			return LatinPrefix(length-244) + "octogintillion";
		else if (length >= 274 && length <= 303)
			return LatinPrefix(length-274) + "nonagintillion";
		else if (length >= 304 && length <= 333)
			return LatinPrefix(length-304) + "centillion";
		else
			return "YOU WIN! I GIVE UP! :)";
	}
	
	public static string LatinPrefix(int length)
	{
		if (length >= 27)
			return "novem";
		else if (length >= 24)
			return "octo";
		else if (length >= 21)
			return "septen";
		else if (length >= 18)
			return "sex";
		else if (length >= 15)
			return "quin";
		else if (length >= 12)
			return "quattuor";
		else if (length >= 9)
			return "tre";
		else if (length >= 6)
			return "duo";
		else if (length >= 3)
			return "un";
		else
			return string.Empty;
	}
	
	public static string Number10To36(int length)
	{
		if (length >= 10 && length <= 12)
			return "billion";
		else if (length >= 13 && length <= 15)
			return "trillion";
		else if (length >= 16 && length <= 18)
			return "quadrillion";
		else if (length >= 19 && length <= 21)
			return "quintillion";
		else if (length >= 22 && length <= 24)
			return "sextillion";
		else if (length >= 25 && length <= 27)
			return "septillion";
		else if (length >= 28 && length <= 30)
			return "octillion";
		else if (length >= 31 && length <= 33)
			return "nonillion";
		else if (length >= 34 && length <= 36)
			return "decillion";
		else
			return string.Empty;
	}
}
