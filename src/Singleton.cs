using UnityEngine;

/// <summary>
/// Gives the live component of type T in the scene; once that one is destroyed, the next lookup
/// finds its successor.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();

			return instance;
		}
	}
}
