/*
 * Event carrying a GameObject, built with base(false) in both constructors; ToString reads the
 * object's name, so game_object must be set before it is called.
 */
using UnityEngine;
using SoshiLibs.Generic;


[EventType("ITouchEvent")]
public class ITouchEvent : EventDataBase
{
    public GameObject game_object = null;
    
    public ITouchEvent() : base(false)
    {
        
    }

    public ITouchEvent(GameObject game_object) : base(false)
    {
        this.game_object = game_object;
    }

    public override string ToString()
    {
        return string.Format("[ITouchEvent] object: {0}", this.game_object.name);
    }
}
