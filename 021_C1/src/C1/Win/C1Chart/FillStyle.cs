/*
 * Describes how a chart element is filled (solid color, gradient, hatch or tiled image, with an
 * alpha override and an outline) and turns those settings into GDI+ brushes for painting. A
 * property setter acts only when the value actually changes: it drops any cached brush that
 * depends on that value and calls the owner's NotifyChanges so the chart can react. When the owner
 * is a ChartDataSeries or PointStyle, the primary color is read from and written to that owner's
 * LineStyle rather than kept here. Brushes are cached between paint calls and released by Dispose,
 * so GetBrush and GetSolidBrush hand out instances this object still owns.
 */
namespace C1.Win.C1Chart {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Style of color or texture used to fill bars, areas, markers, and region backgrounds.
    /// </summary>
    [TypeConverter(typeof(FillStyleConverter))]
    [Editor(typeof(FillStyleEditor), typeof(UITypeEditor))]
    public class FillStyle : IDisposable {
        private FillTypeEnum _fillType;
        private HatchStyleEnum _hatchStyle;
        private GradientStyleEnum _gradientStyle = GradientStyleEnum.Horizontal;
        /// <summary>
        /// Color.Empty means no primary color; CreateGradientBrush returns null when either color
        /// is empty, so a gradient needs a non-empty Color1 (or owner line color).
        /// </summary>
        private Color _color1 = Color.Empty;
        /// <summary>
        /// White is the baseline ShouldSerializeColor2 compares against, so the two must stay in
        /// step.
        /// </summary>
        private Color _color2 = Color.White;
        private Image _image;
        /// <summary>
        /// Applied by FillColor and FillColor2 only to colors that are fully opaque.
        /// </summary>
        private byte _alpha = 255;
        /// <summary>
        /// Receives NotifyChanges after visible changes and may be null, in which case changes are
        /// stored silently; its runtime type also decides where Color1 lives.
        /// </summary>
        internal iNotifyChanges owner;

        private Color _outlineColor = Color.Empty;
        private int _outlineThickness = 1;

        /// <summary>
        /// Initializes new instance of FillStyle class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public FillStyle() {
        }

        /// <summary>
        /// Initializes instance of FillStyle class using parent reference.
        /// </summary>
        /// <param name="parent">The parent object of the FillStyle.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public FillStyle(iNotifyChanges parent) {
            owner = parent;
        }

        /// <summary>
        /// Frees all resources used in the object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void Dispose() {
            // The image is disposed along with the brushes, so it is treated as owned by this
            // FillStyle; CopyFrom hands the same Image reference to the copy.
            if (_solidBrush != null) {
                _solidBrush.Dispose();
                _solidBrush = null;
            }
            if (_textureBrush != null) {
                _textureBrush.Dispose();
                _textureBrush = null;
            }
            if (_hatchBrush != null) {
                _hatchBrush.Dispose();
                _hatchBrush = null;
            }
            if (_gradientBrush != null) {
                _gradientBrush.Dispose();
                _gradientBrush = null;
            }
            if (_image != null) {
                _image.Dispose();
                _image = null;
            }
        }

        /// <summary>
        /// Drops only the brushes whose colors are fixed when they are built. The solid brush is
        /// left alone because GetSolidBrush rewrites its Color in place on the next call.
        /// </summary>
        private void ResetBrush() {
            if (_textureBrush != null) {
                _textureBrush.Dispose();
                _textureBrush = null;
            }
            if (_hatchBrush != null) {
                _hatchBrush.Dispose();
                _hatchBrush = null;
            }
            if (_gradientBrush != null) {
                _gradientBrush.Dispose();
                _gradientBrush = null;
            }
        }

        internal void NotifyChanges() {
            if (owner != null) {
                owner.NotifyChanges();
            }
        }

        /// <summary>
        /// Copies every setting but neither owner nor the cached brushes, and raises no
        /// NotifyChanges; the Image reference is shared, not cloned.
        /// </summary>
        internal void CopyFrom(FillStyle fillStyle) {
            _alpha = fillStyle._alpha;
            _color1 = fillStyle._color1;
            _color2 = fillStyle._color2;
            _fillType = fillStyle._fillType;
            _gradientStyle = fillStyle._gradientStyle;
            _hatchStyle = fillStyle._hatchStyle;
            _image = fillStyle._image;
            _outlineColor = fillStyle._outlineColor;
            _outlineThickness = fillStyle._outlineThickness;
        }

        /// <summary>
        /// Primary fill color for solid, gradient, or hatch fills.
        /// </summary>
        [LocalizedDescription("Gets or sets the fill color")]
        [RefreshProperties(RefreshProperties.All), XmlAttribute]
        public Color Color1 {
            // For series and point styles the fill color mirrors the line color, so the stored
            // _color1 is ignored on read.
            get {
                if (owner is ChartDataSeries) {
                    return ((ChartDataSeries)owner).LineStyle.Color;
                }
                if (owner is PointStyle) {
                    return ((PointStyle)owner).LineStyle.Color;
                }
                return _color1;
            }
            set {
                // Change detection compares with the stored field; the new value is then pushed
                // into the owner's LineStyle so fill and line keep the same color.
                if (_color1 != value) {
                    _color1 = value;
                    if (owner is ChartDataSeries) {
                        ((ChartDataSeries)owner).LineStyle.Color = value;
                    } else if (owner is PointStyle) {
                        ((PointStyle)owner).LineStyle.Color = value;
                    }
                    // Hatch, gradient and texture brushes built with the old color are discarded;
                    // the solid brush picks up the new color lazily.
                    ResetBrush();
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Returns true if the _color1 should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeColor1() {
            // Serialized only when an owner exists that is neither a ChartDataSeries nor a
            // PointStyle, since for those two the getter returns the owner's line color instead of
            // the field.
            return (owner != null && !(owner is ChartDataSeries) && !(owner is PointStyle));
        }

        /// <summary>
        /// Secondary fill color for gradient or texture fills.
        /// </summary>
        [LocalizedDescription("Gets or sets the second fill color")]
        [RefreshProperties(RefreshProperties.All), XmlAttribute]
        public Color Color2 {
            get { return _color2; }
            set {
                if (_color2 != value) {
                    _color2 = value;
                    ResetBrush();
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Returns true if the _color2 should be serialized.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeColor2() {
            // Serialized only when it differs from the initial White; IsDefault reuses this test.
            return _color2 != Color.White;
        }

        /// <summary>
        /// The color of filled region outlines.
        /// </summary>
        [LocalizedDescription("Gets or sets the color filled region outlines.")]
        [RefreshProperties(RefreshProperties.All), XmlAttribute]
        [DefaultValue(typeof(Color), "")]
        public Color OutlineColor {
            get {
                return _outlineColor;
            }
            set {
                // Outline values are not part of any brush, so no cache is dropped, only a
                // notification is raised.
                if (_outlineColor != value) {
                    _outlineColor = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Resets OutlineColor to default value.
        /// </summary>
        public void ResetOutlineColor() {
            // Writes the field directly, so unlike the property setter it raises no NotifyChanges.
            _outlineColor = Color.Empty;
        }

        /// <summary>
        /// Gets or sets the outline thickness.
        /// </summary>
        [DefaultValue(1), XmlAttribute]
        [LocalizedDescription("Gets or sets the thickness of filled region outlines.")]
        [RefreshProperties(RefreshProperties.All)]
        public int OutlineThickness {
            get {
                return _outlineThickness;
            }
            set {
                if (_outlineThickness != value) {
                    _outlineThickness = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Type of fill to use.
        /// </summary>
        [DefaultValue(FillTypeEnum.SolidColor), XmlAttribute]
        [LocalizedDescription("Gets or sets the fill type")]
        [RefreshProperties(RefreshProperties.All)]
        public FillTypeEnum FillType {
            get { return _fillType; }
            set {
                // No cache is dropped: each fill type has its own brush field and GetBrush chooses
                // by _fillType, so switching back reuses a still-valid brush.
                if (_fillType != value) {
                    _fillType = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Type of gradient to use for gradient fills.
        /// </summary>
        [DefaultValue(GradientStyleEnum.Horizontal), XmlAttribute]
        [LocalizedDescription("Gets or sets the fill gradient style")]
        [RefreshProperties(RefreshProperties.All)]
        public GradientStyleEnum GradientStyle {
            get { return _gradientStyle; }
            set {
                if (_gradientStyle != value) {
                    _gradientStyle = value;
                    // The cached gradient brush is released so no brush built for the old style is
                    // kept.
                    if (_gradientBrush != null) {
                        _gradientBrush.Dispose();
                        _gradientBrush = null;
                    }
                    // A repaint request is sent only when the gradient is actually in use, that is
                    // when FillType is Gradient.
                    if (_fillType == FillTypeEnum.Gradient) {
                        NotifyChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Type of hatch to use for hatch fills.
        /// </summary>
        [DefaultValue(HatchStyleEnum.Horizontal), XmlAttribute]
        [LocalizedDescription("Gets or sets the fill hatch style")]
        [RefreshProperties(RefreshProperties.All)]
        public HatchStyleEnum HatchStyle {
            get { return _hatchStyle; }
            set {
                if (_hatchStyle != value) {
                    _hatchStyle = value;
                    // The hatch pattern is fixed when a HatchBrush is built, so the cached one is
                    // released and rebuilt on demand.
                    if (_hatchBrush != null) {
                        _hatchBrush.Dispose();
                        _hatchBrush = null;
                    }
                    // Notifies only when the hatch is in use, that is when FillType is Hatch.
                    if (_fillType == FillTypeEnum.Hatch) {
                        NotifyChanges();
                    }
                }
            }
        }

        /// <summary>
        /// External bitmap image to use for texture fills.
        /// </summary>
        [LocalizedDescription("Gets or sets the fill image")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public Image Image {
            get { return _image; }
            set {
                if (_image != value) {
                    // The texture brush wraps the old image, so it is released before the
                    // reference changes; the previous Image itself is not disposed here.
                    if (_textureBrush != null) {
                        _textureBrush.Dispose();
                        _textureBrush = null;
                    }
                    _image = value;
                    // Notifies only when the texture is in use, that is when FillType is Texture.
                    if (_fillType == FillTypeEnum.Texture) {
                        NotifyChanges();
                    }
                }
            }
        }

        // 0=transparent, 128=semi, 255=solid
        /// <summary>
        /// Transparency of fill as alpha channel value.
        /// </summary>
        /// <remarks>
        /// An alpha value of 255 represents 0% transparency (completely solid),
        /// while an alpha value of 0 represents 100 percent transparency.
        /// </remarks>
        [DefaultValue((byte)255), XmlAttribute]
        [LocalizedDescription("Gets or sets the fill alpha value (transparency)")]
        [RefreshProperties(RefreshProperties.All)]
        public byte Alpha {
            get { return _alpha; }
            set {
                if (_alpha != value) {
                    _alpha = value;
                    // Alpha feeds FillColor and FillColor2, so every color-dependent brush is
                    // invalidated.
                    ResetBrush();
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// True when every setting except Color1 still holds its initial value: solid fill,
        /// horizontal hatch and gradient styles, no image, alpha 255, empty outline color,
        /// thickness 1 and a white Color2.
        /// </summary>
        internal bool IsDefault {
            get {
                return _fillType == FillTypeEnum.SolidColor && _hatchStyle == HatchStyleEnum.Horizontal
                    && _gradientStyle == GradientStyleEnum.Horizontal
                    && _image == null
                    && _alpha == 255
                    && _outlineColor.IsEmpty
                    && _outlineThickness == 1
                    && !ShouldSerializeColor2();
            }
        }

        /// <summary>
        /// True only when IsDefault holds and Color1 would not be serialized, which means there is
        /// no owner or the owner is a ChartDataSeries or PointStyle.
        /// </summary>
        internal bool IsDefaultWithoutColor1 {
            get { return IsDefault && !ShouldSerializeColor1(); }
        }

        internal Color FillColor { // for fills
            get {
                // Alpha overrides only a fully opaque color; a color carrying its own transparency
                // is returned unchanged. Example: opaque red with Alpha 128 gives
                // ARGB(128,255,0,0), while red at A=100 stays at A=100 whatever Alpha is.
                // Color.Empty has A=0 and comes back as is.
                if (Color1.A != 255 || _alpha == 255) {
                    return Color1;
                } else {
                    return Color.FromArgb(_alpha, Color1);
                }
            }
        }

        internal Color FillColor2 { // for fills
            get {
                // Same alpha rule as FillColor, applied to Color2.
                if (Color2.A != 255 || _alpha == 255) {
                    return Color2;
                } else {
                    return Color.FromArgb(_alpha, Color2);
                }
            }
        }

        // Cache brushes to re-use across Paint operations, to avoid GDI handle leak

        SolidBrush _solidBrush;
        TextureBrush _textureBrush;
        HatchBrush _hatchBrush;
        /// <summary>
        /// Typed as Brush because CreateGradientBrush returns either a LinearGradientBrush or a
        /// PathGradientBrush, or null.
        /// </summary>
        Brush _gradientBrush;

        /// <summary>
        /// Keeps a single SolidBrush and rewrites its Color only when FillColor differs, so
        /// repeated paints create no new GDI+ objects. The returned brush stays owned by this
        /// FillStyle and is reused by later calls.
        /// </summary>
        internal Brush GetSolidBrush() {
            Color color = FillColor;
            if (_solidBrush != null) {
                if (_solidBrush.Color != color) {
                    _solidBrush.Color = color;
                }
            } else {
                _solidBrush = new SolidBrush(color);
            }
            return _solidBrush;
        }

        /// <summary>
        /// Picks the brush for the current fill type and falls back to the solid brush when the
        /// style is NoGradient or None, no image is set, or the texture brush cannot be built. For
        /// a gradient it returns null when rect has zero width or height, or when
        /// CreateGradientBrush returns null.
        /// </summary>
        internal Brush GetBrush(RectangleF rect) {
            Color colorFrom = FillColor;
            Color colorTo = FillColor2;
            switch (_fillType) {
                case FillTypeEnum.Gradient:
                    if (_gradientStyle != GradientStyleEnum.NoGradient) {
                        if (rect.Width == 0 || rect.Height == 0) {
                            return null; // empty size rect
                        }
                        // Gradient brushes depend on rect, so unlike the others they are recreated
                        // on every call, with the previous one disposed first.
                        if (_gradientBrush != null) {
                            _gradientBrush.Dispose();
                        }
                        _gradientBrush = CreateGradientBrush(colorFrom, colorTo, rect, _gradientStyle);
                        return _gradientBrush;
                    }
                    break;

                case FillTypeEnum.Hatch:
                    if (_hatchStyle != HatchStyleEnum.None) {
                        if (_hatchBrush == null) {
                            // Cached until a color, alpha or hatch style change drops it. Color2
                            // becomes the hatch foreground and Color1 the background, and the enum
                            // value is cast straight to the GDI+ HatchStyle.
                            _hatchBrush = new System.Drawing.Drawing2D.HatchBrush(
                                (System.Drawing.Drawing2D.HatchStyle)_hatchStyle, colorTo, colorFrom);
                        }
                        return _hatchBrush;
                    }
                    break;

                case FillTypeEnum.Texture:
                    if (_image != null) {
                        if (_textureBrush == null) {
                            // If TextureBrush construction throws, the exception is swallowed and
                            // the solid brush is used; the field stays null, so the next call
                            // tries again.
                            try {
                                _textureBrush = new TextureBrush(_image, WrapMode.Tile);
                                return _textureBrush;
                            } catch {
                                _textureBrush = null;
                            }
                        } else {
                            return _textureBrush;
                        }
                    }
                    break;
            }
            // Default, or fallback
            return GetSolidBrush();
        }

        /// <summary>
        /// Returns a new brush that the caller owns, or null when no gradient applies.
        /// </summary>
        internal static Brush CreateGradientBrush(Color colorFrom, Color colorTo, RectangleF rect,
            GradientStyleEnum style) {

            PointF frPt = PointF.Empty, toPt = PointF.Empty;
            float midx, midy;
            PathGradientBrush brush = null;

            // Either color empty, or a rect one pixel or less in either direction, yields null;
            // GetBrush passes that null on to its caller.
            if (colorFrom.IsEmpty || colorTo.IsEmpty || rect.Width <= 1 || rect.Height <= 1) {
                return null; // No color or zero dim ==> solid color
            }

            // The four linear styles only set start and end points and break out to the
            // LinearGradientBrush at the end; the path styles return their PathGradientBrush
            // directly.
            switch (style) {
                case GradientStyleEnum.Horizontal:
                    frPt.X = rect.Left; frPt.Y = rect.Top;
                    toPt.X = rect.Right; toPt.Y = rect.Top;
                    break;

                case GradientStyleEnum.Vertical:
                    frPt.X = rect.Left; frPt.Y = rect.Top;
                    toPt.X = rect.Left; toPt.Y = rect.Bottom;
                    break;

                case GradientStyleEnum.Diagonal:
                    // Diagonal runs from the bottom-left corner up to the top-right; DiagonalBack
                    // below runs from top-left to bottom-right.
                    frPt.X = rect.Left; frPt.Y = rect.Bottom;
                    toPt.X = rect.Right; toPt.Y = rect.Top;
                    break;

                case GradientStyleEnum.DiagonalBack:
                    frPt.X = rect.Left; frPt.Y = rect.Top;
                    toPt.X = rect.Right; toPt.Y = rect.Bottom;
                    break;

                case GradientStyleEnum.Radial: // from center to surround
                    midx = (rect.Left + rect.Right) * 0.5f;
                    midy = (rect.Top + rect.Bottom) * 0.5f;
                    System.Drawing.Drawing2D.GraphicsPath path =
                        new System.Drawing.Drawing2D.GraphicsPath();
                    // The ellipse keeps the rect's aspect ratio and passes through its corners: rx
                    // works out to sqrt(2)*width/2 and ry to sqrt(2)*height/2, plus 1 to cover
                    // truncation by the int cast. Example: a 100x50 rect gives aspc 4, rx =
                    // (int)sqrt(2500+2500)+1 = 71 and ry = (int)sqrt(625+625)+1 = 36, so the whole
                    // rect lies inside the ellipse.
                    double aspc = (double)rect.Width / rect.Height;
                    aspc *= aspc;
                    double w2 = rect.Width * 0.5;
                    w2 *= w2;
                    double h2 = rect.Height * 0.5;
                    h2 *= h2;
                    int rx = (int)Math.Sqrt(w2 + aspc * h2) + 1;
                    int ry = (int)Math.Sqrt(w2 / aspc + h2) + 1;
                    path.AddEllipse(midx - rx, midy - ry, rx * 2, ry * 2);
                    brush = new PathGradientBrush(path);
                    brush.CenterPoint = new PointF(midx, midy);
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorTo };
                    return brush;

                case GradientStyleEnum.FromCenter: // center to all around
                    // All four corners get colorTo and the explicit center point gets colorFrom.
                    brush = new PathGradientBrush(new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(rect.Right, rect.Bottom),
                        new PointF(rect.Right, rect.Top)
                    });
                    brush.CenterPoint = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorTo, colorTo, colorTo, colorTo };
                    return brush;

                case GradientStyleEnum.VerticalCenter: // reversed middle gradient across the height
                    midy = (rect.Top + rect.Bottom) * 0.5f;
                    // Extra vertices at the middle of the left and right edges take colorFrom
                    // while the corners take colorTo, so colorFrom spans the horizontal midline
                    // and fades to colorTo toward the top and bottom edges.
                    brush = new PathGradientBrush(new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left, midy),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(rect.Right, rect.Bottom),
                        new PointF(rect.Right, midy),
                        new PointF(rect.Right, rect.Top)
                    });
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorTo, colorFrom, colorTo,
                                                         colorTo, colorFrom, colorTo };
                    return brush;

                case GradientStyleEnum.HorizontalCenter: // middle gradient across the width
                    midx = (rect.Left + rect.Right) * 0.5f;
                    // Extra vertices at the middle of the bottom and top edges take colorFrom, so
                    // colorFrom spans the vertical midline and fades to colorTo toward the left
                    // and right edges.
                    brush = new PathGradientBrush(new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(midx, rect.Bottom),
                        new PointF(rect.Right, rect.Bottom),
                        new PointF(rect.Right, rect.Top),
                        new PointF(midx, rect.Top)
                    });
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorTo, colorTo, colorFrom,
                                                         colorTo, colorTo, colorFrom };
                    return brush;

                case GradientStyleEnum.DiagonalCenter: // diagonally across from center
                    // Vertices run top-left, bottom-left, bottom-right, top-right, so colorFrom
                    // lands on the top-left and bottom-right corners and colorTo on the other two.
                    brush = new PathGradientBrush(new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(rect.Right, rect.Bottom),
                        new PointF(rect.Right, rect.Top)
                    });
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorFrom, colorTo, colorFrom, colorTo };
                    return brush;

                case GradientStyleEnum.DiagonalBackCenter: // other way from center
                    // Same vertex order with the colors swapped: colorFrom on bottom-left and
                    // top-right.
                    brush = new PathGradientBrush(new PointF[] {
                        new PointF(rect.Left, rect.Top),
                        new PointF(rect.Left, rect.Bottom),
                        new PointF(rect.Right, rect.Bottom),
                        new PointF(rect.Right, rect.Top)
                    });
                    brush.CenterColor = colorFrom;
                    brush.SurroundColors = new Color[] { colorTo, colorFrom, colorTo, colorFrom };
                    return brush;

                // NoGradient and any other unlisted value give null.
                default:
                    return null;
            }
            // linear gradient
            return new LinearGradientBrush(frPt, toPt, colorFrom, colorTo);
        }
    }
}
