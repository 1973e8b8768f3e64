namespace C1.Win.C1Chart {
  using System;

  /// <summary>
  /// Represents the arguments for events raised by the <see cref="ChartDataSeriesCollection"/>
  /// </summary>
  public class ChartDataSeriesEventArgs : EventArgs {
    /// <summary>
    /// Constructs an instance of this class.
    /// </summary>
    public ChartDataSeriesEventArgs() {
    }
  }
}
