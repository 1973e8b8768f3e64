using System;
using System.Drawing;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A legend item as the legend window lists it: its label, its colour and how it is drawn.
    /// </summary>
    public class LegendItemInfo
    {
        private readonly VectorLayerLegendParameters _Item;
        private readonly VectorType _VectorType;

        public LegendItemInfo(VectorLayerLegendParameters item, VectorType vectorType)
        {
            if (item == null) throw new ArgumentNullException("item");
            _Item = item;
            _VectorType = vectorType;
        }

        public VectorLayerLegendParameters Item { get { return _Item; } }

        public string Label
        {
            // Empty when the query has no minimum value.
            get { return _Item.Query.ToString(); }
        }

        public Color Color
        {
            get { return Feature.Color; }
        }

        /// <summary>
        /// How the item is drawn, in words.
        /// </summary>
        public string Properties
        {
            get
            {
                // This must stay in step with Feature below. Line and Arc share the line settings,
                // and every other type, All included, falls to the polygon ones.
                switch (_VectorType)
                {
                    case VectorType.Point:
                        return string.Format("{0}, size {1}", _Item.Point.Style, _Item.Point.Size);
                    case VectorType.Line:
                    case VectorType.Arc:
                        return string.Format("{0}, width {1}", _Item.Line.Style, _Item.Line.Width);
                    default:
                        return string.Format("{0}, outline {1}", _Item.Polygon.Pattern, _Item.Polygon.OutlineWidth);
                }
            }
        }

        private FeatureParameters Feature
        {
            get
            {
                switch (_VectorType)
                {
                    case VectorType.Point: return _Item.Point;
                    case VectorType.Line:
                    case VectorType.Arc: return _Item.Line;
                    default: return _Item.Polygon;
                }
            }
        }
    }
}
