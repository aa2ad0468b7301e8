/*
 * Keeps the sound, music and first-play flags for the selected language in a one-line JSON file
 * under the persistent data path. init builds the file name from the LANGUAGE component and loads
 * any saved flags. Each update method changes one flag and rewrites the whole file.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

public class UserDataSettings
  : IDataSource
{
  private bool canSFX = true;
  private bool canMusic = true;
  /// <summary>
  /// Stays true until updatePlay saves false.
  /// </summary>
  private bool isFirstTime = true;

  private string progress_file_path;

  //-----------------------------------------------
  // IDataSource
  //-----------------------------------------------

  public IDataSource get()
  {
    return this;
  }

  public void init()
  {
    GameLanguageSettings data_langage = (GameLanguageSettings) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_LANGUAGE);

    // The language enum name is lowercased into the file name, so each language keeps its own
    // settings.
    progress_file_path = Application.persistentDataPath + $"/com.synedex.wordup.{ data_langage.language.ToString().ToLower() }.settings.dat";
    _loadState();
  }

  public bool getCanSFX()
  {
    return canSFX;
  }

  public bool getCanMusic()
  {
    return canMusic;
  }

  public bool getIsFirstTime()
  {
    return isFirstTime;
  }

  public void updateSFX(bool can_sfx)
  {
    canSFX = can_sfx;
    _saveState();
  }

  public void updateMusic(bool can_music)
  {
    canMusic = can_music;
    _saveState();
  }

  public void updatePlay()
  {
    isFirstTime = false;
    _saveState();
  }


  //-----------------------------------------------
  // Data
  //-----------------------------------------------

  public void _loadState()
  {
    string state = string.Empty;
 
        // check if file exists
    if ( !_doesFileExist(progress_file_path) )
      return;

    using( StreamReader reader = new StreamReader(progress_file_path) )
    {
      // Only the first line is read, which matches the single line that _saveState writes.
      state = reader.ReadLine();

      reader.Close();
      reader.Dispose();

      JsonData jsonData = JsonMapper.ToObject( state );
      canSFX = (bool) jsonData["canSFX"];
      canMusic = (bool) jsonData["canMusic"];

      // isFirstTime may be missing from a file, and then keeps its default. canSFX and canMusic
      // are read without this check.
      if (jsonData.Keys.Contains("isFirstTime"))
        isFirstTime = (bool) jsonData["isFirstTime"];
    }
  }

  public void _saveState()
  {
    // A StreamWriter opened with just a path overwrites the file each time.
    using( StreamWriter writer = new StreamWriter(progress_file_path) )
    {
      string data = "{";
      // bool.ToString gives True or False, and ToLower turns these into valid JSON literals. An
      // example of the output is {"isFirstTime":false,"canSFX":true,"canMusic":true}.
      data += "\"isFirstTime\":" + isFirstTime.ToString().ToLower() + ",";
      data += "\"canSFX\":" + canSFX.ToString().ToLower() + ",";
      data += "\"canMusic\":" + canMusic.ToString().ToLower();
      data += "}";

      writer.Write( data );
      writer.Flush();
      writer.Close();
      writer.Dispose();
    }
  }

  private bool _doesFileExist(string __filePath)
  {
    bool result = true;

    // check if file exists
    if( !File.Exists(__filePath) )
      result = false; 
    
    return result;
  }
}
