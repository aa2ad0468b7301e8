/*
 * Holds the pause screen's UI references and acts as the model's listener. bindAction hooks each
 * button to a controller message, with resume also sending the panel to be destroyed, and each
 * model notification recolours the background, plays the pause sound and springs five buttons up
 * to full scale.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable()]
public class PauseView : OnChangeListener
{
	/*-------------------------------*/
	// VIEW OBJECTS
	/*-------------------------------*/
	public Image img_background;
	public GameObject panel;

	public Button btn_sfx;
	public Button btn_music;
	public Button btn_restart;
	public Button btn_quit;
	public Button btn_resume;
	public Button btn_tutorial;

	/*-------------------------------*/
	// VIEW PROPERTIES
	/*-------------------------------*/
	public PauseController controller;

	/*-------------------------------*/
	// LISTENERS
	/*-------------------------------*/
	public void bindAction()
	{
		// Calling bindAction twice adds each listener again, so one click would send two messages.
		btn_sfx.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_SFX ); } );
		btn_music.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_MUSIC ); } );
		btn_restart.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_RESTART ); } );
		btn_resume.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_CONTINUE, panel ); } );
		btn_quit.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_QUIT ); } );
		btn_tutorial.GetComponent<Button>().onClick.AddListener( () => { controller.message( PauseController.MESSAGE_TUTORIAL ); } );
	}

	/*-------------------------------*/
	// OBSERVER
	/*-------------------------------*/

    public override void onChange<T>( T model ) { _update( model as PauseModel ); }

	/*-------------------------------*/
	// VIEW FUNCTIONS
	/*-------------------------------*/

	// UPDATE
	private void _update( PauseModel model )
	{
		img_background.color = Singleton< GameEngine >.Instance.getBackgroundColour();
		if ( model.getMusic() ) { }
		if ( model.getSound() ) { }

		Singleton< GameEngine >.Instance.playSound( "Pause" );

		// Tweens from the current scale to 1 over 0.8 s with a spring ease; btn_tutorial is not
		// tweened.
		iTween.ScaleTo( btn_sfx.gameObject, iTween.Hash( "time", 0.8f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );
		iTween.ScaleTo( btn_music.gameObject, iTween.Hash( "time", 0.8f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );
		iTween.ScaleTo( btn_restart.gameObject, iTween.Hash( "time", 0.8f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );
		iTween.ScaleTo( btn_quit.gameObject, iTween.Hash( "time", 0.8f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );
		iTween.ScaleTo( btn_resume.gameObject, iTween.Hash( "time", 0.8f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );
	}
}
