/*
 * Builds a ranged histogram series. On every GetValues call it reads the y and x data from the
 * base Series. When an x binding is set, it also collects one text label per source item, read
 * from a DataRowView column or a property found by reflection. All of this goes to a
 * RangedHistogramCalculator, whose labels become x and whose values become y. Bin settings forward
 * to the calculator, whose PropertyChanged invalidates the series. GetXLabels recomputes first and
 * then returns the calculator's bin labels. A data source change resets the calculator before the
 * base handler runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    public class RangedHistogram : Series, IRangedHistogramSeries, IDistributionSeries
    {
        /// <summary>
        /// Owns the bin settings and results; every bin property reads and writes this object.
        /// </summary>
        private RangedHistogramCalculator _calculator;        

        public RangedHistogram()
            : base()
        {            
            _calculator = new RangedHistogramCalculator();
            _calculator.PropertyChanged += (s, e) =>
            {
                Invalidate();
            };
        }

        public override double[] GetValues(int dim)
        {
            // Both dimensions are read, and y is passed as the labels argument and x as the values
            // argument of SetLabels.
            var y = base.GetValues(1);
            var x = base.GetValues(0);            
            // The bins are recomputed on every call, once for each dim asked for.
            SetLabels(y, x);
            if (dim == 0)
            {
                return _calculator.Labels;
            }
            else if (dim == 1)
            {
                return _calculator.Values;
            }
            // Any dim other than 0 or 1 gets null.
            return null;
        }

        void SetLabels(double[] labels, double[] values)
        {
            // Without an x binding the calculator receives null text labels.
            if (!string.IsNullOrEmpty(ActualBindingX))
            {
                List<string> xLabel = null;
                // When ActualItemsSource is null, xLabel stays null and the calculator gets null.
                if (ActualItemsSource != null && !string.IsNullOrEmpty(ActualBindingX))
                {
                    xLabel = new List<string>();
                    IEnumerable ie = ActualItemsSource as IEnumerable;
                    // A source that is only an IListSource, such as a DataTable, is unwrapped to
                    // its list.
                    if (ie == null && ActualItemsSource is IListSource)
                    {
                        ie = ((IListSource)ActualItemsSource).GetList();
                    }
                    // When no list can be obtained, the calculator gets an empty list rather than
                    // null.
                    if (ie != null)
                    {
                        foreach (object o in ie)
                        {
                            object curValue = null;
                            DataRowView dr = o as DataRowView;
                            // DataRowView items are read by column name, and a lookup that throws
                            // yields null and so an empty label.
                            if (dr != null)
                            {
                                try
                                {
                                    curValue = dr[ActualBindingX];
                                }
                                catch
                                {
                                    curValue = null;
                                }
                            }
                            else
                            {
                                // Other items are read through the property named by the binding,
                                // and a missing property yields an empty label.
                                Type t = o.GetType();
                                PropertyInfo prop = t.GetProperty(ActualBindingX);
                                if (prop != null)
                                    curValue = prop.GetValue(o, null);
                            }
                            // int, float and decimal values are turned into double before
                            // formatting. For example, 2.50m becomes "2.5", not "2.50". Other
                            // types, such as long or DateTime, keep their own ToString.
                            if (curValue is Int32 || curValue is Single || curValue is Decimal)
                                curValue = Convert.ToDouble(curValue);
                            // Null becomes "", so the list keeps exactly one entry per source
                            // item.
                            xLabel.Add(curValue == null ? "" : curValue.ToString());
                        }
                    }
                }

                _calculator.Calculate(labels, values, this.GetChartType(),xLabel);
            }
            else
            {
                _calculator.Calculate(labels, values, this.GetChartType(), null);
            }
        }

        protected override void OnDataSourceChanged()
        {
            _calculator.Reset();
            base.OnDataSourceChanged();
        }

        /// <summary>
        /// Returns the ChartType enumeration that represents this type of Series.
        /// </summary>
        /// <returns>A ChartType enumeration value.</returns>
		protected override ChartType? GetChartType()
		{
			return C1.Chart.ChartType.RangedHistogram;
		}

        /// <summary>
        /// Returns the labels of the bins.
        /// </summary> 
        public string[] GetXLabels()
        {
            // The bins are recomputed from the current data first, so the labels match what
            // GetValues would return now.
            SetLabels(base.GetValues(1),base.GetValues(0));
            return _calculator.GetXLabels();
        }

        /// <summary>
        /// Gets or sets the _mode of histogram bin.
        /// </summary>
        [C1Description("RangedHistogram.BinMode", "Gets or sets the _mode of histogram bin.")]
        public HistogramBinning BinMode
        {
            get
            {
                return _calculator.BinMode;
            }
            set
            {
                // None of the bin setters invalidate directly; redrawing depends on the calculator
                // raising PropertyChanged.
                _calculator.BinMode = value;
            }
        }

        /// <summary>
        /// Gets or sets a positive decimal number for the range of a bin.
        /// </summary>
        [C1Description("RangedHistogram.BinWidth", "Gets or sets a positive decimal number for the range of a bin.")]
        public double BinWidth
        {
            get
            {
                return _calculator.IntervalWidth;
            }
            set
            {
                _calculator.IntervalWidth = value;
            }
        }
        /// <summary>
        /// Gets or sets a value to create a bin for all values above it.
        /// </summary>
        [C1Description("RangedHistogram.OverflowBin", "Gets or sets a value to create a bin for all values above it.")]
        public double OverflowBin
        {
            get
            {
                return _calculator.OverflowBin;
            }
            set
            {
                _calculator.OverflowBin = value;
            }
        }
        /// <summary>
        /// Gets or sets a value to create a bin for all values below or equal to it.
        /// </summary>
        [C1Description("RangedHistogram.UnderflowBin", "Gets or sets a value to create a bin for all values below or equal to it.")]
        public double UnderflowBin
        {
            get
            {
                return _calculator.UnderflowBin;
            }
            set
            {
                _calculator.UnderflowBin = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of bins for the histogram, including the overflow and underflow bins.
        /// </summary>
        [C1Description("RangedHistogram.NumberOfBins", "Gets or sets the number of bins for the histogram, including the overflow and underflow bins.")]
        public int NumberOfBins
        {
            get
            {
                return _calculator.NumberOfBins;
            }
            set
            {
                _calculator.NumberOfBins = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the histogram shows the overflow bin.
        /// </summary>
        [C1Description("RangedHistogram.ShowOverflowBin", "Gets or sets whether the histogram shows the overflow bin.")]
        public bool ShowOverflowBin
        {
            get
            {
                return _calculator.ShowOverflowBin;
            }
            set
            {
                _calculator.ShowOverflowBin = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the histogram shows the underflow bin.
        /// </summary>
        [C1Description("RangedHistogram.ShowUnderflowBin", "Gets or sets whether the histogram shows the underflow bin.")]
        public bool ShowUnderflowBin
        {
            get
            {
                return _calculator.ShowUnderflowBin;
            }
            set
            {
                _calculator.ShowUnderflowBin = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the ranged histogram sort descending.
        /// </summary>
        [C1Description("RangedHistogram.SortDescending", "Gets or sets whether the ranged histogram sort descending.")]
        public bool SortDescending
        {
            get
            {
                return _calculator.SortDescending;
            }
            set
            {
                _calculator.SortDescending = value;
            }
        }
    }
}
