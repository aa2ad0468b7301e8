/*
 * Holds one category entry as an id, a display title and a rating that defaults to zero.
 */
using UnityEngine;
using System;

public class CategoryDataItem
{
	public int id = -1;
	public string title = String.Empty;
	public int rating;
	
	
	public CategoryDataItem(int id, string title, int rating = 0)
	{
		this.id = id;
		this.title = title;
		this.rating = rating;
	}
}
