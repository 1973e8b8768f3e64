namespace C1.Win.C1Chart {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Event arguments for ShowTooltip event.
    /// </summary>
    public class ShowTooltipEventArgs : EventArgs {
        /// <summary>
        /// The indexes stay -1 when the short constructor is used, so handlers must check for -1
        /// before indexing.
        /// </summary>
        private string text = "";
        private int groupIndex = -1;
        private int seriesIndex = -1;
        private int pointIndex = -1;

        internal ShowTooltipEventArgs(string txt) {
            text = txt;
        }

        internal ShowTooltipEventArgs(string txt, int groupIdx, int serIdx, int ptIdx) {
            text = txt;
            groupIndex = groupIdx;
            seriesIndex = serIdx;
            pointIndex = ptIdx;
        }

        /// <summary>
        /// Tooltip text to show.
        /// </summary>
        [LocalizedDescription("Gets or sets the tooltip text.")]
        public string TooltipText {
            get { return text; }
            // The text is settable so a handler can change what the tooltip shows.
            set { text = value; }
        }

        /// <summary>
        /// The index of the ChartGroup.
        /// </summary>
        [LocalizedDescription("Gets the chart group index.")]
        public int GroupIndex {
            get { return groupIndex; }
        }

        /// <summary>
        /// The index of the ChartDataSeries.
        /// </summary>
        [LocalizedDescription("Gets the data series index.")]
        public int SeriesIndex {
            get { return seriesIndex; }
        }

        /// <summary>
        /// The index of the data point.
        /// </summary>
        [LocalizedDescription("Gets the data point index.")]
        public int PointIndex {
            get { return pointIndex; }
        }
    }
}
