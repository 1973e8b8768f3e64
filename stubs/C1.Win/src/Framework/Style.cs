// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): element styles with parent inheritance.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>Gives the brush that fills a rectangle (a plain or a gradient fill).</summary>
    public interface IBrushProvider
    {
        Brush GetBrush(Rectangle bounds);
        /// <summary>The main colour of the fill (for text and glyphs drawn on it).</summary>
        Color GetBrushColor();
        /// <summary>Whether the painter disposes the brush after one use.</summary>
        bool DisposeBrushAfterUse { get; }
    }

    /// <summary>A brush provider for a single solid colour or a fixed brush.</summary>
    public class SolidBrushProvider : IBrushProvider
    {
        private readonly Brush _brush;
        public SolidBrushProvider(Color color) { _brush = new SolidBrush(color); }
        public SolidBrushProvider(Brush brush) { _brush = brush; }
        public Brush GetBrush(Rectangle bounds) => _brush;
        public Color GetBrushColor() => (_brush as SolidBrush)?.Color ?? Color.Empty;
        public bool DisposeBrushAfterUse => false;
    }

    /// <summary>
    /// The look of an element: colours, brushes, font, padding, border, margins and alignment. A value not set on a
    /// style is taken from its parent style, and then from the defaults.
    /// </summary>
    /// <summary>Stand-in: the direction of a background gradient.</summary>
    public enum GradientMode { None, Horizontal, Vertical, VertDD }

    public class Style : IDisposable
    {
        private Style _parent;
        private object _owner;
        private bool _frozen;
        private DynamicStyle _dynamic;

        private Color? _foreColor, _backColor, _borderColor;
        private Brush _borderBrush, _foreBrush;
        private Brush _borderLeft, _borderTop, _borderRight, _borderBottom;
        private IBrushProvider _backBrushProvider;
        private Image _backImage;
        private Thickness? _padding, _border, _margins, _backImagePadding;
        private Corners? _corners;
        private Alignment? _hAlign, _vAlign;
        private Font _font;
        private bool? _fontPadding, _wordWrap, _rightToLeft, _imageAllowFlip, _ellipse;
        private HotkeyPrefix? _hotkeyPrefix;
        private ImageScaling? _backImageScaling;
        private ImageAlignment? _backImageAlignment;
        private Cursor _cursor;
        private Size? _childSpacing;

        public Style() { }

        /// <summary>Creates a style whose unset values come from the given parent.</summary>
        public Style(Style parent) { _parent = parent; _owner = parent?._owner; }

        /// <summary>Creates a style owned by a style set (any object its elements cast back).</summary>
        public Style(object owner) { _owner = owner is Style ? ((Style)owner)._owner : owner; _parent = owner as Style; }

        public event EventHandler StyleChanged;

        public string Name { get; set; }

        /// <summary>Values that apply instead of this style's own while the element is disabled (null: none).</summary>
        public Style Disabled { get; set; }
        /// <summary>Values that apply while the mouse is over the element.</summary>
        public Style Hot { get; set; }
        /// <summary>Values that apply while the element is pressed.</summary>
        public Style Pressed { get; set; }
        /// <summary>Values that apply while the element is pressed with the mouse over it (else Pressed).</summary>
        public Style HotPressed { get; set; }
        public object Owner { get => _owner ?? _parent?.Owner; set => _owner = value; }
        public Style Parent { get => _parent; set { _parent = value; Changed(); } }
        public bool Frozen => _frozen;
        public bool Locked => _frozen;

        /// <summary>The dynamic layer attached by <see cref="Freeze"/>; its values apply on top of this style.</summary>
        public DynamicStyle DefaultStyle => _dynamic;

        /// <summary>Stops further changes and attaches the dynamic layer that elements start from when they paint.</summary>
        public void Freeze(DynamicStyle dynamicStyle)
        {
            _dynamic = dynamicStyle;
            _frozen = true;
        }

        protected void Changed()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Set<T>(ref T field, T value)
        {
            if (_frozen) throw new InvalidOperationException("Style '" + Name + "' is frozen.");
            field = value;
            Changed();
        }

        public Color ForeColor { get => _foreColor ?? _parent?.ForeColor ?? SystemColors.ControlText; set => Set(ref _foreColor, value); }
        public Color BackColor { get => _backColor ?? _parent?.BackColor ?? Color.Empty; set { Set(ref _backColor, value); } }
        public Color BorderColor { get => _borderColor ?? _parent?.BorderColor ?? Color.Empty; set => Set(ref _borderColor, value); }
        public Brush ForeBrush { get => _foreBrush ?? _parent?._foreBrush; set => Set(ref _foreBrush, value); }
        public Brush BorderBrush
        {
            get => _borderBrush ?? _parent?.BorderBrush ?? (BorderColor.IsEmpty ? null : new SolidBrush(BorderColor));
            set => Set(ref _borderBrush, value);
        }
        public IBrushProvider BackBrushProvider
        {
            get => _backBrushProvider ?? _parent?.BackBrushProvider ?? (BackColor.IsEmpty ? null : new SolidBrushProvider(BackColor));
            set => Set(ref _backBrushProvider, value);
        }
        public Brush BackBrush { get => BackBrushProvider?.GetBrush(Rectangle.Empty); set => BackBrushProvider = value == null ? null : new SolidBrushProvider(value); }
        public Image BackImage { get => _backImage ?? _parent?.BackImage; set => Set(ref _backImage, value); }
        public ImageScaling BackImageScaling { get => _backImageScaling ?? _parent?.BackImageScaling ?? ImageScaling.None; set => Set(ref _backImageScaling, value); }
        public ImageAlignment BackImageAlignment { get => _backImageAlignment ?? _parent?.BackImageAlignment ?? ImageAlignment.Center; set => Set(ref _backImageAlignment, value); }
        public Thickness BackImagePadding { get => _backImagePadding ?? _parent?.BackImagePadding ?? Thickness.Empty; set => Set(ref _backImagePadding, value); }
        public ImageScaling ImageScaling { get => BackImageScaling; set => BackImageScaling = value; }
        public ImageAlignment ImageAlignment { get => BackImageAlignment; set => BackImageAlignment = value; }
        public bool BackImageAllowFlip { get => ImageAllowFlip; set => ImageAllowFlip = value; }
        /// <summary>The gradient of the background; this stand-in keeps it and paints the plain back colour.</summary>
        public GradientMode GradientMode { get; set; }
        public bool ImageAllowFlip { get => _imageAllowFlip ?? _parent?.ImageAllowFlip ?? false; set => Set(ref _imageAllowFlip, value); }

        // padding, border and margins are the element's own box: they are not inherited
        public Thickness Padding { get => _padding ?? Thickness.Empty; set => Set(ref _padding, value); }
        public Thickness Border { get => _border ?? Thickness.Empty; set => Set(ref _border, value); }
        public Thickness Margins { get => _margins ?? Thickness.Empty; set => Set(ref _margins, value); }
        public Corners Corners { get => _corners ?? Corners.Empty; set => Set(ref _corners, value); }
        /// <summary>The brush of one side of the border (the border brush where a side has none of its own).</summary>
        public Brush BorderLeft { get => _borderLeft ?? _parent?._borderLeft ?? BorderBrush; set => Set(ref _borderLeft, value); }
        public Brush BorderTop { get => _borderTop ?? _parent?._borderTop ?? BorderBrush; set => Set(ref _borderTop, value); }
        public Brush BorderRight { get => _borderRight ?? _parent?._borderRight ?? BorderBrush; set => Set(ref _borderRight, value); }
        public Brush BorderBottom { get => _borderBottom ?? _parent?._borderBottom ?? BorderBrush; set => Set(ref _borderBottom, value); }
        /// <summary>The margins with left and right swapped when the style is right-to-left.</summary>
        public Thickness MarginsRtl => RightToLeft ? Margins.Mirror() : Margins;
        /// <summary>Padding, border and margins together: what the element adds around its content.</summary>
        public Thickness Extra => Padding + Border + Margins;
        /// <summary>Content size to outer size: adds padding, border and margins.</summary>
        public Size Inflate(Size content) => Extra.Inflate(content);
        public Rectangle Inflate(Rectangle content) => Extra.Inflate(content);
        public Size Inflate(int width, int height) => Inflate(new Size(width, height));
        public int InflateWidth(int width) => width + Extra.Horizontal;
        public int InflateHeight(int height) => height + Extra.Vertical;
        /// <summary>Outer size to content size: takes off padding, border and margins.</summary>
        public Rectangle Deflate(Rectangle outer) => Extra.Deflate(outer);
        public Size Deflate(Size outer) => Extra.Deflate(outer);
        public int DeflateWidth(int width) => Math.Max(0, width - Extra.Horizontal);
        public int DeflateHeight(int height) => Math.Max(0, height - Extra.Vertical);
        /// <summary>Space between children: Width between columns, Height between rows.</summary>
        public Size ChildSpacing { get => _childSpacing ?? Size.Empty; set => Set(ref _childSpacing, value); }

        public Alignment HorizontalAlignment { get => Resolve(_hAlign, s => s._hAlign); set => Set(ref _hAlign, value); }
        public Alignment VerticalAlignment { get => Resolve(_vAlign, s => s._vAlign); set => Set(ref _vAlign, value); }
        public Alignment MarginAlignment { get; set; }

        private Alignment Resolve(Alignment? own, Func<Style, Alignment?> pick)
        {
            for (Style s = this; s != null; s = s._parent)
            {
                Alignment? a = s == this ? own : pick(s);
                if (a.HasValue && a.Value != Alignment.Default) return a.Value;
            }
            return Alignment.Near;
        }

        public Font Font { get => _font ?? _parent?.Font ?? Control.DefaultFont; set => Set(ref _font, value); }
        /// <summary>Whether text keeps the font's own side padding (GDI+ measuring) instead of tight GDI text.</summary>
        public bool FontPadding { get => _fontPadding ?? _parent?.FontPadding ?? false; set => Set(ref _fontPadding, value); }
        public bool WordWrap { get => _wordWrap ?? _parent?.WordWrap ?? true; set => Set(ref _wordWrap, value); }
        public bool Ellipse { get => _ellipse ?? _parent?.Ellipse ?? false; set => Set(ref _ellipse, value); }
        public bool RightToLeft { get => _rightToLeft ?? _parent?.RightToLeft ?? false; set => Set(ref _rightToLeft, value); }
        public HotkeyPrefix HotkeyPrefix { get => _hotkeyPrefix ?? _parent?.HotkeyPrefix ?? HotkeyPrefix.None; set => Set(ref _hotkeyPrefix, value); }
        public Cursor Cursor { get => _cursor ?? _parent?.Cursor; set => Set(ref _cursor, value); }

        /// <summary>Copies every value set on this style into a new, unfrozen style with the same parent and owner.</summary>
        public Style Clone()
        {
            Style s = (Style)MemberwiseClone();
            s._frozen = false;
            s.StyleChanged = null;
            return s;
        }

        /// <summary>Copies the values set on <paramref name="source"/> onto this style.</summary>
        protected void CopyFrom(Style source)
        {
            _parent = source._parent; _owner = source._owner; Name = source.Name;
            _foreColor = source._foreColor; _backColor = source._backColor; _borderColor = source._borderColor;
            _borderBrush = source._borderBrush; _foreBrush = source._foreBrush;
            _borderLeft = source._borderLeft; _borderTop = source._borderTop; _borderRight = source._borderRight; _borderBottom = source._borderBottom; _backBrushProvider = source._backBrushProvider;
            _backImage = source._backImage; _padding = source._padding; _border = source._border; _margins = source._margins;
            _backImagePadding = source._backImagePadding; _corners = source._corners; _hAlign = source._hAlign; _vAlign = source._vAlign;
            _font = source._font; _fontPadding = source._fontPadding; _wordWrap = source._wordWrap; _rightToLeft = source._rightToLeft;
            _imageAllowFlip = source._imageAllowFlip; _ellipse = source._ellipse; _hotkeyPrefix = source._hotkeyPrefix;
            _backImageScaling = source._backImageScaling; _backImageAlignment = source._backImageAlignment; _cursor = source._cursor;
            _childSpacing = source._childSpacing; MarginAlignment = source.MarginAlignment;
        }

        /// <summary>Copies the values set on <paramref name="layer"/> (only those) onto this style.</summary>
        protected void Overlay(Style layer)
        {
            if (layer._foreColor.HasValue) _foreColor = layer._foreColor;
            if (layer._backColor.HasValue) _backColor = layer._backColor;
            if (layer._borderColor.HasValue) _borderColor = layer._borderColor;
            if (layer._borderBrush != null) _borderBrush = layer._borderBrush;
            if (layer._foreBrush != null) _foreBrush = layer._foreBrush;
            if (layer._backBrushProvider != null) _backBrushProvider = layer._backBrushProvider;
            if (layer._backImage != null) _backImage = layer._backImage;
            if (layer._padding.HasValue) _padding = layer._padding;
            if (layer._border.HasValue) _border = layer._border;
            if (layer._margins.HasValue) _margins = layer._margins;
            if (layer._corners.HasValue) _corners = layer._corners;
            if (layer._font != null) _font = layer._font;
        }

        /// <summary>Formatting flags for drawing text in this style.</summary>
        public StringFormat CreateStringFormat()
        {
            StringFormat sf = new StringFormat(FontPadding ? StringFormat.GenericDefault : StringFormat.GenericTypographic);
            sf.HotkeyPrefix = HotkeyPrefix;
            if (!WordWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            if (RightToLeft) sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            if (Ellipse) sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.Alignment = ToStringAlignment(HorizontalAlignment);
            sf.LineAlignment = ToStringAlignment(VerticalAlignment);
            return sf;
        }

        internal static StringAlignment ToStringAlignment(Alignment a)
        {
            return a == Alignment.Center ? StringAlignment.Center : a == Alignment.Far ? StringAlignment.Far : StringAlignment.Near;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// A style worked out for one element as it paints: a copy of its static style (with the dynamic layer the
    /// style was frozen with) that the element and its ancestors may change in their UpdateStyle.
    /// </summary>
    public class DynamicStyle : Style
    {
        /// <summary>A dynamic layer that changes nothing.</summary>
        public static readonly DynamicStyle Empty = new DynamicStyle();

        public DynamicStyle() { }

        /// <summary>Starts from the values of <paramref name="style"/>, then its frozen dynamic layer.</summary>
        public DynamicStyle(Style style)
        {
            if (style == null) return;
            CopyFrom(style);
            Source = style;
            if (style.DefaultStyle != null && style.DefaultStyle != this) Overlay(style.DefaultStyle);
        }

        /// <summary>Starts from <paramref name="style"/> and lays the state style of the element's state on top.</summary>
        public DynamicStyle(Style style, bool enabled, bool hot, bool pressed) : this(style)
        {
            if (style == null) return;
            Style state = !enabled ? style.Disabled
                : pressed && hot && style.HotPressed != null ? style.HotPressed
                : pressed ? style.Pressed
                : hot ? style.Hot : null;
            if (state != null) Overlay(state);
        }

        /// <summary>The static style this one was made from.</summary>
        public Style Source { get; private set; }
    }
}
