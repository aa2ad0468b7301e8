/*
 * On Start, registers the view with a new model, lets the controller initialise the model, which
 * redraws the view, then binds the buttons.
 */
using UnityEngine;
using SoshiLibs.SoshiUnity;

public class PauseComponent : MonoBehaviour
{
	public PauseView view;
	private PauseModel model;
	private PauseController controller;

	private void Start()
	{
		model = new PauseModel();
		model.addListener(view);

		controller = new PauseController(model, view);
		controller.message(PauseController.MESSAGE_MODEL);
		
		view.controller = controller;
		view.bindAction();
	}
}
