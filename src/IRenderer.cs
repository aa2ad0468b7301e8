using System.Collections.Generic;

/// <summary>
/// Lays a game's items out in its view.
/// </summary>
public interface IRenderer
{
	void init(List<GameDataItem> items, BaseGameView view);
}
