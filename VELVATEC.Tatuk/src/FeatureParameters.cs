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
        /// <summary>
        /// The fill and the outline both start black, and the constructor sets the rest of the
        /// defaults.
        /// </summary>
        private Color _Color = Color.Black;
        private Color _OutlineColor = Color.Black;

        /// <summary>
        /// A new instance draws a solid fill and a solid, one-pixel outline. These assignments go
        /// through the setters, but no handler can be attached yet, so nothing is raised.
        /// </summary>
        public FeatureParameters()
        {
            Pattern = Pattern.Solid;
            OutlinePattern = Pattern.Solid;
            OutlineStyle = LineStyle.Solid;
            OutlineWidth = 1;
        }

        /// <summary>
        /// Raised when a setting changed.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Every setter calls this even when the value is unchanged, so listeners must cope with
        /// repeated notices. The handler is read into a local once, so an unsubscribe between the
        /// check and the call cannot leave it null.
        /// </summary>
        protected void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public Color Color
        {
            get { return _Color; }
            set { _Color = value; OnChanged(); }
        }

        /// <summary>
        /// The fill colour as an OLE colour value.
        /// </summary>
        public int ColorOle
        {
            // OLE colours carry no alpha and store red in the low byte. A half-transparent pure
            // red reads back as 255 (0x0000FF), and assigning a value gives an opaque colour.
            // Known system colours map to OLE system colour values instead.
            get { return ColorTranslator.ToOle(_Color); }
            set { _Color = ColorTranslator.FromOle(value); OnChanged(); }
        }

        private Pattern _Pattern;

        public Pattern Pattern
        {
            get { return _Pattern; }
            set { _Pattern = value; OnChanged(); }
        }

        public Color OutlineColor
        {
            get { return _OutlineColor; }
            set { _OutlineColor = value; OnChanged(); }
        }

        /// <summary>
        /// The outline colour as an OLE colour value.
        /// </summary>
        public int OutlineColorOle
        {
            get { return ColorTranslator.ToOle(_OutlineColor); }
            set { _OutlineColor = ColorTranslator.FromOle(value); OnChanged(); }
        }

        private Pattern _OutlinePattern;

        public Pattern OutlinePattern
        {
            get { return _OutlinePattern; }
            set { _OutlinePattern = value; OnChanged(); }
        }

        private LineStyle _OutlineStyle;

        public LineStyle OutlineStyle
        {
            get { return _OutlineStyle; }
            set { _OutlineStyle = value; OnChanged(); }
        }

        private int _OutlineWidth;

        public int OutlineWidth
        {
            get { return _OutlineWidth; }
            set { _OutlineWidth = value; OnChanged(); }
        }

        /// <summary>
        /// Copies the shared settings, and those of the kind when both sides are of the same kind.
        /// </summary>
        public static void CopyValues(FeatureParameters copyFrom, FeatureParameters copyTo)
        {
            // Both are checked here because the virtual copy runs on copyFrom and writes into
            // copyTo.
            if (copyFrom == null) throw new ArgumentNullException("copyFrom");
            if (copyTo == null) throw new ArgumentNullException("copyTo");
            // This dispatches on copyFrom's type. A derived source copies its own settings only
            // when copyTo is of its kind; otherwise only the shared ones arrive.
            copyFrom.CopyValuesTo(copyTo);
        }

        /// <summary>
        /// Each assignment goes through a setter, so a copy raises Changed on copyTo once per
        /// setting, six times here before any derived settings. Overrides call this first and then
        /// add their own.
        /// </summary>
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
        /// <summary>
        /// Points default to a circle of size 1 with no symbol.
        /// </summary>
        public PointParameters()
        {
            Style = PointStyle.Circle;
            Size = 1;
        }

        private PointStyle _Style;

        public PointStyle Style
        {
            get { return _Style; }
            set { _Style = value; OnChanged(); }
        }

        private int _Size;

        public int Size
        {
            get { return _Size; }
            set { _Size = value; OnChanged(); }
        }

        /// <summary>
        /// The symbol drawn for a point, or null for the plain marker.
        /// </summary>
        private DRAROVEL_SymbolAbstract _Symbol;

        public DRAROVEL_SymbolAbstract Symbol
        {
            get { return _Symbol; }
            set { _Symbol = value; OnChanged(); }
        }

        /// <summary>
        /// The cast decides what is copied. A target of another kind gets only the shared settings.
        /// The symbol is a reference, so both sides then hold the same object.
        /// </summary>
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

        private LineStyle _Style;

        public LineStyle Style
        {
            get { return _Style; }
            set { _Style = value; OnChanged(); }
        }

        private int _Width;

        public int Width
        {
            get { return _Width; }
            set { _Width = value; OnChanged(); }
        }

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
            // Each instance gets its own Font object. Labels start hidden, with no field set.
            Font = new Font("Arial", 8.0F);
            Allocator = true;
            Position = DRAROVEL_LabelPosition.UpRight;
        }

        private bool _Visible;

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; OnChanged(); }
        }

        private string _Field;

        public string Field
        {
            get { return _Field; }
            set { _Field = value; OnChanged(); }
        }

        private Font _Font;

        public Font Font
        {
            get { return _Font; }
            set { _Font = value; OnChanged(); }
        }

        public Color FontColor
        {
            get { return _FontColor; }
            set { _FontColor = value; OnChanged(); }
        }

        public int FontColorOle
        {
            get { return ColorTranslator.ToOle(_FontColor); }
            set { _FontColor = ColorTranslator.FromOle(value); OnChanged(); }
        }

        private bool _Allocator;

        public bool Allocator
        {
            get { return _Allocator; }
            set { _Allocator = value; OnChanged(); }
        }

        private bool _Duplicates;

        public bool Duplicates
        {
            get { return _Duplicates; }
            set { _Duplicates = value; OnChanged(); }
        }

        private DRAROVEL_LabelAlignment _Alignment;

        public DRAROVEL_LabelAlignment Alignment
        {
            get { return _Alignment; }
            set { _Alignment = value; OnChanged(); }
        }

        private DRAROVEL_LabelPosition _Position;

        public DRAROVEL_LabelPosition Position
        {
            get { return _Position; }
            set { _Position = value; OnChanged(); }
        }

        private int _Width;

        public int Width
        {
            get { return _Width; }
            set { _Width = value; OnChanged(); }
        }

        protected override void CopyValuesTo(FeatureParameters copyTo)
        {
            base.CopyValuesTo(copyTo);
            LabelParameters labels = copyTo as LabelParameters;
            if (labels != null)
            {
                labels.Visible = Visible;
                labels.Field = Field;
                // After the copy, both parameter sets hold the same Font instance.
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
