/// <summary>
/// Supplies a fixed developer key and a per-language app identifier from switch tables covering
/// French, Spanish, Italian and German; any other language maps to an empty string, which callers
/// must handle.
/// </summary>
public class AppsFlyerKey
{
	public static string getDevKey()
	{
		return "YOUR_APPSFLYER_DEV_KEY";
	}

	/// <summary>
	/// Looks the language up in the _getAndroidID table.
	/// </summary>
	public static string getAppID(Language language)
	{
		return _getAndroidID(language);
	}

	private static string _getAppleID(Language language)
	{
		switch(language)
		{
			case Language.French: return "YOUR_APPLE_APP_ID_FRENCH";
			case Language.Spanish: return "YOUR_APPLE_APP_ID_SPANISH";
			case Language.Italian: return "YOUR_APPLE_APP_ID_ITALIAN";
			case Language.German: return "YOUR_APPLE_APP_ID_GERMAN";
			default : return string.Empty;
		}
	}

	private static string _getAndroidID(Language language)
	{
		switch(language)
		{
			case Language.French: return "YOUR_ANDROID_APP_ID_FRENCH";
			case Language.Spanish: return "YOUR_ANDROID_APP_ID_SPANISH";
			case Language.Italian: return "YOUR_ANDROID_APP_ID_ITALIAN";
			case Language.German: return "YOUR_ANDROID_APP_ID_GERMAN";
			default : return string.Empty;
		}
	}
}
