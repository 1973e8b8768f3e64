using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using C1.Win.Chart.Localization;
using C1.Chart;

namespace C1.Chart
{
    #region FinItem

    /// <summary>
    /// Represents a financial data item with X, Open, Close, High and Low values.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FinItem 
    {
        /// <summary>
        /// Gets or sets X property.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Gets or sets Open property.
        /// </summary>
        public double Open { get; set; }

        /// <summary>
        /// Gets or sets Close property.
        /// </summary>
        public double Close { get; set; }

        /// <summary>
        /// Gets or sets High property.
        /// </summary>
        public double High { get; set; }

        /// <summary>
        /// Gets or sets Low property.
        /// </summary>
        public double Low { get; set; }
    }
    #endregion
}
