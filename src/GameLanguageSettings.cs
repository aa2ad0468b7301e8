/*
 * Turns a language choice into the id, title and icon that other components read. setLanguage
 * stores the enum from an int, and init must be called after it to fill the strings.
 */
using UnityEngine;

public class GameLanguageSettings:
  IDataSource 
{
  public Language? language;
  public string id; 
  public string title; 
  public string icon;

  public GameLanguageSettings()
  {
  }

  public override string ToString()
  {
    return string.Format( "[GameLanguageSettings] - name:{0}  id:{1}", title, id);
  }

  public void setLanguage(int id)
  {
    // An int with no named Language still casts, and later matches no case in init.
    language = (Language) id;
  }

  public IDataSource get()
  {
    return this;
  }

  public void init()
  {
    // A null or unmatched language leaves id, title and icon as they were, which is null on a new
    // instance.
    switch (language)
    {
      case Language.French:
        _setLanguage( "ENG_FRE", "French", "ENG_FRE" ); break;
      case Language.Spanish:
        _setLanguage( "ENG_ESP", "Spanish", "ENG_ESP" ); break;
      case Language.Italian:
        _setLanguage( "ENG_ITA", "Italian", "ENG_ITA" ); break;
      case Language.German:
        _setLanguage( "ENG_DEU", "German", "ENG_DEU" ); break;
    }
  }

  private void _setLanguage(string id, string title, string icon)
  {
    this.id = id;
    this.title = title;
    this.icon = icon;
  }
}
