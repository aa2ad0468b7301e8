/*
 * Tests of the game scene that drive the real game through Harness and Player: most start an easy
 * round with Harness.StartRound, act on it with clicks, drags and Player.Run to move the game
 * clock, then check UI text and colours, engine state, saved files and analytics calls. The intro
 * and settings tests instead run the game twice through Harness.Host with a script against the
 * same fresh data folder, so the second run shows what the first one saved. Most tests end with
 * Harness.NoExceptions.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs of the game scene: rounds, finding and skipping words, results, pause, intro, settings, music.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Path prefix for a heart; the tests append its number, as in Hearts + "2/Image".
	/// </summary>
	private const string Hearts = Harness.Round + "/Hearts/#";

	/// <summary>
	/// The word list of easy, category 1, level 1, the level that StartRound(Difficulty.EASY, 0, 0)
	/// plays, so a round's word should come from it.
	/// </summary>
	private static List<WordDataModel> levelWords()
	{
		GameItemData data = (GameItemData) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);
		return data.getCategory(Difficulty.EASY, Category.CATEGORY_1, Level.LEVEL_1);
	}

	/// <summary>
	/// Clicks Skip the given number of times; three clicks use up all the hearts and end the level,
	/// which the results tests rely on.
	/// </summary>
	private static void skip(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Harness.Click(Harness.Round + "/Skip", 6);
		}
	}

	[Fact]
	public void ARoundShowsTheWordItsGridAnswerRowAndHearts()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		WordDataModel word = GameEngine.Instance.getWordForGame();
		// Only the last word of the target is spelled on the grid; with no space LastIndexOf gives
		// -1, so the whole word is kept, and "la pomme de terre" gives "terre".
		string target = word.targetWord.Substring(word.targetWord.LastIndexOf(' ') + 1);

		Assert.Contains(levelWords(), model => model.wordID == word.wordID);
		// The description is the source word with its first letter in upper case.
		Assert.Equal(word.sourceWord.Substring(0, 1).ToUpper() + word.sourceWord.Substring(1), Harness.Text(Harness.Round + "/Description"));
		Assert.Equal("Swipe across the letters to spell the word", Harness.Text("Canvas/Game-Text/Text"));
		Assert.Equal(9, Player.Find(Harness.Round + "/Board/Grid").transform.childCount);
		Assert.Equal(target.Length, Harness.WordPath().Length);

		Transform answer = Player.Find(Harness.Round + "/Answer").transform;
		// One answer slot for each character of targetWord, spaces included.
		Assert.Equal(word.targetWord.Length, answer.childCount);
		// The leading slots show the earlier words in upper case with blanks for spaces, and the
		// last target.Length slots start empty; for "la pomme de terre" (17 characters) slots
		// 0..11 read L, A, blank, P, O, M, M, E, blank, D, E, blank.
		for (int i = 0; i < answer.childCount; i++)
			Assert.Equal(i < answer.childCount - target.Length && word.targetWord[i] != ' ' ? word.targetWord[i].ToString().ToUpper() : "",
				answer.GetChild(i).GetComponentInChildren<Text>().text);
		for (int i = 0; i < 3; i++)
			Assert.Equal(new Color32(228, 41, 0, 255), (Color32) Harness.Get<Image>(Hearts + i + "/Image").color);

		// A phrase longer than the grid still makes a round when its last word fits.
		List<WordDataModel> words = levelWords();
		// Saves the real targets so the finally block can restore them, otherwise later tests
		// would play the phrase.
		List<string> targets = words.ConvertAll(model => model.targetWord);
		try
		{
			// Every word in the level gets the phrase, so whichever word the round picks is the
			// long one.
			words.ForEach(model => model.targetWord = "la pomme de terre");
			Harness.StartRound(Difficulty.EASY, 0, 0);
			Assert.Equal("terre".Length, Harness.WordPath().Length);
		}
		finally
		{
			for (int i = 0; i < words.Count; i++)
				words[i].targetWord = targets[i];
		}
		Harness.NoExceptions();
	}

	[Fact]
	public void FindingTheWordScoresAndMovesOnWhileAWrongWordResets()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		// Kept to check that a found word moves the round on to another word.
		string first = GameEngine.Instance.getWordForGame().wordID;
		string[] path = Harness.WordPath();
		// Dragging over the first tile alone spells a wrong word; dropping "/Text" gives the tile
		// object that holds GridTileState.
		string wrong = path[0].Replace("/Text", "");
		Color32 red = DataDefsManager.instance.colourDefs.gameTileRed;

		Assert.True(Player.Drag(path[0]));
		Assert.Equal(red, (Color32) Harness.Get<GridTileState>(wrong).fill.color);
		// A wrong tile turns red and is grey again after one second.
		Player.Run(1);
		Assert.Equal(DataDefsManager.instance.colourDefs.gameTileGrey, (Color32) Harness.Get<GridTileState>(wrong).fill.color);

		// Kept by reference because finding the word moves the tile under the answer row, so its
		// grid path no longer leads to it.
		GameObject tile = Player.Find(wrong);
		Assert.True(Player.Drag(path));
		Assert.Equal(DataDefsManager.instance.colourDefs.gameTileGreen, (Color32) tile.GetComponent<GridTileState>().fill.color);
		Player.Run(1.5f);
		Assert.Equal("Answer", tile.transform.parent.parent.name);
		Player.Run(1);
		Assert.Equal("UI/Yes", Harness.Get<Image>("Canvas/Score/Feedback").sprite.name);
		Player.Run(2);
		Assert.NotEqual(first, GameEngine.Instance.getWordForGame().wordID);
		// One word found without a skip scores 3.
		Assert.Equal(3, GameEngine.Instance.getScore());
		Harness.NoExceptions();
	}

	[Fact]
	public void SkippingCostsAHeartRevealsTheWordAndTheThirdEndsTheLevel()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		string target = GameEngine.Instance.getWordForGame().targetWord;
		Transform grid = Player.Find(Harness.Round + "/Board/Grid").transform;
		List<GridDataModel> tiles = new List<GridDataModel>();
		for (int i = 0; i < grid.childCount; i++)
			tiles.Add(grid.GetChild(i).GetComponent<GridDataModel>());
		Transform answer = Player.Find(Harness.Round + "/Answer").transform;
		// The first skip clears heart 2 to a transparent colour, leaving 2 lives and a score of 2.
		Harness.Click(Harness.Round + "/Skip", 1);
		Assert.Equal(new Color32(0, 109, 151, 0), (Color32) Harness.Get<Image>(Hearts + "2/Image").color);
		Assert.Equal(2, GameEngine.Instance.getLives());
		Assert.Equal(2, GameEngine.Instance.getScore());
		// After 5 seconds the target's tiles sit in the answer slots, green; reading their values
		// slot by slot gives the last word, compared ignoring case.
		Player.Run(5);
		string revealed = "";
		for (int i = 0; i < answer.childCount; i++)
			foreach (GridDataModel tile in tiles.FindAll(tile => ReferenceEquals(tile.transform.parent, answer.GetChild(i))))
			{
				Assert.Equal(DataDefsManager.instance.colourDefs.gameTileGreen, (Color32) tile.GetComponent<GridTileState>().fill.color);
				revealed += tile.value;
			}
		Assert.Equal(target.Substring(target.LastIndexOf(' ') + 1), revealed, true);

		// The two remaining skips take the last hearts and open the results with 0 stars.
		skip(2);
		Assert.Equal("0 stars collected", Harness.Text("Canvas/Results(Clone)/StarsText"));
		Harness.NoExceptions();
	}

	[Fact]
	public void FinishingALevelShowsResultsAndSavesTheRating()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		// Four found words, each followed by 6 seconds, finish the level.
		for (int word = 0; word < 4; word++)
		{
			Assert.True(Player.Drag(Harness.WordPath()));
			Player.Run(6);
		}
		string results = "Canvas/Results(Clone)";

		Assert.Equal("Level 1", Harness.Text(results + "/Title"));
		Assert.Equal("3 stars collected", Harness.Text(results + "/StarsText"));
		Assert.NotNull(Player.Find(results + "/Complete"));
		Assert.Null(Player.Find(results + "/Incomplete"));
		Assert.Contains("RenviDex", Harness.Text(results + "/Advert"));
		// The rating is written to the progress file at once, EASY is reported as "Newbie", and
		// level 2 becomes active.
		Assert.Contains("\"rating\":3", File.ReadAllText(Path.Combine(Harness.Data, "com.synedex.wordup.french.progressv2.dat")));
		KeyValuePair<string, Dictionary<string, string>> complete = mixpanel.Mixpanel.calls.FindLast(call => call.Key == "Track Level Complete");
		Assert.Equal("Newbie", complete.Value["Difficulty"]);
		Assert.Equal("3", complete.Value["Stars"]);
		Assert.True(UserProgressManager.Instance.getAnalyser().isLevelActive(Level.LEVEL_2));
		Harness.NoExceptions();
	}

	[Fact]
	public void ResultsButtonsContinueReplayAndDownload()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		// Three skips end the level, bringing up the results panel whose buttons are tested.
		skip(3);
		Harness.Click("Canvas/Results(Clone)/Download");
		Assert.Equal("Results", mixpanel.Mixpanel.calls.FindLast(call => call.Key == "Track Advert Click").Value["Location"]);
		// Download reports an advert click from "Results" and writes an OpenURL line for the
		// French app link to the output.
		Assert.EndsWith("OpenURL " + BranchAPILink.appFrench + "\n", Harness.Output.ToString());

		Harness.Click("Canvas/Results(Clone)/Replay", 1);
		Assert.NotNull(Player.Find(Harness.Round));
		Assert.Null(Player.Find("Canvas/Results(Clone)"));

		skip(3);
		Harness.Click("Canvas/Results(Clone)/Continue", 1);
		Assert.NotNull(Player.Find(Harness.Categories + "/Scroll/Content/#0/Grid/#0/0/Button"));
		Harness.NoExceptions();
	}

	[Fact]
	public void PauseMenuResumesRestartsQuitsAndKeepsSettings()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		string pause = "Canvas/Pause(Clone)";
		string settings = Path.Combine(Harness.Data, "com.synedex.wordup.french.settings.dat");

		Harness.Click(Harness.Round + "/Pause", 1);
		// Pausing mutes the GameEngine audio, as the Show text reports.
		Assert.Contains(" muted", Player.Show("GameEngine"));
		Harness.Click(pause + "/Music");
		// A switched-off button drops to alpha 102, and the settings file is written on each
		// click, not only on leaving the menu.
		Assert.Equal(102, ((Color32) Harness.Get<Image>(pause + "/Music").color).a);
		Assert.Contains("\"canMusic\":false", File.ReadAllText(settings));
		Harness.Click(pause + "/Music");
		Assert.Equal(255, ((Color32) Harness.Get<Image>(pause + "/Music").color).a);
		Harness.Click(pause + "/Sound");
		Assert.Contains("\"canSFX\":false", File.ReadAllText(settings));
		Harness.Click(pause + "/Sound");
		// Both flags are true again after toggling each one twice.
		Assert.Contains("\"canSFX\":true,\"canMusic\":true", File.ReadAllText(settings));

		Harness.Click(pause + "/Resume", 0.5f);
		Assert.Null(Player.Find(pause));
		Assert.DoesNotContain(" muted", Player.Show("GameEngine"));

		Harness.Click(Harness.Round + "/Pause", 1);
		Harness.Click(pause + "/Tutorial", 0.5f);
		Assert.NotNull(Player.Find("Canvas/WordSearch-Intro(Clone)"));
		Harness.Click(pause + "/Restart", 1);
		Assert.Null(Player.Find(pause));
		Assert.NotNull(Player.Find(Harness.Round));

		Harness.Click(Harness.Round + "/Pause", 1);
		Harness.Click(pause + "/Quit", 1);
		Assert.NotNull(Player.Find(Harness.Categories));
		Harness.NoExceptions();
	}

	[Fact]
	public void TheIntroPlaysItsStepsUntilPlayClosesItForGood()
	{
		// A new folder has no saved settings, so the intro shows on this first run.
		string data = Harness.NewFolder();
		string start = "wait 3\nclick Canvas/LevelUI(Clone)/Newbie\nwait 1\nclick Canvas/CategorySelect(Clone)/Scroll/Content/#0/Grid/#0/0/Button\nwait 1\n";
		string output = Harness.Host(start + "show Canvas/WordSearch-Intro(Clone)\nwait 0.6\nshow Canvas/WordSearch-Intro(Clone)\n"
			+ "click Canvas/WordSearch-Intro(Clone)/Play\nwait 1\nshow Canvas/WordSearch-Intro(Clone)\n", data);

		// The intro is still up after 0.6 seconds, is gone a second after Play, and its first-time
		// flag is saved as false.
		Assert.Contains("WordSearch-Intro(Clone) | Image (255, 255, 255, 255) sprite Games/Background/Wordsearch2", output);
		Assert.Contains("{\"isFirstTime\":false", File.ReadAllText(Path.Combine(data, "com.synedex.wordup.french.settings.dat")));
		Assert.Contains("nothing to show at Canvas/WordSearch-Intro(Clone)", output);

		// A second run on the same folder reads that flag and skips the intro.
		output = Harness.Host(start + "show Canvas/WordSearch-Intro(Clone)\n", data);
		Assert.Contains("nothing to show at Canvas/WordSearch-Intro(Clone)", output);
		Assert.EndsWith("exceptions: 0\n", output);
	}

	[Fact]
	public void SettingsAreReadBackAtTheNextStart()
	{
		string data = Harness.NewFolder();
		string start = "wait 3\nclick Canvas/LevelUI(Clone)/Newbie\nwait 1\nclick Canvas/CategorySelect(Clone)/Scroll/Content/#0/Grid/#0/0/Button\nwait 1\n"
			+ "click Canvas/Content/WordSearchGame(Clone)/Pause\nwait 1\n";
		// The first run turns sound and music off; the second run on the same data should show
		// both dimmed and the engine audio muted.
		Harness.Host(start + "click Canvas/Pause(Clone)/Sound\nclick Canvas/Pause(Clone)/Music\n", data);

		string output = Harness.Host(start + "show Canvas/Pause(Clone)\nshow GameEngine\n", data);
		Assert.Matches("Sound \\| Image \\(\\d+, \\d+, \\d+, 102\\)", output);
		Assert.Matches("Music \\| Image \\(\\d+, \\d+, \\d+, 102\\)", output);
		Assert.Matches("GameEngine \\| AudioSource .* muted", output);
		Assert.EndsWith("exceptions: 0\n", output);
	}

	[Fact]
	public void MusicPlaysTrackAfterTrackAndSpeedsUpToALimit()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		GameMusicComponent music = GameEngine.Instance.GetComponent<GameMusicComponent>();
		// The second AudioSource under the engine is the music source, checked by its clip name.
		AudioSource source = GameEngine.Instance.GetComponentsInChildren<AudioSource>()[1];
		Assert.StartsWith("Audio/Music/Track", source.clip.name);
		Assert.False(source.mute);
		Player.Run(10.5f);
		Assert.True(source.isPlaying);

		float[] pitches = new float[5];
		for (int i = 0; i < 5; i++)
		{
			// Each addTempo raises the pitch by 0.05 from 1.0 and stops at 1.2, so the fifth call
			// changes nothing; the tolerance absorbs float rounding.
			music.addTempo();
			pitches[i] = source.pitch;
		}
		Assert.Equal(new[] { 1.05f, 1.1f, 1.15f, 1.2f, 1.2f }, pitches, new System.Func<float, float, bool>((a, b) => System.Math.Abs(a - b) < 0.0001f));
		Harness.NoExceptions();
	}
}
