/// <summary>
/// One item a renderer lays out: its id and the word on either side.
/// </summary>
public class GameDataItem
{
	public string id = string.Empty;
	public string source = string.Empty;
	public string target = string.Empty;
}
