using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A game logic class where an interaction relies upon a
/// user touching/tapping on a text, object or sprite.
/// </summary>
public class ObjectLogic : BaseGameLogic {
	private ObjectInteraction interaction;

	/// <summary>
	/// Gets the interaction.
	/// </summary>
	/// <param name="e">E.</param>
	public override void onInteraction(InteractionActionEvent e) {

		// Only INPUT events are judged; every other event type is answered INCORRECT with the same
		// objects.
		if (e.type == InteractionActionEvent.TYPE.INPUT) {
			// Throws InvalidCastException if an INPUT event carries any other Interaction subtype.
			this.interaction = (ObjectInteraction)e.interaction;
			onResponse(onResult(this.interaction.target.value), e.objects);
		} else {
			InteractionResponseEvent ev = new InteractionResponseEvent(InteractionResponseEvent.TYPE.INCORRECT);
			ev.objects = e.objects;
			Singleton<GameEngine>.Instance.event_dispatcher.dispatch(ev);
		}
	}

	/// <summary>
	/// Gets the result.
	/// </summary>
	/// <returns>The result.</returns>
	/// <param name="value">Value.</param>
	public override bool onResult(string value) {
		// Needs setTarget to have run first, because this.target is null until then.
		bool result = this.target.Equals(value);
		if (result == true) {
			// The word is recorded before the response is dispatched.
			Singleton<GameEngine>.Instance.updateCompletedWords(value);
		}
		return result;
	}

	/// <summary>
	/// Ons the response.
	/// </summary>
	/// <param name="result">If set to <c>true</c> result.</param>
	/// <param name="objects">Objects.</param>
	public override void onResponse(bool result, List<GameObject> objects) {
        InteractionResponseEvent ev = new InteractionResponseEvent(processInteraction(result));
		ev.objects = objects;
		Singleton<GameEngine>.Instance.event_dispatcher.dispatch(ev);
	}

	/// <summary>
	/// Ons the set target.
	/// </summary>
	/// <param name="e">E.</param>
	public override void setTarget(GameTarget e) {
		base.setTarget (e);
	}
}
