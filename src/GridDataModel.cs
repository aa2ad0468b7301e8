/*
 * Describes one grid cell by row, column, letter and highlight flags. Equality compares only row
 * and column.
 */
using UnityEngine;

public class GridDataModel:
MonoBehaviour
{
  public int row;
  public int col;
  public string value;
  public bool highlighted;
  public bool rehighlighted;

  public override bool Equals(object o)
  {
    var t = (GridDataModel)o;
    if (t == null)
      return false;
    return this.row == t.row && this.col == t.col;
  }

  public override int GetHashCode()
  {
    // Equal cells share row and col, so they share this hash. Cells (1,2) and (2,3) both give -1.
    return row - col;
  }
}
