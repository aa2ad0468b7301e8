/// <summary>
/// Holds three data sources, language settings, word data and user settings, behind one static
/// instance, each created and initialised on demand by initDataComponent with an int id.
/// getDataComponent returns the matching source as IDataSource, or null for an unknown id or one
/// not yet initialised, and callers cast it to its concrete type. isInitialised reports true only
/// after the word data has been set up, whatever the state of the other two.
/// </summary>
public class GameDataManager
{
    public const int COMPONENT_LANGUAGE = 0;
    public const int COMPONENT_WORDS = 1;
    public const int COMPONENT_USER = 2;
        
    private IDataSource game_settings, game_data, user_data;
    private bool isInit;
	
	private static GameDataManager instance = new GameDataManager();
    public static GameDataManager Instance { get{ return instance; } }

    public GameDataManager(){}

 	/*--------------------------------*/
	// ACCESSORS
	/*--------------------------------*/
    public bool isInitialised() { return isInit; }

 	/*--------------------------------*/
	// INIT
	/*--------------------------------*/

    public void initDataComponent( int component, object data = null )
    {
        switch( component )
        {
            // The language id must arrive boxed as an int; unboxing null or another type throws,
            // so data is required for this case only.
            case COMPONENT_LANGUAGE:    _initLanguage( (int) data );  break;
            case COMPONENT_WORDS:       _initWordData();              break;
            case COMPONENT_USER:        _initUser();                  break;
            default:                                                  break;
        }
    }

    public IDataSource getDataComponent( int component )
    {
        switch( component )
        {
            case COMPONENT_LANGUAGE:    return game_settings;    
            case COMPONENT_WORDS:       return game_data;
            case COMPONENT_USER:        return user_data;
            default:                    return null;
        }
    }

    private void _initUser()
    { 
        user_data = new UserDataSettings();
        user_data.init();
    }

    private void _initLanguage( int language )
    { 
        game_settings = new GameLanguageSettings();
        ( (GameLanguageSettings) game_settings ).setLanguage ( language );
        ( (GameLanguageSettings) game_settings ).init();
    }     
        
    private void _initWordData()
    {
        game_data = new GameItemData();
        ( (GameItemData) game_data ).init();

        isInit = true;
    } 
}
