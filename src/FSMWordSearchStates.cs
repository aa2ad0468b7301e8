/*
 * Defines the word-search puzzle states. Init loads the game's JSON settings, picks the logic and
 * words through GameEngine, makes the grid panel square, and hands the target word and extra
 * answers to WordSearchGameComponent. Complete asks the engine to score and Cancel asks it to
 * complete. Play and Pause hold no logic.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FSMWordSearchStateInit:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, 
    FSMWordSearchController, 
    FSMWordSearchController.EnumStates
  >
{
  /// <summary>
  /// Filled by _loadGameData and read straight after in _init, so the load must come first.
  /// </summary>
  private GameData game_data;
  /// <summary>
  /// Not read anywhere.
  /// </summary>
  private int no_words = 6; 
  
  public FSMWordSearchStateInit(
    FSMWordSearchController parentController, FSMWordSearchController.EnumStates previousState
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
    _init();
	}

  public override void update()
  {
  }

  //////////////////////////////////////////
  private void _init()
  {
    // Must come first: game_type, correct and the help text are all read from the data it loads.
    _loadGameData();

    Singleton<GameEngine>.Instance.setLogic(game_data.game_type);
    
    WordDataModel correctAnswer = Singleton<GameEngine>.Instance.getWordForGame();

    List<WordDataModel> wordsList = Singleton<GameEngine>.Instance.getWordsForGame();

    // Uses the parent's height for both sides, which makes the grid square. For example, a parent
    // 600 units tall gives a grid of 600 by 600.
    RectTransform panelDimensions = controller.model.grid.transform.parent.GetComponent<RectTransform>();
    controller.model.grid.GetComponent<RectTransform>().sizeDelta = new Vector2( panelDimensions.rect.height, panelDimensions.rect.height );

    Singleton<WordSearchGameComponent>.Instance.init(controller, game_data.correct);

    List<string> correctAnswers = new List<string>();

    // Takes the entries at indexes 1 and 2, so the list needs at least three items or GetRange
    // throws. For a list [a, b, c, d] it gives b and c.
    List<WordDataModel> correctWords = wordsList.GetRange(1, 2);

    foreach (WordDataModel temp in correctWords) 
    {
      // Only the target-language spellings are passed on as extra answers.
      correctAnswers.Add(temp.targetWord);
    }

    // Upper-cases only the first character, so "apple" becomes "Apple". sourceWord must be at
    // least one character long.
    string tempPhrase = correctAnswer.sourceWord.Substring(0, 1).ToUpper() + correctAnswer.sourceWord.Substring(1);

    Singleton<WordSearchGameComponent>.Instance.setupWord(correctAnswer.wordID, tempPhrase, correctAnswer.targetWord, correctAnswers );
  }

  private void _loadGameData()
  {
    // Loads Resources/Games/WordSearchGame as a TextAsset, and LitJson maps its fields onto
    // GameData by name.
    TextAsset res = (TextAsset) Resources.Load(@"Games/WordSearchGame");
    game_data = LitJson.JsonMapper.ToObject<GameData>( res.text );
    // The help text and its position range come from the same JSON file.
    Singleton<GameEngine>.Instance.updateHelpText(game_data.gameText, (float) game_data.text_pos_min, (float) game_data.text_pos_max);
  }
}

public class FSMWordSearchStatePlay:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, 
    FSMWordSearchController, 
    FSMWordSearchController.EnumStates
  >
{
  public FSMWordSearchStatePlay(
    FSMWordSearchController parentController, FSMWordSearchController.EnumStates previousState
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

public class FSMWordSearchStatePause:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, 
    FSMWordSearchController, 
    FSMWordSearchController.EnumStates
  >
{
  public FSMWordSearchStatePause(
    FSMWordSearchController parentController, FSMWordSearchController.EnumStates previousState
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

public class FSMWordSearchStateComplete:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, 
    FSMWordSearchController, 
    FSMWordSearchController.EnumStates
  >
{
  public FSMWordSearchStateComplete(
    FSMWordSearchController parentController, FSMWordSearchController.EnumStates previousState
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
    // Complete is also reached from onBack, so a back press triggers scoring too.
    Singleton<GameEngine>.Instance.score();
  }

  public override void update()
  {
  }
}

public class FSMWordSearchStateCancel:
  SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, 
    FSMWordSearchController, 
    FSMWordSearchController.EnumStates
  >
{
  public FSMWordSearchStateCancel(
    FSMWordSearchController parentController, FSMWordSearchController.EnumStates previousState
  )
			: base(parentController, previousState)
  {
  }

  public override void awake()
  {
    // Cancel calls the engine's complete when created, not score.
    Singleton<GameEngine>.Instance.complete();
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
