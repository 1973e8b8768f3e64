using System.Text;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// One picture of the chart wizard's gallery: a chart type with its variant (stacking, 3D,
	/// inverted axes, lines, symbols, fit, doughnut, filled radar). It tells whether a chart shows
	/// that variant, describes it and sets it on a chart's first group and its series.
	/// </summary>
	internal class ChartTypeEntry
	{
		internal readonly Chart2DTypeEnum ChartType;
		internal readonly bool Stacked;
		internal readonly bool Lines;
		internal readonly bool Symbols;
		internal readonly FitTypeEnum Fit;
		internal bool Use3D;
		internal bool Inverted;
		internal bool Doughnut;
		internal bool Filled;

		internal ChartTypeEntry(Chart2DTypeEnum type) : this(type, false, true, true, FitTypeEnum.Line)
		{
		}

		internal ChartTypeEntry(Chart2DTypeEnum type, bool stacked) : this(type, stacked, true, true, FitTypeEnum.Line)
		{
		}

		internal ChartTypeEntry(Chart2DTypeEnum type, bool stacked, bool lines, bool symbols) : this(type, stacked, lines, symbols, FitTypeEnum.Line)
		{
		}

		internal ChartTypeEntry(Chart2DTypeEnum type, bool stacked, bool lines, bool symbols, FitTypeEnum fit)
		{
			ChartType = type;
			Stacked = stacked;
			Lines = lines;
			Symbols = symbols;
			Fit = fit;
		}

		/// <summary>3D lines, stacked or not.</summary>
		internal static ChartTypeEntry CreateXYPlot(bool stacked)
		{
			return new ChartTypeEntry(Chart2DTypeEnum.XYPlot, stacked, true, false) { Use3D = true };
		}

		/// <summary>3D bars, stacked or not, along inverted axes or not.</summary>
		internal static ChartTypeEntry CreateBar(bool stacked, bool inverted)
		{
			return new ChartTypeEntry(Chart2DTypeEnum.Bar, stacked) { Use3D = true, Inverted = inverted };
		}

		/// <summary>A flat chart of the type along inverted axes.</summary>
		internal static ChartTypeEntry CreateForType(Chart2DTypeEnum type, bool stacked)
		{
			return new ChartTypeEntry(type, stacked) { Inverted = true };
		}

		/// <summary>3D areas, stacked or not.</summary>
		internal static ChartTypeEntry CreateArea(bool stacked)
		{
			return new ChartTypeEntry(Chart2DTypeEnum.Area, stacked) { Use3D = true };
		}

		/// <summary>A pie, flat or 3D, whole or with a hole (doughnut).</summary>
		internal static ChartTypeEntry CreatePie(bool use3D, bool doughnut)
		{
			return new ChartTypeEntry(Chart2DTypeEnum.Pie) { Use3D = use3D, Doughnut = doughnut };
		}

		/// <summary>A radar with lines, with lines and symbols, or filled.</summary>
		internal static ChartTypeEntry CreateRadar(bool lines, bool symbols, bool filled)
		{
			return new ChartTypeEntry(Chart2DTypeEnum.Radar, false, lines, symbols) { Filled = filled };
		}

		private bool HasLinesAndSymbols
		{
			get
			{
				return ChartType == Chart2DTypeEnum.XYPlot || ChartType == Chart2DTypeEnum.Polar || ChartType == Chart2DTypeEnum.Radar;
			}
		}

		/// <summary>
		/// True when the chart's first group and its series show this variant.
		/// </summary>
		internal bool Matches(C1Chart chart)
		{
			ChartGroup grp = chart.ChartGroups[0];
			if (grp.ChartType != ChartType || grp.Use3D != Use3D || chart.ChartArea.Inverted != Inverted)
				return false;
			if (grp.Stacked != Stacked)
				return false;
			if (ChartType == Chart2DTypeEnum.Pie && (grp.Pie.InnerRadius > 0) != Doughnut)
				return false;
			if (ChartType == Chart2DTypeEnum.Radar && grp.Radar.Filled != Filled)
				return false;
			if (HasLinesAndSymbols)
			{
				foreach (ChartDataSeries s in grp.ChartData.SeriesList)
				{
					if ((s.LineStyle.Pattern != LinePatternEnum.None) != Lines
						|| (s.SymbolStyle.Shape != SymbolShapeEnum.None) != Symbols
						|| (Lines && s.FitType != Fit))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets this variant on the chart's first group and its series.
		/// </summary>
		internal void Apply(C1Chart chart)
		{
			ChartGroup grp = chart.ChartGroups[0];
			grp.ChartType = ChartType;
			grp.Use3D = Use3D;
			grp.Stacked = Stacked;
			chart.ChartArea.Inverted = Inverted;
			if (ChartType == Chart2DTypeEnum.Pie)
				grp.Pie.InnerRadius = Doughnut ? 50 : 0;
			if (ChartType == Chart2DTypeEnum.Radar)
				grp.Radar.Filled = Filled;
			if (HasLinesAndSymbols)
			{
				SymbolShapeEnum[] shapes = { SymbolShapeEnum.Box, SymbolShapeEnum.Dot, SymbolShapeEnum.Tri };
				int i = 0;
				foreach (ChartDataSeries s in grp.ChartData.SeriesList)
				{
					s.LineStyle.Pattern = Lines ? LinePatternEnum.Solid : LinePatternEnum.None;
					s.SymbolStyle.Shape = Symbols ? shapes[i++ % shapes.Length] : SymbolShapeEnum.None;
					s.FitType = Fit;
				}
			}
		}

		/// <summary>
		/// A short text naming the variant, e.g. "Stacked 3D Bar, inverted axes".
		/// </summary>
		internal string Describe()
		{
			var sb = new StringBuilder();
			if (Stacked)
				sb.Append("Stacked ");
			if (Use3D)
				sb.Append("3D ");
			if (Filled)
				sb.Append("Filled ");
			sb.Append(Doughnut ? "Doughnut" : ChartType.ToString());
			if (HasLinesAndSymbols && !Filled)
				sb.Append(Lines && Symbols ? " with lines and symbols" : Lines ? " with lines" : " with symbols");
			if (Fit != FitTypeEnum.Line)
				sb.Append(", " + Fit.ToString().ToLower() + " fit");
			if (Inverted)
				sb.Append(", inverted axes");
			return Localizer.GetString(sb.ToString());
		}
	}
}
