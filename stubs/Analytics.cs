// Stand-in for the mixpanel and AppsFlyer analytics plug-ins: no service is reached. Each call is
// recorded, with its values, in a list that tests read, and printed.
using System;
using System.Collections.Generic;

namespace mixpanel
{
	public class Value
	{
		public Dictionary<string, string> values = new Dictionary<string, string>();

		public string this[string key]
		{
			get { return values[key]; }
			set { values[key] = value; }
		}
	}

	public static class Mixpanel
	{
		/// <summary>Each call as "Method name", with its values.</summary>
		public static List<KeyValuePair<string, Dictionary<string, string>>> calls = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static void Identify(string distinctId)
		{
			_record("Identify " + distinctId, new Dictionary<string, string>());
		}

		public static void Register(string key, string value)
		{
			_record("Register " + key, new Dictionary<string, string> { { key, value } });
		}

		public static void Track(string eventName, Value properties)
		{
			_record("Track " + eventName, new Dictionary<string, string>(properties.values));
		}

		internal static void _record(string call, Dictionary<string, string> values)
		{
			calls.Add(new KeyValuePair<string, Dictionary<string, string>>(call, values));
			Console.WriteLine("analytics " + call + " " + format(values));
		}

		internal static string format(Dictionary<string, string> values)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				pairs.Add(pair.Key + "=" + pair.Value);
			return "{" + string.Join(", ", pairs) + "}";
		}
	}
}

public static class AppsFlyer
{
	public static List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
		Console.WriteLine("analytics AppsFlyer " + eventName + " " + mixpanel.Mixpanel.format(eventValues));
	}
}
