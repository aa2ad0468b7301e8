/// <summary>
/// A target area on the screen, from (pos_x, pos_y) to (end_x, end_y).
/// </summary>
public class GlobalTarget : BaseTarget
{
	public float pos_x;
	public float pos_y;
	public float end_x;
	public float end_y;

	public GlobalTarget(float pos_x, float pos_y, float end_x, float end_y)
	{
		this.pos_x = pos_x;
		this.pos_y = pos_y;
		this.end_x = end_x;
		this.end_y = end_y;
	}
}
