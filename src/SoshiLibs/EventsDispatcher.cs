using System;
using System.Collections.Generic;

namespace SoshiLibs.Generic
{
	/// <summary>
	/// Base of the events an EventsDispatcher sends.
	/// </summary>
	public class EventDataBase
	{
		public bool cancelable;

		public EventDataBase(bool cancelable)
		{
			this.cancelable = cancelable;
		}
	}

	/// <summary>
	/// Names an event type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class EventTypeAttribute : Attribute
	{
		public string name;

		public EventTypeAttribute(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Sends each event to the listeners of its type, in the order they were added.
	/// </summary>
	public class EventsDispatcher
	{
		public string name;

		private Dictionary<Type, List<KeyValuePair<Delegate, Action<EventDataBase>>>> listeners =
			new Dictionary<Type, List<KeyValuePair<Delegate, Action<EventDataBase>>>>();

		private EventsDispatcher(string name)
		{
			this.name = name;
		}

		public static EventsDispatcher eventsDispatcherCreate(string name)
		{
			return new EventsDispatcher(name);
		}

		/// <summary>
		/// Drops every listener, so nothing more is sent through this dispatcher.
		/// </summary>
		public static void eventsDispatcherDestroy(EventsDispatcher dispatcher)
		{
			if (dispatcher != null)
				dispatcher.listeners.Clear();
		}

		public void listenerAdd<T>(Action<T> listener) where T : EventDataBase
		{
			if (!listeners.ContainsKey(typeof(T)))
				listeners[typeof(T)] = new List<KeyValuePair<Delegate, Action<EventDataBase>>>();

			listeners[typeof(T)].Add(new KeyValuePair<Delegate, Action<EventDataBase>>(listener, e => listener((T) e)));
		}

		public void listenerRemove<T>(Action<T> listener) where T : EventDataBase
		{
			if (listeners.ContainsKey(typeof(T)))
				listeners[typeof(T)].RemoveAll(pair => pair.Key.Equals(listener));
		}

		/// <summary>
		/// A listener added or removed while the event is sent takes effect from the next one.
		/// </summary>
		public void dispatch(EventDataBase e)
		{
			List<KeyValuePair<Delegate, Action<EventDataBase>>> found;
			if (!listeners.TryGetValue(e.GetType(), out found))
				return;

			foreach (KeyValuePair<Delegate, Action<EventDataBase>> listener in found.ToArray())
				listener.Value(e);
		}
	}
}
