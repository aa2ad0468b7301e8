using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds a word-search grid: the word runs along a random path of neighbouring cells, in any of
/// the eight directions at each step, and every other cell takes a letter of the other answers.
/// </summary>
public class GridGenerator2
{
	private int size_x;
	private int size_y;
	private string[,] cells;

	private string word;
	private List<string> filter_list;
	private Action onCancel;
	private Action<List<int[]>> onComplete;

	public GridGenerator2(int size_x, int size_y)
	{
		this.size_x = size_x;
		this.size_y = size_y;
	}

	/// <summary>
	/// A word fits when it has letters and no more of them than the grid has cells.
	/// </summary>
	public static bool isValid(string word, int size_x, int size_y)
	{
		return !string.IsNullOrEmpty(word) && word.Length <= size_x * size_y;
	}

	public void init(string word, List<string> filter_list, Action onCancel, Action<List<int[]>> onComplete)
	{
		this.word = word;
		this.filter_list = filter_list;
		this.onCancel = onCancel;
		this.onComplete = onComplete;
	}

	/// <summary>
	/// Calls onComplete with the word's cells in order, each as { x, y }, or onCancel when the
	/// word cannot be placed.
	/// </summary>
	public void generate()
	{
		cells = new string[size_x, size_y];
		List<int[]> path = new List<int[]>();

		bool placed = false;
		if (isValid(word, size_x, size_y))
			foreach (int start in Shuffle.random(Enumerable.Range(0, size_x * size_y).ToArray()))
				if (placed = _place(path, start % size_x, start / size_x))
					break;

		if (!placed)
		{
			onCancel();
			return;
		}

		string letters = string.Empty;
		if (filter_list != null)
			foreach (string answer in filter_list)
				letters += answer.Replace(" ", string.Empty);
		if (letters.Length == 0)
			letters = "abcdefghijklmnopqrstuvwxyz";

		for (int x = 0; x < size_x; x++)
			for (int y = 0; y < size_y; y++)
				if (cells[x, y] == null)
					cells[x, y] = letters[Shuffle.random(0, letters.Length)].ToString();

		onComplete(path);
	}

	public string getWord(int x, int y)
	{
		return cells[x, y];
	}

	/// <summary>
	/// Puts the next letter at (x, y), then tries the free neighbours in random order for the
	/// rest, stepping back from dead ends.
	/// </summary>
	private bool _place(List<int[]> path, int x, int y)
	{
		if (x < 0 || y < 0 || x >= size_x || y >= size_y || cells[x, y] != null)
			return false;

		cells[x, y] = word[path.Count].ToString();
		path.Add(new int[] { x, y });

		if (path.Count == word.Length)
			return true;

		int[] directions = Shuffle.random(new int[] { 0, 1, 2, 3, 5, 6, 7, 8 });
		foreach (int direction in directions)
		{
			if (_place(path, x + direction % 3 - 1, y + direction / 3 - 1))
				return true;
		}

		cells[x, y] = null;
		path.RemoveAt(path.Count - 1);
		return false;
	}
}
