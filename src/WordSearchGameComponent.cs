/*
 * Runs one word-search round on a Unity canvas. init wires up the controller's UI and buttons, and
 * setupWord chooses the search word and asks a grid generator to place it. The generator's
 * completion callback stores the word's cell positions and calls StartGame, which draws the
 * hearts, the answer slots and the tiles. Drag input feeds updateSelection, and checkWord compares
 * the selected letters with the word. On a match each tile flashes and flies into its answer slot,
 * and the last one to land ends the round through onCompleteState. On a miss the tiles are punched
 * and onStateChange clears them. Skipping marks the round as lost, reveals the placed cells one by
 * one and reuses the same fly-in. The selection list and the index counter are shared by these
 * callbacks and by the coroutines they start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SoshiLibs.Generic;
using SoshiLibs.SoshiUnity;

/// <summary>
/// A wordsearch game component.
/// </summary>
public class WordSearchGameComponent : Singleton<WordSearchGameComponent> {
	private GameObject panel;
	private GameObject answer;
	private GameObject text;
	private GameObject btn_option;
	private GameObject btn_pause;
	public OnGridDragEnter swipe_component;

	private GridGenerator2 grid;
	/// <summary>
	/// Tiles the player has picked, in pick order; when tiles fly in, selection[i] goes to answer
	/// slot i, and several callbacks compare counts against its length.
	/// </summary>
	private List<GridDataModel> selection;
	/// <summary>
	/// Set when the word was a phrase; StartGame then passes the leading words to the answer view
	/// as prefilled characters.
	/// </summary>
	private bool highlighted = false;
	/// <summary>
	/// After setupWord, word holds the leading part of a phrase and test_word holds the word
	/// actually searched in the grid.
	/// </summary>
	private string word = string.Empty;
	private string test_word = string.Empty;
	/// <summary>
	/// Counter shared by checkWord, onStateChange and _onSlideAnimation; once a tile loop finishes,
	/// it equals the selection size.
	/// </summary>
	private int index = 0;
	public bool isAnimating = false;
	private int size_x = -1;
	private int size_y = -1;

	public int first_row = -1;
	public int first_col = -1;
	/// <summary>
	/// Cells of the placed word from the generator; entry [0] is matched against GridDataModel.row
	/// and entry [1] against col.
	/// </summary>
	private List<int[]> positions;

	public int seconds = -1;
	public int current_seconds = -1;
	/// <summary>
	/// time keeps the Time.time at which the timer started or was last reset; current_seconds is
	/// zeroed alongside it.
	/// </summary>
	private float time = 0f;
	private float elapsed = 0f;

	private string id = string.Empty;
	private string target = string.Empty;
	public bool has_skipped = false;
	public bool is_active = false;
	public bool is_highlighted = false;

	private bool is_revealed = false;
	private bool is_timer_active = false;
	private GameObject hearts_content;
	private int time_correct = 0;

	/// <summary>
	/// Read by the option button: in STATE_HELP a click only disables the button, otherwise it
	/// skips the round.
	/// </summary>
	private int option_state = STATE_SKIP;

	private const int STATE_HELP = 0;
	private const int STATE_SKIP = 1;

	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame() {
		Singleton<GameEngine>.Instance.setGame(2);
		int lives = Singleton<GameEngine>.Instance.getLives();
		// Hearts are repainted in three passes: all three are reset, the first lives of them are
		// coloured, and the rest get alpha 0 so they disappear. With 2 lives, hearts 0 and 1 show
		// and heart 2 is hidden. The container needs at least three children.
		for (int i = 0; i < 3; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 109, 151, 255);
		}
		for (int i = 0; i < lives; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(228, 41, 0, 255);
		}
		for (int i = lives; i < 3; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 109, 151, 0);
		}

		// positions must already be set, which _onComplete does just before calling StartGame;
		// these are the row and column of the word's first cell.
		first_row = positions[0][0];
		first_col = positions[0][1];

		char[] characters;
		// For a phrase the leading words go to the answer view as prefilled characters; for a
		// single word an empty array leaves every slot blank.
		if (highlighted) {
			characters = word.ToCharArray();
		} else {
			characters = new char[0];
		}
		text.GetComponent<Text>().text = target;
		text.GetComponent<Text>().color = Singleton<GameEngine>.Instance.getBackgroundColour();
		answer.GetComponent<AnswerTileView>().bindView(test_word.ToCharArray(), characters);

		_setupGrid();

		// The state machine switches to Play only once the tiles exist, and the timer starts from
		// this moment.
		FSMWordSearchComponent.instance.controller.stateChange(FSMWordSearchController.EnumStates.Play);

		time = Time.time;
		current_seconds = 0;
		is_timer_active = true;
		is_active = true;
	}

	/// <summary>
	/// Initiates the specified controller and parameters.
	/// </summary>
	/// <param name="controller">Controller.</param>
	/// <param name="time_correct">Time correct.</param>
	public void init(FSMWordSearchController controller, int time_correct) {
		is_active = true;

		panel = controller.model.grid;
		answer = controller.model.answer;
		text = controller.model.text;
		btn_option = controller.model.skip;
		btn_pause = controller.model.pause;

		this.time_correct = time_correct;

		hearts_content = controller.model.heart_content;

		// selection is created here, so updateSelection, checkWord and _onSkip all require init to
		// have run first.
		selection = new List<GridDataModel>();

		// The button disables itself before the state check, so after one click it stays disabled
		// even in help state, and a skip can start only once.
		btn_option.GetComponent<Button>().onClick.AddListener(() => {
			btn_option.GetComponent<Button>().interactable = false;
			if (option_state == STATE_HELP)
				return;
			_onSkip();
		});

		// A pause click calls toggleMusic(true, false) and instantiates the pause prefab under the
		// object named Canvas. Position and size offsets are zeroed and scale is reset, so the
		// prefab sits exactly on its own anchors.
		btn_pause.GetComponent<Button>().onClick.AddListener(() => {
			GameEngine.Instance.toggleMusic(true, false);
			GameObject pause = Instantiate(Resources.Load("Prefabs/GameEngine/Pause")) as GameObject;
			pause.transform.SetParent(GameObject.Find("Canvas").transform);
			pause.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			pause.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		    pause.transform.localScale = new Vector3(1f, 1f, 1f);
		});

		// setupWord overwrites both values with the engine's grid_size before any tiles are built.
		size_x = 4;
		size_y = 4;

		current_seconds = 0;
	}

	/// <summary>
	/// Setups the word.
	/// </summary>
	/// <param name="word">Word.</param>
	/// <param name="filter_list">Filter list.</param>
	public void setupWord(string id, string target, string word, List<string> filter_list) {
		this.id = id;
		this.target = target;

		this.word = word;
		test_word = word;

		// If the word is a phrase, it contains 2 or more words. Thus,
		// we take the last word as the word to search and use the
		// remaining words as highlighted words. That is, the last word
		// is treated as the primary target whereas the rest are the
		// secondary targets.
		int index_pos = word.LastIndexOf(" ");
		// For "big red cat", LastIndexOf returns 7 and index_pos becomes 8. test_word is then
		// "cat", and word keeps the first eight characters, "big red ", including the trailing
		// space.
		if (index_pos > -1) {
			test_word = test_word.Substring(index_pos = index_pos + 1);
			this.word = word.Substring(0, index_pos);
			highlighted = true;
		}

		// The grid is always square, and its side comes from the engine's grid_size.
		size_x = _getGridSize();
		size_y = size_x;

		// If the word is not valid for this size, the round goes straight to the Cancel state and
		// no grid is built. Otherwise the generator receives _onCancel and _onComplete as
		// callbacks, and _onComplete starts the game once the placement positions are known.
		if (GridGenerator2.isValid(test_word, size_x, size_y)) {
			grid = new GridGenerator2(size_x, size_y);
			grid.init(test_word, filter_list, _onCancel, _onComplete);
			grid.generate();

			current_seconds = 0;
		} else {
			Debug.Log("Not a valid word");
			_onCancel();
		}
	}

	/// <summary>
	/// Update selection.
	/// </summary>
	/// <param name="mode">Mode.</param>
	/// <param name="model">Model.</param>
	public void updateSelection(int mode, GridDataModel model = null) {
        // Mode 0 appends a tile unless it is already present, so dragging back over a tile does
        // not add it twice. Mode 1 drops the last tile and needs a non-empty list, because
        // RemoveAt(-1) throws. Any other mode changes nothing, yet the move sound plays on every
        // call.
        switch (mode) {
            case 0:
                if (!selection.Contains(model)) {
                    selection.Add(model);
                }
                break;
            case 1:
                selection.RemoveAt(selection.Count-1);
                break;
        }
        Singleton<GameEngine>.Instance.playSound("WordSearch/TileMove");
    }

    /// <summary>
    /// Checks the word.
    /// </summary>
    public void checkWord() {


        // The letters are joined in selection order and null entries are skipped; tiles C, A, T
        // give "CAT". The shared index is reset for the tile loops below.
        string f_word = string.Empty;
        index = 0;

        for (int i = 0; i < selection.Count; i++) {
            GridDataModel model = selection[i];
            if (model != null) { 
                f_word += model.value;
            }
        }

        // The comparison ignores case, so "CAT" matches test_word "cat", but the whole word must
        // match, so a partial drag fails.
        if (string.Compare(test_word, f_word, true) == 0) {
            // The timer stops, the engine records a correct answer and the completed word id, and
            // the option button is disabled so a skip cannot follow a solved word.
            is_timer_active = false;

            Singleton<GameEngine>.Instance.playSound("GameCorrect");
            Singleton<GameEngine>.Instance.updateCorrect(true);
            btn_option.GetComponent<Button>().interactable = false;
			Singleton<GameEngine>.Instance.updateCompletedWords(this.id);
            Color32 border = DataDefsManager.instance.colourDefs.gameTileGreenBorder;
            Color32 fill = DataDefsManager.instance.colourDefs.gameTileGreen;
            Color32 text = DataDefsManager.instance.colourDefs.fullWhite;
            AnswerTileView view = answer.GetComponent<AnswerTileView>();
            // Each tile takes the gameTileGreen colours, then _toggleAnimation flies it to answer
            // slot index, so slot order follows selection order.
            foreach (GridDataModel model in selection) {
                GameObject tile = model.gameObject;
				// Set the tile color.
				tile.GetComponent<GridTileState>().updateState(border, fill, text);
				// Toggle down the animation.
				_toggleAnimation(tile, view, index);
                index++;
            }

            // Reveal the word and proceed on to the next round.
            if (is_revealed) {
                StartCoroutine(_Complete(1.5f, true));
            }

        } else {
			// Reset the timer.
			time = Time.time;
			current_seconds = 0;

			// Play an incorrect sound beep.
			Singleton<GameEngine>.Instance.playSound("Incorrect");

			// On a miss, each selected tile is painted with the gameTileRed colours and given a
			// punch tween. The tween's completion calls onStateChange by name on this object, once
			// per tile.
			Color32 border = DataDefsManager.instance.colourDefs.gameTileRedBorder;
            Color32 fill = DataDefsManager.instance.colourDefs.gameTileRed;
            Color32 text = DataDefsManager.instance.colourDefs.fullWhite;

			foreach (GridDataModel model in selection) {
                GameObject tile = model.gameObject;
				// Set the tile color to red, indicating that the word is incorrect.
				tile.GetComponent<GridTileState>().updateState(border, fill, text);
				// Toggle the animation.
				iTween.PunchPosition(tile, iTween.Hash("time", 0.25f,
				                                         "x", 50,
				                                         "oncompletetarget", this.gameObject,
				                                         "oncomplete", "onStateChange"));
				// index reaches selection.Count before any punch tween finishes, and that equality
				// is what onStateChange tests for.
				index++;
			}
		}
    }

	/// <summary>
	/// Each fly-in tween calls this with its tile index, which arrives boxed as an object. Only the
	/// last index ends the round, because count + 1 must equal selection.Count; with 3 tiles that
	/// is index 2. The round-complete event with value 1 is sent only if the round was not skipped,
	/// and the Complete state follows 0.75 s later.
	/// </summary>
	public void onCompleteState(object value) {
        int count = Convert.ToInt32(value);
        if (count + 1 == selection.Count) {
			if (!has_skipped) {
                // Update game stats.
				Singleton<GameEngine>.Instance.sendGameRoundCompleteEvent(1);
			}

			StartCoroutine(onGameComplete());
		}
	}

	IEnumerator onGameComplete() {
		yield return new WaitForSeconds(0.75f);
		FSMWordSearchComponent.instance.controller.stateChange(FSMWordSearchController.EnumStates.Complete);
	}

    /// <summary>
    /// Raises the state change event.
    /// </summary>
    public void onStateChange() {
        // When index equals selection.Count, every panel tile is repainted grey and both highlight
        // flags are cleared. The selection is emptied and swiping is re-enabled. Once the first
        // callback clears the list, later callbacks from the same batch see Count 0 against a
        // non-zero index and do nothing.
        if (index == selection.Count) {
            for (int i = 0; i < panel.transform.childCount; i++) {
                GameObject tile = panel.transform.GetChild(i).gameObject;
                tile.GetComponent<GridTileState>().updateState(DataDefsManager.instance.colourDefs.gameTileGreyBorder,
                                                               DataDefsManager.instance.colourDefs.gameTileGrey,
                                                               DataDefsManager.instance.colourDefs.gameTileText);
                tile.GetComponent<GridDataModel>().rehighlighted = false;
                tile.GetComponent<GridDataModel>().highlighted = false;
            }
            selection.Clear();

            is_highlighted = false;
            swipe_component.enabled = true;

        }
    }

    /// <summary>
    /// On callback "Cancel"
    /// </summary>
    private void _onCancel() {
        FSMWordSearchComponent.instance.controller.stateChange(FSMWordSearchController.EnumStates.Cancel);
    }

    /// <summary>
    /// On callback "Complete"
    /// </summary>
    /// <param name="positions">Positions.</param>
    private void _onComplete(List<int[]> positions) {
        // Stores the generator's placement before StartGame reads positions[0].
        this.positions = positions;
        StartGame();
    }

    /// <summary>
    /// Setups the grid.
    /// </summary>
    private void _setupGrid() {

        // Makes the component visible before any tiles are added. Tiles are then created row by
        // row, with the inner loop running over columns.
        this.gameObject.GetComponent<CanvasGroup>().alpha = 1;

        for (int i = 0; i < size_y; i++) {
            for (int j = 0; j < size_x; j++) {
                GameObject tile = _setupTile(j, i);
                _setupItem(tile, j, i, grid.getWord(j,i));
            }
        }
    }

    /// <summary>
    /// Setups the tile.
    /// </summary>
    /// <returns>The tile.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    private GameObject _setupTile(int x, int y) {

        // Anchors are fractions of the panel, with row 0 at the top, and tileMargin trims the
        // right and bottom edge of each cell. For size 4, cell (1, 0) spans x 0.25 to 0.4875 and y
        // 0.7625 to 1.
        float tileMargin = 0.0125f;

        float yUpper = 1.0f - (float)y / size_y; 
        float yLower = 1.0f - (float)(y + 1) / size_y + tileMargin;
        float tilesize = 1.0f / size_x;
        float xMin = x * tilesize;
        float xMax = (x + 1) * tilesize - tileMargin;

        GameObject tile = Instantiate(Resources.Load("Prefabs/GameEngine/GameUI/GridTile")) as GameObject; 
        tile.transform.SetParent(panel.transform);
        Vector2 anchorMin = tile.GetComponent<RectTransform>().anchorMin;
        Vector2 anchorMax = tile.GetComponent<RectTransform>().anchorMax;
        anchorMin.x = xMin;
        anchorMin.y = yLower;
        anchorMax.x = xMax;
        anchorMax.y = yUpper;

        tile.GetComponent<RectTransform>().anchorMin = anchorMin;
        tile.GetComponent<RectTransform>().anchorMax = anchorMax;
        // Zero offsets make the tile fill its anchor rectangle exactly.
        tile.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0, 0);
        tile.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        tile.transform.localScale = new Vector3(1f, 1f, 1f);

        return tile;
    }

    /// <summary>
    /// Setups the item.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="value">Value.</param>
    private void _setupItem(GameObject obj, int x, int y, string value) {
        // row receives the column-loop value x and col the row-loop value y, as passed. _onSkip
        // and _onReveal compare positions entries against these same fields.
        GridDataModel model = obj.GetComponent<GridDataModel>();
        model.row = x;
        model.col = y;
        model.value = value;

        GridValueView view = obj.GetComponent<GridValueView>();
        view.txtValue.text = value.ToUpper();

        // Only sizes 2 to 5 set a maximum font size, getting smaller as the grid grows; any other
        // size keeps the prefab's value.
        if (size_x == 2 && size_y == 2) view.txtValue.resizeTextMaxSize = 130;
        if (size_x == 3 && size_y == 3) view.txtValue.resizeTextMaxSize = 90;
        if (size_x == 4 && size_y == 4) view.txtValue.resizeTextMaxSize = 70;
        if (size_x == 5 && size_y == 5) view.txtValue.resizeTextMaxSize = 60;
    }

    /// <summary>
    /// Toggles the animation.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="view">View.</param>
    /// <param name="i">The index.</param>
    private void _toggleAnimation(GameObject obj, AnswerTileView view, int i) {
        StartCoroutine(_Animate(obj, view, i));
    }

    /// <summary>
    /// Handles the animation.
    /// </summary>
    /// <returns>The animation.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="view">Answer view.</param>
    /// <param name="i">The Index.</param>
    IEnumerator _Animate(GameObject obj, AnswerTileView view, int i) {
        Color32 border = DataDefsManager.instance.colourDefs.gameTileGreenBorder;
        Color32 fill = DataDefsManager.instance.colourDefs.gameTileGreen;
        Color32 text = DataDefsManager.instance.colourDefs.fullWhite;
        // The tile flashes by alternating this fixed colour with the fill colour eight times in
        // 0.1 s steps, about 0.8 s in all, before it moves.
        Color32 colour = new Color32(196, 230, 93, 255);
        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, colour, text);


        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, fill, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, colour, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, fill, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, colour, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, fill, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, colour, text);

        yield return new WaitForSeconds(0.1F);
        obj.GetComponent<GridTileState>().updateState(border, fill, text);



        // Unless is_revealed is set, the tile is reparented into answer slot i and tweened there
        // over 0.5 s. The move's completion calls onCompleteState with i, which is how the round
        // learns that the last tile has landed.
        if (!is_revealed) {
            GameObject tile = view.getTilePosition(i);
            obj.transform.SetParent(tile.transform);
            iTween.MoveTo(obj, iTween.Hash("time", 0.5f, 
					                            "position",tile.transform.position,
				                                "easetype", iTween.EaseType.easeOutQuad,
				                                "oncompletetarget", this.gameObject,
				                                "oncomplete", "onCompleteState",
				                                "oncompleteparams", i));
        
			// The scale maps the tile's width onto the slot size; a tile_size of 80 over a
			// 160-wide tile gives 0.5.
			float scale = view.tile_size / obj.GetComponent<RectTransform>().rect.width;
			iTween.ScaleTo(obj, iTween.Hash("time", 0.5f, 
					                              "scale",new Vector3(scale, scale, scale),
				                                  "easetype", iTween.EaseType.easeOutQuad));
		}
	}

	/// <summary>
	/// Handle game completion.
	/// </summary>
	/// <returns>The complete.</returns>
	/// <param name="delay">Delay.</param>
	/// <param name="isCorrect">If set to <c>true</c> is correct.</param>
	IEnumerator _Complete(float delay, bool isCorrect) {
		// Accuracy is 0.5 for a correct round and 0 otherwise. The event is sent before the delay
		// and the state change happens after it.
		float completionAccuracy = 0;
        if (isCorrect)
        {
            completionAccuracy = 0.5f;
        }
        
        Singleton<GameEngine>.Instance.sendGameRoundCompleteEvent(completionAccuracy);
        yield return new WaitForSeconds(delay);
		FSMWordSearchComponent.instance.controller.stateChange(FSMWordSearchController.EnumStates.Complete);
	}

	/// <summary>
    /// Option to skip the this gaming round.
    /// </summary>
	private void _onSkip() {
		// Swiping is disabled first so the player cannot change the selection while it is rebuilt
		// below.
		swipe_component.enabled = false;

		// Engine bookkeeping for a skipped round: it is marked incorrect, lives and progress are
		// updated, and the word id counts as completed.
		Singleton<GameEngine>.Instance.updateCorrect(false);
		Singleton<GameEngine>.Instance.updateLives();
		Singleton<GameEngine>.Instance.updateProgress();
		Singleton<GameEngine>.Instance.updateCompletedWords(this.id);


		// The hearts are redrawn with the same three passes as StartGame, now using the lives left
		// after updateLives.
		for (int i = 0; i < 3; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 109, 151, 255);
		}

		int lives = Singleton<GameEngine>.Instance.getLives();

		int remaining_lifs = 3 - lives;

		for (int i = 0; i < lives; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(228, 41, 0, 255);
		}
		for (int i = lives; i < 3; i++) {
			GameObject heart = hearts_content.transform.GetChild(i).gameObject;
			heart.transform.GetChild(0).GetComponent<Image>().color = new Color32(0, 109, 151, 0);
		}

		// has_skipped stops onCompleteState from sending the round-complete event when the fly-in
		// finishes.
		has_skipped = true;
		selection.Clear();

		// Rebuilds selection from the generator's positions, scanning every panel tile for each
		// entry, so the selection follows the order of positions rather than panel order.
		int count = panel.transform.childCount;
  		for (int j = 0; j < positions.Count; j++) {
            for (int i = 0; i < count; i++) {
       			GameObject tile = panel.transform.GetChild(i).gameObject;
       			GridDataModel model = tile.GetComponent<GridDataModel>();
       			if (model.row == positions[j][0] && model.col == positions[j][1]) {
       				selection.Add(model);
       			}
       		}
       	}

		// This local index is used only for staggering. Each tile is revealed 0.33 s after the
		// previous one, so the third tile shows at 0.66 s.
		int index = 0;
		Color32 border = DataDefsManager.instance.colourDefs.gameTileGreenBorder;
		Color32 fill = DataDefsManager.instance.colourDefs.gameTileGreen;
		Color32 text = DataDefsManager.instance.colourDefs.fullWhite;

		foreach (GridDataModel model in selection) {
            GameObject tile = model.gameObject;
			StartCoroutine(_onSkipReveal(tile, 0.33f * index, index));
			index++;
		}


	}

    /// <summary>
    /// Handles the onSkip reveal animation.
    /// </summary>
    /// <returns>The on skip reveal.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="delay">Delay.</param>
    /// <param name="index">Index.</param>
    IEnumerator _onSkipReveal(GameObject obj, float delay, int index) { 
        // The last tile has the largest delay, so when index + 1 equals selection.Count every tile
        // has already been revealed and the fly-in can start.
        yield return new WaitForSeconds(delay);
        Singleton<GameEngine>.Instance.playSound("WordSearch/TileReveal");
        Color32 border = DataDefsManager.instance.colourDefs.gameTileGreenBorder;
        Color32 fill = DataDefsManager.instance.colourDefs.gameTileGreen;
        Color32 text = DataDefsManager.instance.colourDefs.fullWhite;
        obj.GetComponent<GridTileState>().updateState(border, fill, text);
        if (index + 1 == selection.Count) {
			_onSlideAnimation();
		}
	}
	

    /// <summary>
    /// Slide animation.
    /// </summary>
    private void _onSlideAnimation() {
		// Resets the shared index and runs the same flash-and-fly as a correct answer, so the last
		// tile to land ends the round through onCompleteState.
		index = 0;
		foreach (GridDataModel model in selection) {
            GameObject tile = model.gameObject;
            AnswerTileView view = answer.GetComponent<AnswerTileView>();
            _toggleAnimation(tile, view, index);
            index++;
        }
	}

	/// <summary>
    /// On skip reveal animation
    /// </summary>
	private void _onReveal() {
		// Puts copies of the word's tiles into the answer slots and leaves the grid tiles where
		// they are; copies fill slots in the order of positions.
		Color32 border = DataDefsManager.instance.colourDefs.gameTileGreenBorder;
		Color32 fill = DataDefsManager.instance.colourDefs.gameTileGreen;
		Color32 text = DataDefsManager.instance.colourDefs.fullWhite;
		
		int count = panel.transform.childCount;
		int index = 0;
		for (int j = 0; j < positions.Count; j++) {
			for (int i = 0; i < count; i++) {
				GameObject tile = panel.transform.GetChild(i).gameObject;
				GridDataModel model = tile.GetComponent<GridDataModel>();
				if (model.row == positions[j][0] && model.col == positions[j][1]) {
					// Each matching tile is cloned, and the clone loses its GridDataModel
					// component, so it carries no row, column or value data.
					GameObject obj = UnityEngine.Object.Instantiate(tile);
					obj.GetComponent<RectTransform>().localScale = new Vector3(1F, 1F, 1F);
					UnityEngine.Object.Destroy(obj.GetComponent<GridDataModel>());
					obj.GetComponent<GridTileState>().updateState(border, fill, text);
					GameObject tilePosition = answer.GetComponent<AnswerTileView>().getTilePosition(index);
		            // SetParent with false keeps local values. The clone is then stretched to fill
		            // its slot with anchors from 0 to 1 and zero offsets, and its text is pinned
		            // to size 38.
		            obj.transform.SetParent(tilePosition.transform, false);
		            obj.transform.position = tilePosition.transform.position;
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		            obj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
		            obj.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
		            obj.transform.FindChild("Text").GetComponent<Text>().resizeTextMinSize = 38;
		            obj.transform.FindChild("Text").GetComponent<Text>().resizeTextMaxSize = 38;

					index++;
				}
			}
		}
	}

	/// <summary>
	/// Gets the size of the grid.
	/// </summary>
	/// <returns>The grid size.</returns>
	private int _getGridSize() {
		return Singleton<GameEngine>.Instance.grid_size;
	}
}
