/*
 * Holds the pause screen's sound and music flags as an Observable; setDefaultState sets both and
 * notifies listeners, passing the model itself, and Clone builds a copy through the protected copy
 * constructor.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using SoshiLibs.SoshiUnity;

[Serializable()]
public class PauseModel : Observable
{
	/*---------------------------*/
	// MODEL PROPERTIES
	/*---------------------------*/

	private bool sound;
	private bool music;

	public PauseModel() { }
	
    protected PauseModel(PauseModel copy)
    {
		// Reads through the accessors; both flags are plain bools, so the copy shares no state.
		this.sound = copy.getSound();
		this.music = copy.getMusic();
    }

	/*---------------------------*/
	// INITIALIZE FUNCTIONS
	/*---------------------------*/
    
    public void setDefaultState( bool sound, bool music )
    {
    	this.sound = sound;
    	this.music = music;

		this._notifyObservers( this );
    }

	/*---------------------------*/
	// ACCESSORS
	/*---------------------------*/

    public bool getSound()		{ return sound; }
    public bool getMusic()		{ return music; }

	/*---------------------------*/
	// IMPLEMENTED
	/*---------------------------*/
	public virtual object Clone() { return new PauseModel( this ); }
}
