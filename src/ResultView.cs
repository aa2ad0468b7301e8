/*
 * Draws the result screen whenever the model notifies it and routes button clicks to the
 * controller. The update colours the background, shows the title with only its first letter
 * capitalised, lights one star per rating point, springs the three stars in 0.3 s apart with a
 * star sound each, and plays the results sound after a second. It also fills the advert text,
 * shows the complete panel on three stars or the incomplete one otherwise, and slides the advert
 * and image into place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable()]
public class ResultView : OnChangeListener
{
	/*-------------------------------*/
	// VIEW OBJECTS
	/*-------------------------------*/
	public Image img_background;
	public Text txt_title;
	public Image img_rating;
	public GameObject star_panel;
	public Text txt_stars;

	public GameObject btn_continue;
	public GameObject btn_download;
	public GameObject btn_replay;
	public Text txt_advert;

	public GameObject complete_panel;
	public GameObject incomplete_panel;
	public Image img_prof;

	/*-------------------------------*/
	// VIEW PROPERTIES
	/*-------------------------------*/
	public ResultController controller;

	/*-------------------------------*/
	// LISTENERS
	/*-------------------------------*/
	public void bindAction()
	{
		btn_continue.GetComponent<Button>().onClick.AddListener( () => { controller.message( ResultController.MESSAGE_CONTINUE ); } );
		btn_download.GetComponent<Button>().onClick.AddListener( () => { controller.message( ResultController.MESSAGE_DOWNLOAD ); } );
		btn_replay.GetComponent<Button>().onClick.AddListener( () => { controller.message( ResultController.MESSAGE_REPLAY ); } );
	}

	/*-------------------------------*/
	// OBSERVER
	/*-------------------------------*/

    public override void onChange<T>( T model ) { _update( model as ResultModel ); }

	/*-------------------------------*/
	// VIEW FUNCTIONS
	/*-------------------------------*/

	private void _update( ResultModel model )
	{
		img_background.color = Singleton< GameEngine >.Instance.getBackgroundColour();

		int title_length = model.getTitle().Length;
		// e.g. "LEVEL ONE" becomes "Level one"; an empty title would make Substring(0, 1) throw.
		txt_title.text = ( model.getTitle().Substring(0, 1)+model.getTitle().Substring(1).ToLower() );

		int rating = model.getRating();
		// Needs at least rating children under star_panel; rating 0 leaves every star unlit.
		for ( int i=0; i<rating; i++ )
		{
			GameObject star = star_panel.transform.GetChild( i ).gameObject;
			star.GetComponent<Image>().color = new Color32(0,0,0,25);
			star.transform.GetChild(0).gameObject.GetComponent<Image>().color = Singleton< GameEngine >.Instance.getForegroundColour();
		}

		for ( int i=0; i<3; i++ )
		{
			GameObject star = star_panel.transform.GetChild( i ).gameObject;
			// Delays are 0, 0.3 and 0.6 s, each matched by a star sound coroutine with the same
			// delay.
			iTween.ScaleTo( star, iTween.Hash( "time", 0.5f, "scale", new Vector3( 1f, 1f, 1f ), "delay", i * 0.3f, "easetype", iTween.EaseType.spring ) );

			// Coroutines run on FSMGameEngineComponent.instance, which must exist and be active.
			FSMGameEngineComponent.instance.StartCoroutine( _playSound( i * 0.3f ) );
		}

		btn_continue.gameObject.transform.GetChild( 0 ).gameObject.GetComponent<Image>().color = new Color32( 40, 46, 50, 255 );
		btn_continue.gameObject.transform.GetComponentInChildren<Text>().color = new Color32( 40, 46, 50, 255 );

		btn_replay.gameObject.transform.GetChild( 0 ).gameObject.GetComponent<Image>().color = new Color32( 40, 46, 50, 255 );
		btn_replay.gameObject.transform.GetComponentInChildren<Text>().color = new Color32( 40, 46, 50, 255 );

		// Starts at 1.0 s, after the last star sound at 0.6 s.
		FSMGameEngineComponent.instance.StartCoroutine( _playResultSound() );

		// Only 1 is singular; 0 gives "0 stars collected".
		if ( rating == 1 ) txt_stars.text = ( rating + " star collected" );
		else txt_stars.text = ( rating + " stars collected" );

		string advert_text = Advert.getText();
		// A {0} placeholder is filled with the model's language text; otherwise the text is used
		// as is.
		if ( advert_text.Contains( "{0}" ) )
			txt_advert.text = string.Format( advert_text, model.getLanguage() );
		else 
			txt_advert.text = advert_text;

		if ( rating == 3 ) complete_panel.SetActive( true );
		else incomplete_panel.SetActive( true );

		img_rating.sprite = model.getIcon();
		iTween.ScaleTo( img_rating.gameObject, iTween.Hash( "time", 0.5f, "scale", new Vector3( 1f, 1f, 1f ), "easetype", iTween.EaseType.spring ) );

		// Slides both to the origin over 0.5 s.
		LeanTween.move( txt_advert.GetComponent<RectTransform>(), new Vector3( 0f, 0f, 0f ), 0.5f );
		LeanTween.move( img_prof.GetComponent<RectTransform>(), new Vector3( 0f, 0f, 0f), 0.5f );
	}

	private IEnumerator _playSound( float delay )
	{
		yield return new WaitForSeconds( delay );
		Singleton< GameEngine >.Instance.playSound( "Stars/Star" );
	}

	private IEnumerator _playResultSound()
	{
		yield return new WaitForSeconds( 1.0f );
		Singleton< GameEngine >.Instance.playSound( "Results" );
	}
}
