/// <summary>
/// Shares one ProgressState and a ProgressAnalyser built over it, so both see the same progress.
/// The state loads the save file when the singleton is created, so the language data must be ready
/// first.
/// </summary>
public class UserProgressManager
{
	private ProgressState state;
	private ProgressAnalyser analyser;
	
	private static UserProgressManager instance = new UserProgressManager();
	public static UserProgressManager Instance 
	{ 
		get { return UserProgressManager.instance; } 
	}
	
	public UserProgressManager () 
	{
		state = new ProgressState();
		analyser = new ProgressAnalyser(state);
	}
	
	public ProgressState getState() { return state; }
	public ProgressAnalyser getAnalyser() { return analyser; }
}
