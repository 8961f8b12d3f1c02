/*
 * Parses a price string such as "1,99 €" and keeps its currency text, digit script and decimal
 * separator, so that a scaled price can be printed back in the same style. The constructor uses
 * regexes to find the digit span and derives the zero character of that script. It takes the last
 * distinct separator as decimal if it sits near the end, normalises digits to ASCII and parses
 * them, reporting the outcome through success. ToString formats the multiplied price with two
 * decimals, or none when whole, and maps the digits back.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Sh.Utils.Log;

namespace Sh
{
	public class CultureDependedPrice
	{
		private readonly char _zeroDigit;
		private readonly char _decimalSeparator;
		private readonly string _currency;
		private readonly float _price;
		
		public CultureDependedPrice(string pattern, float multiplier, out bool success)
		{
			_zeroDigit = '0';
			_decimalSeparator = '.';
			_currency = string.Empty;

			var index = GetFirstIndexOfDigit(pattern);
			if (index == -1)
			{
				Logger.ErrorFormat("[CultureDependedPrice] No digits: {0}", pattern); 
				success = false; 
				return;
			}
			
			var indexLast = GetLastIndexOfDigit(pattern);
			
			var numLength = indexLast - index + 1;
			if (numLength <= 0)
			{
				Logger.ErrorFormat("[CultureDependedPrice] No digits: {0}", pattern); 
				success = false; 
				return;
			}
			
			// Everything outside the digit span becomes the currency, including surrounding
			// spaces.
			_currency = pattern.Remove(index, indexLast - index + 1);
			
			var digitsAndSeparators = pattern.Substring(index, numLength);
			if (digitsAndSeparators.Any(char.IsDigit))
			{
				var firstDigit = digitsAndSeparators.First(char.IsDigit);
				var zeroDigit = (int)char.GetNumericValue(firstDigit);
				if (zeroDigit != 0)
				{
					// Digits of one script are consecutive, so subtracting the first digit's
					// numeric value from it yields that script's zero; Arabic-Indic five minus 5
					// gives Arabic-Indic zero.
					_zeroDigit = (char) (firstDigit - zeroDigit);
				}
			}

			var separators = digitsAndSeparators.Where(character => !char.IsDigit(character)).Distinct().ToList();
			// Example: in "1.234,56" the last separator ',' is third from the end and becomes the
			// decimal mark; in "1,234" the ',' is fourth from the end, so the default '.' stays
			// and the value parses as 1234.
			if (separators.Count > 0 && IsDecimalSeparator(digitsAndSeparators, separators[separators.Count - 1]))
			{
				_decimalSeparator = separators[separators.Count - 1];
			}
			else
			{
				Logger.WarningFormat("[CultureDependedPrice] No separators: {0}, use default ({1})", pattern, _decimalSeparator);
			}
			
			// Only digits and the decimal separator survive, the latter as '.', so group marks
			// vanish: "1.234,56" becomes "1234.56".
			var priceString = ConvertNativeDigits(digitsAndSeparators, _decimalSeparator);
			// Parsing uses the invariant culture, since the string always carries '.' as its decimal
			// mark.
			if (float.TryParse(priceString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var parseResult))
			{
				_price = parseResult * multiplier;
				success = true;
			}
			else
			{
				Logger.ErrorFormat("[CultureDependedPrice] float.TryParse fail: {0} original string: {1}", priceString, pattern); 
				success = false;
			}
		}

		public override string ToString()
		{
			return AsNativeString();
		}

		private string AsNativeString()
		{
			var string4Up = AsString(_price, _decimalSeparator, _currency);
			var result = new StringBuilder(string4Up.Length);
			foreach (var c in string4Up)
			{
				if (char.IsDigit(c))
				{
					// Each ASCII digit is moved back into the pattern's script by offsetting from
					// its zero.
					result.Append((char)(_zeroDigit + (int)char.GetNumericValue(c)));
				}
				else
				{
					result.Append(c);
				}
			}

			return result.ToString();
		}

		private static string AsString(float price, char decimalSeparator, string currency)
		{
			// A fraction below 0.01 prints as a whole number; otherwise cents are rounded, so 1.05
			// with ',' gives "1,05" followed by a space and the currency.
			if (price - (int)price < 0.01f)
			{
				return (int)price + string.Format(" {0}", currency);
			}
			var afterFirstDecimal = (int)price;
			var afterSecondDecimal = (int)((price - afterFirstDecimal) * 100 + 0.5f);
			var beforeDecimal = afterFirstDecimal.ToString();
			var afterDecimal = afterSecondDecimal >= 10 ? afterSecondDecimal.ToString() : "0" + afterSecondDecimal;
			return string.Format("{0}{1}{2} {3}", beforeDecimal, decimalSeparator, afterDecimal, currency);
		}
		
		private static int GetFirstIndexOfDigit(string str)
		{
			var firstDigitMatch = Regex.Match(str, @"\d");
			return firstDigitMatch.Success ? firstDigitMatch.Index : -1;
		}

		private static int GetLastIndexOfDigit(string str)
		{
			// RightToLeft makes the first match the last digit in the string.
			var firstDigitMatch = Regex.Match(str, @"\d", RegexOptions.RightToLeft);
			return firstDigitMatch.Success ? firstDigitMatch.Index : -1;
		}
		
		private static bool IsDecimalSeparator(string price, char separator)
		{
			var priceLength = price.Length;
			if (priceLength > 3 )
			{
				// True when the separator is followed by one or two characters, as in "12,5" or
				// "12,50".
				return price[priceLength - 2] == separator || price[priceLength - 3] == separator;
			}

			if (priceLength > 2)
			{
				return price[priceLength - 2] == separator;
			}

			return false;
		}
		
		private static string ConvertNativeDigits(string digitsAndSeparators, char decimalSeparator)
		{
			var bestLengthResult = digitsAndSeparators.Where(character => char.IsDigit(character) || character == decimalSeparator)
				.Select(character => char.IsDigit(character) ? character : '.').ToList();
			if (bestLengthResult.Count == 0)
			{
				return string.Empty;
			}
			var priceString = new StringBuilder();
			foreach (var character in bestLengthResult)
			{
				if (char.IsDigit(character))
				{
					// Appending the numeric value writes any script's digit in its ASCII form.
					priceString.Append(char.GetNumericValue(character));
				}
				else {
					priceString.Append(character);
				}
			}

			return priceString.ToString();
		}
	}
}
