/// <summary>
/// Describes the challenge associated with a particular
/// game/gaming round. Thus, if a gaming round has the
/// anxiety triggering behaviour of a clocking ticking, then
/// users have to complete the round within that time duration.
/// </summary>
public class InteractionStat {
	public enum TYPE {
		NONE,
		TIMER,
		HEALTH
	};
	/// <summary>
	/// Null means no challenge has been assigned, which is distinct from TYPE.NONE.
	/// </summary>
	public TYPE? type = null;
	public float points_threshold = 0;
	public int points = 0;
	public int time = -1;
	public int health = -1;
}
