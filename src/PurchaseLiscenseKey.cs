public class PurchaseLiscenseKey
{
	/// <summary>
	/// The billing licence key for each language's app; an unmapped language returns an empty
	/// string.
	/// </summary>
	public static string get(Language? language)
	{
		switch(language)
		{
			case Language.French: return "YOUR_BILLING_LICENSE_KEY_FRENCH";
			case Language.Spanish: return "YOUR_BILLING_LICENSE_KEY_SPANISH";
			case Language.Italian: return "YOUR_BILLING_LICENSE_KEY_ITALIAN";
			case Language.German: return "YOUR_BILLING_LICENSE_KEY_GERMAN";
			default : return string.Empty;
		}
	}
}
