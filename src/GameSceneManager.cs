/*
 * Swaps UI views under one canvas and plays one-off sound effects. loadScene maps a scene id to a
 * prefab name, destroys the canvas's first child, then a coroutine waits briefly and instantiates
 * the new view prefab under the canvas. playAppSound loads a clip by name and plays it only when
 * the user's sound-effects setting allows.
 */
using UnityEngine;
using System.Collections;
using SoshiLibs.SoshiUnity;

public class GameSceneManager : Singleton< GameSceneManager > 
{
	public const int SCENE_LEVEL = 0;
	public const int SCENE_CATEGORY = 1;
	public const int SCENE_SPLASH = 2;

	private const string SCENE_LEVEL_VIEW = "LevelUI";
	private const string SCENE_CATEGORY_VIEW = "CategorySelect";
	private const string SCENE_SPLASH_VIEW = "SplashUI";

	public RectTransform canvas;
	public AudioSource audio_source;
    private string scene = string.Empty;
    
    public void playAppSound( string sound )
    {
    	UserDataSettings user = (UserDataSettings) GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_USER );
		bool can_sfx = user.getCanSFX();

		if ( can_sfx ) 
		{
			audio_source.clip = Resources.Load( "Audio/"+sound ) as AudioClip;
			audio_source.Play();
		}
    }

    public void loadScene( int scene )
    {
    	// An unrecognised id leaves the stored name unchanged, so the last view loaded is loaded
    	// again.
    	switch( scene )
    	{
    		case SCENE_LEVEL: this.scene = SCENE_LEVEL_VIEW; break;
    		case SCENE_CATEGORY: this.scene = SCENE_CATEGORY_VIEW; break;
    		case SCENE_SPLASH: this.scene = SCENE_SPLASH_VIEW; break;
    	}

        _unloadScene();
        StartCoroutine( _loadScene() );
    }

    public void _unloadScene()
    {
        if ( canvas.transform.childCount > 0 )
        {
            GameObject view = canvas.transform.GetChild( 0 ).gameObject;
            Destroy( view );
        }
    }

    private IEnumerator _loadScene()
    {
    	// Destroy completes only after the current frame, so this short wait lets the old view go
    	// first.
    	yield return new WaitForSeconds( 0.05f );

        GameObject view = Instantiate( Resources.Load( "Prefabs/UI/"+scene ) ) as GameObject;
        view.transform.SetParent( canvas.transform );
        view.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        view.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
        view.GetComponent<RectTransform>().localScale = new Vector3 (1,1,1);
    }
}
