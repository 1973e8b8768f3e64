/*
 * Adapts the FlexChart designer to radar charts. Initialization replaces the first designer verb
 * with an About verb for FlexRadar. A chart with no series is given one radar series. The action
 * list replaces the base chart-type items with radar chart type, stacking, start angle and
 * direction. It maps the radial grid and border line onto the X axis. It shows the axes as a
 * single link that selects the Y axis. Each series it adds is a RadarSeries, named from the
 * current series count.
 */
using C1.Chart;
using C1.Win.Chart.Localization;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace C1.Win.Chart.Design
{
    /// <summary>
    /// Designer class for the <see cref="FlexRadar"/> control.
    /// </summary>
    public class FlexRadarDesigner : FlexChartDesigner
    {
        #region ** ActionList

        /// <summary>
        /// For internal use only.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new list is built on every get. Selection state lives on the designer.
                return new DesignerActionListCollection
                {
                    new FlexRadarActionList(this)
                };
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The base must have added at least one verb, otherwise RemoveAt throws. The About
            // verb then takes the freed first position.
            Verbs.RemoveAt(0);
            Verbs.Insert(0, new DesignerVerb(string.Format(DesignStrings.AboutChartVerb, "C1.Win.Chart.FlexRadar"), ShowAboutBox));
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        protected override void AddDesignTimeData(FlexChart chart)
        {
            // Only an empty series collection is seeded, so a chart that already has series keeps
            // them unchanged.
            if (chart.Series.Count == 0)
            {
                chart.Series.Add(new RadarSeries { Name = "Series 1" });
            }
        }

        private class FlexRadarActionList : ChartDesignerActionList
        {
            private FlexRadarDesigner _designer;
            private FlexRadar _chart
            {
                // Resolved from the designer's Control on every access. It is null if the control
                // is not a FlexRadar.
                get { return _designer.Control as FlexRadar; }
            }
            
            public FlexRadarActionList(FlexRadarDesigner designer) : base(designer) 
            {
                _designer = designer;
            }

            #region Properties

            #region Flexradar

            /// <summary>
            /// In the designer, gets and sets the type of <see cref="FlexRadar"/> chart.
            /// </summary>
            public RadarChartType RadarChartType
            {
                get { return _chart.ChartType; }
                // The value is written by name through SetDesignerValue on the chart's ChartType.
                set { SetDesignerValue(_chart, "ChartType", value); }
            }
            #endregion

            #region fields
            [TypeConverter(typeof(AngleConverter))]
            public double StartAngle
            {
                get { return _chart.StartAngle; }
                set { SetDesignerValue(_chart, "StartAngle", value); }
            }

            public bool Reversed
            {
                get { return _chart.Reversed; }
                set { SetDesignerValue(_chart, "Reversed", value); }
            }
           
            #endregion //fields

            #region data bindings
            #endregion //data bindings

            #region Series
            public override bool IsFillVisible
            {
                // Fill counts as visible only for the Area radar type.
                get { return RadarChartType == RadarChartType.Area; }
            }
            public override bool IsSymbolVisible
            {
                // Symbols count as visible for LineSymbols and Scatter. Every other radar type
                // hides them.
                get { return this.RadarChartType == RadarChartType.LineSymbols || RadarChartType == RadarChartType.Scatter; }
            }
            public RadarChartType? SeriesRadarChartType
            {
                // Null when there is no current series or the current one is not a RadarSeries.
                get { return (CurrentSeries as RadarSeries)?.ChartType; }
                // The value is written by name onto the current series, so a null value reaches
                // that series unchanged.
                set { SetDesignerValue(CurrentSeries, "ChartType", value); }
            }
            #endregion //Series

            #region Axis
            public bool RadialGrid
            {
                // In this chart, the radial grid is the X axis major grid.
                get { return _chart.AxisX.MajorGrid; }
                set { SetDesignerValue(_chart.AxisX, "MajorGrid", value); }
            }
            public bool BorderLine
            {
                // The border line is the X axis line.
                get { return _chart.AxisX.AxisLine; }
                set { SetDesignerValue(_chart.AxisX, "AxisLine", value); }
            }
            #endregion //Axis

            #endregion //Properties

            #region Methods
            public override void AddSeries()
            {
                RadarSeries newSeries = new RadarSeries();
                // The name comes from the count. With one series present, the new one is "Series
                // 2".
                newSeries.Name = string.Format("Series {0}", _chart.Series.Count + 1);
                _chart.Series.Add(newSeries);
                // The new series is selected before the panel is refreshed.
                _designer.SelectedSeries = newSeries;
                RefreshDesigner(false);
            }

            public void ToAxes()
            {
                // Changes only the designer's selected element. The panel content follows from
                // that selection.
                _designer.SelectedElement = ChartElement.AxisY;
            }

            #region overrides

            protected override void AddChartItems(DesignerActionItemCollection items)
            {
                items.Add(new DesignerActionPropertyItem("RadarChartType", DesignStrings.ChartType));
                // These names must match public properties of this list or inherited ones, because
                // each item is resolved by name.
                items.Add(new DesignerActionPropertyItem("Stacking", DesignStrings.Stacking));
                items.Add(new DesignerActionPropertyItem("StartAngle", DesignStrings.StartAngle));
                items.Add(new DesignerActionPropertyItem("Reversed", DesignStrings.Reversed));
                items.Add(new DesignerActionPropertyItem("Palette", DesignStrings.Palette));
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.DataSource, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("Binding", DesignStrings.BindingY, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("BindingX", DesignStrings.BindingX, "Data Binding"));
                items.Add(new DesignerActionHeaderItem(DesignStrings.Series, "Series"));
                items.Add(new DesignerActionMethodItem(this, "EditSeries", DesignStrings.EditSeries, "Series"));
                items.Add(new DesignerActionMethodItem(this, "AddSeries", DesignStrings.AddSeries, "Series"));
                AddDockAndGroupItems(items, DesignStrings.AxesDataLabelsLegendTitles);
            }

            /// <summary>
            /// Left empty so that no per-series chart-type item appears. The series type is set
            /// through the radar properties instead.
            /// </summary>
            protected override void AddSeriesChartTypeItem(DesignerActionItemCollection items)
            {
            }

            protected override void AddAxesItems(DesignerActionItemCollection items)
            {
                // Replaces the per-axis listing with a single Axes link that calls ToAxes.
                items.Add(new DesignerActionHeaderItem(DesignStrings.Axes, "Axes"));
                items.Add(new DesignerActionMethodItem(this, "ToAxes", DesignStrings.Axes, "Axes"));
            }

            protected override void AddAxisItems(DesignerActionItemCollection items, ChartElement element)
            {
                items.Add(new DesignerActionHeaderItem(DesignStrings.Axes, "Axes"));
                items.Add(new DesignerActionPropertyItem("AxisFormat", DesignStrings.Format, "Axes"));
                items.Add(new DesignerActionPropertyItem("AxisLine", DesignStrings.AxisLine, "Axes"));
                items.Add(new DesignerActionPropertyItem("BorderLine", DesignStrings.BorderLine, "Axes"));
                // The concentric grid uses the inherited AxisMajorGrid property. The radial grid
                // item below maps to the X axis major grid.
                items.Add(new DesignerActionPropertyItem("AxisMajorGrid", DesignStrings.ConcentricGrid));
                items.Add(new DesignerActionPropertyItem("RadialGrid", DesignStrings.RadialGrid));
                // The group toggle items close the axis panel.
                AddElementsGroupToggleItems(items);
            }

            #endregion //overrides

            #endregion //Methods
        }
        #endregion ** ActionList
    }
}
