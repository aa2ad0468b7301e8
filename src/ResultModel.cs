/*
 * Holds the result screen's title, language text, rating sprite and star count as an Observable.
 * setDefaultState stores all four and notifies listeners with the model itself; Clone copies
 * through the protected constructor.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using SoshiLibs.SoshiUnity;

[Serializable()]
public class ResultModel : Observable
{
	/*---------------------------*/
	// MODEL PROPERTIES
	/*---------------------------*/

	private string title;
	private string language;
	private Sprite sprite;
	private int rating;

	public ResultModel() { }
	
    protected ResultModel(ResultModel copy)
    {
        // string.Copy throws on null, so Clone before setDefaultState has set a title fails; the
        // sprite is shared by reference.
        this.title = string.Copy( copy.title );
        this.sprite = copy.sprite;
        this.rating = copy.rating;
        this.language = copy.language;
    }

	/*---------------------------*/
	// INITIALIZE FUNCTIONS
	/*---------------------------*/
    
    public void setDefaultState( Sprite sprite, int rating, string title, string language )
    {
        this.title = title;
        this.rating = rating;
        this.sprite = sprite;
        this.language = language;

		// The view's onChange receives this model.
		this._notifyObservers( this );
    }

 	/*---------------------------*/
	// ACCESSORS
	/*---------------------------*/

    public string getTitle() 	{ return title; }
    public Sprite getIcon() 	{ return sprite; }
  	public int getRating() 		{ return rating; }
  	public string getLanguage() 	{ return language; }

	/*---------------------------*/
	// IMPLEMENTED
	/*---------------------------*/
	public virtual object Clone() { return new ResultModel( this ); }
}
