/*
 * Defines FlexRadar's own settings: chart type, start angle and direction. Each one redraws only
 * when its value actually changes. It also supplies the X items, with placeholder categories in
 * design mode when nothing is bound.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using C1.Chart;
using C1.Util.Licensing;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
  partial class FlexRadar: IRadarChart
  {
    #region properties

    private RadarChartType _type;

    /// <summary>
    /// Gets or sets chart type.
    /// </summary>
    [C1Description("FlexRadar.ChartType", "Gets or sets chart type.")]
    public RadarChartType ChartType
    {
      get 
      {
        return _type;
      }
      set
      {
        // Setting the same type again does not redraw.
        if (_type != value)
        {
          _type = value;
          Redraw();
        }
      }
    }

    /// <summary>
    /// Gets or set the starting angle.
    /// The default value is 0.
    /// </summary>
    [C1Description("FlexRadar.StartAngle", "Gets or set the starting angle.")]
    public double StartAngle
    {
      get
      {
        return m_start;
      }
      set
      {
        // The value is only stored and redrawn; it is not checked against any range.
        if (m_start != value)
        {
          m_start = value;
          Redraw();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating direction of plotting. 
    /// The default value is false.
    /// </summary>
    [C1Description("FlexRadar.Reversed", "Gets or sets a value indicating direction of plotting.")]
    public bool Reversed
    {
      get
      {
        return m_reversed;
      }
      set
      {
        if (m_reversed != value)
        {
          m_reversed = value;
          Redraw();
        }
      }
    }

    List<object> values;
    private PolarChartRenderer _renderer;
    private List<object> arrx
    {
      get
      {
        // The six placeholder categories are created on first use and reused after that.
        if (values == null)
          values = new List<object>() { "Item0", "Item1", "Item2", "Item3", "Item4", "Item5" };
        return values;
      }
    }
    #endregion

    #region data binding
    List<object> IChart.GetXItems()
    {
      // Placeholders appear only in design mode with no DataSource and no BindingX; in every other
      // case the items come from BuildXItems.
      if (IsDesignMode() && DataSource == null && string.IsNullOrEmpty(BindingX))
        return arrx;
      return BuildXItems();
    }
    #endregion
  }
}
