/// <summary>
/// A swipe interaction model class.
/// </summary>
public class SwipeInteraction : Interaction {
	/// <summary>
	/// The start x.
	/// </summary>
	public float start_x;

	/// <summary>
	/// The start y.
	/// </summary>
	public float start_y;

	/// <summary>
	/// The end x.
	/// </summary>
	public float end_x;

	/// <summary>
	/// The end y.
	/// </summary>
	public float end_y;

	/// <summary>
	/// The range.
	/// </summary>
	public float range;

	/// <summary>
	/// Initializes a new instance of the <see cref="SwipeInteraction"/> class.
	/// </summary>
	/// <param name="start_x">Start x.</param>
	/// <param name="end_x">End x.</param>
	/// <param name="start_y">Start y.</param>
	/// <param name="end_y">End y.</param>
	/// <param name="range">Range.</param>
	/// <param name="stats">Stats.</param>
	public SwipeInteraction(float start_x, 
	                        float end_x, 
	                        float start_y, 
	                        float end_y,
	                        float range,
	                        InteractionStat stats = null) : base(stats) {
        // Arguments arrive as start_x, end_x, start_y, end_y, the x pair before the y pair, so
        // callers must not pass them in field declaration order.
        this.start_x = start_x;
        this.end_x = end_x;
        this.start_y = start_y;
        this.end_y = end_y;
        this.range = range;
    }
}
