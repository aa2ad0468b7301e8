using System.Collections.Generic;

/// <summary>
/// A category's saved ratings: id is the category, items its levels.
/// </summary>
public class ProgressModel
{
	public int id;
	public List<ProgressLevelModel> items;
}
