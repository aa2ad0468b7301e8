/*
 * Builds the state object for each menu-flow value, passing it this controller and the previous
 * state. Each state loads its scene or sets up data, and can ask this same controller for the next
 * value.
 */
using UnityEngine;

public class FSMSceneController: 
  SoshiLibs.Generic.BaseFSMController
  <
    FSMSceneModel, FSMSceneController, FSMSceneController.EnumStates
  >
{
  //-----------------------------------------------
  // Enums
  //-----------------------------------------------

  public enum EnumStates
  {
    Splash,
    Init,
    Level,
    Category
  }    
  
  //-----------------------------------------------
  // implementation
  //-----------------------------------------------

  protected override SoshiLibs.Generic.BaseFSMState
  <
    FSMSceneModel, FSMSceneController, EnumStates
  >
    _stateChange( EnumStates stateCurrent, EnumStates statePrevious)
  {
    // All four values have a case, so a named value never returns null.
    switch( stateCurrent )
    {
      case EnumStates.Init:
      
        return new FSMSceneStateInit( this, statePrevious);

      case EnumStates.Level:
      
        return new FSMSceneStateLevel( this, statePrevious);

      case EnumStates.Category:
        
        return new FSMSceneStateCategory( this, statePrevious);

      case EnumStates.Splash:
        
        return new FSMSceneStateSplash (this, statePrevious);
    }
    
    // Only values outside the enum reach here.
    return null;
  }
}
