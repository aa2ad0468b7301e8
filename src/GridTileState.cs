using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A letter tile's look: the colours of its border, its fill and its text.
/// </summary>
public class GridTileState : MonoBehaviour
{
	public Image border;
	public Image fill;
	public Text text;

	public void updateState(Color32 border, Color32 fill, Color32 text)
	{
		this.border.color = border;
		this.fill.color = fill;
		this.text.color = text;
	}
}
