/*
 * Builds the state object for each round-flow value. Each object gets this controller and the
 * state being left, so it can read the shared FSMGameEngineModel and ask for the next transition
 * itself. A new object is made on every call, so fields held by a state, such as the results panel
 * reference, do not carry over between visits.
 */
using UnityEngine;

public class FSMGameEngineController: 
  SoshiLibs.Generic.BaseFSMController
  <
    FSMGameEngineModel, FSMGameEngineController, FSMGameEngineController.EnumStates
  >
{
  //-----------------------------------------------
  // Enums
  //-----------------------------------------------

  public enum EnumStates
  {
    /// <summary>
    /// Intro is mapped to a state but never entered; rounds begin at Initialise.
    /// </summary>
    Intro,
    Initialise,
    Pre_Game,
    In_Game,
    Score,
    End_Game,
    Results,
    Exit
  }    
  
  //-----------------------------------------------
  // implementation
  //-----------------------------------------------

  protected override SoshiLibs.Generic.BaseFSMState
  <
    FSMGameEngineModel, FSMGameEngineController, EnumStates
  >
    _stateChange( EnumStates stateCurrent, EnumStates statePrevious)
  {
    // Each of the eight declared values has a case. Adding a state needs both a new enum value and
    // a matching case here.
    switch( stateCurrent )
    {
      case EnumStates.Intro:
      
        return new FSMGameEngineStateIntro( this, statePrevious);

      case EnumStates.Initialise:
      
        return new FSMGameEngineStateInit( this, statePrevious);

      case EnumStates.Pre_Game:
        
        return new FSMGameEngineStatePreGame( this, statePrevious);

      case EnumStates.In_Game:
        
        return new FSMGameEngineStateGame( this, statePrevious);
      
      case EnumStates.Score:
        
        return new FSMGameEngineStateScore( this, statePrevious);

      case EnumStates.End_Game:
        
        return new FSMGameEngineStateEndGame( this, statePrevious);
        
      case EnumStates.Results:
        
        return new FSMGameEngineStateResults( this, statePrevious);

      case EnumStates.Exit:
        
        return new FSMGameEngineStateExit( this, statePrevious);
    }
    
    // Reached only by values outside the named ones, such as an int cast to EnumStates.
    return null;
  }
}
