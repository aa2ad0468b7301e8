/*
 * Plays the splash intro and then hands control to the FSM's Init state. Start runs three
 * coroutines at once: icon and backgrounds grow from zero scale, the text scales up at 0.75 s, and
 * Init is entered at 2.25 s whatever the tweens are doing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using SoshiLibs.SoshiUnity;

public class SplashComponent : MonoBehaviour {
	public RectTransform icon;
	public RectTransform bg1;
	public RectTransform bg2;
	public RectTransform bg3;
	public RectTransform text;

	private void Start() {
		StartCoroutine( _animate() );
		StartCoroutine( _animateText() );
		StartCoroutine( _onAnimComplete() );
	}

	private void _reset() {
		icon.localScale = new Vector3(0, 0, 0);
		bg1.localScale = new Vector3(0, 0, 0);
		bg2.localScale = new Vector3(0, 0, 0);
		bg3.localScale = new Vector3(0, 0, 0);
	}

	private IEnumerator _animate() {
		// Zeroes the icon and background scales; the text's scale is not reset here.
		_reset();

		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo( icon.gameObject, iTween.Hash("time", 0.75f ,"scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.spring) );
		// Staggered starts: counting from Start, bg1 runs 0.55–1.25 s, bg2 0.75–1.35 s and bg3
		// 0.83–1.33 s. All of them end before the 2.25 s hand-off.
		StartCoroutine( _animateBG(bg1.gameObject, 0.05f, 0.7f ) );
		StartCoroutine( _animateBG(bg2.gameObject, 0.25f, 0.6f ) );
		StartCoroutine( _animateBG(bg3.gameObject, 0.33f, 0.5f ) );
	}

	private IEnumerator _animateBG(GameObject obj, float delay, float time) {
		yield return new WaitForSeconds( delay );
		iTween.ScaleTo( obj, iTween.Hash("time", time ,"scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.spring) );
	}

	private IEnumerator _animateText() {
		yield return new WaitForSeconds(0.75f);
		// The text uses LeanTween, while the other elements use iTween.
		LeanTween.scale( this.text, new Vector3(1, 1, 1), 0.25f );
	}

	private IEnumerator _onAnimComplete() {
		yield return new WaitForSeconds(2.25f);
        FSMSceneComponent.instance.controller.stateChange(FSMSceneController.EnumStates.Init);
    }
}
