using System;

namespace SoshiLibs.Generic
{
	/// <summary>
	/// A plain class made once, through its private constructor, on first use of instance.
	/// </summary>
	public class BaseSingleton<T> where T : class
	{
		private static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
					_instance = (T) Activator.CreateInstance(typeof(T), true);

				return _instance;
			}
		}
	}
}
