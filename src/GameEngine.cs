/*
 * Singleton that runs one level of the word game. initialise stores the state-machine controller,
 * copies the model's words and game ids, and moves the machine to Pre_Game. setup applies saved
 * audio settings, picks the game and enters In_Game, and begin then loads the word-search prefab
 * into ui_content. Found words move from words to completed_words, misses raise incorrect and
 * updateLives lowers no_lives; score and onGameComplete end the level once no words remain or
 * lives reach zero, turning misses into 0 to 3 stars. exit drops the lists and dispatcher, so
 * initialise must run again before reuse.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

using SoshiLibs.Generic;

public class GameEngine : Singleton<GameEngine>
{
    public GameObject ui_canvas = null;
    public GameObject ui_content = null;
    /// <summary>
    /// Plays one-shot effects; playSound swaps its clip and toggleSFX mutes it.
    /// </summary>
    public AudioSource audio = null;

    // Core game conponents. 
    private GameList games = null;
    public GameStats stats = null;

    /// <summary>
    /// Untouched copy of the model's words; getWordsForGame reads from it while words shrinks.
    /// </summary>
    private List<WordDataModel> original_words = null;
    /// <summary>
    /// Words still to be found; updateCompletedWords removes entries, and the level ends when it is
    /// empty.
    /// </summary>
    private List<WordDataModel> words = null;
    private List<WordDataModel> completed_words = null;

    private GameList.Game? current_game = null;
    private BaseGameLogic logic_component = null;
    private FSMGameEngineController controller = null;

    public EventsDispatcher event_dispatcher = null;

    // Game scoring components.
    private int incorrect = 0;
    
    /// <summary>
    /// Outcome of the last updateCorrect call; starts true.
    /// </summary>
    private bool isCorrect = true;
    private int no_correct = 0;
    /// <summary>
    /// Current run of correct answers, reset to zero by a wrong one; no_correct keeps counting
    /// regardless.
    /// </summary>
    private int no_correct_row = 0;
    /// <summary>
    /// Lowered by updateLives; score and onGameComplete end the level when this equals zero.
    /// </summary>
    private int no_lives = 3;

    /// <summary>
    /// Overwritten from the controller model in _init.
    /// </summary>
    public int grid_size = 5;

    public void initialise(FSMGameEngineController controller)
    {
        Application.stackTraceLogType = StackTraceLogType.None;

        this.controller = controller;
        this._init();
    }

    /**
     * Determine if the word game intro screen should be shown.
     */
    public bool showGameIntro(string name)
    {
        // Returns true for every name.
        return true;
    }

    public bool hasCorrect()
    {
        return this.isCorrect;
    }

    public Sprite getCorrectText()
    {
        // Streak sprites are checked first, so the third correct answer in a row shows 3-in-a-row
        // rather than Impressive. no_correct never drops on a miss: correct, wrong, correct gives
        // no_correct 2 and NiceJob. With five or more correct, or none yet, Excellent is returned
        // unless the streak is 3 or 4.
        if(this.no_correct_row == 3) {
            return Resources.Load<Sprite>("UI/Text/3-in-a-row");
        }
        if(this.no_correct_row == 4) {
            return Resources.Load<Sprite>("UI/Text/4-in-a-row");
        }
        if(this.no_correct == 1) {
            return Resources.Load<Sprite>("UI/Yes");
        }
        if(this.no_correct == 2) {
            return Resources.Load<Sprite>("UI/NiceJob");
        }
        if(this.no_correct == 3) {
            return Resources.Load<Sprite>("UI/Text/Impressive");
        }
        return Resources.Load<Sprite>("UI/Text/Excellent");
    }

    /**
     * Update a users correct answer streak.
     */
    public void updateCorrect(bool value)
    {
        this.isCorrect = value;

        if(this.isCorrect) {
            // Both counters rise together on a correct answer; a miss resets only the streak.
            this.no_correct_row += 1;
            this.no_correct += 1;
        } else {
            this.no_correct_row = 0;
        }
    }

    /**
     * Update a users lives.
     */
    public void updateLives()
    {
        this.no_lives -= 1;
    }

    public void playSound(string sound)
    {
        audio.clip = (Resources.Load("Audio/Games/"+sound) as AudioClip);
        audio.Play();
    }

    public void toggleSFX(bool can_sfx)
    {
        // Mute is the inverse of the SFX flag, and the choice is also saved to the user settings.
        audio.mute = !can_sfx;

        var settings = (UserDataSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER);
        settings.updateSFX(can_sfx);
    }

    public void toggleMusic(bool mute, bool save = true)
    {
        // With save, the music component receives the negation of mute and the setting stores mute
        // as given; without save, mute goes to the component unchanged and nothing is stored.
        if(save) {
            this.GetComponent<GameMusicComponent>().toggle(!mute);

            var settings = (UserDataSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER);
            settings.updateMusic(mute);
        } else {
            this.GetComponent<GameMusicComponent>().toggle(mute);
        }
    }
        
    public void setup()
    {
        // Needs the user settings component to be loaded; its stored flags set the starting mute
        // state of effects and music.
        bool can_music = ((UserDataSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER)).getCanMusic();
        bool can_sfx = ((UserDataSettings)GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_USER)).getCanSFX();

        audio.mute = !can_sfx;
        this.GetComponent<GameMusicComponent>().toggle(!can_music);
        this.GetComponent<GameMusicComponent>().setActive();

        // GameList.getGame returns GAME_3's value, so current_game is GAME_3 here; needs _init to
        // have created games.
        this.current_game = (GameList.Game)this.games.getGame();
        this.controller.stateChange(FSMGameEngineController.EnumStates.In_Game);
    }

    /**
     * This method is used to update the vertical position of the help 
     * text.
     */
    public void updateHelpText(string text, float pos_min, float pos_max)
    {
        ui_canvas.transform.FindChild("Game-Text").FindChild("Text").GetComponent<Text>().text = text;
        ui_canvas.transform.FindChild("Game-Text").FindChild("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);

        RectTransform panel = ui_canvas.transform.FindChild("Game-Text").GetComponent<RectTransform>();

        // pos_min and pos_max are anchor fractions of the parent's height, so 0.8 and 0.9 place
        // the help panel in the band from 80% to 90% up; the horizontal anchors are kept.
        panel.anchorMin = new Vector2(panel.anchorMin.x, pos_min);
        panel.anchorMax = new Vector2(panel.anchorMax.x, pos_max);
    }

    /**
     * Start up a game.
     */
    public void begin()
    {
        if(this.current_game != null) {
            // Only GAME_3 loads a prefab, WordSearchGame; any other game, or none set, does
            // nothing.
            switch((GameList.Game)this.current_game) {
                case GameList.Game.GAME_3: {
                        this._startupGame("WordSearchGame");
                        break;
                    }
                default: {
                        break;
                    }
            }
        }
    }

    public void complete()
    {
        this.controller.stateChange(FSMGameEngineController.EnumStates.End_Game);
    }

    public void score()
    {
        // The level ends when no words remain or lives are at zero; otherwise the machine moves to
        // Score.
        if((this.words.Count == 0) || (this.no_lives == 0)) {

            this.onLevelComplete();

        } else {

            this.controller.stateChange(FSMGameEngineController.EnumStates.Score);
        }
    }

    public void results()
    {
        this.controller.stateChange(FSMGameEngineController.EnumStates.Exit);
    }

    public void onQuit()
    {
        string game = "None"; 

        if(this.current_game != null) {
            game = this.current_game.ToString();
        }
    }

    public void exit()
    {
        // After this, words, games and the logic are null, so score, setup or updateCompletedWords
        // throw NullReferenceException until initialise runs again.
        EventsDispatcher.eventsDispatcherDestroy(this.event_dispatcher);
        this.event_dispatcher = null;

        this.logic_component = null;

        this.current_game = null;
        this.completed_words = null;
        this.words = null;
        this.games = null;
        
    }

    public void setLogic(int id)
    {
        // An id of -1 clears the logic; any other id is handed to LogicFactory.
        if(id == -1) {
            this.logic_component = null;
            return;
        }

        this.logic_component = LogicFactory.Get(id);
    }

    public void setGameTarget(GameTarget target)
    {
        // Requires setLogic to have been called with an id other than -1 first.
        this.logic_component.setTarget(target);
    }

    public void setGame(int game)
    {
        this.games.setGame(game);
    }

    public void clear()
    {
        // The logic is told to finish before its UI is destroyed.
        if(this.logic_component != null) {
            this.logic_component.onComplete();
        }

        // Clear ui off game screen.
        foreach(Transform child in ui_content.transform) {
            // Unity defers Destroy to the end of the frame, so removing children inside this loop
            // does not disturb the iteration.
            Destroy(child.gameObject);
        }

        // 3D games live outside ui_content, so their root and camera are found by tag and
        // destroyed separately; a missing object is skipped.
        var gameObject = GameObject.FindGameObjectWithTag("3DGame");

        if(gameObject) {
            Destroy(gameObject);
        }

        var camObject = GameObject.FindGameObjectWithTag("3DGameCamera");

        if(camObject) {
            Destroy(camObject);
        }
    }

    //--------------------------------------------------------------------

    //  Methods to update score and progress.

    //--------------------------------------------------------------------

    public void updateProgress()
    {
        // Counts a miss; getScore and onLevelComplete turn this count into stars.
        this.incorrect += 1;

    }

    public void onGameComplete()
    {
        // The game's UI is cleared before choosing between the next round (Pre_Game) and the level
        // end.
        this.clear();

        if((this.words.Count == 0) || (this.no_lives == 0)) {

            this.onLevelComplete();

        } else {

            this.controller.stateChange(FSMGameEngineController.EnumStates.Pre_Game);
        }
    }

    public int getScore()
    {
        int score = 0;

        // 0 misses give 3, 1 gives 2, 2 give 1, three or more give 0.
        if(this.incorrect == 0) {
            score = 3;
        } else if(this.incorrect == 1) {
            score = 2;
        } else if(this.incorrect == 2) {
            score = 1;
        }

        return score;
    }

    public int getLives()
    {
        return this.no_lives;
    }

    public Color32 getBackgroundColour()
    {
        return this.controller.model.background;
    }

    public Color32 getForegroundColour()
    {
        return this.controller.model.foreground;
    }

    //--------------------------------------------------------------------

    //  Private methods used to calculate scroring.

    //--------------------------------------------------------------------

    private void onLevelComplete()
    {
        int score = 0;

        // Same star mapping as getScore, saved as progress before the machine moves to Results.
        if(this.incorrect == 0) {
            score = 3;
        } else if(this.incorrect == 1) {
            score = 2;
        } else if(this.incorrect == 2) {
            score = 1;
        }

        UserProgressManager.Instance.getState().updateState(ProgressState.STATE_PROGRESS, score);

        this.controller.stateChange(FSMGameEngineController.EnumStates.Results);
    }

    //--------------------------------------------------------------------

    //  Private methods used to manage game state.

    //--------------------------------------------------------------------

    /**
     * Completes a word.
     */
    private void updateWords(int index)
    {
        // Caller must pass a valid index; updateCompletedWords gets it from FindIndex.
        this.words.RemoveAt(index);
    }

    /**
     * Method used to update the list of completed / selected words.
     */
    public void updateCompletedWords(string value)
    {
        // Find target word by its ID and remove from the game words.
        int index = this.words.FindIndex(model => model.wordID.CompareTo(value) == 0);

        // Matching uses CompareTo == 0; an unknown id changes nothing, and with duplicate ids only
        // the first match is moved.
        if(index != -1) {

            // Add the word to completed words.
            WordDataModel target = this.words.Find(model => model.wordID.CompareTo(value) == 0);
            this.completed_words.Add(target);
            
            // Remove the word from the list of words for word search.
            this.updateWords(index);
        }
    }

    //--------------------------------------------------------------------

    // Reset game data and xpereince after a level.

    //--------------------------------------------------------------------

    /**
    * Update the game engines wordbank information. This should be 
    * called whenever a player progresses to a new level.
    */
    public void updateGameData(Action callback)
    {
    }

    public WordDataModel getWordForGame()
    {
        // The next word is the list's first; with an empty list the indexer throws
        // ArgumentOutOfRangeException.
        return this.words[0];
    }

    public List<WordDataModel> getWordsForGame()
    {
        // Returns every original word except the last, e.g. five words give the first four; with
        // no words the count is -1 and GetRange throws.
        int size = (this.original_words.Count-1);

        return this.original_words.GetRange(0, size);
    }

    public void sendGameRoundCompleteEvent(float accuracy)
    {
    }

    //--------------------------------------------------------------------

    // Private Game Engine methods.

    //--------------------------------------------------------------------

    /**
     * Perform game engine intialisation. This should be done once per
     * when the game engine is loaded.
     */
    private void _init()
    {
        // Expects ui_canvas to have a Game-Background child carrying an Image.
        this.ui_canvas.transform.FindChild("Game-Background").gameObject.GetComponent<Image>().color = controller.model.background;

        Screen.orientation = ScreenOrientation.Portrait;
        this.grid_size = controller.model.grid_size;

        this.event_dispatcher = EventsDispatcher.eventsDispatcherCreate("GameEngineEvents");

        // Two separate list copies, so removing from words leaves original_words intact; the
        // WordDataModel objects themselves are shared.
        this.original_words = new List<WordDataModel>(controller.model.words);
        this.words = new List<WordDataModel>(controller.model.words);

        this.completed_words = new List<WordDataModel>();
        
        this.games = new GameList(controller.model.games);
        this.stats = null;

        this.current_game = null;
        this.logic_component = null;

        // Pre_Game is entered last, once every field is set.
        this.controller.stateChange(FSMGameEngineController.EnumStates.Pre_Game);
    }

    /**
     * This method is used to begin a new game by loading its UI prefab
     * into the game content area.
     */
    private void _startupGame(string game, bool canvas = true)
    {
        // Game names map to prefabs under Prefabs/GameEngine/GameUI/.
        GameObject go = Instantiate(Resources.Load("Prefabs/GameEngine/GameUI/"+game)) as GameObject;
        
        if(canvas) {
            // SetParent keeps the world transform, so position, size and scale are reset; with
            // stretched anchors a zero sizeDelta makes the prefab fill ui_content.
            go.transform.SetParent(ui_content.transform);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
            go.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

}
