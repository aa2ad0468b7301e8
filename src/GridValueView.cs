/*
 * Writes a string into the tile's Text; AnswerTileView blanks or letters tiles through it.
 */
using UnityEngine;
using UnityEngine.UI;


using SoshiLibs.Generic;



public class GridValueView : MonoBehaviour
{
    public Text txtValue;

    public void bindView(string value)
    {
        txtValue.GetComponent<Text>().text = value;
    }
}
