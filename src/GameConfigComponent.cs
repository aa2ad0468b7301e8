/*
 * Singleton holding a game type, a word list and a target word as public fields.
 */
using System.Collections.Generic;


public class GameConfigComponent : Singleton<GameConfigComponent>
{
    public LogicType gameType;
    public List<WordDataModel> words;
    public WordDataModel target;
}
