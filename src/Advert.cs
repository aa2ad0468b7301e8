/// <summary>
/// Holds two fixed pools of promotional lines and returns one picked at random from either pool.
/// Some lines carry a {0} slot that the caller must fill, because neither getter formats the
/// string. show opens the store link for the language held in the game's language settings.
/// </summary>
public class Advert
{
	private static string[] advert_texts = { 
		"More games at RenviDex!",
		"Lots more games at RenviDex!",
		"Brush up your vocab at RenviDex!",
		"Lessons and games at RenviDex!",
		"Join us over at RenviDex!",
		"More fun learning over at RenviDex!",
		"Time to try the RenviDex language app?",
		"Graduate in {0} over at RenviDex!",
		"Fun {0} lessons over at RenviDex!",
		"Fun {0} games over at RenviDex!", 
		"Improve your {0} with RenviDex!",
		"{0} is easy with the RenviDex app!"
	};

	private static string[] game_texts = {
		"Learn with {0} FlashCards at RenviDex",
		"Improve your {0} pronunciation at RenviDex",
		"Improve your spelling skills with RenviDex",
		"Native speaker videos over at RenviDex", 
		"{0} grammar tips over at RenviDex",
		"Helpful culture tips over at RenviDex",
		"Play more games over at RenviDex",
		"Graduate in {0} with RenviDex"

	};

	/// <summary>
	/// If the settings language has no mapped link, BranchAPILink.get returns an empty string, and
	/// that empty string is what gets opened.
	/// </summary>
	public static void show()
	{
		var settings = (GameLanguageSettings) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_LANGUAGE);
		var link = BranchAPILink.get(settings.language);

		UnityEngine.Application.OpenURL(link);
	}

	public static string getText() 
	{
		return game_texts[Shuffle.random(0, game_texts.Length)];
	}

    public static string getAdvertText() 
    {
        return advert_texts[Shuffle.random(0, advert_texts.Length)];
    }
}
