/*
 * Tracks a running score against a stored high score, play count and streak. updateScore adds
 * points and, when the total passes the high score, moves the old high into the previous slot and
 * raises two flags. isNewHighScore reports the rise once, while isGameHighScore stays true.
 */
using System;

public class GameStats
{
    private bool _is_highscore = false;
    private bool _is_game_highscore = false;

    private int _high_score = -1;
    private int _previous_high_score = -1;

    private int _score = -1;
    private int _previous_score = -1;

    private int _play_count = -1;
    private int _high_streak = -1;

    public GameStats(int high_score, int play_count, int high_streak)
    {
        this._high_score = high_score;
        this._play_count = play_count;
        this._high_streak = high_streak;

        this._score = 0;
        this._previous_score = 0;
        this._previous_high_score = high_score;

        this._is_game_highscore = false;
    }

    public int getScore()
    {
        return this._score;
    }

    public int getPreviousScore()
    {
    return this._previous_score;
    }

    public int getHighScore()
    {
        return this._high_score;
    }

    public int getPreviousHighScore()
    {
        return this._previous_high_score;
    }

    public int getHighStreak()
    {
        return this._high_streak;
    }

    public int getPlayCount()
    {
        return this._play_count;
    }

    public void updateScore(int score)
    {
        this._previous_score = this._score;
        // Scores accumulate: with a starting high of 10, updateScore(5) then updateScore(8) gives
        // 13, so the second call sets high to 13 and previous high to 10.
        this._score += score;

        if(this._score > this._high_score) {
            this._is_highscore = true;
            this._is_game_highscore = true;

            this._previous_high_score = this._high_score;
            this._high_score = this._score;
        }
    }

    public void updateHighStreak()
    {
        this._high_streak++;
    }

    public bool isNewHighScore()
    {
        // All four conditions must hold, so a crossing from a previous high of 0 or less is not
        // reported. The flag is cleared after reading, so a second call returns false until
        // updateScore crosses the high again.
        bool result = this._score != this._previous_score && this._score > this._previous_high_score && this._previous_high_score > 0 && this._is_highscore;

        if(this._is_highscore) {
            this._is_highscore = false;
        }
        return result;
    }

    public bool isGameHighScore()
    {
        return this._is_game_highscore;
    }

    public override string ToString()
    {
        return String.Format("[GameStats] high_score: {0} score: {1}", this._high_score, this._score);
    }
}
