/*
 * Drives the menu scene through Harness and checks both what the views show and the effects behind
 * them: progress in UserProgressManager, purchase files in the shared data folder, and analytics
 * calls kept in the recorders' call lists. Most tests call Harness.StartMenu, which reloads
 * Scene_Main in the same process, so progress and purchases stored by one test are still there for
 * the next. For that reason, star counts and ratings are read from the current state rather than
 * assumed. The start-up test runs the separate host program with its own new folder and reads its
 * printed scene dump instead.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs of the menu scene: start-up, difficulty, categories, levels, purchases, promo, analytics.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Returns the property values of the newest recorded call with this key, joined by commas.
	/// FindLast matters because earlier tests and loop passes log the same events. A call that was
	/// never made gives a default pair whose Key is null.
	/// </summary>
	private static string tracked(string call)
	{
		KeyValuePair<string, Dictionary<string, string>> found = mixpanel.Mixpanel.calls.FindLast(entry => entry.Key == call);
		Assert.True(found.Key != null, "not tracked: " + call);
		return string.Join(",", found.Value.Values);
	}

	[Fact]
	public void StartUpShowsTheSplashThenTheDifficultyView()
	{
		// Uses a new, empty data folder and dumps the Canvas tree twice: at 0.5 s, while the
		// splash shows, and again at 3 s.
		string output = Harness.Host("wait 0.5\nshow Canvas\nwait 2.5\nshow Canvas\n", Harness.NewFolder());
		// The splash must appear before this first mention of the menu view, and the promo text is
		// searched for only after it.
		int second = output.IndexOf("LevelUI(Clone)");

		Assert.InRange(output.IndexOf("SplashUI(Clone)"), 0, second);
		Assert.Contains("Title | Text \"The fun French word game\"", output);
		Assert.Contains("sprite UI/ENG_FRE", output);
		Assert.Matches("\n +Text \\| Text \".*RenviDex.*\"", output.Substring(output.IndexOf("Promo", second)));
		Assert.Contains("billing init", output);
		Assert.Contains("analytics Track Game Start Up", output);
		// The host ends its output with its exception count.
		Assert.EndsWith("exceptions: 0\n", output);
	}

	[Fact]
	public void ChoosingADifficultyOpensItsCategories()
	{
		string[] names = { "Newbie", "Handy", "Guru" };
		// Each pass reloads the menu, so every button is pressed from the same view. The index is
		// also the expected STATE_LEVEL: Newbie 0, Handy 1, Guru 2.
		for (int difficulty = 0; difficulty < 3; difficulty++)
		{
			Harness.StartMenu();
			Harness.Click(Harness.Menu + "/" + names[difficulty], 1);

			Assert.NotNull(Player.Find(Harness.Categories));
			Assert.Equal(difficulty, (int) UserProgressManager.Instance.getState().getState(ProgressState.STATE_LEVEL));
			Assert.Equal(names[difficulty], tracked("Track Selected Difficulty"));
		}
		Harness.NoExceptions();
	}

	[Fact]
	public void CategoryPagesShowLevelsStarsAndLocks()
	{
		Harness.StartMenu();
		Harness.Click(Harness.Menu + "/Newbie", 1);
		// A # segment picks a child by index, so #0 is the first category page.
		string page = Harness.Categories + "/Scroll/Content/#0";
		GameItemData data = (GameItemData) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_WORDS);

		Assert.Equal(data.getCategoryName(Difficulty.EASY, Category.CATEGORY_1), Harness.Text(page + "/Title"));
		Assert.Equal("LEVEL 1", Harness.Text(page + "/Level"));
		// The page's star count mirrors the saved points, whatever earlier tests stored.
		Assert.Equal(UserProgressManager.Instance.getState().getState(ProgressState.STATE_POINTS).ToString(), Harness.Text(page + "/Stars/Text"));
		for (int level = 0; level < 3; level++)
			Assert.Equal((level + 1).ToString(), Harness.Text(page + "/Grid/#0/" + level + "/Button/Text"));
		// The third level has this colour and the first does not; the purchase test shows that
		// paying for the difficulty removes it.
		Assert.Equal(new Color32(225, 225, 225, 165), (Color32) Harness.Get<Image>(page + "/Grid/#0/2/Level").color);
		Assert.NotEqual(new Color32(225, 225, 225, 165), (Color32) Harness.Get<Image>(page + "/Grid/#0/0/Level").color);

		ProgressLevelModel first = UserProgressManager.Instance.getAnalyser().getProgress(Level.LEVEL_1);
		Color32 lit = ColourThemeList.Instance.getColour(0).foreground;
		Image[] stars = Player.Find(page + "/Grid/#0/0/Level/Stars").GetComponentsInChildren<Image>();
		// Stars drawn in theme 0's foreground must number the first level's saved rating, or zero
		// if it has no progress yet.
		Assert.Equal(first == null ? 0 : first.rating, System.Array.FindAll(stars, star => lit.Equals((Color32) star.color)).Length);

		string locked = Harness.Categories + "/Scroll/Content/#1";
		Assert.NotNull(Player.Find(locked + "/Locked"));
		// The locked second category shows 9, the unlock value the analyser test gives for it.
		Assert.Equal("9", Harness.Text(locked + "/Stars/Text"));

		// A swipe of -100 turns to the next page and stores its index; +100 turns back.
		Assert.True(Player.Swipe(Harness.Categories + "/Scroll", -100));
		Player.Run(1);
		Assert.Equal(1, (int) UserProgressManager.Instance.getState().getState(ProgressState.STATE_CATEGORY));
		Assert.True(Player.Swipe(Harness.Categories + "/Scroll", 100));
		Player.Run(1);
		Assert.Equal(0, (int) UserProgressManager.Instance.getState().getState(ProgressState.STATE_CATEGORY));

		Harness.Click(Harness.Categories + "/Back", 0.5f);
		Assert.NotNull(Player.Find(Harness.Menu));
		Harness.Click(Harness.Menu + "/Newbie", 1);
		Player.Key(KeyCode.Escape);
		Player.Run(0.5f);
		GameObject menu = Player.Find(Harness.Menu);
		Assert.NotNull(menu);
		// Escape from the categories returns to the menu. A second Escape only requests a quit,
		// and the same menu object stays in place.
		Player.Key(KeyCode.Escape); // back from the level screen quits
		Player.Run(0.5f);
		Assert.True(Player.QuitRequested);
		Assert.Same(menu, Player.Find(Harness.Menu));
		Harness.NoExceptions();
	}

	[Fact]
	public void AFinishedCategoryMovesOnByItself()
	{
		Harness.StartMenu();
		Harness.Click(Harness.Menu + "/Handy", 1);
		ProgressState state = UserProgressManager.Instance.getState();
		// Rates each of the three Handy levels in category 0 with three stars.
		for (int level = 0; level < 3; level++)
		{
			state.updateState(ProgressState.STATE_SELECTED, level);
			state.updateState(ProgressState.STATE_PROGRESS, 3);
		}
		// Points at the finished category, so the move to the next one can be seen.
		state.updateState(ProgressState.STATE_CATEGORY, 0);

		Player.LoadScene("Scene_Main"); // as when play returns to the menu
		Player.Run(0.5f);
		// The category is still 0 half a second after loading and 1 two seconds later, so the menu
		// moves on after a delay, not at once.
		Assert.Equal(0, (int) state.getState(ProgressState.STATE_CATEGORY));
		Player.Run(2);
		Assert.Equal(1, (int) state.getState(ProgressState.STATE_CATEGORY));
		Harness.NoExceptions();
	}

	[Fact]
	public void ChoosingALevelPlaysItOrOffersThePurchase()
	{
		Harness.StartMenu();
		Harness.Click(Harness.Menu + "/Newbie", 1);
		string grid = Harness.Categories + "/Scroll/Content/#0/Grid/#0/";

		// The third Newbie level is locked, so its button opens the purchase panel, tinted with
		// theme 0's background.
		Harness.Click(grid + "2/Button", 0.5f);
		Assert.Equal("Unlock all Newbie levels", Harness.Text(Harness.Categories + "/Purchase/PurchaseLevel/Image"));
		Assert.Equal(ColourThemeList.Instance.getColour(0).background, (Color32) Harness.Get<Image>(Harness.Categories + "/Purchase").color);
		Harness.Click(Harness.Categories + "/Purchase/Back");
		Assert.Null(Player.Find(Harness.Categories + "/Purchase"));

		Harness.Click(grid + "0/Button", 1);
		Assert.NotNull(Player.Find(Harness.Round));
		Assert.Equal(0, (int) UserProgressManager.Instance.getState().getState(ProgressState.STATE_SELECTED));
		Harness.NoExceptions();
	}

	[Fact]
	public void APurchaseUnlocksOnlyWhenPaid()
	{
		Harness.StartMenu();
		// Registers the Guru product with a price but leaves it unpaid.
		Prime31.IAP.testAddProduct("com.synedex.wordup.payment.french.guru", "£1.99");
		Harness.Click(Harness.Menu + "/Guru", 1);
		string grid = Harness.Categories + "/Scroll/Content/#0/Grid/#0/";
		string pay = Harness.Categories + "/Purchase/PurchaseLevel/Button";
		// The file whose presence the test uses to see that HARD has been unlocked.
		string hard = Path.Combine(Harness.Data, "com.synedex.wordup.french.hard.dat");

		Harness.Click(grid + "2/Button", 0.5f);
		Assert.Equal("£1.99", Harness.Text(pay + "/Text"));
		// Restore and pay on an unpaid product must change nothing: no unlock, the panel stays
		// open, and no file is written.
		Harness.Click(Harness.Categories + "/Purchase/Restore", 1);
		Harness.Click(pay, 1);
		Assert.False(PurchaseManager.Instance.hasPurchaseUnlocked(Difficulty.HARD));
		Assert.NotNull(Player.Find(Harness.Categories + "/Purchase"));
		Assert.False(File.Exists(hard));

		Prime31.IAP.testMarkPaid("com.synedex.wordup.payment.french.guru");
		Harness.Click(pay, 1);
		Assert.True(PurchaseManager.Instance.hasPurchaseUnlocked(Difficulty.HARD));
		Assert.True(File.Exists(hard));
		Assert.Equal("HARD", tracked("Track App Purchase"));
		Assert.Null(Player.Find(Harness.Categories + "/Purchase"));
		// After paying, the third level loses the locked colour and the second category page shows
		// its level grid.
		Assert.NotEqual(new Color32(225, 225, 225, 165), (Color32) Harness.Get<Image>(grid + "2/Level").color);
		Assert.NotNull(Player.Find(Harness.Categories + "/Scroll/Content/#1/Grid"));
		Harness.NoExceptions();
	}

	[Fact]
	public void PromoAndAdvertLinksOpenTheLanguagesPage()
	{
		Harness.StartMenu();
		Assert.StartsWith("UI/Leaning", Harness.Get<Image>(Harness.Menu + "/Promo/Character").sprite.name);
		// The promo text's placeholder has been filled in.
		Assert.DoesNotContain("{0}", Harness.Text(Harness.Menu + "/Promo/Text"));

		Harness.Click(Harness.Menu + "/Promo");
		Assert.Equal("Level Select", tracked("Track Advert Click"));
		// The link is the last thing printed to the captured console.
		Assert.EndsWith("OpenURL " + BranchAPILink.appFrench + "\n", Harness.Output.ToString());

		// A controller built outside any scene handles the download message and logs the click
		// with the source Home.
		new LevelSelectController(new LevelSelectModel()).message(LevelSelectController.MESSAGE_DOWNLOAD, null);
		Assert.Equal("Home", tracked("Track Advert Click"));
		Assert.Equal(string.Empty, BranchAPILink.get(null));
		// Null and a Language value with no link both give an empty string.
		Assert.Equal(string.Empty, BranchAPILink.get((Language) 9));
		Harness.NoExceptions();
	}

	[Fact]
	public void AnalyticsRecordStartUp()
	{
		Harness.StartMenu();
		Assert.Contains(mixpanel.Mixpanel.calls, call => call.Key == "Identify " + SystemInfo.deviceUniqueIdentifier);
		Assert.Equal("Android", tracked("Register Platform"));
		Assert.Equal("French", tracked("Register Game ID"));
		Assert.Equal("v2", tracked("Register Game Version"));
		// Called only for its own check that the start-up event was tracked.
		tracked("Track Game Start Up");
		Assert.Contains(AppsFlyer.events, entry => entry.Key == "gamestartup");
	}
}
