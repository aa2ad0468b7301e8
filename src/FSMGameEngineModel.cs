/*
 * Holds the data the round-flow states share. This is the words and grid size of the chosen level,
 * the theme colours, the canvas, and a list of game type ids that starts with six entries and is
 * narrowed by setGames.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMGameEngineModel:
  SoshiLibs.Generic.BaseFSMModel
{
  public string current_language;
  public string current_category;
  public string current_lesson;

  public List<WordDataModel> words;

  public List<int> games;
  public int highscore;

  public GameObject canvas; // Required
  public Color32 background;
  public Color32 foreground;
  public int grid_size;

  public FSMGameEngineModel()
  {
    current_language = string.Empty;
    current_category = string.Empty;
    current_lesson = string.Empty;

    words =  new List<WordDataModel>();
    games = new List<int>(new int[] {
      (int) GAME_TYPE.LANGUAGE_LEARNING,
      (int) GAME_TYPE.COMPLETE_OBJECT,
      (int) GAME_TYPE.FIND_OBJECT,
      (int) GAME_TYPE.FIND_CORRECT_OBJECT,
      (int) GAME_TYPE.CHECK_CORRECT_ANSWER,
      (int) GAME_TYPE.WORD_SEARCH
    });

    // Stays -1 until the Initialise state stores the size of the level.
    grid_size = -1;
  }

  public void setGames(List<int> games)
  {
    // Removes each given id from the list instead of replacing it; ids not in the list are
    // ignored. For example, passing WORD_SEARCH alone leaves five ids.
    foreach(int id in games) {
      this.games.Remove(id);
    }
  }
}
