/*
 * Runs the game-round state machine inside the scene. It starts the machine in Initialise and
 * moves it to Exit when onBack is called. Once the Exit change is reported, it destroys the
 * controller.
 */
using UnityEngine;


public class FSMGameEngineComponent:
  SoshiLibs.SoshiUnity.BaseFSMControllerCompSingletonStandard
  <
    FSMGameEngineModel,
    FSMGameEngineController, 
    FSMGameEngineController.EnumStates
  >
{
	protected override void _submStart()
	{
		base._submStart();

		controller.stateChange(FSMGameEngineController.EnumStates.Initialise);
	}

  public void onBack()
  {
    controller.stateChange(
      FSMGameEngineController.EnumStates.Exit);
  }

  public void onDelete()
  {
  }

	protected override void 
	_onStateChanged(
		SoshiLibs.Generic.BaseFSMControllerEventStateChanged<FSMGameEngineController.EnumStates> eventData)
	{
		base._onStateChanged(eventData);

		switch(eventData.stateCurrent)
		{
      case FSMGameEngineController.EnumStates.Exit:
        
        // Only Exit tears the controller down; every other state change is left to the base
        // handler.
        controller.destroy();
      break;
    }
  }
}
