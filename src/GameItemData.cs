/*
 * Loads the word data for the selected language and answers lookups by difficulty, category and
 * level. init reads the language id from the LANGUAGE component and parses Resources/Data/<id> as
 * nested JSON arrays. It stores one category list per difficulty. The getters then scan that list
 * for the category whose id equals the int value of the Category.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

public class GameItemData:
  IDataSource 
{
  /// <summary>The game_data.</summary>
  private Dictionary<
    Difficulty, List<CategoryDataModel
  >> game_data;

  public IDataSource get()
  {
    return this;
  }

  public void init()
  {
    // Recreated on each init, so a second call replaces the loaded data instead of adding to it.
    game_data = new Dictionary<
      Difficulty, List<CategoryDataModel>
    >();

    string language = (
      (GameLanguageSettings) 
      GameDataManager.Instance.
      getDataComponent(GameDataManager.COMPONENT_LANGUAGE)
    ).id;
  
    // For the language id ENG_FRE this loads Resources/Data/ENG_FRE.
    TextAsset content = Resources.Load<TextAsset>(
      $"Data/{language}"
    );

    JsonData jsonData = JsonMapper.ToObject( content.text );
    List<CategoryDataModel> items; 
    List<LevelDataModel> levelItems;
    List<WordDataModel> wordItems;

    // Expected shape: an array of difficulties, each an array of categories with name and items.
    // Each item is a level with a size and a words array, and each word has wordID, source and
    // target.
    for (int i = 0; i < jsonData.Count; i++) 
    {
      items = new List<CategoryDataModel>();
      for (int j = 0; j < jsonData[i].Count; j++) 
      {
        levelItems = new List<LevelDataModel>();
        for (int ii = 0; ii < jsonData[i][j]["items"].Count; ii++) 
        {
          int gridSize = (int) jsonData[i][j]["items"][ii]["size"]; 
          wordItems = new List<WordDataModel>();
          for (int jj = 0; jj < jsonData[i][j]["items"][ii]["items"].Count; jj++) 
          {
            wordItems.Add(
              new WordDataModel (
                (string) jsonData[i][j]["items"][ii]["items"][jj]["wordID"],
                (string) jsonData[i][j]["items"][ii]["items"][jj]["source"], 
                (string) jsonData[i][j]["items"][ii]["items"][jj]["target"] 
              )
            );
          }

          // A level's id is its position in the category, so Level values index levelItems
          // directly.
          levelItems.Add(
            new LevelDataModel(
            ii,
            gridSize,
            wordItems
          )
          );
        }

        // A category's id is likewise its position in the array, which is what the Category value
        // is compared against.
        items.Add(
          new CategoryDataModel(
            j,
            (string) jsonData[i][j]["name"], 
            levelItems
          )
        );
      }

      // A difficulty missing from the file gets no key, so the lookups below throw
      // KeyNotFoundException for it.
      game_data.Add((Difficulty)i, items);
    }
  }

  public List<CategoryDataModel> getCategoryAll(Difficulty difficulty)
  {
    // Returns the stored list itself, so changes made by the caller alter the loaded data.
    return game_data[difficulty];
  }

  public List<GameCategoryModel> getCategory(Difficulty difficulty)
  {
    List<GameCategoryModel> _data = new List<GameCategoryModel>();

    // Reduces each category to its id, name and level count.
    foreach (CategoryDataModel gd in game_data[difficulty])
    {
      _data.Add (
        new GameCategoryModel (
          gd.id, gd.name, gd.levelItems.Count
        )
      );
    }
          
    return _data;
  }

  public List<WordDataModel> getCategory(Difficulty difficulty, Category category, Level level)
  {
    int _category = (int) category;
    int _level = (int) level;
    List<WordDataModel> _dataWords = null;

    foreach (CategoryDataModel gd in game_data[difficulty])
    {
      if (gd.id == _category)
      {
        // The level must exist: an index past the end of the list throws instead of returning
        // null.
        _dataWords = gd.levelItems[_level].wordItems;
        
        break;
      }
    }

    // Null when no category matches.
    return _dataWords;
  }

  public int getGridSize(Difficulty difficulty, Category category, Level level)
  {
    int _category = (int) category;
    int _level = (int) level;
    int size = -1;

    foreach (CategoryDataModel gd in game_data[difficulty])
    {
      if (gd.id == _category)
      {
        // Same search as the word lookup. For example, category 2 and level 0 give the size of the
        // first level of the third category.
        size = gd.levelItems[_level].size;
        
        break;
      }
    }

    // -1 when the category is not found, which is also the model's starting grid_size.
    return size;
  }

  public string getCategoryName(Difficulty difficulty, Category category)
  {
    int _category = (int) category;

    foreach (CategoryDataModel gd in game_data[difficulty])
    {
      if (gd.id == _category)
        return gd.name;
    }

    // An empty string when no category matches.
    return string.Empty;
  }

}
