/*
 * Game view exposing the card panel and the card list that WordFlipRenderer fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardFlipGameView : BaseGameView
{
    public GameObject panel = null;
    public List<GameObject> cards = null;
}
