/*
 * Sort key that orders items by their state's Order first and, on a tie, by SortText compared
 * case-sensitively in the invariant culture; any non-SortKeyItem argument sorts before this item.
 */
using System;
using System.Globalization;

internal class SortKeyItem : IComparable
{
  public object Value;
  public string SortText;
  public CellValueState State;

  public SortKeyItem(object value, string sortText, CellValueState state)
  {
    this.Value = value;
    this.SortText = sortText;
    this.State = state;
  }

  public int CompareTo(object a)
  {
    SortKeyItem other = a as SortKeyItem;
    if (other == null)
      return 1;
    if (this.State.Order < other.State.Order)
      return -1;
    return this.State.Order > other.State.Order ? 1 : string.Compare(this.SortText, other.SortText, false, CultureInfo.InvariantCulture);
  }
}
