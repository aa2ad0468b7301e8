/*
 * Base for controllers taking an integer message code and optional data, returning a bool.
 */
using UnityEngine;

public abstract class Controller 
{
	public abstract bool message(int what, object data = null);

	public void dispose() 
	{

	}
}
