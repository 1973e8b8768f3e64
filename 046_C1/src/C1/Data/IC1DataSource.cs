using System.ComponentModel;

namespace C1.Data
{
  /// <summary>
  /// A data source that serves rows in virtual segments and wants to know which control shows it
  /// and how many rows that control shows.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public interface IC1DataSource
  {
    void SetBoundControl(object control, string dataMember);
    int GetVirtualSegmentSize();
    void SetVisibleRowCount(int rowCount, string dataMember);
    void BoundControlScrolled();
  }

  /// <summary>
  /// A data view that filters and sorts its rows itself.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public interface IC1DataView
  {
    void SetRowFilter(string filter);
    void SetSort(string sort);
    void Refresh();
  }

  /// <summary>
  /// A control bound to a list of rows that can report and change the rows it shows.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public interface IC1ComplexBoundControl
  {
    int GetFirstVisibleRow();
    int GetVisibleRowCount();
    void ScrollToRow(int row, int position);
  }
}
