/// <summary>
/// In the order of the word data's outer array: GameItemData uses the index as the value.
/// </summary>
public enum Difficulty
{
	EASY,
	MEDIUM,
	HARD
}
