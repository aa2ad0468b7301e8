/// <summary>
/// A GameObject model class.
/// </summary>
public class ObjectInteraction : Interaction {
	/// <summary>
	/// The target.
	/// </summary>
	public ObjectTarget target;

	/// <summary>
	/// Initializes a new instance of the <see cref="ObjectInteraction"/> class.
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="stats">Stats.</param>
	public ObjectInteraction(ObjectTarget target = null, InteractionStat stats = null) : base(stats) {
		this.target = target;
	}

	/// <summary>
	/// Convert object to string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		// A null target prints as "target: " with nothing after it, since string.Format renders
		// null arguments as empty.
		return string.Format("ObjectInteraction(target: {0})", this.target != null ? this.target.value : null);
	}
}
