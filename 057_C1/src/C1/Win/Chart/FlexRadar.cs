/*
 * Turns the FlexChart control into a radar or polar chart. It swaps in a PolarChartRenderer and
 * lets the drawing code reach that renderer's center, radius and angle conversion through
 * IRadarChart. It is polar when the renderer has numeric X values and radar otherwise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using C1.Chart;
using C1.Util.Licensing;
using C1.Win.Chart.Design;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
  /// <summary>
  /// Represents a charting control that renders radar chart and polar chart.
  /// </summary>
  [ToolboxItem(true)]
  [Designer(typeof(FlexRadarDesigner))]
  [ToolboxBitmap(typeof(FlexRadar), "FlexChart.png")]
  [LicenseProvider]
  [C1AboutName("C1.Win.Chart.FlexRadar")]
  [C1Description("FlexRadar", "Represents a charting control that renders radar chart and polar chart.")]
  public partial class FlexRadar : FlexChart, IRadarChart
  {
    #region properties
    bool m_reversed;
    double m_start;

    _Point IRadarChart.Center { get { return _renderer.Center; } }
    double IRadarChart.Radius { get { return _renderer.Radius; } }
    ChartType IChart.ChartType
    {
      get
      {
        // Maps the radar chart type onto the general ChartType; any value not listed falls back to
        // Line.
        switch(ChartType)
        {
          case RadarChartType.Area:
            return C1.Chart.ChartType.Area;
          case RadarChartType.Line:
            return C1.Chart.ChartType.Line;
          case RadarChartType.LineSymbols:
            return C1.Chart.ChartType.LineSymbols;
          case RadarChartType.Scatter:
            return C1.Chart.ChartType.Scatter;
          default:
            return C1.Chart.ChartType.Line;
        }
      }
      // The setter ignores its value; the type can change only through the public ChartType
      // property.
      set
      {
        
      }
    }
    #endregion

    public FlexRadar()
    {
    }

    #region rendering

    public override ChartRenderer CreateChartRenderer()
    {
      // The renderer is kept in a field because the IRadarChart members delegate to it.
      _renderer = new PolarChartRenderer(this);
      return _renderer;
    }

    _Point IRadarChart.Convert(_Point a)
    {
      // Converts a data point to screen coordinates using the current X and Y axes.
      return _renderer.Convert(a, AxisX, AxisY);
    }

    double IRadarChart.ConvertAngle(double a)
    {
      return _renderer.ToAngle(a);
    }

    bool IRadarChart.IsPolar { get { return _renderer.HasNumericX; } }
    #endregion
  }
}
