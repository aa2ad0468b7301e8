/// <summary>
/// A tap interaction model class.
/// </summary>
public class TapInteraction : Interaction {
    /// <summary>
    /// The tap x coordinate.
    /// </summary>
    public int x;

    /// <summary>
    /// The tap y coordinate.
    /// </summary>
    public int y;

    /// <summary>
    /// Initializes a new instance of the <see cref="TapInteraction"/> class.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="stats">The associated stats.</param>
    public TapInteraction(int x, int y, InteractionStat stats = null) : base(stats) {
        // Coordinates are integers, unlike the float SwipeInteraction fields; stats is optional
        // and handed to the base constructor.
        this.x = x;
        this.y = y;
    }
}
