/*
 * Keeps one eagerly built ColourThemeList that maps each of nine levels to a background and
 * foreground pair, exposed through Instance. Callers index it with an integer cast to Level;
 * ColourTheme is a plain pair of Color32 values.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class ColourThemeList
{
	List<ColourTheme> colours;
    List<int> selection;
    /// <summary>
    /// Filled only in the constructor, so every lookup sees the same nine entries.
    /// </summary>
    private Dictionary<Level, ColourTheme> colour;
    
    private ColourThemeList() 
    {
        colour = new Dictionary<Level, ColourTheme>();

        colour.Add(Level.LEVEL_1, new ColourTheme(new Color32(31, 184, 255, 255), new Color32(187, 242, 108, 255)));
        colour.Add(Level.LEVEL_2, new ColourTheme(new Color32(128, 86, 249, 255), new Color32(251, 117, 117, 255)));
        colour.Add(Level.LEVEL_3, new ColourTheme(new Color32(251, 117, 117, 255), new Color32(31, 184, 255, 255)));
        colour.Add(Level.LEVEL_4, new ColourTheme(new Color32(252, 161, 63, 255), new Color32(128, 86, 249, 255)));
        colour.Add(Level.LEVEL_5, new ColourTheme(new Color32(252, 223, 63, 255), new Color32(31, 184, 255, 255)));
        colour.Add(Level.LEVEL_6, new ColourTheme(new Color32(31, 184, 255, 255), new Color32(187, 242, 108, 255)));
        colour.Add(Level.LEVEL_7, new ColourTheme(new Color32(136, 197, 19, 255), new Color32(252, 223, 63, 255)));
        colour.Add(Level.LEVEL_8, new ColourTheme(new Color32(31, 184, 255, 255), new Color32(252, 161, 63, 255)));
        colour.Add(Level.LEVEL_9, new ColourTheme(new Color32(128, 86, 249, 255), new Color32(252, 223, 63, 255)));
    }

    private static readonly ColourThemeList instance = new ColourThemeList();

    public static ColourThemeList Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// An int whose Level value is not one of the nine keys makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public ColourTheme getColour(int level)
    {
        return colour[(Level) level];
    }
}

public class ColourTheme
{
    public Color32 background;
    public Color32 foreground;

    /// <summary>
    /// Argument order is background then foreground; LEVEL_1 and LEVEL_6 share identical pairs.
    /// </summary>
    public ColourTheme(Color32 bg, Color32 fg)
    {
        background = bg;
        foreground = fg;
    }
}
