/*
 * Keeps an ordered list of change listeners and pushes a model to each one when _notifyObservers
 * runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Observable : IObservable 
{
	private List<OnChangeListener> listeners;
    
    public Observable() {
        _init();
    }

	public void _init()
	{
		listeners = new List<OnChangeListener>();
	}

	public void addListener(OnChangeListener listener)
	{
		listeners.Add(listener);
	}

	public void removeListener(OnChangeListener listener)
	{
		listeners.Remove(listener);
	}

	/// <summary>
	/// Listeners run in the order they were added; a listener added twice runs twice, and changing
	/// the list during this loop throws InvalidOperationException.
	/// </summary>
	public void _notifyObservers<T>(T model)
	{
		foreach(OnChangeListener observer in listeners)
			observer.onChange<T>(model);
	}
}
