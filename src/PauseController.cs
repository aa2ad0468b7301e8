/*
 * Handles pause-menu actions sent as int messages from PauseView and applies them to GameEngine,
 * the scene and the buttons. The init message dims the music and effects buttons to 0.4 alpha for
 * settings that are off and sets the model, which makes the view redraw. The music and effects
 * messages flip the current user setting through GameEngine and set the button to full or dimmed
 * alpha to match; continue resumes music if allowed and destroys the panel passed in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SoshiLibs.SoshiUnity;

public class PauseController : Controller 
{
	public const int MESSAGE_CONTINUE = 0;
	public const int MESSAGE_QUIT = 2;
	public const int MESSAGE_RESTART = 3;
	public const int MESSAGE_MUSIC = 4;
	public const int MESSAGE_SFX = 5;
	public const int MESSAGE_MODEL = 6;
	public const int MESSAGE_TUTORIAL = 7;

	private PauseModel model;
	private PauseView view;

	public PauseController( PauseModel model, PauseView view ):base()
	{
		this.model = model;
		this.view = view;
	}

	public PauseModel getModel()
	{
		return model;
	}

	/// <summary>
	/// Returns false for ids outside the cases below, so callers can tell the message went
	/// unhandled.
	/// </summary>
	public override bool message( int what, object data = null )
	{
		bool handled = true;
		switch( what ) 
		{
			case MESSAGE_CONTINUE:		_onContinue( data );	break;
			case MESSAGE_QUIT:			_onQuit();				break;
			case MESSAGE_RESTART:		_onRestart();			break;
			case MESSAGE_MUSIC:			_onMusic();				break;
			case MESSAGE_SFX:			_onSound();				break;
			case MESSAGE_MODEL:			_onInit();				break;
			case MESSAGE_TUTORIAL:		_onTutorial();			break;
			default:					handled = false;		break;
		}

		return handled;
	}

	/*--------------------------------*/
	// INITIALIZE
	/*--------------------------------*/

	private void _onInit()
	{
		UserDataSettings user = (UserDataSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_USER );
		if ( !user.getCanSFX() ) _setButtonState( view.btn_sfx.gameObject, 0.4f );
		if ( !user.getCanMusic() ) _setButtonState( view.btn_music.gameObject, 0.4f );

		// Always true, true, whatever the user settings; the call notifies the view.
		model.setDefaultState( true, true );
	}

	private void _onQuit()
	{
		Singleton<GameEngine>.Instance.results();
	}

	private void _onTutorial()
	{
		// Needs a scene object named Canvas; Find returns null otherwise and SetParent below
		// throws.
		GameObject canvas  = GameObject.Find("Canvas");
		GameObject component = Object.Instantiate( Resources.Load( "Prefabs/GameEngine/WordSearch-Intro" ) ) as GameObject;
		component.transform.SetParent( canvas.transform );
		// Zero offset and size make the intro fill its anchors; scale is reset to 1 after
		// parenting.
		component.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		component.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
		component.GetComponent<RectTransform>().localScale = new Vector3 (1,1,1);
	}

	private void _onContinue( object data )
	{
		UserDataSettings user = (UserDataSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_USER );
		
		bool can_music = user.getCanMusic();
		if ( can_music ) Singleton<GameEngine>.Instance.toggleMusic( true, true );
		
		// data must be a GameObject; PauseView passes its panel here.
		Object.Destroy( (GameObject) data );
	}

	private void _onRestart() { SceneManager.LoadScene("Scene_GameEngine"); }

	private void _onMusic()
	{
		UserDataSettings user = (UserDataSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_USER );
		
		bool can_music = user.getCanMusic();
		if ( !can_music ) { Singleton<GameEngine>.Instance.toggleMusic( true, true ); _setButtonState( view.btn_music.gameObject, 1.00f ); }
		else { Singleton<GameEngine>.Instance.toggleMusic( false, true ); _setButtonState( view.btn_music.gameObject, 0.4f ); }
	}

	private void _onSound()
	{
		UserDataSettings user = (UserDataSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_USER );
		
		bool can_sfx = user.getCanSFX();
		if ( !can_sfx ) { Singleton<GameEngine>.Instance.toggleSFX( true ); _setButtonState( view.btn_sfx.gameObject, 1.00f ); }
		else { Singleton<GameEngine>.Instance.toggleSFX( false ); _setButtonState( view.btn_sfx.gameObject, 0.4f ); }
	}

	/// <summary>
	/// colour is used as the alpha only; the RGB channels are kept.
	/// </summary>
	private void _setButtonState( GameObject obj, float colour )
	{
		Image img = obj.GetComponent<Image>();
		Color color = img.color; color.a = colour; img.color = color;
	} 
}
