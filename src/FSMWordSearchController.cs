/*
 * Builds the state object for each word-search value, giving it this controller and the state
 * being left. A fresh object is made on each call, so per-state fields such as the loaded game
 * data are rebuilt on every visit to a state.
 */
using UnityEngine;

public class FSMWordSearchController: 
  SoshiLibs.Generic.BaseFSMController
  <
    FSMWordSearchModel, FSMWordSearchController, FSMWordSearchController.EnumStates
  >
{
  //-----------------------------------------------
  // Enums
  //-----------------------------------------------

  public enum EnumStates
  {
    Initialise,
    Play,
    Pause,
    Cancel,
    Complete
  }    
  
  //-----------------------------------------------
  // implementation
  //-----------------------------------------------

  protected override SoshiLibs.Generic.BaseFSMState
  <
    FSMWordSearchModel, FSMWordSearchController, EnumStates
  >
    _stateChange( EnumStates stateCurrent, EnumStates statePrevious)
  {
    // Each of the five values has a case. Their order here does not need to match the enum.
    switch( stateCurrent )
    {
      case EnumStates.Initialise:
      
        return new FSMWordSearchStateInit( this, statePrevious);

      case EnumStates.Play:
      
        return new FSMWordSearchStatePlay( this, statePrevious);

      case EnumStates.Pause:
        
        return new FSMWordSearchStatePause( this, statePrevious);

      case EnumStates.Complete:
        
        return new FSMWordSearchStateComplete( this, statePrevious);

      case EnumStates.Cancel:
        
        return new FSMWordSearchStateCancel( this, statePrevious);
    }
    
    // Only values outside the named ones reach here.
    return null;
  }
}
