using System;
using System.Drawing;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// Hands a changed setting of <see cref="VectorParameters"/> on to the kernel layer (labels when
        /// <paramref name="kind"/> is None), and tells the listeners.
        /// </summary>
        protected virtual void OnVectorParametersChanged(VectorType kind)
        {
            // Read once. Without a kernel layer nothing is handed on, but listeners are still
            // told.
            DRAROVEL_LayerVector layer = VectorLayer;
            if (layer != null)
            {
                DRAROVEL_ParamsSectionVector kernel = layer.Params;
                switch (kind)
                {
                    case VectorType.Point:
                        ApplyFeature(_VectorParameters.Point, kernel.Marker);
                        kernel.Marker.Size = _VectorParameters.Point.Size;
                        // Only the circle styles set the kernel style; any other point style
                        // leaves the kernel's marker style as it was. A null symbol likewise
                        // leaves the kernel's symbol unchanged.
                        if (_VectorParameters.Point.Style == PointStyle.Circle || _VectorParameters.Point.Style == PointStyle.SolidCircle)
                        {
                            kernel.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                        }
                        if (_VectorParameters.Point.Symbol != null) kernel.Marker.Symbol = _VectorParameters.Point.Symbol;
                        break;
                    case VectorType.Line:
                        ApplyFeature(_VectorParameters.Line, kernel.Line);
                        kernel.Line.Width = _VectorParameters.Line.Width;
                        ApplyPenStyle(_VectorParameters.Line.Style, s => kernel.Line.Style = s);
                        break;
                    case VectorType.Polygon:
                        ApplyFeature(_VectorParameters.Polygon, kernel.Area);
                        break;
                    // Any kind not named above comes here and updates the labels.
                    default:
                        LabelParameters labels = _VectorParameters.Labels;
                        kernel.Labels.Visible = labels.Visible;
                        // The kernel gets an empty string, never null, when no field is set.
                        kernel.Labels.Field = labels.Field ?? string.Empty;
                        kernel.Labels.Allocator = labels.Allocator;
                        kernel.Labels.Duplicates = labels.Duplicates;
                        kernel.Labels.Alignment = labels.Alignment;
                        kernel.Labels.Position = labels.Position;
                        kernel.Labels.Color = ToKernel(labels.Color);
                        kernel.Labels.FontColor = ToKernel(labels.FontColor);
                        if (labels.Font != null)
                        {
                            kernel.Labels.FontName = labels.Font.Name;
                            // Rounded to the nearest whole point, with halves going to even: 8.5
                            // pt becomes 8 and 9.5 pt becomes 10.
                            kernel.Labels.FontSize = (int)Math.Round(labels.Font.SizeInPoints);
                        }
                        // Zero keeps the kernel's current width.
                        if (labels.Width != 0) kernel.Labels.Width = labels.Width;
                        break;
                }
            }
            OnPropertyChanged("VectorParameters");
        }

        private static void ApplyFeature(FeatureParameters from, DRAROVEL_ParamsFeature to)
        {
            to.Color = ToKernel(from.Color);
            to.OutlineColor = ToKernel(from.OutlineColor);
            to.OutlineWidth = from.OutlineWidth;
            ApplyBrush(from.Pattern, s => to.Pattern = s);
            ApplyBrush(from.OutlinePattern, s => to.OutlinePattern = s);
            ApplyPenStyle(from.OutlineStyle, s => to.OutlineStyle = s);
        }

        /// <summary>
        /// Sets the kernel's brush for the patterns it has a like of; the others leave it as it is.
        /// </summary>
        private static void ApplyBrush(Pattern pattern, Action<DRAROVEL_BrushStyle> set)
        {
            // Default counts as Solid. Patterns with no case here leave the kernel's setting as it
            // was rather than resetting it.
            switch (pattern)
            {
                case Pattern.Default:
                case Pattern.Solid: set(DRAROVEL_BrushStyle.Solid); break;
                case Pattern.Hollow: set(DRAROVEL_BrushStyle.Clear); break;
                case Pattern.Diagonal: set(DRAROVEL_BrushStyle.FDiagonal); break;
            }
        }

        private static void ApplyPenStyle(LineStyle style, Action<DRAROVEL_PenStyle> set)
        {
            // Default counts as Solid. Other styles leave the kernel's pen style as it was.
            switch (style)
            {
                case LineStyle.Default:
                case LineStyle.Solid: set(DRAROVEL_PenStyle.Solid); break;
                case LineStyle.Dash: set(DRAROVEL_PenStyle.Dash); break;
            }
        }

        private static DRAROVEL_Color ToKernel(Color color)
        {
            // Alpha is kept here, unlike in the OLE colour properties.
            return DRAROVEL_Color.FromARGB(color.A, color.R, color.G, color.B);
        }
    }
}
