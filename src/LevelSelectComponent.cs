/*
 * Builds the level-select screen at Start: the view observes the model, the controller fills it,
 * and then the view binds its actions.
 */
using UnityEngine;

public class LevelSelectComponent : MonoBehaviour {
	public LevelSelectView view;

	private LevelSelectModel model;
	private LevelSelectController controller;

	private void Start() {
		model = new LevelSelectModel();
		model.addListener( view );

		controller = new LevelSelectController( model );
		controller.message( LevelSelectController.MESSAGE_MODEL, null );

		view.controller = controller;
		view.bindAction();
	}
}
