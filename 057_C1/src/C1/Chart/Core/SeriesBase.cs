using System;
using System.ComponentModel;

namespace C1.Chart
{
	/// <summary>
	/// Base of the chart series: name, chart type, visibility and symbol settings, and the hooks the
	/// plotters call. Derived series give the data (GetValues) and the styles.
	/// </summary>
	public class SeriesBase : ISeries, IStyleProvider
	{
		protected string _binding = "";
		protected string _bindingX = "";
		protected object _itemsSource;
		protected IAxis _axisX;
		protected IAxis _axisY;

		string _name;
		ChartType? _chartType;
		SeriesVisibility _visibility = SeriesVisibility.Visible;
		int _symbolSize = 10;
		SymbolMarker _symbolMarker = SymbolMarker.Dot;
		IChart _chart;

		/// <summary>
		/// Gets or sets the series name, shown in the legend.
		/// </summary>
		[DefaultValue(null)]
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
				{
					_name = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the chart type of the series (null for the chart's type).
		/// </summary>
		[DefaultValue(null)]
		public ChartType? ChartType
		{
			get { return _chartType; }
			set
			{
				if (_chartType != value)
				{
					_chartType = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets where the series shows: plot, legend, both or nowhere.
		/// </summary>
		[DefaultValue(SeriesVisibility.Visible)]
		public SeriesVisibility Visibility
		{
			get { return _visibility; }
			set
			{
				if (_visibility != value)
				{
					_visibility = value;
					OnVisibilityChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of the symbols in pixels.
		/// </summary>
		[DefaultValue(10)]
		public int SymbolSize
		{
			get { return _symbolSize; }
			set
			{
				if (_symbolSize != value)
				{
					_symbolSize = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the shape of the symbols.
		/// </summary>
		[DefaultValue(SymbolMarker.Dot)]
		public SymbolMarker SymbolMarker
		{
			get { return _symbolMarker; }
			set
			{
				if (_symbolMarker != value)
				{
					_symbolMarker = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The chart type the series is drawn as (null for the chart's type).
		/// </summary>
		protected virtual ChartType? GetChartType()
		{
			return _chartType;
		}

		/// <summary>
		/// Gets the values along a dimension (0 y, 1 x, then the further values); null when there are none.
		/// </summary>
		public virtual double[] GetValues(int dim)
		{
			return null;
		}

		/// <summary>
		/// Gets the type of the values along a dimension.
		/// </summary>
		public virtual DataType GetDataType(int dim)
		{
			return DataType.Number;
		}

		protected virtual object GetItem(int i)
		{
			return null;
		}

		protected virtual bool HasCustomSymbol
		{
			get { return false; }
		}

		protected virtual bool OnSymbolRendering(IRenderEngine engine, int i, double x, double y)
		{
			return true;
		}

		protected virtual void OnSymbolRendered(IRenderEngine engine, int i, double x, double y)
		{
		}

		/// <summary>
		/// Called before the series is drawn; false skips the drawing.
		/// </summary>
		protected virtual bool OnRendering(IRenderEngine engine)
		{
			return true;
		}

		protected virtual void OnRendered(IRenderEngine engine)
		{
		}

		protected virtual _Style GetStyle(string name = null)
		{
			return null;
		}

		protected virtual void SetStyle(_Style style, string name)
		{
		}

		/// <summary>
		/// Asks the chart to draw the series again.
		/// </summary>
		protected virtual void Invalidate()
		{
		}

		protected virtual void OnVisibilityChanged()
		{
			Invalidate();
		}

		#region ISeries

		IChart ISeries.Chart
		{
			get { return _chart; }
			set { _chart = value; }
		}

		ChartType? ISeries.ChartType { get { return GetChartType(); } }
		IAxis ISeries.AxisX { get { return _axisX; } }
		IAxis ISeries.AxisY { get { return _axisY; } }
		string ISeries.Binding { get { return _binding; } }
		string ISeries.BindingX { get { return _bindingX; } }
		IDataLabel ISeries.DataLabel { get { return null; } }
		bool ISeries.HasCustomSymbol { get { return HasCustomSymbol; } }
		object ISeries.GetItem(int index) { return GetItem(index); }
		bool ISeries.OnRendering(IRenderEngine engine) { return OnRendering(engine); }
		void ISeries.OnRendered(IRenderEngine engine) { OnRendered(engine); }
		bool ISeries.OnSymbolRendering(IRenderEngine engine, int index, double x, double y) { return OnSymbolRendering(engine, index, x, y); }
		void ISeries.OnSymbolRendered(IRenderEngine engine, int index, double x, double y) { OnSymbolRendered(engine, index, x, y); }

		/// <summary>
		/// A series is one legend item, named after the series and drawn in its style.
		/// </summary>
		int ISeries.GetLegendItemLength() { return 1; }
		string ISeries.GetLegendItemName(int index) { return Name; }
		_Style ISeries.GetLegendItemStyle(int index) { return GetStyle(null); }
		object ISeries.GetLegendItemImageSource(int index, ref _Size size) { return null; }
		string ISeries.GetLegendItemGroup(int index) { return null; }

		#endregion

		#region IStyleProvider

		_Style IStyleProvider.GetStyle(string name) { return GetStyle(name); }
		void IStyleProvider.SetStyle(_Style style, string name) { SetStyle(style, name); }

		#endregion
	}
}
