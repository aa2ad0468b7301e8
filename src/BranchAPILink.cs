/// <summary>
/// Maps a nullable language to one of four fixed store links; null, or any language besides French,
/// Spanish, Italian and German, yields an empty string, which Advert.show passes straight to
/// OpenURL.
/// </summary>
public class BranchAPILink
{
	public static string appFrench = "https://bnc.lt/renvidex-wordup-french/";
	public static string appSpanish = "https://bnc.lt/renvidex-wordup-spanish/";
	public static string appItalian = "https://bnc.lt/renvidex-wordup-italian/";
	public static string appGerman = "https://bnc.lt/renvidex-wordup-german/";

	public static string get(Language? language)
	{
		if(language.HasValue)
		{
			switch(language.Value)
			{
				case Language.French:
					return appFrench;
				case Language.Spanish:
					return appSpanish;
				case Language.Italian:
					return appItalian;
				case Language.German:
					return appGerman;
			}
		}

		return string.Empty;
	}
}
