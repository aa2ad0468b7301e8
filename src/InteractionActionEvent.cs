using System.Collections.Generic;
using UnityEngine;
using SoshiLibs.Generic;

/// <summary>
/// The player's input, or the end of the game, sent to the game logic.
/// </summary>
[EventType("InteractionActionEvent")]
public class InteractionActionEvent : EventDataBase
{
	public enum TYPE {
		INPUT,
		GAME_OVER
	}

	public TYPE type;
	public Interaction interaction;
	public List<GameObject> objects = null;

	public InteractionActionEvent(TYPE type, Interaction interaction) : base(false)
	{
		this.type = type;
		this.interaction = interaction;
	}
}
