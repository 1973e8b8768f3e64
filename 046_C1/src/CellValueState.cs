/// <summary>
/// Holds a cell's current value beside its baseline from construction or the last AcceptChanges, so
/// IsUnchanged compares them; Order ranks the cell ahead of text when sorting.
/// </summary>
internal class CellValueState
{
  public int Order;
  public string CurrentValue = string.Empty;
  public string OriginalValue = string.Empty;
  public string DisplayText = string.Empty;

  public CellValueState(int order, string value, string displayText)
  {
    this.Order = order;
    this.CurrentValue = this.OriginalValue = value;
    this.DisplayText = displayText;
  }

  public bool IsUnchanged
  {
    get
    {
      return this.CurrentValue == this.OriginalValue;
    }
  }

  public void AcceptChanges()
  {
    this.OriginalValue = this.CurrentValue;
  }
}
