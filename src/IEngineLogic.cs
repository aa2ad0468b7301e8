/// <summary>
/// A game logic as the engine drives it.
/// </summary>
public interface IEngineLogic
{
	void setTarget(GameTarget e);
	void onComplete();
}
