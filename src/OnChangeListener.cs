/// <summary>
/// Receiver for observable updates; onChange gets the new model as a generic value.
/// </summary>
public abstract class OnChangeListener
{
	protected OnChangeListener() { }
	
	public abstract void onChange<T>(T model);
}
