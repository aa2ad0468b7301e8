using System.Collections.Generic;

/// <summary>
/// Random numbers and shuffled copies of arrays and lists.
/// </summary>
public class Shuffle
{
	private static System.Random generator = new System.Random();

	/// <summary>
	/// A number from min up to, but not including, max.
	/// </summary>
	public static int random(int min, int max)
	{
		return generator.Next(min, max);
	}

	/// <summary>
	/// A shuffled copy; the array given is left as it is.
	/// </summary>
	public static T[] random<T>(T[] items)
	{
		T[] copy = (T[]) items.Clone();

		for (int i = copy.Length - 1; i > 0; i--)
		{
			int j = generator.Next(0, i + 1);
			T temp = copy[i];
			copy[i] = copy[j];
			copy[j] = temp;
		}

		return copy;
	}

	public static List<T> random<T>(List<T> items)
	{
		return new List<T>(random(items.ToArray()));
	}
}
