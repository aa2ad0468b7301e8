/*
 * Starts the menu-scene state machine. It stores the language chosen in the inspector as an int
 * for later data setup. It then enters Splash when game data is not initialised, and Init
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class FSMSceneComponent:
  SoshiLibs.SoshiUnity.BaseFSMControllerCompSingletonStandard
  <
    FSMSceneModel, 
    FSMSceneController, 
    FSMSceneController.EnumStates
  >
{
  public Language language;
  
  protected override void _submAwake()
  {
    base._submAwake();

    // Set in awake so selected_id is filled before the Init state passes it to the language
    // component.
    controller.model.selected_id = (int) language;
  }
  
	protected override void _submStart()
	{
    base._submStart();

    if ( !GameDataManager.Instance.isInitialised() )
      controller.stateChange(FSMSceneController.EnumStates.Splash);
    else
      controller.stateChange(FSMSceneController.EnumStates.Init);
  }

  protected override void 
  _onStateChanged(
      SoshiLibs.Generic.BaseFSMControllerEventStateChanged<FSMSceneController.EnumStates> eventData)
  {
    base._onStateChanged( eventData );
  }
}
