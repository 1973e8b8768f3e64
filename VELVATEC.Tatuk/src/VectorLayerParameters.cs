using System;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The drawing settings of a vector layer: one set per feature kind, and the labels.
    /// </summary>
    public class VectorLayerParameters
    {
        /// <summary>
        /// The sets live as long as this object; CopyValuesTo writes into them rather than
        /// replacing them.
        /// </summary>
        private readonly PointParameters _Point = new PointParameters();
        private readonly LineParameters _Line = new LineParameters();
        private readonly PolygonParameters _Polygon = new PolygonParameters();
        private readonly LabelParameters _Labels = new LabelParameters();

        public PointParameters Point { get { return _Point; } }

        public LineParameters Line { get { return _Line; } }

        public PolygonParameters Polygon { get { return _Polygon; } }

        public LabelParameters Labels { get { return _Labels; } }

        /// <summary>
        /// Copies the settings of the feature kind, and the labels, into <paramref name="copyTo"/>
        /// (made when null).
        /// </summary>
        public void CopyValuesTo(ref VectorLayerParameters copyTo, VectorType vectorType)
        {
            // By ref, so a null target is replaced and the caller gets the new object.
            if (copyTo == null) copyTo = new VectorLayerParameters();
            switch (vectorType)
            {
                case VectorType.Point:
                    FeatureParameters.CopyValues(Point, copyTo.Point);
                    break;
                case VectorType.Line:
                // Line and Arc share the line settings.
                case VectorType.Arc:
                    FeatureParameters.CopyValues(Line, copyTo.Line);
                    break;
                case VectorType.Polygon:
                // Polygon and Area share the polygon settings.
                case VectorType.Area:
                    FeatureParameters.CopyValues(Polygon, copyTo.Polygon);
                    break;
                // Any other kind copies all three sets.
                default:
                    FeatureParameters.CopyValues(Point, copyTo.Point);
                    FeatureParameters.CopyValues(Line, copyTo.Line);
                    FeatureParameters.CopyValues(Polygon, copyTo.Polygon);
                    break;
            }
            // Labels are copied whatever the kind.
            FeatureParameters.CopyValues(Labels, copyTo.Labels);
        }
    }
}
