/// <summary>
/// The languages the game is built for; FSMSceneComponent's language field picks one.
/// </summary>
public enum Language
{
	French,
	Spanish,
	Italian,
	German
}
