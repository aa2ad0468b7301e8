/// <summary>
/// Carries the chosen language as an int. It is -1 until the component's awake copies the inspector
/// value into it.
/// </summary>
public class FSMSceneModel : 
  SoshiLibs.Generic.BaseFSMModel
{
  public int selected_id = -1;
}
