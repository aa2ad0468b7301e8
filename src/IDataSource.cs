/// <summary>
/// A data component kept by GameDataManager.
/// </summary>
public interface IDataSource
{
	IDataSource get();
	void init();
}
