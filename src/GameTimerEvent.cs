using SoshiLibs.Generic;

/// <summary>
/// Sent when the game's timer ends.
/// </summary>
[EventType("GameTimerEvent")]
public class GameTimerEvent : EventDataBase
{
	public GameTimerEvent() : base(false)
	{
	}
}
