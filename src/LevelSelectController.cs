/*
 * Routes start-screen messages by integer code. MESSAGE_MODEL copies the language icon and title
 * into the model. MESSAGE_LEVEL records the chosen difficulty and switches the FSM to the Category
 * state. MESSAGE_DOWNLOAD logs an ad click and shows an advert, and MESSAGE_TUTORIAL is accepted
 * without doing anything.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SoshiLibs.SoshiUnity;
using SoshiLibs.Generic;

[Serializable]
public class LevelSelectController : Controller {
	public const int MESSAGE_LEVEL = 0;
	public const int MESSAGE_TUTORIAL = 1;
	public const int MESSAGE_DOWNLOAD = 2;
	public const int MESSAGE_MODEL = 3;

	private LevelSelectModel model;

	public LevelSelectController(LevelSelectModel model) {
		this.model = model;
	}

	public LevelSelectModel getModel() {
		return model;
	}

	public override bool message(int what, System.Object data) {
		switch( what ) {
			case MESSAGE_LEVEL:
				// data must be a boxed Difficulty; any other type makes this cast throw.
				_onLevel( (Difficulty)data );
				return true;

			case MESSAGE_TUTORIAL:
				return true;

			case MESSAGE_DOWNLOAD:
				_onDownload();
				return true;

			case MESSAGE_MODEL:
				_onInit();
				return true;
		}

		return false;
	}

	private void _onInit() {
		GameLanguageSettings component = (GameLanguageSettings)GameDataManager.Instance.getDataComponent( GameDataManager.COMPONENT_LANGUAGE );

		string icon = component.icon;
		string title = component.title;

		model.setDefaultState( icon, title );
	}

	private void _onLevel(Difficulty difficulty) {
        // STATE_LOAD is updated without a value before STATE_LEVEL, and the FSM state changes
        // before the analytics call.
        UserProgressManager.Instance.getState().updateState(ProgressState.STATE_LOAD);
        UserProgressManager.Instance.getState().updateState( ProgressState.STATE_LEVEL, difficulty );
        FSMSceneComponent.instance.controller.stateChange(FSMSceneController.EnumStates.Category);

        string screen = string.Empty;
		// Any difficulty outside these three leaves the analytics screen name empty.
		switch( difficulty ) {
			case Difficulty.EASY: screen = "Newbie"; break;
			case Difficulty.MEDIUM: screen = "Handy"; break;
			case Difficulty.HARD: screen = "Guru"; break;
		}

		StatsManager.Instance.sendDifficultySelect(screen);
	}

	private void _onTutorial() {
	}

	private void _onDownload() {
		StatsManager.Instance.sendAdClick("Home");
		Advert.show();
	}
}
