/*
 * Holds the UI objects the word-search states use. The component fills them from its inspector
 * fields before Initialise.
 */
using UnityEngine;

public class FSMWordSearchModel:
  SoshiLibs.Generic.BaseFSMModel
{
  public GameObject grid;
  public GameObject answer;
  public GameObject text;
  public GameObject skip;
  public GameObject pause;
  public GameObject heart_content;
}
