/// <summary>
/// Base of the player's interactions, with the challenge they are made under.
/// </summary>
public class Interaction {
	public InteractionStat stats;

	public Interaction(InteractionStat stats = null) {
		this.stats = stats;
	}
}
