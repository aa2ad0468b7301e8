/*
 * Maps a currency code to its symbol; USD, AUD and CAD share "$", JPY and CNY share "¥", and
 * unknown codes give an empty string.
 */
using System.Collections.Generic;

public class CurrencyConverter
{
	private static Dictionary<string, int> bp;

	public static string convert(string currency)
	{
		switch(currency)
		{
			case "GBP": return "£";
			case "USD": return "$";
			case "AUD": return "$";
			case "EUR": return "€";
			case "JPY": return "¥";
			case "CNY": return "¥";
            case "CAD": return "$";
            default: return string.Empty;
		}
	}
}
