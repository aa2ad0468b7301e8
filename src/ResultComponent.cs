/*
 * On Start, registers the view with a new model, has the controller fill the model, which redraws
 * the view, then binds the buttons.
 */
using UnityEngine;
using SoshiLibs.SoshiUnity;

public class ResultComponent : MonoBehaviour
{
	public ResultView view;
	private ResultModel model;
	private ResultController controller;

	private void Start()
	{
		model = new ResultModel();
		model.addListener(view);

		controller = new ResultController( model );
		controller.message( ResultController.MESSAGE_MODEL );
		
		view.controller = controller;
		view.bindAction();
	}
}
