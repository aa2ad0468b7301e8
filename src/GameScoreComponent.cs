/*
 * Shows the end-of-round score panel: animate fills in the background colour, feedback sprite,
 * level name and one lit star per remaining life, grows the stars and feedback in, plays a sound
 * and slides the panel up by its own height. When that slide ends iTween calls onComplete, which
 * tells GameEngine the round is complete and slides the panel back down after half a second; that
 * slide's callback resets stars and feedback to zero scale so the next animate grows them from
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScoreComponent : MonoBehaviour 
{
    public Image img_background;
    public Text txt_level;
    public GameObject star_panel;
    public Image img_feedback;

    /// <summary>
    /// Stored by animate so onComplete moves the panel back down by the same distance.
    /// </summary>
    private float height;

    private void Start()
    {
    }

    public void animate()
    {
        img_background.color = Singleton< GameEngine >.Instance.getBackgroundColour();

        if ( Singleton< GameEngine >.Instance.hasCorrect() ) img_feedback.sprite = Singleton< GameEngine >.Instance.getCorrectText();
        else img_feedback.sprite = Resources.Load< Sprite >( "UI/OhNo" ); 

        GameLanguageSettings data = (GameLanguageSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_LANGUAGE );

        Level level = (Level) UserProgressManager.Instance.getState().getState( ProgressState.STATE_SELECTED );
        string level_tmp = level.ToString().Replace( '_', ' ' );
        // Keeps the first letter and lowercases the rest, e.g. a level named LEVEL_ONE is shown as
        // "Level one".
        txt_level.text = ( level_tmp.Substring(0, 1)+level_tmp.Substring(1).ToLower() );

        int lives = Singleton< GameEngine >.Instance.getLives();
        // star_panel needs at least as many children as lives, or GetChild throws.
        for ( int i=0; i<lives; i++ )
        {
            GameObject star = star_panel.transform.GetChild( i ).gameObject;
            star.GetComponent<Image>().color = new Color32(0,0,0,25);
            star.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32( 228, 41, 0, 255 );
        }

        // All three stars grow in, lit or not.
        for ( int i=0; i<3; i++ )
        {
            GameObject star = star_panel.transform.GetChild( i ).gameObject;
            iTween.ScaleTo( star, iTween.Hash( "time", 0.5f, "scale", new Vector3( 1f, 1f, 1f ), "delay", 0.25f, "easetype", iTween.EaseType.spring ) );
        }

        iTween.ScaleTo( img_feedback.gameObject, iTween.Hash( "time", 0.5f, "scale", new Vector3( 1f, 1f, 1f ), "delay", 0.25f, "easetype", iTween.EaseType.spring ) );

        if ( Singleton< GameEngine >.Instance.hasCorrect() ) Singleton< GameEngine >.Instance.playSound( "ScoreIncrease" );
        else Singleton< GameEngine >.Instance.playSound( "SkipFail" );

        float y = transform.GetComponent< RectTransform >().localPosition.y;
        height = GetComponent< RectTransform > ().rect.height;

        // Coordinates are local, and the callback is found by name on this object.
        iTween.MoveTo( gameObject, iTween.Hash( "time", 0.5f, "y", y+height, "oncompletetarget", gameObject, "oncomplete", "onComplete", "islocal", true ) );

    }

    public void onComplete()
    {
        float y = transform.GetComponent< RectTransform >().localPosition.y;
        iTween.MoveTo( gameObject, iTween.Hash( "time", 0.5f, "y", y-height, "islocal", true, "delay", 0.5f, "oncompletetarget", gameObject, "oncomplete", "onCompleteHide" ) );
        Singleton< GameEngine >.Instance.complete();
    }

    public void onCompleteHide()
    {
        _reset();
    }

    private void _reset()
    {
        for ( int i=0; i<3; i++ )
        {
            star_panel.transform.GetChild( i ).gameObject.GetComponent<Image>().color = new Color32(0,0,0,25);
            star_panel.transform.GetChild( i ).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32( 228, 41, 0, 3 );

            star_panel.transform.GetChild( i ).gameObject.GetComponent< RectTransform >().localScale = new Vector3( 0f, 0f, 0f );
        }

        img_feedback.gameObject.GetComponent< RectTransform >().localScale = new Vector3( 0f, 0f, 0f );
    }
}
