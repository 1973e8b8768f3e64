using System;
using System.Drawing;
using System.Xml.Serialization;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    /// <summary>
    /// Event data for drawing one data point symbol of a series.
    /// </summary>
    public class RenderSymbolEventArgs : RenderEventArgs
    {
        /// <summary>
        /// Kept as ISeries so that Item works even when the series is not a Series; the Series
        /// property then returns null.
        /// </summary>
        private ISeries _series;

        /// <summary>
        /// Gets the symbol point in control pixel coordinates.
        /// </summary>
        [C1Description("RenderSymbolEventArgs.Point", "Gets the symbol point in control pixel coordinates.")]
        public PointF Point { get; set; }

        /// <summary>
        /// Gets the data point index.
        /// </summary>
        [C1Description("RenderSymbolEventArgs.Index", "Gets the data point index.")]
        public int Index { get; private set; }

        /// <summary>
        /// Gets the data item.
        /// </summary>
        [C1Description("RenderSymbolEventArgs.Item", "Gets the data item.")]
        public object Item { get { return _series.GetItem(Index); } }

        /// <summary>
        /// Gets the data series.
        /// </summary>
        [C1Description("RenderSymbolEventArgs.Series", "Gets the data series.")]
        public Series Series { get { return _series as Series; } }

        /// <summary>
        /// The index is passed through unchecked, so Item fails only when it is read with an index
        /// the series cannot resolve.
        /// </summary>
        internal RenderSymbolEventArgs(IRenderEngine ar, Series series, int index, PointF pt) : base(ar)
        {
            _series = series;
            Index = index;
            Point = pt;
        }
    }
}
