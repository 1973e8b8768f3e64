using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{    
    /// <summary>
    /// Represents a PlotArea.
    /// </summary>
    public class PlotArea : IPlotArea
    {              
        /// <summary>
        /// Gets or sets the Column index of PlotArea.
        /// </summary>
        [C1Description("PlotArea.Column", "Gets or sets the column index of plot area.")]
        public int Column
        {
            get
            {
                return _column;
            }
            set
            {
                if (_column != value)
                {
                    _column = value;                   
                }
            }
        }          
        
        /// <summary>
        /// Gets or sets the Row index of PlotArea.
        /// </summary>
        [C1Description("PlotArea.Row", "Gets or sets the row index of plot area.")]
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                if (_row != value)
                {
                    _row = value;                    
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of PlotArea.
        /// </summary>
        [C1Description("PlotArea.Name", "Gets or sets the name of the plot area.")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of PlotArea.
        /// </summary>
        [C1Description("PlotArea.Width", "Gets or sets the width of plot area.")]
        public GridLength Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }
        /// <summary>
        /// Gets or sets the height of PlotArea.
        /// </summary>
        [C1Description("PlotArea.Height", "Gets or sets the height of plot area.")]
        public GridLength Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Set and read through the interface; nothing in this class computes it.
        /// </summary>
        _Rect IPlotArea.Rect { get; set; }

        private int _column;
        private int _row;
        private string _name;
        private GridLength _width = GridLength.Auto;
        private GridLength _height = GridLength.Auto;
    }
}
