/// <summary>
/// Stores one played level and its best rating. Its level and rating fields are the keys read and
/// written in the JSON progress file.
/// </summary>
public class ProgressLevelModel
{
	public Level? level = null;
	public int rating;
	
	public ProgressLevelModel ()
	{
	}
	
	public override string ToString()
	{
		return string.Format("Level: {0} Rating:{1}", level.ToString(), rating.ToString());
	}
}
