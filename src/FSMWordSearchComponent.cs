/*
 * Starts the word-search state machine for one puzzle. It copies the scene's UI references into
 * the model and then enters Initialise. A back press sends the machine to Complete, and the
 * controller is destroyed once that change is reported.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FSMWordSearchComponent:
SoshiLibs.SoshiUnity.BaseFSMControllerCompSingletonStandard
<
  FSMWordSearchModel,
  FSMWordSearchController, 
  FSMWordSearchController.EnumStates
>
{
  public GameObject grid_panel; 
  public GameObject answer_panel; 
  public GameObject txt_description; 
  public GameObject btn_skip; 
  public GameObject btn_pause;
  public GameObject heart_content; 

	protected override void _submStart()
	{
		base._submStart();

    // Copied before Initialise is requested, because the Init state sizes model.grid when it
    // starts.
    controller.model.grid = grid_panel;
    controller.model.answer = answer_panel;
    controller.model.text = txt_description;
    controller.model.skip = btn_skip;
    controller.model.pause = btn_pause;
    controller.model.heart_content = heart_content;

		controller.stateChange(FSMWordSearchController.EnumStates.Initialise);
	}

  public void onBack()
  {
     // Back ends the puzzle through Complete, which asks the engine to score, and not through
     // Cancel.
     controller.stateChange(FSMWordSearchController.EnumStates.Complete);
  }

  public void onDelete()
  {
  }

	protected override void 
	_onStateChanged(
		SoshiLibs.Generic.BaseFSMControllerEventStateChanged<FSMWordSearchController.EnumStates> eventData)
	{
		base._onStateChanged(eventData);

		switch(eventData.stateCurrent)
		{
				case FSMWordSearchController.EnumStates.Complete:
		      // Complete is the only state that destroys the controller here.
		      controller.destroy();
				break;
		}
  }
}
