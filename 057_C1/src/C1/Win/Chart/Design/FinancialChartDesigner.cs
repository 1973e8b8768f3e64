/*
 * Supplies the smart-tag panel for the financial chart at design time. Each read of ActionLists
 * returns a new FinancialChartActionList, which offers a chart-type dropdown, palette,
 * data-binding items and series actions. The dropdown takes its names by reflection from the enum
 * type of the component's own public ChartType property, and a chosen value is written back
 * through SetDesignerValue. Adding a series goes through CreateSeries, which builds the series
 * type by name from the component's assembly. If that type cannot be created, the panel adds
 * nothing.
 */
using C1.Chart;
using C1.Win.Chart.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;


namespace C1.Win.Chart.Design
{
    /// <summary>
    /// Designer class for the financial chart control.
    /// </summary>
    public class FinancialChartDesigner : FlexChartDesigner
    {
        #region ** ActionList

        /// <summary>
        /// For internal use only.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new list is built on every get, so the list holds no state between reads.
                // State that must persist, such as the selected series, is kept on the designer.
                return new DesignerActionListCollection
                {
                    new FinancialChartActionList(this)
                };
            }
        }
        /// <summary>
        /// For internal use only.
        /// </summary>
        protected override Series CreateSeries(string name)
        {
            // Starts as null, so any failure below leaves null as the result.
            Series series = null;
            try
            {
                // The type is looked up by full name in the component's assembly. If the type is
                // missing, or the created object is not a Series, the result is null.
                series = Component.GetType().Assembly.CreateInstance("C1.Win.Chart.Finance.FinancialSeries") as Series;
            }
            catch { }
            // Callers must handle null. AddSeries in the action list checks for it before touching
            // the chart.
            if (series != null)
            {
                series.Name = name;
            }
            return series;
        }

        private class FinancialChartActionList : ChartDesignerActionList
        {
            /// <summary>
            /// These names matter. ConvertFrom parses a string against this enum with Enum.Parse,
            /// which throws for a name not declared here.
            /// </summary>
            public enum FinChartType
            {
                Column,
                Scatter,
                Line,
                LineSymbols,
                Area,
                Candlestick,
                HighLowOpenClose,
                HeikinAshi,
                LineBreak,
                Renko,
                Kagi,
                ColumnVolume,
                EquiVolume,
                CandleVolume,
                ArmsCandleVolume,
                PointAndFigure
            }

            /// <summary>
            /// Backs the chart-type dropdown. The list of names comes from the component's
            /// ChartType property, and a chosen name is parsed back into a FinChartType.
            /// </summary>
            private class FinancialChartTypeConverter : TypeConverter
            {
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
                {
                    string s = value as string;
                    if (s != null)
                    {
                        // The string is parsed by member name. For example, "Renko" becomes
                        // FinChartType.Renko.
                        value = Enum.Parse(typeof(FinChartType), s);
                        return value;
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    if (sourceType == typeof(string) || sourceType == typeof(double))
                    {
                        return true;
                    }
                    return base.CanConvertFrom(context, sourceType);
                }
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    if (destinationType == typeof(string) || destinationType == typeof(double))
                    {
                        return true;
                    }
                    return base.CanConvertTo(context, destinationType);
                }
                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    // The context instance is the action list itself. Any other instance falls
                    // through to the null return below.
                    ChartDesignerActionList flexChart = context.Instance as ChartDesignerActionList;
                    if (flexChart != null)
                    {
                        // DeclaredOnly means only a ChartType declared on the component's own type
                        // is found, not one it inherits.
                        PropertyInfo chartTypeProperty = flexChart.Component.GetType().GetProperty("ChartType", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                        // The dropdown entries are the names of that property's enum type.
                        return new StandardValuesCollection(Enum.GetNames(chartTypeProperty.PropertyType));
                    }
                    return null;
                }
            }

            private FinancialChartDesigner _designer;
            /// <summary>
            /// Resolved from Component on every access. It is null if the component is not a
            /// FlexChart.
            /// </summary>
            private FlexChart _chart
            {
                get { return Component as FlexChart; }
            }

            public FinancialChartActionList(FinancialChartDesigner designer) : base(designer) 
            {
                _designer = designer;
            }

            #region Properties

            /// <summary>
            /// In the designer, gets and sets the type of the financial chart.
            /// </summary>
            [TypeConverter(typeof(FinancialChartTypeConverter))]
            public FinChartType FinancialChartType
            {
                get { 
                    // Uses the same DeclaredOnly reflection lookup as the converter and casts the
                    // boxed value to FinChartType.
                    return (FinChartType)Component?.GetType().GetProperty("ChartType", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance)?.GetValue(Component);
                }
                set { 
                    // The value is written by property name through SetDesignerValue, not assigned
                    // directly.
                    SetDesignerValue(_chart, "ChartType", value);
                }
            }

            #region fields

            #endregion //fields

            #region data bindings

            #endregion //data bindings

            #region Data Labels and Data Tip
            #endregion //Data Labels and Data Tip

            #region Axis

            #endregion //Axis

            #region Series

            #endregion //Series

            #endregion //Properties

            #region Methods

            public override void AddSeries()
            {
                // The name comes from the current count. With two series present, the new one is
                // "Series 3".
                Series newSeries = _designer.CreateSeries(string.Format("Series {0}", _chart.Series.Count + 1));
                if (newSeries != null)
                {
                    _chart.Series.Add(newSeries);
                    // The new series is selected, the change is raised, and then the panel is
                    // refreshed, in that order.
                    _designer.SelectedSeries = newSeries;
                    _designer.OnComponentChanged();
                    RefreshDesigner(false);
                }
            }

            #region overrides

            /// <summary>
            /// Left empty so that no per-series chart-type item appears on this panel.
            /// </summary>
            protected override void AddSeriesChartTypeItem(DesignerActionItemCollection items)
            {
            }

            protected override void AddChartItems(DesignerActionItemCollection items)
            {
                // The property names passed here are looked up by name on this action list, so
                // each must match one of its public properties or an inherited one.
                items.Add(new DesignerActionPropertyItem("FinancialChartType", DesignStrings.ChartType));
                items.Add(new DesignerActionPropertyItem("Palette", DesignStrings.Palette));
                items.Add(new DesignerActionHeaderItem(DesignStrings.DataBinding));
                items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.DataSource, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("Binding", DesignStrings.BindingY, "Data Binding"));
                items.Add(new DesignerActionPropertyItem("BindingX", DesignStrings.BindingX, "Data Binding"));
                items.Add(new DesignerActionHeaderItem(DesignStrings.Series, "Series"));
                items.Add(new DesignerActionMethodItem(this, "EditSeries", DesignStrings.EditSeries, "Series"));
                items.Add(new DesignerActionMethodItem(this, "AddSeries", DesignStrings.AddSeries, "Series"));
                AddDockAndGroupItems(items, DesignStrings.AxesDataLabelsLegendTitles);
            }

            #endregion //overrides

            #endregion //Methods
        }
        #endregion ** ActionList
    }
}
