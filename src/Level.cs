/// <summary>
/// A level's index within its category; titles read the name with spaces, e.g. "LEVEL 1".
/// </summary>
public enum Level
{
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4,
	LEVEL_5,
	LEVEL_6,
	LEVEL_7,
	LEVEL_8,
	LEVEL_9
}
