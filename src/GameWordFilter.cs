/// <summary>
/// Plain holder of five public settings fields with defaults, no behavior of its own.
/// </summary>
public class GameWordFilter
{
    public char[] invalid_char = null;
    public bool is_target = true;
    public int num_words = -1;
    public int max_word_width = 1;
    public int max_char_length = -1;
}
