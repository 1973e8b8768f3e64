using System;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// One item of a legend: the shapes its query selects, how they are drawn, and the scales they show at.
    /// </summary>
    public class VectorLayerLegendParameters : VectorLayerParameters
    {
        private LegendQuery _Query;

        public VectorLayerLegendParameters(LegendQuery query)
        {
            if (query == null) throw new ArgumentNullException("query");
            _Query = query;
            Visible = true;
            MinVisibleScale = 0;
            MaxVisibleScale = double.MaxValue;
        }

        public LegendQuery Query
        {
            get { return _Query; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _Query = value;
            }
        }

        public bool Visible { get; set; }

        /// <summary>
        /// Kept out of the legend the user sees (an item the layer draws by itself, such as a
        /// conditional-visibility class); it is still drawn.
        /// </summary>
        public bool Hidden { get; set; }

        public double MinVisibleScale { get; set; }

        public double MaxVisibleScale { get; set; }

        /// <summary>
        /// True when the item shows at the scale.
        /// </summary>
        public bool IsVisibleAtScale(double scale)
        {
            return Visible && scale >= MinVisibleScale && scale <= MaxVisibleScale;
        }

        /// <summary>
        /// A copy with the same query, drawing settings and scales.
        /// </summary>
        public VectorLayerLegendParameters Copy()
        {
            VectorLayerLegendParameters copy = new VectorLayerLegendParameters(_Query);
            VectorLayerParameters target = copy;
            CopyValuesTo(ref target, VectorType.All);
            copy.Visible = Visible;
            copy.MinVisibleScale = MinVisibleScale;
            copy.MaxVisibleScale = MaxVisibleScale;
            return copy;
        }
    }
}
