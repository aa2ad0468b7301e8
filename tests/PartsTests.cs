/*
 * Exercises game components directly rather than through a scene. Objects are built in code with
 * make, components are attached, and their public calls are driven, with Player.Run advancing
 * frames where timing matters. Tests that listen for engine events first start a round, so
 * GameEngine.Instance and its dispatcher exist.
 */
using System.Collections.Generic;
using SoshiLibs.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs that nothing in the game starts, through their public calls: timer, logic, card renderer,
/// object click and the small utilities.
/// </summary>
public class PartsTests
{
	/// <summary>
	/// Creates a bare GameObject, parented only when a parent is given.
	/// </summary>
	private static GameObject make(string name, Transform parent = null)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.SetParent(parent);
		return obj;
	}

	[Fact]
	public void TimerCountsDownAndEndsTheGameOnce()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		List<InteractionActionEvent> events = new List<InteractionActionEvent>();
		GameEngine.Instance.event_dispatcher.listenerAdd<InteractionActionEvent>(events.Add);
		GameObject clock = make("Timer");
		Text text = make("Text", clock.transform).AddComponent<Text>();
		GameTimerComponent timer = clock.AddComponent<GameTimerComponent>();

		// Right after init, and without being started, 65 seconds show as 01:05.
		timer.init(65);
		Assert.Equal("01:05", text.text);
		// The timer restarts at 2 seconds and counts only once prepared and with is_started set.
		timer.init(2);
		timer.prepare();
		timer.is_started = true;
		Player.Run(1);
		Assert.Equal("00:01", text.text);
		// Running past zero stops it and dispatches a single GAME_OVER, not one per extra frame.
		Player.Run(2);
		Assert.Equal("00:00", text.text);
		Assert.False(timer.is_started);
		Assert.Single(events);
		Assert.Equal(InteractionActionEvent.TYPE.GAME_OVER, events[0].type);
		Harness.NoExceptions();
	}

	[Fact]
	public void ObjectLogicAnswersTheTargetWordAndTapLogicNothing()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		Player.LoadScene("Scene_GameEngine");
		Player.Frame();
		GameEngine engine = GameEngine.Instance;
		engine.clear(); // ends the round's own logic
		List<InteractionResponseEvent> answers = new List<InteractionResponseEvent>();
		engine.event_dispatcher.listenerAdd<InteractionResponseEvent>(answers.Add);
		string target = engine.getWordForGame().wordID;

		// Object logic compares the interaction's target with the game target. The miss gives
		// INCORRECT, and the hit gives CORRECT and moves to another word.
		engine.setLogic((int) LogicType.OBJECT);
		engine.setGameTarget(new GameObjectTargetEvent(target));
		engine.event_dispatcher.dispatch(new InteractionActionEvent(InteractionActionEvent.TYPE.INPUT, new ObjectInteraction(new ObjectTarget("nothing"))));
		engine.event_dispatcher.dispatch(new InteractionActionEvent(InteractionActionEvent.TYPE.INPUT, new ObjectInteraction(new ObjectTarget(target))));
		Assert.Equal(new[] { InteractionResponseEvent.TYPE.INCORRECT, InteractionResponseEvent.TYPE.CORRECT }, answers.ConvertAll(answer => answer.type));
		Assert.NotEqual(target, engine.getWordForGame().wordID);

		engine.clear();
		// Tap logic sends no response, so the count stays at two.
		engine.setLogic((int) LogicType.TAP);
		engine.event_dispatcher.dispatch(new InteractionActionEvent(InteractionActionEvent.TYPE.INPUT, new TapInteraction(1, 2)));
		Assert.Equal(2, answers.Count);
		// A logic number the factory does not know gives null.
		Assert.Null(LogicFactory.Get(7));
	}

	[Fact]
	public void CardFlipRendererPutsTwoCardsAnItemInEmptySlots()
	{
		// Eight empty slots for three items; each item becomes two cards, one per slot.
		GameObject panel = make("Panel");
		for (int i = 0; i < 8; i++)
			make("Slot", panel.transform);
		CardFlipGameView view = new CardFlipGameView();
		view.panel = panel;
		List<GameDataItem> items = new List<GameDataItem>();
		for (int i = 0; i < 3; i++)
			items.Add(new GameDataItem { id = "w" + i, source = "cat" + i, target = "chat" + i });

		new WordFlipRenderer().init(items, view);

		Assert.Equal(6, view.cards.Count);
		List<string> texts = new List<string>();
		foreach (GameObject card in view.cards)
		{
			// Each card's slot holds only that card, and each slot sits directly under the panel.
			Assert.Equal(1, card.transform.parent.childCount);
			Assert.Equal(panel.transform, card.transform.parent.parent);
			InteractionModel model = card.GetComponent<InteractionModel>();
			Assert.Equal(model.id, card.name);
			// Both cards of an item carry its id as their name and its target word.
			Assert.Equal("chat" + model.id.Substring(1), model.target);
			texts.Add(card.transform.FindChild("CardFront").GetComponentInChildren<Text>().text);
		}
		// For each item the target card comes first, then the source card.
		Assert.Equal(new[] { "chat0", "cat0", "chat1", "cat1", "chat2", "cat2" }, texts);
		Object.Destroy(panel);
	}

	[Fact]
	public void ClickingAnObjectSendsItsTouchEvent()
	{
		Harness.StartRound(Difficulty.EASY, 0, 0);
		List<ITouchEvent> touches = new List<ITouchEvent>();
		GameEngine.Instance.event_dispatcher.listenerAdd<ITouchEvent>(touches.Add);
		GameObject card = make("Card");
		card.AddComponent<Button>();
		card.AddComponent<OnObjectClick>();
		// This frame lets the new button and click component start.
		Player.Frame();

		Assert.True(Player.Click("Card"));
		// The touch event is not sent during the click itself but within the next 0.2 seconds.
		Assert.Empty(touches);
		Player.Run(0.2f);
		Assert.Single(touches);
		Assert.Same(card, touches[0].game_object);
		Harness.NoExceptions();
	}

	[Fact]
	public void UtilitiesGiveTheirValues()
	{
		Assert.Equal("£", CurrencyConverter.convert("GBP"));
		Assert.Equal("$", CurrencyConverter.convert("CAD"));
		Assert.Equal("¥", CurrencyConverter.convert("CNY"));
		// A currency code with no mapping gives an empty string.
		Assert.Equal("", CurrencyConverter.convert("CHF"));
		Assert.Equal("YOUR_ANDROID_APP_ID_GERMAN", AppsFlyerKey.getAppID(Language.German));
		Assert.Equal("", AppsFlyerKey.getAppID((Language) 9));
		Assert.Equal(BranchAPILink.appItalian, BranchAPILink.get(Language.Italian));

		GameStats stats = new GameStats(10, 1, 0);
		// One score of 6 stays under the starting 10. A second brings the total to 12, which is
		// reported as a new high once and then no longer.
		stats.updateScore(6);
		Assert.False(stats.isNewHighScore());
		stats.updateScore(6);
		Assert.Equal(12, stats.getHighScore());
		Assert.True(stats.isNewHighScore());
		Assert.False(stats.isNewHighScore());
		Assert.True(stats.isGameHighScore());
		GameStats first = new GameStats(0, 0, 0);
		// Starting from 0, a score of 5 is not reported as a new high.
		first.updateScore(5);
		Assert.False(first.isNewHighScore());

		for (int i = 0; i < 50; i++)
		{
			Assert.Contains("RenviDex", Advert.getText());
			Assert.Contains("RenviDex", Advert.getAdvertText());
		}
		Assert.Equal(new Color32(128, 86, 249, 255), ColourThemeList.Instance.getColour(8).background);
		// Theme 8 exists; asking for 9 throws rather than falling back.
		Assert.Throws<KeyNotFoundException>(() => ColourThemeList.Instance.getColour(9));
	}
}
