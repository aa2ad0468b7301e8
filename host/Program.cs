// The host example: does the Unity player's part for the game's scripts. It registers the two
// scenes the scripts load by name, loads Scene_Main, then runs frames on the commands typed on
// standard input (see README.md) until its end.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Language language = Language.French;
		// Arguments are read in pairs, an option followed by its value, so "--language German
		// --data out" sets both; an unknown option is skipped along with its value, and a last
		// option with no value is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			// Enum.Parse matches names case-sensitively and throws on an unknown name, so "german"
			// stops the program before any scene is built.
			if (args[i] == "--language") language = (Language) Enum.Parse(typeof(Language), args[i + 1]);
			else if (args[i] == "--data") Application.persistentDataPath = System.IO.Path.GetFullPath(args[i + 1]);
		}

		// Scenes must be registered before LoadScene, which throws for a name that has not been
		// registered.
		Scenes.register(language);
		Player.LoadScene("Scene_Main");

		string line;
		// Input ends either at end of stream or once a command has called Application.Quit; in the
		// second case the remaining lines are not read.
		while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
			run(line.Trim());

		Console.WriteLine("exceptions: " + Player.ExceptionCount);
		// Player catches, prints and counts exceptions from game code while frames go on, so the
		// exit code is the only sign of them: 1 if any occurred, 0 otherwise.
		return Player.ExceptionCount == 0 ? 0 : 1;
	}

	private static void run(string line)
	{
		// Runs of spaces count as a single separator, and a blank line gives no words, so it does
		// nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;

		// done stays true for wait, key and unknown commands, so only click, drag, swipe and show
		// can print the "nothing to" line.
		bool done = true;
		switch (words[0])
		{
			// Invariant culture keeps "0.5" parsing the same on any locale. Run rounds up to whole
			// 1/30 s frames, so "wait 0.05" runs 2 frames.
			case "wait": Player.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "click": done = Player.Click(words[1]); break;
			// Every word after the command is a path, and the drag visits them in the order given.
			case "drag": done = Player.Drag(words[1..]); break;
			case "swipe": done = Player.Swipe(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "key": Player.Key((KeyCode) Enum.Parse(typeof(KeyCode), words[1])); break;
			// Without a path the whole scene is shown. Show returns null when the path finds no
			// active object, which makes done false.
			case "show": string shown = Player.Show(words.Length > 1 ? words[1] : null); done = shown != null; Console.Write(shown); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}

		if (!done) Console.WriteLine("nothing to " + words[0] + " at " + words[1]);
	}
}

/// <summary>
/// The two scenes, built as Unity would load them: objects inactive, fields set as the inspector
/// would, then activated so that Awake sees the fields.
/// </summary>
public static class Scenes
{
	public static void register(Language language)
	{
		// The lambda captures language, so every load of Scene_Main uses the language chosen at
		// start-up.
		Player.RegisterScene("Scene_Main", () => buildMain(language));
		Player.RegisterScene("Scene_GameEngine", buildGameEngine);
	}

	private static void buildMain(Language language)
	{
		GameObject canvas = root("Canvas");

		GameObject manager = root("GameSceneManager");
		GameSceneManager scenes = manager.AddComponent<GameSceneManager>();
		scenes.canvas = canvas.GetComponent<RectTransform>();
		scenes.audio_source = manager.AddComponent<AudioSource>();

		GameObject fsm = root("FSMScene");
		fsm.AddComponent<FSMSceneComponent>().language = language;

		canvas.SetActive(true);
		manager.SetActive(true);
		fsm.SetActive(true);
	}

	private static void buildGameEngine()
	{
		GameObject canvas = root("Canvas");
		child(canvas, "Game-Background").AddComponent<Image>();
		child(child(canvas, "Game-Text"), "Text").AddComponent<Text>();
		GameObject content = child(canvas, "Content");

		GameObject score = child(canvas, "Score");
		score.tag = "Score";
		GameScoreComponent popup = score.AddComponent<GameScoreComponent>();
		popup.img_background = score.AddComponent<Image>();
		popup.txt_level = child(score, "Level").AddComponent<Text>();
		popup.star_panel = child(score, "Stars");
		// All three stars share the name "Star", so a host path reaches one by index, e.g.
		// Canvas/Score/Stars/#1.
		for (int i = 0; i < 3; i++)
		{
			GameObject star = child(popup.star_panel, "Star");
			star.AddComponent<Image>();
			child(star, "Image").AddComponent<Image>();
		}
		popup.img_feedback = child(score, "Feedback").AddComponent<Image>();

		GameObject engine = root("GameEngine");
		GameEngine game = engine.AddComponent<GameEngine>();
		game.ui_canvas = canvas;
		game.ui_content = content;
		game.audio = engine.AddComponent<AudioSource>();
		GameMusicComponent music = engine.AddComponent<GameMusicComponent>();
		// Track names start at 1, giving Audio/Music/Track1 through Track5.
		music.music = new AudioClip[5];
		for (int i = 0; i < 5; i++)
			music.music[i] = Resources.Load<AudioClip>("Audio/Music/Track" + (i + 1));

		GameObject fsm = root("FSMGameEngine");
		fsm.AddComponent<FSMGameEngineComponent>();

		canvas.SetActive(true);
		engine.SetActive(true);
		fsm.SetActive(true);
	}

	private static GameObject root(string name)
	{
		GameObject obj = new GameObject(name);
		// Each root starts inactive so that none of its components wake before their fields are
		// set.
		obj.SetActive(false);
		return obj;
	}

	private static GameObject child(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		// child() leaves the object active, so it wakes together with its root once the root is
		// activated.
		obj.transform.SetParent(parent.transform);
		return obj;
	}
}
