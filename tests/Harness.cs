using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game in this process as the host does: one data folder for the whole run (the game's
/// singletons live as long as the process), the host's scenes, frames, clicks and drags.
/// </summary>
public static class Harness
{
	public const string Menu = "Canvas/LevelUI(Clone)";
	public const string Categories = "Canvas/CategorySelect(Clone)";
	public const string Round = "Canvas/Content/WordSearchGame(Clone)";

	public static readonly string Data = NewFolder();
	public static readonly StringWriter Output = new StringWriter();
	private static bool registered;

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// Loads Scene_Main and runs until the difficulty view shows.
	/// </summary>
	public static void StartMenu()
	{
		if (!registered)
		{
			Application.persistentDataPath = Data;
			Console.SetOut(Output);
			Scenes.register(Language.French);
			registered = true;
		}
		Player.ExceptionCount = 0;
		Player.LoadScene("Scene_Main");
		Player.Run(3);
		if (Player.Find(Categories) != null)
			Click(Categories + "/Back", 0.5f);
	}

	/// <summary>
	/// Loads the game scene for a level, as the category view does once a level is chosen.
	/// </summary>
	public static void StartRound(Difficulty difficulty, int category, int level)
	{
		StartMenu();
		ProgressState state = UserProgressManager.Instance.getState();
		state.updateState(ProgressState.STATE_LEVEL, difficulty);
		state.updateState(ProgressState.STATE_CATEGORY, category);
		state.updateState(ProgressState.STATE_SELECTED, level);
		Player.LoadScene("Scene_GameEngine");
		Player.Run(0.5f);
	}

	public static void Click(string path, float wait = 0.1f)
	{
		Assert.True(Player.Click(path), "no button at " + path);
		Player.Run(wait);
	}

	public static T Get<T>(string path) where T : Component
	{
		GameObject found = Player.Find(path);
		Assert.True(found != null, "nothing at " + path);
		return found.GetComponent<T>();
	}

	public static string Text(string path)
	{
		return Get<UnityEngine.UI.Text>(path).text;
	}

	public static void NoExceptions()
	{
		Assert.True(Player.ExceptionCount == 0, Output.ToString());
	}

	/// <summary>
	/// The tiles that spell the current word (its last word for a phrase), neighbour by neighbour,
	/// as drag paths.
	/// </summary>
	public static string[] WordPath()
	{
		string word = GameEngine.Instance.getWordForGame().targetWord;
		word = word.Substring(word.LastIndexOf(' ') + 1);
		Transform grid = Player.Find(Round + "/Board/Grid").transform;
		List<int> path = new List<int>();
		for (int i = 0; i < grid.childCount; i++)
			if (Extend(grid, word, path, i))
				return path.ConvertAll(index => Round + "/Board/Grid/#" + index + "/Text").ToArray();
		throw new InvalidOperationException("word not in the grid: " + word);
	}

	private static bool Extend(Transform grid, string word, List<int> path, int index)
	{
		GridDataModel tile = grid.GetChild(index).GetComponent<GridDataModel>();
		if (path.Contains(index) || string.Compare(tile.value, word[path.Count].ToString(), true) != 0)
			return false;
		if (path.Count > 0)
		{
			GridDataModel last = grid.GetChild(path[path.Count - 1]).GetComponent<GridDataModel>();
			if (Math.Abs(last.row - tile.row) > 1 || Math.Abs(last.col - tile.col) > 1)
				return false;
		}
		path.Add(index);
		if (path.Count == word.Length)
			return true;
		for (int next = 0; next < grid.childCount; next++)
			if (Extend(grid, word, path, next))
				return true;
		path.RemoveAt(path.Count - 1);
		return false;
	}

	/// <summary>
	/// Runs the host program on the commands given and returns what it printed.
	/// </summary>
	public static string Host(string commands, string data, string language = "French")
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet",
			"\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --language " + language + " --data \"" + data + "\"");
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(commands);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}
}
