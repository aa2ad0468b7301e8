/// <summary>
/// The kinds of game the engine can list.
/// </summary>
public enum GAME_TYPE
{
	LANGUAGE_LEARNING,
	COMPLETE_OBJECT,
	FIND_OBJECT,
	FIND_CORRECT_OBJECT,
	CHECK_CORRECT_ANSWER,
	WORD_SEARCH
}
