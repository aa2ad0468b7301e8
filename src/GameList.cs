/*
 * Keeps the game ids passed in and records the last game given to setGame. getGame returns
 * GAME_3's value whatever the list holds; the private helpers either step through the ids in order
 * or pick a shuffled one that differs from the last choice.
 */
using UnityEngine;

using System.Collections.Generic;


/**
 * This class is use to manage lists of games.
 */
public class GameList
{
    // Enum to define games.
    public enum Game
    {
        GAME_1,
        GAME_2,
        /// <summary>
        /// Enum values start at 0, so GAME_3 is 2.
        /// </summary>
        GAME_3,
        GAME_4,
        GAME_5,
        GAME_6
    }

    private int[] selection;
    private int initial_index;

    private List<int> games;
    private int previous_game = -1;


    public GameList(List<int> games)
    {
        this.games = games;
        this.selection = this.games.ToArray();
    }

    public int getGame()
    {
        return (int)Game.GAME_3;
    }

    public void setGame(int game)
    {
        this.previous_game = game;
    }

    //--------------------------------------------------------------------

    // Private methods.

    //--------------------------------------------------------------------

    private int _getInitial()
    {
        // Returns ids in list order and advances; past the end the array index throws.
        return this.selection[this.initial_index++];
    }

    private int _getRandom()
    {
        this.selection = Shuffle.random(this.games.ToArray());

        int index = Shuffle.random(0, this.games.Count);
        // Redraws until the pick differs from the game last passed to setGame.
        while(this.selection[index] == this.previous_game) {
            index = Shuffle.random(0, this.games.Count);
        }

        return this.selection[index];
    }
}
