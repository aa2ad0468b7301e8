/*
 * Lays out a row of square answer tiles inside panel. bindView first draws one green lettered tile
 * for each highlight character, then one empty grey tile for each word character, and sizes all of
 * them from the combined count. The empty tiles are kept in positions so other code can fetch them
 * by index through getTilePosition. Tile size is read from panel's RectTransform, so panel must be
 * assigned and sized before bindView runs.
 */
using System.Collections.Generic;

using System;
using UnityEngine;

using SoshiLibs.Generic;


public class AnswerTileView : MonoBehaviour
{
    public GameObject panel;
    public float tile_size;

    /// <summary>
    /// Total tile count, highlight plus word characters; updateSize picks its sizing rule from it.
    /// </summary>
    private int no_words = 0;

    public float words_width = 0f;
    public float panel_width = 0f;

    private char[] highlight;
    private char[] word;

    /// <summary>
    /// Gap allowance per tile, subtracted from the panel width when tiles are shrunk to fit.
    /// </summary>
    private float padding = 2f;

    /// <summary>
    /// Holds only the empty word tiles, in creation order; highlight tiles are not stored.
    /// </summary>
    private List<GameObject> positions = new List<GameObject>();

	void Start()
	{
     
	}

    public void bindView(char[] word, char[] highlight)
    {
        // The width must be read before updateSize, which divides it among the tiles when there
        // are more than seven.
        this.panel_width = panel.GetComponent<RectTransform>().rect.width;
        this.highlight = highlight;
        this.word = word;

        this.no_words = this.word.Length + this.highlight.Length;
        this.updateSize();

        // Highlight tiles are created first, so they come before the word tiles among panel's
        // children, and index 0 of positions is the first word tile rather than a letter tile.
        this._renderHighlight();
        this._renderWord();
    }

    /**
    * Get a reference to a game object in a grid.
    */
    public GameObject getTilePosition(int i)
    {
        // The index runs over word tiles only, 0 to word.Length - 1 after the first bindView; List
        // indexing outside that throws ArgumentOutOfRangeException.
        return this.positions[i];
    }

    private void updateSize()
    {
        // Up to seven tiles each take the full panel height as their side. Above that the width is
        // split: with width 600 and 10 tiles, (600 - 10 * 2) / 10 gives 58 per tile.
        if(this.no_words <= 7) {
            this.tile_size = panel.GetComponent<RectTransform>().rect.height;
        } else {
            this.tile_size = (this.panel_width - (this.no_words * this.padding))/this.no_words;
        }

        // Reports the row's total width without padding, e.g. 58 * 10 = 580.
        this.words_width = this.tile_size * this.no_words;
    }

    private void _renderWord()
    {
        Color32 background = new Color32(0, 0, 0, 25);
        Color32 border = new Color32(0, 0, 0, 64);

        for(int i = 0; i < word.Length; i++)
        {
            GameObject tile = Instantiate(Resources.Load("Prefabs/GameEngine/GameUI/GridTile")) as GameObject;

            // Removing GridDataModel keeps these tiles out of the drag handling, which rejects
            // objects that lack that component.
            Destroy(tile.GetComponent<GridDataModel>());
            tile.GetComponent<GridValueView>().bindView(string.Empty);

            tile.transform.SetParent(panel.transform);
            // SetParent keeps the world transform, so position and scale are reset to sit the tile
            // at the panel's anchor at normal size.
            tile.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            tile.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            tile.GetComponent<GridTileState>().updateState(background, border, border);

            // The LayoutElement pins each tile to a tile_size square whatever the prefab's own
            // size.
            UnityEngine.UI.LayoutElement layout = tile.AddComponent<UnityEngine.UI.LayoutElement>();
            layout.minWidth = this.tile_size;
            layout.preferredWidth = this.tile_size;
            layout.minHeight = this.tile_size;
            layout.preferredHeight = this.tile_size;

            this.positions.Add(tile);
        }
    }

    private void _renderHighlight()
    {
        for(int i = 0; i < this.highlight.Length; i++)
        {
            GameObject tile = Instantiate(Resources.Load("Prefabs/GameEngine/GameUI/AnswerTile")) as GameObject;
            tile.transform.SetParent(panel.transform);

            tile.GetComponent<GridTileState>().updateState(DataDefsManager.instance.colourDefs.gameTileGreenBorder, DataDefsManager.instance.colourDefs.gameTileGreen, DataDefsManager.instance.colourDefs.fullWhite);

            tile.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            tile.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Each highlight character becomes a one-character string, so a space can be checked
            // with Contains.
            string value = new string(this.highlight[i], 1);

            if(value.Contains(" ")) {
                // A space gets an invisible tile instead of being skipped, so it still takes a
                // slot and keeps the gap between words.
                tile.GetComponent<CanvasGroup>().alpha = 0f;
            } else {
                tile.GetComponent<GridValueView>().bindView(value.ToUpper()); 
            }

            UnityEngine.UI.LayoutElement layout = tile.AddComponent<UnityEngine.UI.LayoutElement>();
            layout.minWidth = this.tile_size;
            layout.preferredWidth = this.tile_size;
            layout.minHeight = this.tile_size;
            layout.preferredHeight = this.tile_size;
        }
    }

    /// <summary>
    /// Returns the pivot's world position as x and y, not the rect's corner, with the size
    /// multiplied by the accumulated lossyScale.
    /// </summary>
    private Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        return new Rect(transform.position.x, transform.position.y, size.x, size.y);
    }
}
