/*
 * Plays a looping tutorial for the word search. A hand image glides through three waypoints, and
 * after each glide the background changes to that step's sprite. After the last step it waits 0.5
 * s, restores the first background and the starting hand position, and runs again. Pressing play
 * records a play in the user data and destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SoshiLibs.SoshiUnity;

/// <summary>
/// Handles the wordsearch intro scene.
/// </summary>
public class WordSearchIntroComponent : MonoBehaviour {
    public const int STATE_START = 0;
    public const int STATE_HELP = 1;
    public int current_state = STATE_START;

    public Image bg_intro;
    public GameObject img_hand;

    public Button btn_play;
    private List<IntroSequence> sequences;
    private int current_index = 0;
    public bool is_complete = false;
    private float auto_start_time;
    private float auto_elasped_time = 10.0f;

    public void onContinue() {
        UserDataSettings data = (UserDataSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER);
		data.updatePlay();

		Destroy(this.gameObject);
    }

    public void play() {
        // Tweens a Vector2 from the hand's current position to the current step's position over
        // 0.5 s. Each intermediate value is applied through MoveGuiElement, and onSequenceComplete
        // is called at the end.
        iTween.ValueTo(img_hand.gameObject, iTween.Hash("from", img_hand.GetComponent<RectTransform>().anchoredPosition,
                                                        "to", sequences[current_index].position,
                                                        "time", 0.5f,
                                                        "onupdatetarget", this.gameObject,
                                                        "onupdate", "MoveGuiElement",
                                                        "oncompletetarget", this.gameObject,
                                                        "oncomplete", "onSequenceComplete"));
    }

    public void MoveGuiElement(Vector2 position) {
        img_hand.GetComponent<RectTransform>().anchoredPosition = position;
    }

    public void onSequenceComplete() {
		// The step id is appended to the path, so id "3" loads Games/Background/Wordsearch3. The
		// index then advances, and either the next step plays or, after the last step, the loop
		// resets.
		this.bg_intro.overrideSprite = Resources.Load<Sprite>("Games/Background/Wordsearch" + sequences[current_index].id);
        current_index++;
        if (current_index < sequences.Count) {
            play();
        } else {
            StartCoroutine(reset());
        }
    }

    // Use this for initialization
    void Start () {
        // Three steps whose ids choose background sprites 2 to 4; reset restores sprite 1 and the
        // hand's start position.
        this.sequences = new List<IntroSequence>();
        this.sequences.Add(new IntroSequence("2", new Vector2(125f, -360f)));
        this.sequences.Add(new IntroSequence("3", new Vector2(125f, -510f)));
        this.sequences.Add(new IntroSequence("4", new Vector2(0f, -510f)));

        this.btn_play.onClick.AddListener(onContinue);

        play();
    }

    IEnumerator reset() {
        yield return new WaitForSeconds(0.5f);
        current_index = 0;
		bg_intro.overrideSprite = Resources.Load<Sprite>("Games/Background/Wordsearch1");
        img_hand.GetComponent<RectTransform>().anchoredPosition = new Vector2(125f, -150f);
        play();
    }

    public void emptyCallback(){ }

    // Update is called once per frame
    void Update () {
    }
}

public class IntroSequence {
    public Vector2 position;

    public IntroSequence(string id, Vector2 position) {
        this.id = id;
        this.position = position;
    }

    public string id = string.Empty;
}
