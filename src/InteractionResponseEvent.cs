using System.Collections.Generic;
using UnityEngine;
using SoshiLibs.Generic;

/// <summary>
/// The game logic's answer to an interaction.
/// </summary>
[EventType("InteractionResponseEvent")]
public class InteractionResponseEvent : EventDataBase
{
	public enum TYPE {
		CORRECT,
		INCORRECT
	}

	public TYPE type;
	public List<GameObject> objects = null;

	public InteractionResponseEvent(TYPE type) : base(false)
	{
		this.type = type;
	}
}
