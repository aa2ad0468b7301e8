/*
 * Groups a category's levels under an id and name. ToString reads levelItems.Count, so levelItems
 * must be non-null when it is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CategoryDataModel
{
	public List<LevelDataModel> levelItems;
	public int id = -1;
	public string title = String.Empty;
	public string name = String.Empty;
	
	/// <summary>
	/// This constructor does not set title, so it stays empty.
	/// </summary>
	public CategoryDataModel(int id, string name, List<LevelDataModel> items)
	{
		this.id = id;
		this.name = name;
		levelItems = items;
	}
	
	public override string ToString()
	{
		return String.Format("CategoryDataModel {{id={0}, name={1}, items={2}}}", id, name, levelItems.Count);
	}
}
