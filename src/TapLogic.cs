using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// User taps on the specified position on the screen.
/// </summary>
public class TapLogic : BaseGameLogic {
	/// <summary>
	/// Gets the interaction.
	/// </summary>
	/// <param name="e">E.</param>
	public override void onInteraction(InteractionActionEvent e) {
	}

    /// <summary>
    /// Gets the result.
    /// </summary>
    /// <returns>The result.</returns>
    /// <param name="value">Value.</param>
    public override bool onResult(string value) {
		// Always false, and onInteraction ignores every event, so this logic never records a word
		// or dispatches a response.
		return false;
    }

    /// <summary>
    /// Ons the response.
    /// </summary>
    /// <param name="result">If set to <c>true</c> result.</param>
    /// <param name="objects">Objects.</param>
    public override void onResponse(bool result, List<GameObject> objects) {
    }

	/// <summary>
	/// Ons the set target.
	/// </summary>
	/// <param name="e">E.</param>
	public override void setTarget(GameTarget e) {
        // Adds nothing over the base target mapping.
        base.setTarget(e);
	}
}
