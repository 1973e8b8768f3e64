/*
 * Describes one chart style choice, a chart type plus stacked, inverted, lines, symbols, centered,
 * filled, 3D and fit settings, and applies it to the first chart group of a C1Chart. Apply writes
 * the setting into the chart and its series. It fills in symbol shapes, pie offsets and 3D view
 * values only where the chart has none yet. Matches reads the chart back and checks each flag only
 * for the chart types it concerns, and Describe builds a localized label. The static factories are
 * the only members that set inverted, centered, filled and use3D.
 */
using System;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

#region ChartElements

internal class ChartTypeSetting
{
    private Chart2DTypeEnum chart2DType;

    public Chart2DTypeEnum ChartType
    {
        get { return chart2DType; }
    }

    /// <summary>
    /// Leaves inverted, centered, filled and use3D false; lines and symbols keep their default of
    /// true unless they are passed in.
    /// </summary>
    public ChartTypeSetting(Chart2DTypeEnum chart2DType)
    {
        this.chart2DType = chart2DType;
    }

    public ChartTypeSetting(Chart2DTypeEnum chart2DType, bool stacked)
    {
        this.chart2DType = chart2DType;
        this.stacked = stacked;
    }

    public ChartTypeSetting(Chart2DTypeEnum chart2DType, bool stacked, bool lines, bool symbols)
    {
        this.chart2DType = chart2DType;
        this.stacked = stacked;
        this.lines = lines;
        this.symbols = symbols;
    }

    public ChartTypeSetting(Chart2DTypeEnum chart2DType, bool stacked, bool lines, bool symbols, FitTypeEnum fitType)
    {
        this.chart2DType = chart2DType;
        this.stacked = stacked;
        this.lines = lines;
        this.symbols = symbols;
        this.fitType = fitType;
    }

    // Assign element to appropriate chart
    public void Apply(C1Chart chart)
    {
        ((baseChart)chart).IncrementUpdateDepth();

        // Only ChartGroups[0] is configured. Inverted is written for every type, although Matches
        // checks it only for Area, Bar and XYPlot.
        chart.ChartGroups[0].ChartType = chart2DType;
        chart.ChartGroups[0].Stacked = stacked;
        chart.ChartArea.Inverted = inverted;

        // shapeMaxIndex stays -1 when symbols are off and becomes 0 if any series already has a
        // shape, which stops all new shape assignment below. Otherwise it is the member count of
        // SymbolShapeEnum.
        int shapeNum = 1;
        int shapeMaxIndex = -1;
        if (symbols)
        {
            foreach (ChartDataSeries source in chart.ChartGroups[0].ChartData.SeriesList)
            {
                SymbolShapeEnum shape = source.SymbolStyle.Shape;
                if (!shape.Equals(SymbolShapeEnum.None))
                {
                    shapeMaxIndex = 0;
                    break;
                }
            }
            if (shapeMaxIndex == -1)
                shapeMaxIndex = Enum.GetValues(typeof(SymbolShapeEnum)).Length;
        }

        // The pie offset of 20 is applied only when every series has offset 0 now. If any one
        // series has an offset, all offsets are left as they are.
        bool offset0 = true;
        if (centered)
        {
            foreach (ChartDataSeries source in chart.ChartGroups[0].ChartData.SeriesList)
                if (source.Offset != 0)
                {
                    offset0 = false;
                    break;
                }
        }
        foreach (ChartDataSeries source in chart.ChartGroups[0].ChartData.SeriesList)
        {
            // With lines on, an existing pattern is kept and only None becomes Solid; with lines
            // off, every pattern is cleared.
            if (lines)
            {
                if (source.LineStyle.Pattern == LinePatternEnum.None)
                    source.LineStyle.Pattern = LinePatternEnum.Solid;
            }
            else
                source.LineStyle.Pattern = LinePatternEnum.None;
            if (symbols)
            {
                if ((source.SymbolStyle.Shape == SymbolShapeEnum.None) && (shapeMaxIndex > 0))
                {
                    source.SymbolStyle.Shape = (SymbolShapeEnum)shapeNum;
                    // Cycles shapeNum from 1 to count - 1 and never uses 0: with five enum members
                    // the series get 1, 2, 3, 4, 1 and so on.
                    shapeNum = (shapeNum % (shapeMaxIndex - 1) + 1);
                }
            }
            else
                source.SymbolStyle.Shape = SymbolShapeEnum.None;

            // The fit type is written to every series for any chart type, while Matches compares
            // it only for Area and for the line-drawing types.
            source.FitType = this.fitType;

            if (centered)
            {
                if (offset0)
                    source.Offset = 20;
            }
            else
                source.Offset = 0;
        }
        // Radar.Filled is written for every chart type, not only Radar.
        chart.ChartGroups[0].Radar.Filled = filled;

        if (use3D)
        {
            // Elevation and rotation default to 45 only when both are zero, and depth defaults to
            // 20 only when it is zero, so an existing nonzero view is kept. Matches treats these
            // same zero values as not 3D.
            if (chart.ChartArea.PlotArea.View3D.Rotation == 0 && chart.ChartArea.PlotArea.View3D.Elevation == 0)
            {
                chart.ChartArea.PlotArea.View3D.Elevation = 45;
                chart.ChartArea.PlotArea.View3D.Rotation = 45;
            }
            if (chart.ChartArea.PlotArea.View3D.Depth == 0)
                chart.ChartArea.PlotArea.View3D.Depth = 20;
            chart.ChartGroups.Group0.Use3D = true;
        }
        else
            chart.ChartGroups.Group0.Use3D = false;

        ((baseChart)chart).DecrementUpdateAndInvalidate();
    }

    public bool Matches(C1Chart chart)
    {
        // Each later test runs only for the chart types the flag affects; a Candle chart, for
        // example, is compared only on its type and 3D state.
        if (chart.ChartGroups[0].ChartType != chart2DType)
            return false;
        if ((chart2DType == Chart2DTypeEnum.Area) || (chart2DType == Chart2DTypeEnum.Bar) || 
				(chart2DType == Chart2DTypeEnum.XYPlot) || (chart2DType == Chart2DTypeEnum.Radar) || 
				(chart2DType == Chart2DTypeEnum.Pie))
            if (chart.ChartGroups[0].Stacked != stacked)
                return false;
        if ((chart2DType == Chart2DTypeEnum.Area) || (chart2DType == Chart2DTypeEnum.Bar) || (chart2DType == Chart2DTypeEnum.XYPlot))
            if (chart.ChartArea.Inverted != inverted)
                return false;
        // The series checks pass on their own when the chart has no series.
        foreach (ChartDataSeries series in chart.ChartGroups[0].ChartData.SeriesList)
        {
            if (chart2DType == Chart2DTypeEnum.Area)
                if (series.FitType != fitType)
                    return false;
            if ((chart2DType == Chart2DTypeEnum.Bubble) || (chart2DType == Chart2DTypeEnum.Polar) ||
					(chart2DType == Chart2DTypeEnum.Radar) || (chart2DType == Chart2DTypeEnum.XYPlot))
            {
                // With lines on, the fit type must also match, which tells a spline XY setting
                // apart from a straight-line one.
                if (lines)
                {
                    if (series.FitType != fitType)
                        return false;
                    if (series.LineStyle.Pattern == LinePatternEnum.None)
                        return false;
                }
                else
                {
                    if (series.LineStyle.Pattern != LinePatternEnum.None)
                        return false;
                }
            }
            if ((chart2DType == Chart2DTypeEnum.Bubble) || (chart2DType == Chart2DTypeEnum.Polar) ||
                (chart2DType == Chart2DTypeEnum.Radar) || (chart2DType == Chart2DTypeEnum.XYPlot) || (chart2DType == Chart2DTypeEnum.Step))
            {
                if ((symbols) && (series.SymbolStyle.Shape == SymbolShapeEnum.None))
                    return false;
                if ((!symbols) && (series.SymbolStyle.Shape != SymbolShapeEnum.None))
                    return false;
            }
            // Pie centering is read from the series offsets: any zero offset fails a centered
            // setting, and any nonzero offset fails an uncentered one.
            if (chart2DType == Chart2DTypeEnum.Pie)
            {
                if ((centered) && (series.Offset == 0))
                    return false;
                if ((!centered) && (series.Offset != 0))
                    return false;
            }
        }
        if (chart2DType == Chart2DTypeEnum.Radar)
            if (!(chart.ChartGroups[0].Radar.Filled == filled))
                return false;
        // These tests mirror the 3D defaults in Apply: a chart counts as 3D only with Use3D set, a
        // nonzero depth and a nonzero rotation or elevation.
        if (use3D)
        {
            if (chart.ChartGroups.Group0.Use3D == false)
                return false;
            if (chart.ChartArea.PlotArea.View3D.Depth == 0)
                return false;
            if (chart.ChartArea.PlotArea.View3D.Rotation == 0 && chart.ChartArea.PlotArea.View3D.Elevation == 0)
                return false;
        }
        else
        {
            // Without 3D, the chart fails only when all three hold at once: nonzero depth, a
            // nonzero angle and Use3D on.
            if (chart.ChartArea.PlotArea.View3D.Depth != 0)
                if ((chart.ChartArea.PlotArea.View3D.Rotation != 0) || (chart.ChartArea.PlotArea.View3D.Elevation != 0))
                    if (chart.ChartGroups.Group0.Use3D)
                        return false;
        }
        return true;
    }

	// Gets a localized description of the chart type setting
	public string Describe()
	{
		// Types outside the switch, such as Step, return this empty title.
		string title = "";
		switch (this.chart2DType)
		{
			case Chart2DTypeEnum.XYPlot: 
				title = Localizer.GetString("X-Y chart");
				// The XY label depends on the fit type: Spline reads as smooth lines, and any
				// other fit as plain lines.
				if (this.lines)
				{
					if (this.fitType == FitTypeEnum.Spline)
						title = title + Localizer.GetString(", smooth lines");
					else
						title = title + Localizer.GetString(", lines");
				}
				if (this.symbols)
					title = title + Localizer.GetString(", symbols");
				if (this.stacked)
					title = title + Localizer.GetString(", stacked");
				if (this.use3D)
					title = title + Localizer.GetString(", 3D");
				break;
			case Chart2DTypeEnum.Area: 
				title = Localizer.GetString("Area chart");
				if (this.stacked)
					title = title + Localizer.GetString(", stacked");
				if (this.use3D)
					title = title + Localizer.GetString(", 3D");
				break;
			case Chart2DTypeEnum.Bar: 
				title = Localizer.GetString("Bar chart");
				if (this.stacked)
					title = title + Localizer.GetString(", stacked");
				if (this.use3D)
					title = title + Localizer.GetString(", 3D");
				break;
			// The Bubble label mentions lines only, never symbols or 3D.
			case Chart2DTypeEnum.Bubble: 
				title = Localizer.GetString("Bubble chart");
				if (this.lines)
					title = title + Localizer.GetString(", lines");
				break;
			case Chart2DTypeEnum.Candle: 
				title = Localizer.GetString("Candle chart");
				break;
			case Chart2DTypeEnum.HiLo: 
				title = Localizer.GetString("Hi-low chart");
				break;
			case Chart2DTypeEnum.HiLoOpenClose: 
				title = Localizer.GetString("Hi-low-open-close chart");
				break;
			case Chart2DTypeEnum.Pie: 
				title = Localizer.GetString("Pie chart");
				break;
			case Chart2DTypeEnum.Polar: 
				title = Localizer.GetString("Polar chart");
				if (this.lines)
					title = title + Localizer.GetString(", lines");
				if (this.symbols)
					title = title + Localizer.GetString(", symbols");
				break;
			case Chart2DTypeEnum.Radar: 
				title = Localizer.GetString("Radar chart");
				// A filled radar names only the fill, so lines and symbols are not mentioned even
				// when they are set.
				if (this.filled)
					title = title + Localizer.GetString(", filled");
				else
				{
					if (this.lines)
						title = title + Localizer.GetString(", lines");
					if (this.symbols)
						title = title + Localizer.GetString(", symbols");
				}
				break;
		}	
		return title;
	}
    #region Private Members

    /// <summary>
    /// lines and symbols default to true, so every setting made without those arguments, including
    /// pies, bars and areas, keeps both on. The other flags default to false and fitType to the
    /// enum's zero value.
    /// </summary>
    private bool lines = true, symbols = true;
    private bool stacked, inverted, centered, filled, use3D;
    private FitTypeEnum fitType;
  
    #endregion Private Members

    #region static methods

    // Create new Pie element and initialize it end return it.
    static public ChartTypeSetting CreatePie(bool centered, bool use3D)
    {
        // The object initializer runs after the constructor and may set private fields because it
        // is inside the class. stacked stays false.
        return new ChartTypeSetting(Chart2DTypeEnum.Pie)
        {
            centered = centered, use3D = use3D
        };
    }

	// Create new Radar element and initialize it end return it.
	static public ChartTypeSetting CreateRadar(bool lines, bool symbols, bool filled)
	{
		// Radar settings are never stacked and keep the default fit type.
		return new ChartTypeSetting(Chart2DTypeEnum.Radar)
		{
            lines = lines, symbols = symbols, filled = filled
		};
	}

    // Create new inverted element with specified type and stacked flag.
    static public  ChartTypeSetting CreateForType(Chart2DTypeEnum type2D, bool stacked)
    {
       // The result is always inverted, whatever type is passed in, and never 3D.
       return new ChartTypeSetting(type2D, stacked)
       {
            inverted = true
       };
    }

    // Create new Bar element with specified stacked and inverted flag.
    static public  ChartTypeSetting CreateBar(bool stacked, bool inverted)
    {
        // Bars are always marked 3D, so Apply turns on Use3D and fills in default view values
        // where they are zero.
        return new ChartTypeSetting(Chart2DTypeEnum.Bar, stacked)
        {
                inverted =  inverted, use3D = true
        };
    }

    // Create new Area element with specified  stacked.
   static public  ChartTypeSetting CreateArea(bool stacked)        
    {
        // Area settings are also always 3D.
        return new ChartTypeSetting(Chart2DTypeEnum.Area, stacked)
        {
                use3D = true
        };
    }

   // Create new XYPlot element with specified  stacked.
   static public ChartTypeSetting CreateXYPlot(bool stacked)
   {
       // XY plots keep lines on with the default fit, turn symbols off and ask for 3D.
       return new ChartTypeSetting(Chart2DTypeEnum.XYPlot, stacked)
       {
           symbols = false,
           use3D = true
       };
   }
    #endregion
}

#endregion
