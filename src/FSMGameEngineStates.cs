/** General states
  */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FSMGameEngineStateIntro:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateIntro(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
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
  }

  public override void update()
  {
  }
}

/// <summary>
/// Collects everything a round needs into the model, then hands the controller to the engine.
/// </summary>
public class FSMGameEngineStateInit:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateInit(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  /// <summary>
  /// Must run before any state that uses model.canvas, since Results parents its panel there.
  /// </summary>
  public override void awake()
  {
    //-------------------------------------
    // Collect game data
    
    controller.model.canvas = GameObject.Find ("Canvas");

    Difficulty selectedLevel = (Difficulty) UserProgressManager.Instance.getState().
    getState( ProgressState.STATE_LEVEL, null);
    
    Category currentCategory = (Category) UserProgressManager.Instance.getState().
    getState( ProgressState.STATE_CATEGORY, null);

    // The stored selection must unbox as an int for the cast to Level to succeed.
    Level tempCategoryLevel = (Level) (int) UserProgressManager.Instance.getState().
    getState( ProgressState.STATE_SELECTED, null);

    // Both colours come from the same theme entry, looked up by the int value of the category.
    controller.model.background = ColourThemeList.Instance.getColour( (int) currentCategory ).background;
    controller.model.foreground = ColourThemeList.Instance.getColour( (int) currentCategory ).foreground;

    GameItemData data = (GameItemData) GameDataManager.
    Instance.getDataComponent( GameDataManager.COMPONENT_WORDS );

    // getCategory returns null when no category id matches. That null is passed straight to
    // Shuffle.random.
    List<WordDataModel> tempWords = data.getCategory( selectedLevel, currentCategory, tempCategoryLevel );
    tempWords = Shuffle.random(tempWords);
    // Uses the same difficulty, category and level as the word lookup, so the words and the grid
    // size describe one level. A result of -1 means the category was not found.
    controller.model.grid_size = data.getGridSize( selectedLevel, currentCategory, tempCategoryLevel );
    
    // Appends the shuffled words, so any words already in the model stay ahead of them.
    for (int ii = 0; ii < tempWords.Count; ii++)
      controller.model.words.Add( tempWords[ii] );
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
    // The engine gets the controller, and through it the model that awake filled.
    Singleton<GameEngine>.Instance.initialise( controller );
	}

  public override void update()
  {
  }
}

public class FSMGameEngineStatePreGame:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStatePreGame(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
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
    // The engine's setup step is the only work of this state.
    Singleton<GameEngine>.Instance.setup();
	}

  public override void update()
  {
  }
}

/// <summary>
/// Runs the round. It starts the engine, shows the intro panel on first play, and moves to Results
/// when a GameTimerEvent arrives.
/// </summary>
public class FSMGameEngineStateGame:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateGame(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Paired with the removal in destroy, so a state that has been left no longer reacts to timer
    // events.
    Singleton<GameEngine>.Instance.event_dispatcher.
    listenerAdd<GameTimerEvent>(onResults);
  }

  public override void destroy()
  {
    Singleton<GameEngine>.Instance.event_dispatcher.
    listenerRemove<GameTimerEvent>(onResults);
  }
  
	public override void start()
	{
    Singleton<GameEngine>.Instance.begin();
    
    // The cast expects COMPONENT_USER to hold a UserDataSettings, which the scene Init state sets
    // up.
    UserDataSettings _settings = ( UserDataSettings ) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER);

    // getIsFirstTime stays true until updatePlay is called, so the panel appears on every round
    // until then.
    if (_settings.getIsFirstTime()) // display intro panel
    {
      GameObject canvas = GameObject.Find ("Canvas");
      var introPanel = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/GameEngine/WordSearch-Intro" ) );
      // SetParent keeps the world position by default. The position, size delta and scale are
      // therefore reset afterwards to fit the panel to the canvas.
      introPanel.transform.SetParent( canvas.transform );
      introPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2( 0, 0 );
      introPanel.GetComponent<RectTransform> ().sizeDelta = new Vector2( 0, 0 );
      introPanel.GetComponent<RectTransform> ().localScale = new Vector3( 1, 1, 1 );
    }
	}

  public override void update()
  {
  }

  private void onResults(GameTimerEvent e)
  {
    // Unsubscribing before the state change stops a second timer event from asking for Results
    // again.
    Singleton<GameEngine>.Instance.event_dispatcher.
    listenerRemove<GameTimerEvent>(onResults);

    controller.stateChange( FSMGameEngineController.EnumStates.Results );
  }
}

public class FSMGameEngineStateScore:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateScore(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
  )
      : base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Expects an active GameObject tagged Score that carries a GameScoreComponent.
    // FindGameObjectWithTag returns null when no such object exists.
    var scoreData = GameObject.FindGameObjectWithTag("Score");
    scoreData.GetComponent<GameScoreComponent>().animate();
  }

  public override void destroy()
  {
    
  }
  
	public override void start()
	{
	}

  public override void update()
  {
  }
}

public class FSMGameEngineStateEndGame:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateEndGame(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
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
    // Reports the finished game to the engine; this state does nothing else.
    Singleton<GameEngine>.Instance.onGameComplete();
	}

  public override void update()
  {
  }
}

public class FSMGameEngineStateResults:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  /// <summary>
  /// Holds the panel built in awake; only this state object keeps it.
  /// </summary>
  private GameObject ui_result;
  
  public FSMGameEngineStateResults(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
  )
			: base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Loaded from Resources/Prefabs/GameEngine/Results. It is parented to model.canvas, which only
    // the Initialise state sets, so Initialise must have run first in the same controller.
    ui_result = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/GameEngine/Results" ) );
    
    ui_result.transform.SetParent( controller.model.canvas.transform );
    ui_result.GetComponent<RectTransform> ().anchoredPosition = new Vector2( 0, 0 );
    ui_result.GetComponent<RectTransform> ().sizeDelta = new Vector2( 0, 0 );
    ui_result.GetComponent<RectTransform> ().localScale = new Vector3( 1, 1, 1 );
  }

  public override void destroy()
  {
  }
  
	public override void start()
	{
	}

  public override void update()
  {
  }
}

public class FSMGameEngineStateExit:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel,
    FSMGameEngineController,
    FSMGameEngineController.EnumStates
  >
{
  public FSMGameEngineStateExit(
    FSMGameEngineController parentController, FSMGameEngineController.EnumStates previousState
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
    // The engine's exit runs before the main scene is requested. LoadScene finishes on a later
    // frame, so the current scene still exists while exit runs.
    Singleton<GameEngine>.Instance.exit();

    SceneManager.LoadScene("Scene_Main");
	}

  public override void update()
  {
  }
}
