/*
 * Defines the menu-flow states. Splash and Level load their scenes and quit the app on Escape.
 * Init sets up the language, words and user data components once and then moves to Level, or goes
 * straight to Category when data is already set up. Category loads its scene and goes back to
 * Level on Escape.
 */
using UnityEngine;

//-----------------------------------------------------------
// Splash State
//-----------------------------------------------------------
public class FSMSceneStateSplash:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMSceneModel,
    FSMSceneController,
    FSMSceneController.EnumStates
  >
{
  public FSMSceneStateSplash(
    FSMSceneController parentController, FSMSceneController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
    // Scene loading is left to GameSceneManager; this state keeps no data of its own.
    Singleton<GameSceneManager>.Instance.
    loadScene( GameSceneManager.SCENE_SPLASH );
  }

  public override void update()
  {
    // On the first screens, Escape closes the app instead of going back.
    if ( Input.GetKeyDown(KeyCode.Escape) )
      Application.Quit();
  }
}

//-----------------------------------------------------------
// Init State
//-----------------------------------------------------------
public class FSMSceneStateInit:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMSceneModel, 
    FSMSceneController, 
    FSMSceneController.EnumStates
  >
{
  public FSMSceneStateInit(
    FSMSceneController parentController, FSMSceneController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
    // Guards against setting the data up twice when this state is entered again; the components
    // are initialised only on the first pass.
    if (!GameDataManager.Instance.isInitialised())
    {
      // Order matters: WORDS and USER both read the LANGUAGE component in their init.
      GameDataManager.Instance.initDataComponent( GameDataManager.COMPONENT_LANGUAGE, controller.model.selected_id );
      // GameItemData.init reads the language id from the LANGUAGE component and loads
      // Resources/Data/<id>, so it takes no argument here.
      GameDataManager.Instance.initDataComponent( GameDataManager.COMPONENT_WORDS, null );
      // UserDataSettings.init builds its settings file name from the language and loads any saved
      // flags.
      GameDataManager.Instance.initDataComponent( GameDataManager.COMPONENT_USER, null );

      DataDefsManager.instance.startSession();

      // Level is requested before the purchase and stats managers are initialised. Both still run
      // later in this same call.
      controller.stateChange(FSMSceneController.EnumStates.Level);

      // init purchaseManager
      PurchaseManager.Instance.init( null, null );
      StatsManager.Instance.init( );
    }
    else
      controller.stateChange(FSMSceneController.EnumStates.Category);
  }

  public override void update()
  {
  }
}

//-----------------------------------------------------------
// Level State
//-----------------------------------------------------------
public class FSMSceneStateLevel: 
  SoshiLibs.Generic.BaseFSMState
  <
    FSMSceneModel, 
    FSMSceneController, 
    FSMSceneController.EnumStates
  >
{
  public FSMSceneStateLevel(
    FSMSceneController parentController, FSMSceneController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Each entry into Level, including Escape from Category, loads the level scene again.
    Singleton<GameSceneManager>.Instance.
    loadScene( GameSceneManager.SCENE_LEVEL );
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
  }

  public override void update()
  {
    // As in Splash, Escape on the level screen quits the app.
    if ( Input.GetKeyDown(KeyCode.Escape) )
      Application.Quit();
  }
}

//-----------------------------------------------------------
// Category State
//-----------------------------------------------------------
public class FSMSceneStateCategory: 
  SoshiLibs.Generic.BaseFSMState
  <
    FSMSceneModel, 
    FSMSceneController, 
    FSMSceneController.EnumStates
  >
{
  public FSMSceneStateCategory(
    FSMSceneController parentController, FSMSceneController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Reached from Init when data is already set up, and left through Escape back to Level.
    Singleton<GameSceneManager>.Instance.
    loadScene( GameSceneManager.SCENE_CATEGORY );
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
  }

  public override void update()
  {
    // Back from Category returns to the Level state, which loads the level scene.
    if ( Input.GetKeyDown(KeyCode.Escape) )
      controller.stateChange(FSMSceneController.EnumStates.Level);
  }
}
