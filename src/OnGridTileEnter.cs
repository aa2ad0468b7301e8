/*
 * MonoBehaviour with only an empty constructor and no behavior.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using SoshiLibs.Generic;


public class OnGridTileEnter : MonoBehaviour
{
    public OnGridTileEnter()
    {
        
    }
}
