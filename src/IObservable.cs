/// <summary>
/// A model that tells its listeners of each change.
/// </summary>
public interface IObservable
{
	void addListener(OnChangeListener listener);
	void removeListener(OnChangeListener listener);
}
