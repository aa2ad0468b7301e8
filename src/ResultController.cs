/*
 * Turns result-screen messages into actions. Init reads the selected level, the score from
 * GameEngine and the language settings, picks a rating sprite and pushes them into the model,
 * which redraws the view. Continue hands over to GameEngine.results, download records an ad click
 * then shows an advert, and replay reloads the game scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SoshiLibs.SoshiUnity;

[System.Serializable()]
public class ResultController : Controller 
{
	public const int MESSAGE_CONTINUE = 0;
	public const int MESSAGE_DOWNLOAD = 2;
	public const int MESSAGE_MODEL = 3;
	public const int MESSAGE_REPLAY = 4;

	private ResultModel model;

	public ResultController( ResultModel model ):base()
	{
		this.model = model;
	}

	public ResultModel getModel()
	{
		return model;
	}

	public override bool message( int what, object data = null )
	{
		bool handled = true;
		switch( what ) 
		{
			case MESSAGE_CONTINUE:		_onContinue();		break;
			case MESSAGE_DOWNLOAD:		_onDownload();		break;
			case MESSAGE_MODEL:			_onInit();			break;
			case MESSAGE_REPLAY:		_replay();			break;
			default:					handled = false;	break;
		}

		return handled;
	}

	/*---------------------------*/
	// INIT
	/*---------------------------*/

	private void _onInit()
	{
		GameLanguageSettings data = (GameLanguageSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_LANGUAGE );

		// The selected level is cast to Level; underscores become spaces for display, e.g.
		// "LEVEL_ONE" becomes "LEVEL ONE".
		Level level = (Level) UserProgressManager.Instance.getState().getState( ProgressState.STATE_SELECTED );
		string level_tmp = level.ToString().Replace( '_', ' ' );

		int rating = Singleton< GameEngine >.Instance.getScore();

		Sprite sprite = null;
		// Scores 1 to 3 each pick their own sprite; 0 or any other value falls back to OhNo.
		switch( rating )
		{
			case 1: sprite = Resources.Load< Sprite >( "UI/Yes" ); 		break;
			case 2: sprite = Resources.Load< Sprite >( "UI/NiceJob" ); 	break;
			case 3: sprite = Resources.Load< Sprite >( "UI/Superb" ); 	break;
			default: sprite = Resources.Load< Sprite >( "UI/OhNo" ); 	break;
		}
		// Order is sprite, rating, title, language: the level name goes in as title and the
		// settings' title as language.
		model.setDefaultState( sprite, rating, level_tmp, data.title ); 
	}

	/*---------------------------*/
	// CONTINUE
	/*---------------------------*/

	private void _onContinue()
	{
		Singleton< GameEngine >.Instance.results();
	}

	/*---------------------------*/
	// DOWNLOAD
	/*---------------------------*/

	private void _onDownload()
	{
		// The click is recorded before the advert is shown.
		StatsManager.Instance.sendAdClick("Results");
		Advert.show();
	}

	private void _replay() { SceneManager.LoadScene("Scene_GameEngine"); }
}
