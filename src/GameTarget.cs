using SoshiLibs.Generic;

/// <summary>
/// What the player has to hit: a word (GameObjectTargetEvent) or an area (GameGlobalTargetEvent).
/// </summary>
[EventType("GameTarget")]
public class GameTarget : EventDataBase
{
	public GameTarget() : base(false)
	{
	}
}

public class GameObjectTargetEvent : GameTarget
{
	public string word_id;

	public GameObjectTargetEvent(string word_id)
	{
		this.word_id = word_id;
	}
}

public class GameGlobalTargetEvent : GameTarget
{
	public float pos_x;
	public float pos_y;
	public float end_x;
	public float end_y;

	public GameGlobalTargetEvent(float pos_x, float pos_y, float end_x, float end_y)
	{
		this.pos_x = pos_x;
		this.pos_y = pos_y;
		this.end_x = end_x;
		this.end_y = end_y;
	}
}
