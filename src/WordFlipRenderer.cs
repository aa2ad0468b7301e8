/*
 * Fills a CardFlipGameView with cards: for each item two CardFlip prefabs are made, one showing
 * the item's target text and one its source, and each is dropped into a random empty slot among
 * the first eight children of the view's panel. Every card's InteractionModel gets the item's id,
 * source and target, and the finished cards are handed to the view's cards list. current_item and
 * current_card_view carry the item and card being built between the helper steps.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class WordFlipRenderer : IRenderer
{
    private List<GameObject> card_slots = null;
    private CardFlipGameView game_view = null;
    private GameDataItem current_item = null;
    private GameObject current_card_view = null;

    /// <summary>
    /// Each item creates two cards, one showing the target and one the source, so matching cards
    /// share an id; the eight slots take the first four items.
    /// </summary>
    public void init(List<GameDataItem> items, BaseGameView view)
    {
        this.card_slots = new List<GameObject>();
        game_view = (CardFlipGameView)view;

        // With fewer than four items some slots stay empty: three items give six cards.
        for(int i = 0; i < items.Count && this.card_slots.Count < 8; i++)
        {
            this.current_item = items[i];

            this.addCardView(true);
            this.addCardView(false);
        }

        // The view gets its own copy of the list.
        game_view.cards = new List<GameObject>(this.card_slots);
    }

    //--------------------------------------------------------------------
    // Private methods
    //--------------------------------------------------------------------

    private void addCardView(bool isTarget)
    {
        // The card must exist and be parented before the model, text and image steps read
        // current_card_view.
        this._createCardView();
        this._setModel();
        this._setText(isTarget);
        this._setImage();

        this.card_slots.Add(this.current_card_view);
    }

    private void _createCardView()
    {
        this.current_card_view = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GameEngine/GameUI/WordFlip/CardFlip")) as GameObject;
        // Both cards of a pair carry the item id as their name.
        this.current_card_view.name = this.current_item.id;

        // The slot is chosen at random from the first eight panel children.
        this.current_card_view.transform.SetParent(this._getValidSlot(), false);
        // Even slot indices push the card 450 units left of its slot and odd ones 450 right,
        // moving both edges equally so the size is unchanged.
        int index = this.current_card_view.transform.parent.GetSiblingIndex();

        this.current_card_view.GetComponent<RectTransform>().offsetMin = new Vector2(index % 2 == 0 ? -450 : 450, 0f);
        this.current_card_view.GetComponent<RectTransform>().offsetMax = new Vector2(index % 2 == 0 ? -450 : 450, 0f);
        this.current_card_view.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
        this.current_card_view.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    private void _setModel()
    {
        InteractionModel model = this.current_card_view.GetComponent<InteractionModel>();

        model.id = this.current_item.id;
        model.source = this.current_item.source;
        model.target = this.current_item.target;
    }

    private void _setImage()
    {

    }

    private void _setText(bool isTarget)
    {
        GameObject front = this.current_card_view.transform.FindChild("CardFront").gameObject;
        Text text = front.transform.GetComponentInChildren<Text>();

        // The target card shows the target text, the other the source.
        if(isTarget) {
            text.text = this.current_item.target;
        } else {
            text.text = this.current_item.source; 
        }
    }

    private Transform _getValidSlot()
    {
        // Draws slot indices until an empty one turns up; each placed card fills its slot, so
        // later cards avoid it. The panel needs at least eight children with one still free.
        int index = Shuffle.random(0, 8);
        Transform child = this.game_view.panel.transform.GetChild(index);

        while(child.childCount > 0)
        {
            index = Shuffle.random(0, 8);
            child = this.game_view.panel.transform.GetChild(index);
        }

        return child;
    }
}
