using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A base game logic class that maintains the flow of
/// the game (i.e. prompting the user, retrieving the userinput and
/// validating the information, concluding the gaming round). This class
/// exposes the main engine with the ability to validate user input and
/// sent responses back to user (e.g. literacy).
/// </summary>
public abstract class BaseGameLogic : IEngineLogic {
	/// <summary>
	/// Set only through setTarget, and stays null until a target event of a known type arrives.
	/// </summary>
	protected BaseTarget target;
	protected bool result;


	/// <summary>
	/// Initializes a new instance of the <see cref="BaseGameLogic"/> class.
	/// </summary>
	public BaseGameLogic() {
		// This virtual call runs before any derived constructor body, so overrides of onInitialise
		// must not depend on state set there.
		onInitialise ();
	}

	/// <summary>
	/// Ons the initialise.
	/// </summary>
	public virtual void onInitialise() {
		// Every instance subscribes here and keeps receiving interaction events until onComplete
		// removes the same delegate.
		Singleton<GameEngine>.Instance.event_dispatcher.listenerAdd<InteractionActionEvent>(this.onInteraction);
	}

	/// <summary>
	/// Gets the interaction.
	/// </summary>
	/// <param name="e">E.</param>
	public abstract void onInteraction(InteractionActionEvent e);

	/// <summary>
	/// Gets the result.
	/// </summary>
	/// <returns>The result.</returns>
	/// <param name="value">Value.</param>
	public abstract bool onResult(string value);

	/// <summary>
	/// Ons the response.
	/// </summary>
	/// <param name="result">If set to <c>true</c> result.</param>
	/// <param name="objects">Objects.</param>
	public abstract void onResponse(bool result, List<GameObject> objects);

	/// <summary>
	/// Ons the set target.
	/// </summary>
	/// <param name="e">E.</param>
	public virtual void setTarget(GameTarget e) {
		// Any other GameTarget subtype leaves the current target unchanged.
		if (e is GameObjectTargetEvent) {
			this.target = new ObjectTarget(((GameObjectTargetEvent)e).word_id);
		} else if (e is GameGlobalTargetEvent) {
			this.target = new GlobalTarget(((GameGlobalTargetEvent)e).pos_x, 
						                   ((GameGlobalTargetEvent)e).pos_y,
						                   ((GameGlobalTargetEvent)e).end_x,
						                   ((GameGlobalTargetEvent)e).end_y);
        }
    }

    /// <summary>
    /// Conclude the this gaming round, removing any one-time operations 
    /// such as event listeners that should only be invoked once.
    /// </summary>
	public void onComplete() {
		Singleton<GameEngine>.Instance.event_dispatcher.listenerRemove<InteractionActionEvent>(this.onInteraction);
	}

	/// <summary>
	/// Processes the interaction.
	/// </summary>
	/// <returns>The interaction.</returns>
	/// <param name="result">If set to <c>true</c> result.</param>
	protected virtual InteractionResponseEvent.TYPE processInteraction(bool result) {
		// Override point for mapping a result to a response type; the default gives CORRECT for
		// true and INCORRECT for false.
		return result ? InteractionResponseEvent.TYPE.CORRECT : InteractionResponseEvent.TYPE.INCORRECT;
	}
}
