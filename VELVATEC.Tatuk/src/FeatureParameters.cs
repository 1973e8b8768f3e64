using System;
using System.Drawing;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The drawing settings that every feature kind shares: fill colour and pattern, and the outline.
    /// </summary>
    public class FeatureParameters
    {
        private Color _Color = Color.Black;
        private Color _OutlineColor = Color.Black;

        public FeatureParameters()
        {
            Pattern = Pattern.Solid;
            OutlinePattern = Pattern.Solid;
            OutlineStyle = LineStyle.Solid;
            OutlineWidth = 1;
        }

        public Color Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        /// <summary>
        /// The fill colour as an OLE colour value.
        /// </summary>
        public int ColorOle
        {
            get { return ColorTranslator.ToOle(_Color); }
            set { _Color = ColorTranslator.FromOle(value); }
        }

        public Pattern Pattern { get; set; }

        public Color OutlineColor
        {
            get { return _OutlineColor; }
            set { _OutlineColor = value; }
        }

        /// <summary>
        /// The outline colour as an OLE colour value.
        /// </summary>
        public int OutlineColorOle
        {
            get { return ColorTranslator.ToOle(_OutlineColor); }
            set { _OutlineColor = ColorTranslator.FromOle(value); }
        }

        public Pattern OutlinePattern { get; set; }

        public LineStyle OutlineStyle { get; set; }

        public int OutlineWidth { get; set; }

        /// <summary>
        /// Copies the shared settings, and those of the kind when both sides are of the same kind.
        /// </summary>
        public static void CopyValues(FeatureParameters copyFrom, FeatureParameters copyTo)
        {
            if (copyFrom == null) throw new ArgumentNullException("copyFrom");
            if (copyTo == null) throw new ArgumentNullException("copyTo");
            copyFrom.CopyValuesTo(copyTo);
        }

        protected virtual void CopyValuesTo(FeatureParameters copyTo)
        {
            copyTo.Color = Color;
            copyTo.Pattern = Pattern;
            copyTo.OutlineColor = OutlineColor;
            copyTo.OutlinePattern = OutlinePattern;
            copyTo.OutlineStyle = OutlineStyle;
            copyTo.OutlineWidth = OutlineWidth;
        }
    }

    /// <summary>
    /// How the points of a layer are drawn.
    /// </summary>
    public class PointParameters : FeatureParameters
    {
        public PointParameters()
        {
            Style = PointStyle.Circle;
            Size = 1;
        }

        public PointStyle Style { get; set; }

        public int Size { get; set; }

        /// <summary>
        /// The symbol drawn for a point, or null for the plain marker.
        /// </summary>
        public DRAROVEL_SymbolAbstract Symbol { get; set; }

        protected override void CopyValuesTo(FeatureParameters copyTo)
        {
            base.CopyValuesTo(copyTo);
            PointParameters point = copyTo as PointParameters;
            if (point != null)
            {
                point.Style = Style;
                point.Size = Size;
                point.Symbol = Symbol;
            }
        }
    }

    /// <summary>
    /// How the lines of a layer are drawn.
    /// </summary>
    public class LineParameters : FeatureParameters
    {
        public LineParameters()
        {
            Style = LineStyle.Solid;
            Width = 1;
        }

        public LineStyle Style { get; set; }

        public int Width { get; set; }

        protected override void CopyValuesTo(FeatureParameters copyTo)
        {
            base.CopyValuesTo(copyTo);
            LineParameters line = copyTo as LineParameters;
            if (line != null)
            {
                line.Style = Style;
                line.Width = Width;
            }
        }
    }

    /// <summary>
    /// How the polygons of a layer are drawn.
    /// </summary>
    public class PolygonParameters : FeatureParameters
    {
    }

    /// <summary>
    /// How the labels of a layer are drawn.
    /// </summary>
    public class LabelParameters : FeatureParameters
    {
        private Color _FontColor = Color.Black;

        public LabelParameters()
        {
            Font = new Font("Arial", 8.0F);
            Allocator = true;
            Position = DRAROVEL_LabelPosition.UpRight;
        }

        public bool Visible { get; set; }

        public string Field { get; set; }

        public Font Font { get; set; }

        public Color FontColor
        {
            get { return _FontColor; }
            set { _FontColor = value; }
        }

        public int FontColorOle
        {
            get { return ColorTranslator.ToOle(_FontColor); }
            set { _FontColor = ColorTranslator.FromOle(value); }
        }

        public bool Allocator { get; set; }

        public bool Duplicates { get; set; }

        public DRAROVEL_LabelAlignment Alignment { get; set; }

        public DRAROVEL_LabelPosition Position { get; set; }

        public int Width { get; set; }

        protected override void CopyValuesTo(FeatureParameters copyTo)
        {
            base.CopyValuesTo(copyTo);
            LabelParameters labels = copyTo as LabelParameters;
            if (labels != null)
            {
                labels.Visible = Visible;
                labels.Field = Field;
                labels.Font = Font;
                labels.FontColor = FontColor;
                labels.Allocator = Allocator;
                labels.Duplicates = Duplicates;
                labels.Alignment = Alignment;
                labels.Position = Position;
                labels.Width = Width;
            }
        }
    }
}
