/*
 * Builds the category screen at Start: the view observes a new model, the controller fills it, and
 * only then does the view get the controller and bind actions.
 */
using UnityEngine;

public class CategorySelectComponent : MonoBehaviour {
	public CategorySelectView view;

	private CategorySelectModel model;
	private CategorySelectController controller;

	private void Start() {
		model = new CategorySelectModel();
		model.addListener( view );

		controller = new CategorySelectController( model, view );
		controller.message( CategorySelectController.MESSAGE_MODEL, null );

		view.controller = controller;
		view.bindAction();
	}
}
