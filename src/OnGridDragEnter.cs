/*
 * Turns a drag across word-search tiles into a selection path. Each drag event checks that the
 * tile under the pointer is the current tile or one of its eight neighbours, then either extends
 * the path with a newly reached tile or, when the pointer returns to the tile before the current
 * one, steps back and unselects the current tile. chain maps each selected tile to the one before
 * it so backtracking can walk the path in reverse. Changes go to WordSearchGameComponent through
 * updateSelection (0 to add, 1 to remove), and ending the drag disables this handler and asks for
 * the word to be checked.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using SoshiLibs.Generic;

public class OnGridDragEnter : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private GridDataModel previous = null;
    private GridDataModel current = null;
    /// <summary>
    /// Maps each selected tile to its predecessor; the first tile maps to null.
    /// </summary>
    private Dictionary<GridDataModel, GridDataModel> chain = null;

    /// <summary>
    /// Result of the latest move check.
    /// </summary>
    private bool valid = true;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Each drag starts with an empty path.
        previous = null;
        current = null;

        chain = new Dictionary<GridDataModel, GridDataModel>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Off the tiles the raycast hits nothing; the drag goes on once it is back on a tile.
        if(eventData.pointerCurrentRaycast.gameObject == null) return;

        // The raycast hits a child of the tile, so the tile and its GridDataModel are found on the
        // parent.
        valid = this._checkValidMove(eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject);

        if(valid) {

            // Once a move is accepted, later checks measure from current instead of the
            // component's first_row and first_col.
            WordSearchGameComponent.Instance.is_highlighted = false;
            this._onGridObject(eventData.pointerCurrentRaycast.gameObject.transform.parent.gameObject, eventData.position.x, eventData.position.y);

        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Disable current class while checking word.
        this.enabled = false;
        WordSearchGameComponent.Instance.checkWord();
    }

    //--------------------------------------------------------------------

    // Private methods

    //--------------------------------------------------------------------

    private Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        return new Rect(transform.position.x, transform.position.y, size.x, size.y);
    }

    private void _onGridObject(GameObject obj, float pos_x, float pos_y)
    {
        Rect panel_rect = this.RectTransformToScreenSpace(obj.GetComponent<RectTransform>());

        // The hit box spans a third of the tile's scaled size either side of its pivot, so the
        // pointer must be near the pivot: a 90-wide tile at x 300 accepts 270 to 330.
        float offset_w = (panel_rect.width/3);
        float offset_h = (panel_rect.height/3);

        float xmin = (panel_rect.x - offset_w);
        float xmax = (panel_rect.x + offset_w);

        float ymin = (panel_rect.y - offset_h);
        float ymax = (panel_rect.y + offset_h);


        // Back track based on the current clicked object when
        // dragging gestyre is performed.
        if(pos_x >= xmin && pos_x <= xmax && pos_y >= ymin && pos_y <= ymax
           && obj.GetComponent<GridDataModel>()   // Check to see if the current tile already has a data model object.
           && obj.GetComponent<GridDataModel>().highlighted // Check to make sure its highlighted.
           && !obj.GetComponent<GridDataModel>().rehighlighted // Check to make sure it hasnt been re-highlighted.
           && this._checkValidTile(obj.GetComponent<GridDataModel>()))
        {
            // Backtracking: the current tile is unselected and greyed, chain steps back one tile,
            // and the revisited tile is flagged rehighlighted so staying on it does not undo
            // another tile.
            this.current.highlighted = false;

            this.current.GetComponent<GridTileState>().updateState(DataDefsManager.instance.colourDefs.gameTileGreyBorder, DataDefsManager.instance.colourDefs.gameTileGrey, DataDefsManager.instance.colourDefs.gameTileText);
            
            WordSearchGameComponent.Instance.updateSelection(1, this.current);

            this._updateTileState();

            obj.GetComponent<GridDataModel>().rehighlighted = true;
        }

        // If the object is in bounds, has a game data model and is not highlighted.
        if(pos_x >= xmin && pos_x <= xmax && pos_y >= ymin && pos_y <= ymax
           && obj.GetComponent<GridDataModel>()
           && !obj.GetComponent<GridDataModel>().highlighted)
        {
            // A tile reached for the first time is selected, pushed onto chain, scaled in from
            // 1.25 and coloured blue; a tile revisited by backtracking is already highlighted, so
            // it skips this block.
            obj.GetComponent<GridDataModel>().highlighted = true;
            this._setTileState(obj.GetComponent<GridDataModel>());

            iTween.ScaleFrom(obj, new Vector3(1.25f, 1.25f, 1.25f), 0.25f);
            obj.GetComponent<GridTileState>().updateState(DataDefsManager.instance.colourDefs.gameTileBlueBorder, DataDefsManager.instance.colourDefs.gameTileBlue, DataDefsManager.instance.colourDefs.fullWhite);
            WordSearchGameComponent.Instance.updateSelection(0, obj.GetComponent<GridDataModel>());
        }

    }

    private void _setTileState(GridDataModel obj)
    {
        if(this.current == null) {

            this.current = obj;

        } else {

            // Clearing rehighlighted on the tile that becomes previous lets it be backtracked to
            // again.
            this.previous = this.current;
            this.previous.rehighlighted = false;
            this.current = obj;
        }

        // Add throws if the tile is already a key; backtracking removes keys and clears
        // highlighted, so an unselected tile can be added again.
        this.chain.Add(this.current, this.previous);
    }

    private void _updateTileState()
    {
        GridDataModel key;

        // current's predecessor becomes current, and its own predecessor becomes previous.
        // Backtracking only starts when previous is non-null, so key is a tile still in chain and
        // the indexer finds it; at the first tile previous becomes null.
        this.chain.TryGetValue(this.current, out key);
        this.chain.Remove(this.current);

        this.current = key;
        this.previous = this.chain[this.current];
    }

    private bool _checkValidTile(GridDataModel obj)
    {
        // A tile counts as the backtrack target only if it is the one before current.
        return obj.Equals(this.previous);
    }

    private bool _checkValidMove(GameObject obj)
    {
        if(obj.GetComponent<GridDataModel>() != null)
        {   
            int row = -1;
            int col = -1;

            // With nothing selected any tile may start the path. If the component reports a
            // highlighted tile while this handler has no path, moves are measured from its
            // first_row and first_col; otherwise from current.
            if(this.current == null && WordSearchGameComponent.Instance.is_highlighted == false) {
                return true;
            }

            if(WordSearchGameComponent.Instance.is_highlighted == true && this.current == null) {
                row = WordSearchGameComponent.Instance.first_row;
                col = WordSearchGameComponent.Instance.first_col;
            } else {
                row = this.current.GetComponent<GridDataModel>().row;
                col = this.current.GetComponent<GridDataModel>().col;
            }

            return this.isTileInRange(row, col, obj.GetComponent<GridDataModel>());
        }

        // Objects without GridDataModel are never a valid move.
        return false;
    }

    private bool isTileInRange(int row, int col, GridDataModel model)
    {
        bool isValid = false;
        // A move is valid when the target's row and column match any listed position.
        List<int[]> positions = this._getValidMoves(row, col);

        row = model.GetComponent<GridDataModel>().row;
        col = model.GetComponent<GridDataModel>().col;

        foreach(int[] pos in positions)
        {   
            if(pos[0] == row && pos[1] == col) {
                isValid = true;
                break;
            }
        }

        return isValid;
    }

    private List<int[]> _getValidMoves(int row, int col)
    {
        // Top left, Top, Top right, Right, Bottom right, Bottom, Bottom left, Left

        List<int[]> positions = new List<int[]>();

        // The list covers all nine cells of the 3x3 block around (row, col), the cell itself
        // included; from (2, 3), (1, 4) is accepted and (2, 5) is not.
        positions.Add(new int[] { row, col });
        positions.Add(new int[] { row - 1, col });
        positions.Add(new int[] { row - 1, col + 1 });
        positions.Add(new int[] { row + 1, col });
        positions.Add(new int[] { row, col - 1 });
        positions.Add(new int[] { row, col + 1 });
        positions.Add(new int[] { row + 1, col + 1 });
        positions.Add(new int[] { row - 1, col - 1 });
        positions.Add(new int[] { row + 1, col + 1 });
        positions.Add(new int[] { row + 1, col - 1 });
        positions.Add(new int[] { row + 1, col + 1 });

        return positions;
    }
}
