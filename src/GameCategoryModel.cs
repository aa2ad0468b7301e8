/*
 * Describes a game category by id, name and item count. At construction it looks up its colour
 * theme in the shared ColourThemeList by the category id.
 */
using System;

public class GameCategoryModel
{
	public int id = 0;
	public string title = null;
	public string name = null;
	public int no_items;
	public ColourTheme colour;
	
	public GameCategoryModel ( int id, string name, int no_items )
	{
		this.id = id;
		this.name = name;
		this.no_items = no_items;
		// The theme is fixed by the id passed in here, and title is left null.
		colour = ColourThemeList.Instance.getColour(id);
	}
	
	public override string ToString ()
	{ 
		return String.Format("GameCategoryModel {{title={0} name={1}, items={2}}}", title, name, no_items);
	}
}
