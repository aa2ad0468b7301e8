/*
 * Routes category-screen messages by integer code. MESSAGE_MODEL loads the categories for the
 * difficulty stored under STATE_LEVEL and pushes them into the model, which notifies the view.
 * MESSAGE_ITEM opens the game scene when the chosen level is active or the difficulty was bought,
 * and otherwise shows a themed purchase panel. The pay and restore messages go to PurchaseManager;
 * on success the FSM re-enters the Category state. Codes without a case return false.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SoshiLibs.SoshiUnity;
using System;

public class CategorySelectController : Controller {
	public const int MESSAGE_ITEM = 0;
	public const int MESSAGE_BACK = 1;
	public const int MESSAGE_MODEL = 2;
	public const int MESSAGE_LEVEL_LOCKED = 3;
	public const int MESSAGE_LEVEL_BACK = 4;
    public const int MESSAGE_LEVEL_PAY = 5;
    public const int MESSAGE_LEVEL_RESTORE = 6;
	public const int MESSAGE_LEVEL_PAY_MESSAGE = 7;

	private CategorySelectModel model;
	private CategorySelectView view;

	public CategorySelectController(CategorySelectModel model, CategorySelectView view) {
		this.model = model;
		this.view = view;
	}

	public CategorySelectModel getModel() {
		return model;
	}

	public override bool message(int what, System.Object data = null) {
		switch( what ) {
			case MESSAGE_ITEM:
				UserProgressManager progress = UserProgressManager.Instance;
				string screen = string.Empty;
				// The analytics level label is one-based: data 0 is sent as "1".
				string level = ((int)data + 1).ToString();

				// Any difficulty outside these three leaves the analytics screen name empty.
				switch(model.getDifficulty()) {
					case Difficulty.EASY: screen += "Newbie"; break;
					case Difficulty.MEDIUM: screen += "Handy"; break;
					case Difficulty.HARD: screen += "Guru"; break;
				}

				// Either condition unlocks the level: it is active in the progress analyser, or
				// the whole difficulty has been purchased.
				if(progress.getAnalyser().isLevelActive( (Level)(int)data ) || PurchaseManager.Instance.hasPurchaseUnlocked(model.getDifficulty())) {
					// The chosen index is stored under STATE_SELECTED before Scene_GameEngine
					// loads.
					progress.getState().updateState( ProgressState.STATE_SELECTED, (int)data );

					StatsManager.Instance.sendLevelSelect(screen, level, true);
					SceneManager.LoadScene("Scene_GameEngine");
				} else {
					StatsManager.Instance.sendLevelSelect(screen, level, false);
					// Type 0 opens the level-locked panel.
					_onLevelLocked( 0, (int)data );
				}

				return true;

			case MESSAGE_BACK:
				_onPrevious();
				return true;

			case MESSAGE_MODEL:
				_onInit();
				return true;

			case MESSAGE_LEVEL_BACK:
				_onBackLevel();
				return true;

            case MESSAGE_LEVEL_PAY_MESSAGE:
                // Any type other than 0 opens the category purchase panel instead.
                _onLevelLocked(-1, (int)data);
                return true;

            case MESSAGE_LEVEL_PAY:
                _onPay();
                return true;

            case MESSAGE_LEVEL_RESTORE:
                _onRestorePurchase();
                return true;
        }

		return false;
	}

	private void _onInit() {
		// The total points are read from state and handed to the model as text.
		Difficulty difficulty = (Difficulty)UserProgressManager.Instance.getState().getState(ProgressState.STATE_LEVEL);
		int points = (int)UserProgressManager.Instance.getState().getState(ProgressState.STATE_POINTS);
		bool isLoad = (bool)UserProgressManager.Instance.getState().getState(ProgressState.STATE_LOAD, difficulty);

		GameItemData component = (GameItemData)GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_WORDS );
		List<GameCategoryModel> items = component.getCategory(difficulty);

		// Each title is the name of the Level value at the same index, with underscores turned
		// into spaces. The items are changed in place in the list the data component returned.
		for( int index = 0; index < items.Count; index++ ) {
			GameCategoryModel item = items[index];
			item.title = ((Level)index).ToString().Replace("_", " ");
		}

		// setDefaultState notifies the model's observers, including the view registered in
		// CategorySelectComponent.
		model.setDefaultState(items, difficulty, points.ToString(), isLoad);
	}

	private void _onLevelLocked(int type, int level) {
		// The colour theme follows the category currently shown, stored under STATE_CATEGORY.
		int id = (int)UserProgressManager.Instance.getState().getState(ProgressState.STATE_CATEGORY);
		ColourTheme colour = ColourThemeList.Instance.getColour(id);

		view.purchase_ui.GetComponent<Image>().color = colour.background;
		view.purchase_ui.SetActive(true);

		Difficulty difficulty = (Difficulty)UserProgressManager.Instance.getState().getState(ProgressState.STATE_LEVEL);
		string diff = string.Empty;
		switch(model.getDifficulty()) {
			case Difficulty.EASY: diff += "Newbie"; break;
			case Difficulty.MEDIUM: diff += "Handy"; break;
			case Difficulty.HARD: diff += "Guru"; break;
		}

		// Both panels are themed the same way: the label text gets the foreground colour, and the
		// button text and image get the background colour.
		if(type == 0) {
			int r_level = level * 3 - 1;

			view.purchase_level_ui.SetActive(true);

			view.purchase_level_ui.transform.FindChild("Image").gameObject.GetComponent<Text>().color = colour.foreground;
			Transform obj = view.purchase_level_ui.transform.FindChild("Button");
			// The Button child is optional; when FindChild finds nothing, the button colouring is
			// skipped.
			if(obj) {
				obj.gameObject.GetComponentInChildren<Text>(true).color = colour.background;
				obj.FindChild("Image").gameObject.GetComponent<Image>().color = colour.background;
			}

			// Replace works on the panel's current text, so once "{0}" has been replaced, later
			// calls leave the text unchanged.
			view.txt_purchase_level.text = view.txt_purchase_level.text.Replace("{0}", diff);
		} else {
			view.purchase_category_ui.SetActive(true);

			view.purchase_category_ui.transform.FindChild("Image").gameObject.GetComponent<Text>().color = colour.foreground;
			Transform obj = view.purchase_category_ui.transform.FindChild("Button");
			if(obj) {
				obj.gameObject.GetComponentInChildren<Text>(true).color = colour.background;
				obj.FindChild("Image").gameObject.GetComponent<Image>().color = colour.background;
			}

			view.txt_purchase_category.text = view.txt_purchase_category.text.Replace("{0}", diff);
		}
	}

	/// <summary>
	/// Hides the overlay and both purchase panels, whichever one was open.
	/// </summary>
	private void _onBackLevel() {
		view.purchase_ui.SetActive(false);
		view.purchase_level_ui.SetActive(false);
		view.purchase_category_ui.SetActive(false);
	}

    private void _onPay() {
        // The unlock is for the model's difficulty, and the result comes back through the success
        // and fail callbacks.
        PurchaseManager.Instance.unlock( model.getDifficulty(), _onPaymentSuccess, _onPaymentFail );
    }

    private void _onRestorePurchase() {
        PurchaseManager.Instance.restorePurchases(_onRestoreSuccess, _onPaymentFail);
    }

    private void _onPrevious() {
        FSMSceneComponent.instance.controller.stateChange(FSMSceneController.EnumStates.Level);
    }

    /// <summary>
    /// Sends purchase analytics, then switches the FSM to the Category state.
    /// </summary>
    public void _onPaymentSuccess() {
        StatsManager.Instance.sendPurchaseComplete( model.getDifficulty() );
        FSMSceneComponent.instance.controller.stateChange(FSMSceneController.EnumStates.Category);
    }

    public void _onRestoreSuccess() {
        FSMSceneComponent.instance.controller.stateChange(FSMSceneController.EnumStates.Category);
    }

    public void _onPaymentFail() {

    }
}
