/*
 * Holds one word entry as an id, a source word and a target word. The parameterless constructor
 * starts all three as empty strings, and ToString shows only the id.
 */
using System;

public class WordDataModel
{
	public string wordID;
	public string sourceWord;
	public string targetWord;

	public WordDataModel ()
	{
		wordID = String.Empty;
		sourceWord = String.Empty;
		targetWord = String.Empty;
	}
	
	public WordDataModel (string id, string source, string target)
	{
		wordID = id;
		sourceWord = source;
		targetWord = target;
	}
	
	public override string ToString()
	{
		return String.Format("WordDataModel {{id={0}}}", wordID);
	}
}
