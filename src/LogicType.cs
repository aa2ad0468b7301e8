/// <summary>
/// The game logic LogicFactory builds for a game's game_type.
/// </summary>
public enum LogicType
{
	OBJECT,
	MULTI_OBJECT,
	TAP
}
