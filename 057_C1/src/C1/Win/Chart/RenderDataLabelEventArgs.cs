using System.Drawing;
using System.Xml.Serialization;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
 /// <summary>
 /// Event data for drawing one data label; a handler may replace Text before the label is drawn.
 /// </summary>
 public class RenderDataLabelEventArgs : RenderSymbolEventArgs
 {
  /// <summary>
  /// Data label text. It can be changed in event handler.
  /// </summary>
  [C1Description("RenderDataLabelEventArgs.Text", "Data label text. It can be changed in event handler.")]
  public string Text { get; set; }

  internal RenderDataLabelEventArgs(IRenderEngine ar, string txt, ISeries series, int index, PointF pt)
   : base(ar, (Series)series, index, pt)
  {
   Text = txt;
  }
 }
}
