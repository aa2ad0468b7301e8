/*
 * Checks the rules the features rest on: the state machine's call order, word placement by the
 * grid generator, unlocking by stars, saving of progress and settings, the engine's stars and end
 * of round, and grid dragging. Plain classes are built and called directly. Tests on progress or
 * the engine start the menu or a round through Harness, whose shared data folder keeps what they
 * save. LogModel, LogController and LogState at the end form a small state machine that logs each
 * callback, so its order can be asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SoshiLibs.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RulesTests
{
	[Fact]
	public void StateMachineLeavesEntersAndTellsInOrder()
	{
		LogController machine = new LogController();
		// The change callback writes into the same log, so its place between awake, start and
		// destroy shows.
		machine.onStateChanged = e => machine.model.log.Add("changed " + e.stateCurrent + " from " + e.statePrevious);

		// On the first change, previous equals current: A from A.
		machine.stateChange(LogController.S.A);
		machine.stateChange(LogController.S.B); // B's start moves on to C
		machine.update();
		machine.destroy();
		machine.update();

		// Because B's start changes to C inside itself, B is destroyed before any change is
		// reported, and only "C from B" appears. After destroy, update reaches no state.
		Assert.Equal(new[] { "awake A", "start A", "changed A from A", "destroy A", "awake B", "start B", "destroy B",
			"awake C", "start C", "changed C from B", "update C", "destroy C" }, machine.model.log);
	}

	[Fact]
	public void GridGeneratorPlacesTheWordAlongNeighbouringCells()
	{
		string[] words = { "chat", "pomme", "abcdefghi", "x" };
		for (int run = 0; run < 200; run++)
		{
			string word = words[run % words.Length];
			// The nine-letter word exactly fills a 3x3 grid; the other words get sizes 3 to 5 by
			// run, e.g. run 1, "pomme", gets 3 + 1 = 4.
			int size = word.Length == 9 ? 3 : 3 + run % 3;
			GridGenerator2 grid = new GridGenerator2(size, size);
			List<int[]> path = null;
			// The cancel callback must not fire for words that fit; the placed callback returns
			// the word's cells as [x, y] pairs, in letter order.
			grid.init(word, new List<string> { "le lait", "eau" }, () => Assert.Fail("cancelled"), cells => path = cells);
			grid.generate();

			Assert.Equal(word.Length, path.Count);
			for (int i = 0; i < path.Count; i++)
			{
				Assert.InRange(path[i][0], 0, size - 1);
				Assert.InRange(path[i][1], 0, size - 1);
				Assert.Equal(word[i].ToString(), grid.getWord(path[i][0], path[i][1]));
				// A cell's first index in the path must be its own, so no cell is used twice.
				Assert.Equal(i, path.FindIndex(cell => cell[0] == path[i][0] && cell[1] == path[i][1]));
				if (i > 0)
					Assert.Equal(1, Math.Max(Math.Abs(path[i][0] - path[i - 1][0]), Math.Abs(path[i][1] - path[i - 1][1])));
			}
			for (int x = 0; x < size; x++)
				for (int y = 0; y < size; y++)
					if (path.FindIndex(cell => cell[0] == x && cell[1] == y) < 0)
						Assert.Contains(grid.getWord(x, y), "laiteau");
		}

		// With no filler words, free cells get a single lowercase letter.
		GridGenerator2 empty = new GridGenerator2(3, 3);
		empty.init("dog", new List<string>(), () => Assert.Fail("cancelled"), cells => { });
		empty.generate();
		for (int x = 0; x < 3; x++)
			for (int y = 0; y < 3; y++)
				Assert.Matches("^[a-z]$", empty.getWord(x, y));

		// Ten letters cannot fit nine cells, and an empty word is refused. Generating anyway calls
		// cancel, not placed.
		Assert.False(GridGenerator2.isValid("abcdefghij", 3, 3));
		Assert.False(GridGenerator2.isValid("", 3, 3));
		bool cancelled = false;
		GridGenerator2 small = new GridGenerator2(3, 3);
		small.init("abcdefghij", new List<string>(), () => cancelled = true, cells => Assert.Fail("placed"));
		small.generate();
		Assert.True(cancelled);
	}

	[Fact]
	public void ProgressAnalyserUnlocksLevelsAndCategoriesByStars()
	{
		Harness.StartMenu();
		ProgressState state = UserProgressManager.Instance.getState();
		ProgressAnalyser analyser = UserProgressManager.Instance.getAnalyser();
		state.updateState(ProgressState.STATE_LEVEL, Difficulty.MEDIUM);
		// With MEDIUM chosen, the first category needs 0 stars and the second needs 9.
		Assert.Equal(0, analyser.getUnlockValue(Category.CATEGORY_1));
		Assert.Equal(9, analyser.getUnlockValue(Category.CATEGORY_2));
		Assert.True(analyser.isCategoryComplete(Category.CATEGORY_1));

		state.updateState(ProgressState.STATE_CATEGORY, 0);
		// Three stars on each of the three levels of category 0 make 9, enough to unlock the
		// second category.
		for (int level = 0; level < 3; level++)
		{
			state.updateState(ProgressState.STATE_SELECTED, level);
			state.updateState(ProgressState.STATE_PROGRESS, 3);
		}
		Assert.True(analyser.isCategoryComplete(Category.CATEGORY_2));
		Assert.True(analyser.isLevelComplete(Difficulty.MEDIUM, Category.CATEGORY_1));
		Assert.Equal(1, analyser.getLastLevel(Difficulty.MEDIUM));

		// In the second category a level needs the one before it rated and 9 + 3 x its index - 1 stars in all.
		state.updateState(ProgressState.STATE_CATEGORY, 1);
		Assert.True(analyser.isLevelActive(Level.LEVEL_1));
		Assert.False(analyser.isLevelActive(Level.LEVEL_2));
		state.updateState(ProgressState.STATE_SELECTED, 0);
		// With level 1 rated 1 star, the total is 10, below level 2's 9 + 3 × 1 − 1 = 11. Two
		// stars make 11 and open it; level 3 needs 14.
		state.updateState(ProgressState.STATE_PROGRESS, 1);
		Assert.False(analyser.isLevelActive(Level.LEVEL_2));
		state.updateState(ProgressState.STATE_PROGRESS, 2);
		Assert.True(analyser.isLevelActive(Level.LEVEL_2));
		Assert.False(analyser.isLevelActive(Level.LEVEL_3));
		Assert.False(analyser.isLevelComplete(Difficulty.MEDIUM, Category.CATEGORY_2));
		Assert.Equal(1, analyser.getLastLevel(Difficulty.MEDIUM));

		state.updateState(ProgressState.STATE_LEVEL, Difficulty.EASY); // no test gives Newbie nine stars
		Assert.False(analyser.isCategoryComplete(Category.CATEGORY_2));
		Harness.NoExceptions();
	}

	[Fact]
	public void ProgressStateSavesLoadsAndKeepsTheBestRating()
	{
		Harness.StartMenu();
		// A second, new ProgressState reads what the first one saved.
		ProgressState state = new ProgressState();
		state.updateState(ProgressState.STATE_LEVEL, Difficulty.HARD);
		state.updateState(ProgressState.STATE_CATEGORY, 1);
		state.updateState(ProgressState.STATE_SELECTED, 2);
		state.updateState(ProgressState.STATE_PROGRESS, 2);
		// Saving 1 after 2 for the third level keeps the 2.
		state.updateState(ProgressState.STATE_PROGRESS, 1);

		ProgressState loaded = new ProgressState();
		loaded.updateState(ProgressState.STATE_LEVEL, Difficulty.HARD);
		loaded.updateState(ProgressState.STATE_CATEGORY, 1);
		Assert.Equal(2, ((ProgressLevelModel) loaded.getState(ProgressState.STATE_PROGRESS, Level.LEVEL_3)).rating);
		Assert.Null(loaded.getState(ProgressState.STATE_PROGRESS, Level.LEVEL_2));

		// STATE_LOAD reads true once and then false, until updateState(STATE_LOAD) sets it again.
		Assert.True((bool) loaded.getState(ProgressState.STATE_LOAD, Difficulty.EASY));
		Assert.False((bool) loaded.getState(ProgressState.STATE_LOAD, Difficulty.EASY));
		loaded.updateState(ProgressState.STATE_LOAD);
		Assert.True((bool) loaded.getState(ProgressState.STATE_LOAD, Difficulty.EASY));
	}

	[Fact]
	public void UserSettingsReadTheFileWithAndWithoutIsFirstTime()
	{
		Harness.StartMenu();
		string file = Path.Combine(Harness.Data, "com.synedex.wordup.french.settings.dat");
		// Keeps the current settings file, so the finally block can restore it, or delete it if
		// there was none, for later tests.
		string kept = File.Exists(file) ? File.ReadAllText(file) : null;
		try
		{
			File.WriteAllText(file, "{\"canSFX\":false,\"canMusic\":true}");
			UserDataSettings old = new UserDataSettings();
			old.init();
			Assert.False(old.getCanSFX());
			Assert.True(old.getCanMusic());
			// A file without isFirstTime reads it as true.
			Assert.True(old.getIsFirstTime());

			File.WriteAllText(file, "{\"isFirstTime\":false,\"canSFX\":true,\"canMusic\":false}");
			UserDataSettings saved = new UserDataSettings();
			saved.init();
			Assert.False(saved.getIsFirstTime());
			Assert.False(saved.getCanMusic());
			saved.updateSFX(false);
			// Any update writes all three fields back, in this order.
			Assert.Equal("{\"isFirstTime\":false,\"canSFX\":false,\"canMusic\":false}", File.ReadAllText(file));
		}
		finally
		{
			if (kept == null) File.Delete(file);
			else File.WriteAllText(file, kept);
		}
	}

	[Fact]
	public void EngineGivesStarsByMistakesAndEndsWhenNoLivesOrWordsAreLeft()
	{
		Harness.StartRound(Difficulty.EASY, 1, 2);
		GameEngine engine = GameEngine.Instance;
		int[] stars = new int[5];
		// Each updateProgress call lowers the score by a star, from 3 down to 0, where it stays.
		for (int mistakes = 0; mistakes < 5; mistakes++)
		{
			stars[mistakes] = engine.getScore();
			engine.updateProgress();
		}
		Assert.Equal(new[] { 3, 2, 1, 0, 0 }, stars);

		engine.updateLives();
		engine.updateLives();
		engine.score();
		Player.Run(1);
		// Two lives lost leave the round running; the third ends it with the results view.
		Assert.Null(Player.Find("Canvas/Results(Clone)"));
		engine.updateLives();
		engine.score();
		Player.Run(1);
		Assert.NotNull(Player.Find("Canvas/Results(Clone)"));

		Harness.StartRound(Difficulty.EASY, 1, 2);
		for (int word = 0; word < 4; word++)
			GameEngine.Instance.updateCompletedWords(GameEngine.Instance.getWordForGame().wordID);
		GameEngine.Instance.score();
		Player.Run(1);
		Assert.Equal("3 stars collected", Harness.Text("Canvas/Results(Clone)/StarsText"));
		Harness.NoExceptions();
	}

	[Fact]
	public void GridDragTakesOnlyNeighboursAndStepsBack()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		string grid = Harness.Round + "/Board/Grid/#";
		Func<int, Color32> fill = index => Harness.Get<GridTileState>(grid + index).fill.color;
		Color32 red = DataDefsManager.instance.colourDefs.gameTileRed;
		Color32 grey = DataDefsManager.instance.colourDefs.gameTileGrey;

		OnGridDragEnter drag = Harness.Get<OnGridDragEnter>(Harness.Round + "/Board/Grid");
		PointerEventData offTheTiles = new PointerEventData(); // its raycast hits no object
		// Drag calls that hit no tile must pass without errors.
		drag.OnBeginDrag(offTheTiles);
		drag.OnDrag(offTheTiles);

		// The non-neighbour is not added. The start tile stays red after the drag and is grey a
		// second later.
		Assert.True(Player.Drag(grid + "0/Text", grid + "8/Text")); // (0,0) then (2,2): not neighbours
		Assert.Equal(red, fill(0));
		Assert.NotEqual(red, fill(8));
		Player.Run(1);
		Assert.Equal(grey, fill(0));

		Assert.True(Player.Drag(grid + "0/Text", grid + "4/Text", grid + "0/Text")); // on to (1,1) and back
		// Going back to the previous tile drops the last one, so tile 4 returns to grey and tile 0
		// stays red.
		Assert.Equal(red, fill(0));
		Assert.Equal(grey, fill(4));
		Harness.NoExceptions();
	}
}

public class LogModel : BaseFSMModel
{
	/// <summary>
	/// The list both the states and the test's change callback write to.
	/// </summary>
	public List<string> log = new List<string>();
}

public class LogController : BaseFSMController<LogModel, LogController, LogController.S>
{
	public enum S { A, B, C }

	protected override BaseFSMState<LogModel, LogController, S> _stateChange(S stateCurrent, S statePrevious)
	{
		// Makes a new LogState for every change, named after the state entered.
		return new LogState(this, statePrevious, stateCurrent);
	}
}

public class LogState : BaseFSMState<LogModel, LogController, LogController.S>
{
	private LogController.S name;

	public LogState(LogController parent, LogController.S previous, LogController.S name) : base(parent, previous)
	{
		// The name is the state entered; the previous state goes to the base.
		this.name = name;
	}

	public override void awake() { controller.model.log.Add("awake " + name); }
	public override void destroy() { controller.model.log.Add("destroy " + name); }
	public override void update() { controller.model.log.Add("update " + name); }

	public override void start()
	{
		controller.model.log.Add("start " + name);
		// Starting the change to C before B's start returns gives the nested order the test
		// expects.
		if (name == LogController.S.B)
			controller.stateChange(LogController.S.C);
	}
}
