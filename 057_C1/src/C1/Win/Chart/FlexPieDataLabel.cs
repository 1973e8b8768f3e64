using System;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
  /// <summary>
  /// Represents an event arguments that contains <see cref="FlexPie"/> slice rendering info.
  /// </summary>
  public class RenderSliceEventArgs : BaseRenderEventArgs
  {
    /// <summary>
    /// The index of slice
    /// </summary>
    [C1Description("RenderSliceEventArgs.Index", "Index of data point.")]
    public int Index { get; private set; } 
    /// <summary>
    /// Pie center X coordinate
    /// </summary>
    [C1Description("RenderSliceEventArgs.CenterX", "Pie center X coordinate.")]
    public float CenterX { get; private set; }
    /// <summary>
    /// Pie center Y coordinate
    /// </summary>
    [C1Description("RenderSliceEventArgs.CenterY", "Pie center Y coordinate.")]
    public float CenterY { get; private set; }  
    /// <summary>
    /// Pie radius
    /// </summary>
    [C1Description("RenderSliceEventArgs.Radius", "Pie radius.")]
    public float Radius { get; private set; }
    /// <summary>
    /// Pie inner radius
    /// </summary>
    [C1Description("RenderSliceEventArgs.InnerRadius", "Pie inner radius.")]
    public float InnerRadius { get; private set; }
    /// <summary>
    /// Slice angle
    /// </summary>
    [C1Description("RenderSliceEventArgs.Angle", "Slice angle.")]
    public float Angle { get; private set; }  
    /// <summary>
    /// Slice sweep 
    /// </summary>
    [C1Description("RenderSliceEventArgs.Sweep", "Slice sweep.")]
    public float Sweep { get; private set; }

    /// <summary>
    /// The renderer works in doubles; the FlexPie event raisers narrow the geometry to float before
    /// it reaches handlers.
    /// </summary>
    internal RenderSliceEventArgs(IRenderEngine eng, float centerX, float centerY, int index, float r, float ir, float angle, float sweep) : base(eng)
    {
      this.Index = index;
      this.CenterX = centerX;
      this.CenterY = centerY;
      this.Radius = r;
      this.InnerRadius = ir;
      this.Angle = angle;
      this.Sweep = sweep;
    }
  }

  /// <summary>
  /// Represents an event arguments that contains <see cref="FlexPie"/> slice label rendering info.
  /// </summary>
  public class RenderPieDataLabelEventArgs : RenderSliceEventArgs
  {
    /// <summary>
    /// Data label text. It can be changed in event handler.
    /// </summary>
    [C1Description("RenderPieDataLabelEventArgs.Text", "Data label text. It can be changed in event handler.")]
    public string Text { get; set; }
    /// <summary>
    /// Text is read back after LabelRendering and used as the label that is drawn.
    /// </summary>
    internal RenderPieDataLabelEventArgs(IRenderEngine eng, string text, float centerX, float centerY, int index, float r, float ir, float angle, float sweep) : base(eng, centerX, centerY, index, r, ir, angle, sweep)
    {
      Text = text;
    }
  }
}
