/// <summary>
/// A game's settings, read from its file under Games/.
/// </summary>
public class GameData
{
	public int game_type;
	public int correct;
	public string gameText;
	public double text_pos_min;
	public double text_pos_max;
}
