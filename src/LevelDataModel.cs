/*
 * Holds one level's id, size and word list. ToString reads wordItems.Count, so wordItems must be
 * non-null when it is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelDataModel
{
	public int id = -1;
	public string name;
	public int size;
	public List<WordDataModel> wordItems;
	
	
	/// <summary>
	/// This constructor does not set name, so it stays null.
	/// </summary>
	public LevelDataModel(int id, int size, List<WordDataModel> items)
	{
		this.id = id;
		this.size = size;
		wordItems = items;
	}
	
	public override string ToString()
	{
		return String.Format("LevelDataModel {{id={0}, items={1}}}", id, wordItems.Count);
	}
}
