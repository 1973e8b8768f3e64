/*
 * Draws a map scale bar for a WPF panel, linked to a viewer whose current scale it shows. Each
 * property setter stores its value and calls updateImage. updateImage replays OnRender into a
 * cached visual host. OnRender calls DrawBmp, which wraps drawScale. drawScale renders the bar and
 * label off-screen with the library renderer into a GDI+ bitmap, and the bitmap is then copied
 * into a WriteableBitmap. The host is built only on the first SizeChanged after construction;
 * until then, nothing is drawn outside design mode. The control subscribes to its viewer and
 * redraws when the viewer reports a redraw.
 */
namespace LorlaRel.RENNORIX.WPF
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using System.Runtime.InteropServices;

    using LorlaRel.RTL;
    using System.Text;

    /// <summary>
    /// Visual control for displaying map scale.
    /// </summary>
    [Description("Visual control for displaying map scale.")]
    public class DRAROVEL_ControlScale :
        System.Windows.Controls.Panel, IGIS_Subscribe, IGIS_PrintableControl

    {

        #region private

            // internal structure
            internal struct TScaleInfo
            {
                /// <summary>
                /// Current scale.
                /// </summary>
                public double scale;

                /// <summary>
                /// Pixel per inch.
                /// </summary>
                public int ppi;

                /// <summary>
                /// Units.
                /// </summary>
                public DRAROVEL_CSUnits ount;

                /// <summary>
                /// Class instance.
                /// </summary>
                public DRAROVEL_ControlScale vd;
            }

            /// <summary>
            /// Viewer whose scale, PPI, font scale, renderer and background color feed the drawing;
            /// null until assigned through fset_GIS_Viewer.
            /// </summary>
            internal DRAROVEL_ViewerWnd viewer = null;
            internal bool glow;
            /// <summary>
            /// Number of alternating bar segments; fset_Dividers never stores less than 1, and
            /// doCreate sets 5.
            /// </summary>
            internal int dividers;
            internal SolidColorBrush dividerColor1;
            internal SolidColorBrush dividerColor2;
            /// <summary>
            /// Unit the label is measured in; a setter given null or an unknown code falls back to
            /// one of two codes chosen by GisIsMetricSystem.
            /// </summary>
            internal DRAROVEL_CSUnits units;
            /// <summary>
            /// EPSG code of an explicitly chosen unit, or 0 when units came from the
            /// metric/imperial fallback.
            /// </summary>
            internal int unitsEPSG;
            internal FontFamily fontFamily;
            internal double fontSize;
            internal FontStyle fontStyle;
            internal FontWeight fontWeight;
            internal SolidColorBrush foreground;
            internal string internalName = "";
            /// <summary>
            /// Cached visual host that receives the rendered drawing; while it is null, updateImage
            /// does nothing and OnRender returns early outside design mode.
            /// </summary>
            internal object imageSurface = null;
            /// <summary>
            /// Set true by the constructor so that the first SizeChanged builds the surface;
            /// prepareSurface resets it so the surface is created once.
            /// </summary>
            internal bool firstTime = false;
            /// <summary>
            /// Assign LorlaRel Viewer (LorlaRel.RENNORIX.DRAROVEL_ViewerWnd).
            /// </summary>
            protected internal void fset_GIS_Viewer( DRAROVEL_ViewerWnd _value )
            {
                // Reassigning the same viewer is ignored, which avoids subscribing twice.
                if ( viewer == _value )
                  return ;
                // The old viewer is unsubscribed first, so that its events no longer reach
                // SubscribedEvent on this control.
                if ( viewer != null )
                  viewer.UnSubscribe( this as IGIS_Subscribe ) ;
                viewer = _value ;
                // Subscribing makes the viewer call SubscribedEvent, which is how redraws and
                // viewer release reach this control.
                if ( viewer != null )
                  viewer.Subscribe( this as IGIS_Subscribe ) ;
                updateImage( ) ;
            }

            /// <summary>
            /// Glow flag.
            /// </summary>
            protected internal void fset_Glow(bool _value)
            {
                if (glow == _value)
                    return;

                glow = _value;
                updateImage();
            }


            /// <summary>
            /// Number of Dividers.
            /// </summary>
            protected internal void fset_Dividers(int _value)
            {
                // An unchanged value skips the redraw.
                if (dividers == _value)
                    return;

                // Values below 1 are stored as 1, so the divider width computed in drawScale never
                // divides by zero.
                if (_value < 1) dividers = 1;
                else
                    if (_value > 100) dividers = 50;
                else
                    dividers = _value;

                updateImage();
            }

            /// <summary>
            /// DividerColor1.
            /// </summary>
            protected internal void fset_DividerColor1(SolidColorBrush _value)
            {
                if (_value == null)
                    return;

                // Brushes are compared by Color, so a new brush with the same color is ignored;
                // this relies on dividerColor1 never being null, which doCreate and the null check
                // above ensure.
                if (dividerColor1.Color == _value.Color)
                    return;

                dividerColor1 = _value;
                updateImage();
            }

            /// <summary>
            /// DividerColor2.
            /// </summary>
            protected internal void fset_DividerColor2(SolidColorBrush _value)
            {
                if (_value == null)
                    return;

                // Same color comparison as DividerColor1; a brush with an equal color does not
                // trigger a redraw.
                if (dividerColor2.Color == _value.Color)
                    return;

                dividerColor2 = _value;
                updateImage();
            }

        /// <summary>
            /// Distance units.
            /// </summary>
            protected internal DRAROVEL_CSUnits fget_Units()
            {
                return units;
            }

            /// <summary>
            /// Distance units.
            /// </summary>
            protected internal void fset_Units(DRAROVEL_CSUnits _value)
            {
                // A non-null unit is taken as an explicit choice, and its EPSG code is remembered.
                if (_value != null)
                {
                    units = _value;
                    unitsEPSG = _value.EPSG;
                }
                else
                {
                    // On null, the default unit depends on the system measurement setting, and
                    // unitsEPSG is set to 0 to mark it as a fallback.
                    if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem())
                        units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904201);
                    else
                        units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904202);

                    unitsEPSG = 0;
                }

                updateImage();
            }

            /// <summary>
            /// Units EPSG num.
            /// </summary>
            protected internal int fget_UnitsEPSG()
            {
                return unitsEPSG;
            }

            /// <summary>
            /// Units EPSG num.
            /// </summary>
            protected internal void fset_UnitsEPSG(int _value)
            {
                // The code is resolved through the global units list; an unknown code leads to the
                // same fallback as fset_Units(null).
                DRAROVEL_CSUnits u = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(_value);

                if (u != null)
                {
                    units = u;
                    unitsEPSG = u.EPSG;
                }
                else
                {
                    if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem())
                        units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904201);
                    else
                        units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904202);

                    unitsEPSG = 0;
                }

                updateImage();
            }

            /// <summary>
            /// Class name.
            /// </summary>
            protected internal string fget_InternalName()
            {
                return internalName;
            }

            /// <summary>
            /// Class name.
            /// </summary>
            string IGIS_PrintableControl.fget_InternalName()
            {
                    return fget_InternalName();
            }

            /// <summary>
            /// Class name.
            /// </summary>
            protected internal void fset_InternalName(string _value)
            {
                    internalName = _value;
            }

            /// <summary>
            /// Class name.
            /// </summary>
            void IGIS_PrintableControl.fset_InternalName(string _value)
            {
                    fset_InternalName(_value);
            }

            /// <summary>
            /// Font family.
            /// </summary>
            /// <value> </value>
            protected internal void fset_FontFamily(FontFamily _value)
            {
                if (_value == null)
                    return;

                // Font families are compared by their Source string, so a new FontFamily object
                // with the same name does not redraw.
                if (fontFamily.Source == _value.Source)
                    return;

                fontFamily = _value;
                updateImage();
            }

            /// <summary>
            /// Font size.
            /// </summary>
            /// <value> </value>
            protected internal void fset_FontSize(double _value)
            {
                if (fontSize == _value)
                    return;

                fontSize = _value;
                updateImage();
            }

            /// <summary>
            /// Font style.
            /// </summary>
            /// <value> </value>
            protected internal void fset_FontStyle(FontStyle _value)
            {
                if (fontStyle == _value)
                    return;

                fontStyle = _value;
                updateImage();
            }

            /// <summary>
            /// Font weight.
            /// </summary>
            /// <value> </value>
            protected internal void fset_FontWeight(FontWeight _value)
            {
                if (fontWeight == _value)
                    return;

                fontWeight = _value;
                updateImage();
            }

            /// <summary>
            /// Font color.
            /// </summary>
            /// <value> </value>
            protected internal void fset_Foreground(SolidColorBrush _value)
            {
                if (_value == null)
                    return;

                // Compared by Color, like the divider brushes; foreground is never null after
                // doCreate.
                if (foreground.Color == _value.Color)
                    return;

                foreground = _value;
                updateImage();
            }
          /// <summary>
          /// Prepare eventual image
          /// </summary>
        internal void prepareSurface()
        {
            // Clearing the flag first means later SizeChanged events skip this method, so only one
            // host is ever added to Children.
            firstTime = false;


            // first time only
            imageSurface = new global::Internal.CachedVisualHost();

            // imageSurface
            Children.Add((imageSurface as global::Internal.CachedVisualHost) as System.Windows.UIElement);
            (imageSurface as global::Internal.CachedVisualHost).Width = ActualWidth;
            (imageSurface as global::Internal.CachedVisualHost).Height = ActualHeight;
            (imageSurface as global::Internal.CachedVisualHost).Margin = new Thickness(0, 0, 0, 0);
            (imageSurface as global::Internal.CachedVisualHost).HorizontalAlignment = HorizontalAlignment.Left;
            (imageSurface as global::Internal.CachedVisualHost).VerticalAlignment = VerticalAlignment.Top;

        }

        internal void doSizeChanged(object _sender, System.Windows.SizeChangedEventArgs _e)
        {
            // Only the first size change does anything; after the surface exists, later resizes do
            // not rebuild it.
            if (firstTime)
            {
                prepareSurface();
                return;
            }

        }

        internal void updateImage()
        {
            // Before the first SizeChanged there is no surface, so property changes made during
            // construction do not draw.
            if (imageSurface == null)
                return;

            (imageSurface as global::Internal.CachedVisualHost).GTIR();

            // A fresh DrawingVisual is passed to the host, and OnRender is replayed into its
            // context, so the host holds the same image the panel renders.
            DrawingVisual v = new DrawingVisual();
            (imageSurface as global::Internal.CachedVisualHost).kTI1(v);

            DrawingContext dc = v.RenderOpen();
            OnRender(dc);
            dc.Close();

            // Also invalidates the panel itself, so WPF calls OnRender again for the panel's own
            // drawing.
            InvalidateVisual();

        }

        /// <summary>
        /// Renders the scale bar into _value, or into a new bitmap of the panel's size when _value
        /// is null, and returns that bitmap. _scale of 0 or less means the viewer's current scale.
        /// _ppi of 0 means the viewer's PPI and font scale. When no scale, no room or a zero
        /// rounded length is found, the input is returned untouched (null stays null). Both finally
        /// blocks still free the renderer, its context and the work bitmap on those early returns.
        /// </summary>
        internal System.Drawing.Bitmap drawScale(System.Drawing.Bitmap _value, double _scale, int _ppi)
        {
            TScaleInfo info;

            info = new TScaleInfo();

            System.Drawing.Bitmap result = _value;

            info.vd = this;

            System.Drawing.Rectangle r;
                // The drawing rectangle always starts at 0,0, so r.Left and r.Top are 0 in the
                // layout math below.
                if (result != null)
                    r = System.Drawing.Rectangle.FromLTRB(0, 0, result.Width, result.Height);
                else
                    r = System.Drawing.Rectangle.FromLTRB(0, 0, Convert.ToInt32(ActualWidth), Convert.ToInt32(ActualHeight));

                DRAROVEL_RendererAbstract _renderer = null;
                DRAROVEL_Bitmap _bmp;
                int _fontScale;
                System.Windows.Media.Color _color;
                DRAROVEL_Color _fontColor;

                // le9SqrAZvawtICLF is set from the design-mode check in the constructor; in that
                // mode a fixed 96 ppi and font scale 100 are used.
                if (!LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF)
                {
                    if (_ppi == 0)
                    {
                        info.ppi = GIS_Viewer.PPI;
                        _fontScale = GIS_Viewer.FontScale;
                    }
                    else
                    {
                        info.ppi = _ppi;
                        _fontScale = 100;
                    }
                }
                else
                {
                    info.ppi = 96;   // default windows
                    _fontScale = 100;
                }

                // Everything is drawn into this separate work bitmap, which is then glowed and
                // copied into the result.
                _bmp = new DRAROVEL_Bitmap(r.Width, r.Height);

                try
                {
                    bool _useEpsg = GIS_Viewer != null && GIS_Viewer.CS.EPSG != 0;
                    // The viewer's renderer is cloned when there is one; otherwise a SharpDX
                    // renderer is tried, and GDI+ is used if its construction throws.
                    if (GIS_Viewer != null)
                        _renderer = GIS_Viewer.Renderer.CreateInstance() as DRAROVEL_RendererAbstract;
                    else
                    {
                        try
                        {
                            _renderer = new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX() as DRAROVEL_RendererAbstract;
                        }
                        catch (Exception) { }

                        if (_renderer == null)
                            _renderer = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus() as DRAROVEL_RendererAbstract;

                    }

                    DRAROVEL_RendererContext _renderer_context =
                        new DRAROVEL_RendererContext();

                    try
                    {
                        _renderer_context.AssignBaseMap(_bmp, false);

                        if (!LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF)
                            _renderer.CreateContext(null, null, _renderer_context, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(r.Width), (int)LorlaRel.RTL.__Global.RoundS(r.Height), GIS_Viewer.PPI, GIS_Viewer.FontScale);
                        else
                            _renderer.CreateContext(null, null, _renderer_context, LorlaRel.RTL.__Global.Point(0, 0), (int)LorlaRel.RTL.__Global.RoundS(r.Width), (int)LorlaRel.RTL.__Global.RoundS(r.Height), 96, 100);


                        _renderer.PrepareDraw();

                        // DRAROVEL_Color.None is used to fill the background, and the same color
                        // also serves as the stroke color.
                        DRAROVEL_Color _clearColor = DRAROVEL_Color.None;
                        _color = foreground.Color;
                        _fontColor = DRAROVEL_Color.FromARGB( _color.A, _color.R, _color.G ,  _color.B );
                        _color = DividerColor1.Color;
                        DRAROVEL_Color _oddColor    = DRAROVEL_Color.FromARGB( _color.A, _color.R, _color.G, _color.B );
                        _color = DividerColor2.Color;
                        DRAROVEL_Color _evenColor   = DRAROVEL_Color.FromARGB( _color.A, _color.R, _color.G, _color.B );

                        // Italic and bold are combined as flags; any other WPF style or weight
                        // maps to the plain style.
                        if (fontStyle == FontStyles.Italic)
                            _renderer.CanvasFont.Style = DRAROVEL_FontStyle.Italic;
                        else
                            _renderer.CanvasFont.Style = default(DRAROVEL_FontStyle);

                        if (fontWeight == FontWeights.Bold)
                            _renderer.CanvasFont.Style = _renderer.CanvasFont.Style | DRAROVEL_FontStyle.Bold;

                        _renderer.CanvasFont.Name = fontFamily.Source;
                        _renderer.CanvasFont.Size = (int)LorlaRel.RTL.__Global.RoundS(fontSize);

                        string _ountAsLinear = "";

                        // background
                        _renderer.CanvasBrush.Color = _clearColor;
                        _renderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Solid;
                        _renderer.CanvasPen.Color = _clearColor;
                        _renderer.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
                        _renderer.CanvasDrawRectangle(r);

                        // A non-positive requested scale is replaced by the viewer's; if that is
                        // still not positive, nothing is drawn.
                        info.scale = _scale;
                        if (info.scale <= 0)
                        {
                            if (GIS_Viewer != null)
                                info.scale = GIS_Viewer.ScaleAsFloat;
                        }
                        if (info.scale <= 0)
                            return result;

                        // Usable width is the width minus two heights of the text '0', less
                        // another tenth. Example: width 185 and text height 13 give 185-26=159,
                        // then 159-15=144 pixels.
                        int _width = r.Right - r.Left;
                        int _dist = 2;      // 2 ones
                        int _baseL = _renderer.CanvasTextExtent('0'.ToString()).Y;
                        int _p = _width - _dist * _baseL;
                        _p = _p - _p / 10;
                        if (_p < 5)
                            return result;

                        // Length is computed once in the stored unit. With a non-zero viewer CS
                        // EPSG, AutoSelect may pick another unit from that length, and the length
                        // is recomputed in the unit it returns.
                        info.ount = units;
                        double _len = unitLength(ref info, _p);
                        if (_useEpsg)
                            info.ount = units.AutoSelect(false, ref _len);
                        _len = unitLength(ref info, _p);

                        // The length is rounded down to a value whose per-divider part has one
                        // significant digit; the label is built from the rounded value, either as
                        // unit text or as a plain number.
                        double l = roundValue(ref info, _len);
                        if (_useEpsg)
                            _ountAsLinear = info.ount.AsLinear(l * info.ount.Factor, false);
                        else
                            _ountAsLinear = LorlaRel.RTL.__Global.FloatToStr(l);

                        if (l == 0)
                            return result;

                        // The pixel width is rescaled to match the rounded length. Example: 144 px
                        // for 381 m rounded to 350 m gives round(144*350/381)=132 px.
                        _p = (int)LorlaRel.RTL.__Global.RoundS(_p * l / _len);

                        //single item
                        double _divWidthD = 1.0 * _p / dividers;
                        // Segments use the truncated width, and the bar is centred. Example:
                        // 132/5=26.4 gives 26 px each and left edge (185-130)/2=27.
                        int _divWidthI = (int)LorlaRel.RTL.__Global.TruncS(_divWidthD);
                        int _divLeft = r.Left + (r.Right - r.Left - _divWidthI * dividers) / 2;
                        int _wait = _divLeft;

                        // _twidth holds the label's text height (the Y of the extent). The bar is
                        // a quarter of it, at least 3 px; the gap is an eighth, at least 2 px. The
                        // whole block is centred vertically but never starts above r.Top.
                        int _twidth = _renderer.CanvasTextExtent(_ountAsLinear).Y;
                        int _barHeight = Math.Max(3, _twidth / 4);
                        int _interHeight = Math.Max(2, _twidth / 8);
                        int _allHeight = _barHeight + _interHeight + _twidth;
                        int _top = Math.Max(r.Top, r.Top + (r.Bottom - r.Top) / 2 - _allHeight / 2);

                        // dividers

                        _renderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Solid;
                        _renderer.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
                        _renderer.CanvasPen.LineJoin = DRAROVEL_LineJoin.Bevel;
                        _renderer.CanvasPen.Width = 1;
                        _renderer.CanvasPen.Color = _fontColor;

                        // i is 1-based, so the first segment uses DividerColor1 and colors then
                        // alternate; _wait moves to the left edge of segment i+1 after each
                        // polygon.
                        for (int i = 1; i <= dividers; i++)
                        {
                            if (i % 2 == 1) _renderer.CanvasBrush.Color.ARGB = _oddColor.ARGB;
                            else _renderer.CanvasBrush.Color.ARGB = _evenColor.ARGB;

                            _renderer.CanvasDrawPolygon(new System.Drawing.Point[]
                															  {
                																	  LorlaRel.RTL.__Global.Point(_wait, _top),
                																	  LorlaRel.RTL.__Global.Point(_wait + _divWidthI, _top),
                																	  LorlaRel.RTL.__Global.Point(_wait + _divWidthI, _top + _barHeight),
                																	  LorlaRel.RTL.__Global.Point(_wait, _top + _barHeight),
                																	  LorlaRel.RTL.__Global.Point(_wait, _top)
                															  });
                            _wait = _divLeft + i * _divWidthI;
                        }

                        // The text is drawn with a clear brush, so only the glyphs in the
                        // foreground color are painted.
                        _renderer.CanvasBrush.Color = _clearColor;
                        _renderer.CanvasPen.Color = _renderer.CanvasBrush.Color;
                        _renderer.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
                        _renderer.CanvasFont.Color = _fontColor;

                        // The label is centred horizontally and placed under the bar, with a gap
                        // of at least 2 px based on the height of "Ay".
                        _renderer.CanvasDrawText(
                        LorlaRel.RTL.__Global.Rect(r.Left + (r.Right - r.Left - _renderer.CanvasTextExtent(_ountAsLinear).X) / 2,
                                                _top + _barHeight + Math.Max(2, _renderer.CanvasTextExtent("Ay").Y / 8),
                                                r.Right,
                                                r.Bottom),
                                           _ountAsLinear);

                        _renderer.AfterDraw();
                        _renderer.ReleaseContext();
                    }
                    finally
                    {
                        object _obj = _renderer;
                        LorlaRel.RTL.__Global.FreeObject(ref _obj);
                        _renderer = null;
                        _obj = _renderer_context;
                        LorlaRel.RTL.__Global.FreeObject(ref _obj);
                        _renderer_context = null;
                    }
                    // The glow uses the viewer's background color (white without a viewer) at
                    // alpha 128, with a radius of 5 px scaled by ppi; for example, 192 ppi gives
                    // 10.
                    if (Glow)
                    {
                        if (GIS_Viewer != null)
                        {
                            _color = GIS_Viewer.BackgroundColor;
                            _fontColor = DRAROVEL_Color.FromARGB(_color.A, _color.R, _color.G, _color.B);
                        }
                        else
                            _fontColor = DRAROVEL_Color.White;

                        _fontColor = DRAROVEL_Color.FromARGB(128, _fontColor.R, _fontColor.G, _fontColor.B);

                        _bmp.MakeGlowing(_fontColor, 5 * info.ppi / 96);
                    }

                    // A new bitmap is created as a copy of the work bitmap, because the work
                    // bitmap is freed in the finally block below; an existing target is drawn over
                    // instead.
                    if (result == null)
                        result = new System.Drawing.Bitmap(_bmp.NativeBitmap as System.Drawing.Bitmap);
                    else
                    {
                        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result);
                        try
                        {
                            g.DrawImage(_bmp.NativeBitmap as System.Drawing.Bitmap, r);
                        }
                        finally
                        {
                            g.Dispose();
                        }
                    }
                }
                finally
                {
                    object _obj = _bmp;
                    LorlaRel.RTL.__Global.FreeObject(ref _obj);
                    _bmp = null;
                }
            return result;
        }

        /// <summary>
        /// Reaction on a redraw of the underlying viewer.
        /// </summary>
        /// <param name="_context">
        /// context (it depends on when and how Event was raised)
        ///  </param>
        internal void doViewerRedraw(object _context)
        {
            // With no viewer or an empty one, the host's GTIR is called and the panel invalidated
            // instead of rendering a new scale.
            if (viewer == null || GIS_Viewer.IsEmpty)
            {
                if (imageSurface != null)
                {
                    (imageSurface as global::Internal.CachedVisualHost).GTIR();
                    InvalidateVisual();
                }
                return;
            }
            updateImage();
        }

        #endregion // private

        #region calculation

        /// <summary>
        /// Calculate desired unit length for given pixels width.
        /// </summary>
        /// <param name="_sqr">
        /// structure
        /// </param>
        /// <param name="_width">
        /// we need to produce as many divider pixels width
        /// </param>
        /// <returns>
        /// value in structure units
        /// </returns>
        internal static double unitLength( ref TScaleInfo _sqr,int _width )
        {
            // Converts pixels to ground length: pixels/ppi gives inches, dividing by
            // 39.37007874015748 (inches per metre) gives metres, dividing by scale gives ground
            // metres, and dividing by the unit Factor gives units. Example: 144 px, 96 ppi, scale
            // 0.0001, Factor 1 gives 1.5 in, 0.0381 m, 381.
            return 1/_sqr.scale/(39.37007874015748*_sqr.ppi)*_width*1/_sqr.ount.Factor;
        }

        /// <summary>
        /// Convert given pixels width into twips.
        /// </summary>
        internal static double pixelsToTwips( ref  TScaleInfo _sqr,int _width )
        {
            // 1440 twips per inch; for example, 96 px at 96 ppi gives 1440.
            return 1.0*_width * 1440 / _sqr.ppi ;
        }

        /// <summary>
        /// Round given value of a single divider down to its first significant digit.
        /// </summary>
        /// <param name="value">
        /// value to round
        /// </param>
        /// <returns>
        /// rounded double
        /// </returns>
        internal static double roundValue(ref TScaleInfo _sqr,double value)
        {
            // Works on the dot-decimal text of one divider's length. The first non-zero digit is
            // kept, and any later digit is set to '0' until a character other than a digit or '.'
            // appears. Example: 381/5=76.2 becomes "70.0", and 70*5=350; "0.0456" becomes
            // "0.0400".
            StringBuilder _buf = new StringBuilder( LorlaRel.RTL.__Global.DotFloatToStr( value / _sqr.vd.dividers ) );
            try
            {

            bool fFirstCharacters = true;
            bool fPoint = false;
            for (int i = 0; i <= _buf.Length - 1; i++)
            {
                if (_buf[i] == '0')
                    continue;

                if (_buf[i] >= '1' && _buf[i] <= '9')
                {
                    if (fFirstCharacters)
                    {
                        if (fPoint)
                            _buf[i] = '0';
                    }
                    // fPoint turns true at the first non-zero digit, so each later digit is
                    // zeroed.
                    fPoint = true;
                    continue;
                }

                if (_buf[i] == '.')
                    continue;


                // Any other character, such as a sign, stops all further zeroing for the rest of
                // the string.
                fFirstCharacters = false;
            }

            // The per-divider value is multiplied back by dividers, so the total is an exact
            // multiple of the segment value.
            return LorlaRel.RTL.__Global.DotStrToFloat(_buf.ToString()) * _sqr.vd.dividers ;
            }
            finally
            {
                _buf = null;
            }
        }

        #endregion

        #region conversion

            // From WPF's Bitmap to System.bitmap (no color conversion !)
            internal static System.Drawing.Bitmap bitmapFromWpf(WriteableBitmap _wb, int _dpi)
            {
                byte[] nativeImage = null;

                // Assumes a 32-bit-per-pixel source: rows are copied with stride 4*w straight into
                // a 32bppArgb GDI+ bitmap, with no format conversion.
                int w = Convert.ToInt32(_wb.Width);
                int h = Convert.ToInt32(_wb.Height);

                System.Drawing.Bitmap _result =
                    new System.Drawing.Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                int ByteSize = 4 * w * h;
                Array.Resize(ref nativeImage, ByteSize);

                Int32Rect ir = new Int32Rect(0, 0, w, h);

                _wb.CopyPixels(ir, nativeImage, 4 * w, 0);

                System.Drawing.Imaging.BitmapData bitmapData1 = _result.LockBits(new System.Drawing.Rectangle(0, 0, _result.Width, _result.Height),
                                        System.Drawing.Imaging.ImageLockMode.WriteOnly, _result.PixelFormat);

                Marshal.Copy(nativeImage, 0, bitmapData1.Scan0, _result.Height * bitmapData1.Stride);

                _result.UnlockBits(bitmapData1);

                return _result;
            }

            // From System.bitmap to WPF's Bitmap (no color conversion !)
            internal static System.Windows.Media.Imaging.WriteableBitmap bitmapToWpf(System.Drawing.Bitmap _bGdip, System.Windows.Media.Imaging.WriteableBitmap _bWpf, int _dpi)
            {
            byte[] nativeImage = null;

            // When no target is given, a Bgra32 bitmap of the GDI+ size is created at _dpi; GDI+
            // 32bppArgb stores bytes as B,G,R,A, which matches Bgra32.
            if (_bWpf == null)
                _bWpf = new System.Windows.Media.Imaging.WriteableBitmap(_bGdip.Width, _bGdip.Height, _dpi, _dpi, System.Windows.Media.PixelFormats.Bgra32, null);

            int ByteSize = 4 * _bGdip.Width * _bGdip.Height;
            Array.Resize(ref nativeImage, ByteSize);

            System.Drawing.Imaging.BitmapData bitmapData1 = _bGdip.LockBits(new System.Drawing.Rectangle(0, 0, _bGdip.Width, _bGdip.Height),
                                        System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Marshal.Copy(bitmapData1.Scan0, nativeImage, 0, _bGdip.Height * bitmapData1.Stride);

            _bGdip.UnlockBits(bitmapData1);

            System.Windows.Int32Rect ir = new System.Windows.Int32Rect(0, 0, _bGdip.Width, _bGdip.Height);
            _bWpf.WritePixels(ir, nativeImage, 4 * _bGdip.Width, 0);
            return _bWpf;
        }
      #endregion
    #region new

        #region ctor

            /// <summary>
            /// Constructor.
            /// </summary>
            public DRAROVEL_ControlScale()
                : base()
            {

                // Global setup runs before anything else. The design-mode flag is stored globally
                // for every drawing path. The license check runs next, and a shared native bitmap
                // factory is created only if none exists yet.
                global::Internal.cc6.VTki();

                LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF = DesignerProperties.GetIsInDesignMode(this);

                LorlaRel.RENNORIX.__Global.VerifyLicense( this ) ;
                if (LorlaRel.RENNORIX.__Global.NativeBitmapFactory == null)
                    LorlaRel.RENNORIX.__Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal();

                // Defaults are set before firstTime, so the first SizeChanged builds the surface
                // with these values in place.
                doCreate();
                firstTime = true;
            
                // Default size of 185 by 40.
                Height = 40;
                Width = 185;

        }

        /// <summary>
        /// Create control context.
        /// </summary>
        /// <remarks>
        /// It should be called only by constructor
        /// </remarks>
        protected internal void doCreate()
        {
            // Defaults: glow on, 5 dividers, black and white segments, a unit chosen by the system
            // measurement setting, and black 8.25 pt text.
            glow = true;
            dividers = 5;
            dividerColor1 = new SolidColorBrush(Colors.Black);
            dividerColor2 = new SolidColorBrush(Colors.White);
            if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem())
                units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904201);
            else
                units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904202);

            unitsEPSG = 0;
            fontFamily = new FontFamily("Microsoft Sans Serif");
            fontSize = 8.25;
            fontStyle = FontStyles.Normal;
            fontWeight = FontWeights.Normal;
            foreground = new SolidColorBrush(Colors.Black);
            internalName = LorlaRel.RENNORIX.__Global.GetClassName(this);
            // The SizeChanged handler is what later creates the drawing surface.
            SizeChanged += new SizeChangedEventHandler(doSizeChanged);
        }

        /// <summary>
        /// OnPaint event.
        /// </summary>
        /// <param name="_dc">device context</param>
        protected override void OnRender(System.Windows.Media.DrawingContext _dc)
        {
                // Outside design mode, nothing is drawn without a surface or a non-empty viewer;
                // in design mode a fixed sample scale is drawn instead of the viewer's.
                if (!LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF &&
                    ((imageSurface == null) || (GIS_Viewer == null) ||
                     (GIS_Viewer.IsEmpty)))
                    return;

                WriteableBitmap _bmp = null;
                try
                {
                    base.OnRender(_dc);
                    Rect rect = new Rect(0, 0, ActualWidth, ActualHeight);

                    // Areas of 5 px or less in either dimension are skipped.
                    if ((rect.Width <= 5) || (rect.Height <= 5))
                        return;


                    if (LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF)
                        _bmp = DrawBmp(null, 0.000002, 0);
                    else
                        _bmp = DrawBmp(null, GIS_Viewer.ScaleAsFloat, 0);

                    if (_bmp != null)
                        _dc.DrawImage(_bmp, new Rect(0, 0, _bmp.Width, _bmp.Height));

                }
                finally
                {
                    object _obj = _bmp;
                    LorlaRel.RTL.__Global.FreeObject(ref _obj);
                    _bmp = null;
                }
        }


        
        #endregion //ctor

        #region public

        /// <summary>
        /// Function to be called by controlling object to repaint control image.
        /// Like WinForm.Invalidate().
        /// </summary>
        public void Draw()
        {
            updateImage();
        }

        /// <summary>
        /// Print to a proper native object.
        /// </summary>
        /// <param name="_bitmap">
        /// native Bitmap object
        /// </param>
        public void PrintBmp(DRAROVEL_Bitmap _bitmap)
        {
            // Draws over the given native bitmap in place at the viewer's current scale and PPI;
            // the returned bitmap is not used.
            drawScale(_bitmap.NativeBitmap as System.Drawing.Bitmap, GIS_Viewer.ScaleAsFloat, 0);
        }

        /// <summary>
        /// Create a copy of current control.
        /// </summary>
        /// <returns>
        /// Copy of current control.
        /// </returns>
        public IGIS_PrintableControl CreateCopy()
            {
                // The copy is added as a hidden child of this panel and receives the same viewer,
                // font, color and unit settings; UnitsEPSG is assigned last and resolves the unit
                // again through the units list.
                IGIS_PrintableControl newControl = new DRAROVEL_ControlScale() as IGIS_PrintableControl;
                this.Children.Add((newControl as DRAROVEL_ControlScale));
                (newControl as DRAROVEL_ControlScale).InternalName = this.Name;
                (newControl as DRAROVEL_ControlScale).Visibility = System.Windows.Visibility.Hidden;
                (newControl as DRAROVEL_ControlScale).GIS_Viewer = this.GIS_Viewer;
                (newControl as DRAROVEL_ControlScale).FontFamily = new FontFamily(this.FontFamily.Source);
                (newControl as DRAROVEL_ControlScale).FontSize = this.FontSize;
                (newControl as DRAROVEL_ControlScale).FontStyle = this.FontStyle;
                (newControl as DRAROVEL_ControlScale).FontWeight = this.FontWeight;
                (newControl as DRAROVEL_ControlScale).Foreground = new SolidColorBrush(this.Foreground.Color);
                (newControl as DRAROVEL_ControlScale).Units = this.Units;
                (newControl as DRAROVEL_ControlScale).UnitsEPSG = this.UnitsEPSG;
                return newControl;
            }

            /// <summary>
            /// Free a given copy of current control.
            /// </summary>
            /// <param name="_control">
            /// control to be released
            /// </param>
            public void FreeCopy(IGIS_PrintableControl _control)
            {
            object _obj = _control as DRAROVEL_ControlScale;
            LorlaRel.RTL.__Global.FreeObject(ref _obj);
        }

        /// <summary>
        /// Create prepared image.
        /// </summary>
        /// <param name="_bmp">
        /// if not null then don't allocate new one
        /// </param>
        /// <param name="_scale">
        /// if 0 then current scale
        /// </param>
        /// <param name="_ppi">
        /// if 0 then default ppi
        /// </param>
        /// <returns>
        /// WriteableBitmap
        /// </returns>
        public WriteableBitmap DrawBmp(WriteableBitmap _bmp, double _scale, int _ppi)
        {
            System.Drawing.Bitmap bmpIn;
            int ppi;

            // The DPI for the result comes from the argument, then the viewer (outside design
            // mode), then 96.
            if (_ppi != 0)
                ppi = _ppi;
            else if (!LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF && GIS_Viewer != null)
                ppi = GIS_Viewer.PPI;
            else
                ppi = 96;   // default windows

            // An existing WPF bitmap is converted to GDI+ so the scale is drawn over its content.
            if (_bmp != null)
                bmpIn = bitmapFromWpf(_bmp, Convert.ToInt32(_bmp.DpiX));
            else
                bmpIn = null;

            System.Drawing.Bitmap bmpOut = drawScale(bmpIn, _scale, _ppi);

            WriteableBitmap result;
            if (bmpOut != null)
            {
                  // When _bmp was given, the same WriteableBitmap is written and returned; the
                  // GDI+ intermediate is then freed.
                  result = bitmapToWpf(bmpOut, _bmp, ppi);

                  object _obj = bmpOut;
                  LorlaRel.RTL.__Global.FreeObject(ref _obj);
                  bmpOut = null;
            }
            else
                  result = null;

            return result;
        }
              /// <summary>
              /// Copy prepared image into Clipboard.
              /// </summary>
              /// <param name="_scale">
              /// if 0 then current scale will be used
              /// </param>
              public virtual void PrintClipboard( double _scale )
              {
                  WriteableBitmap bmp = null;
                  try
                  {
                      // A scale of 0 makes drawScale use the viewer's current scale.
                      bmp = DrawBmp(null, _scale, 0);
                      Clipboard.SetImage(bmp);
                  }
                  finally
                  {
                      object _obj = bmp;
                      LorlaRel.RTL.__Global.FreeObject( ref _obj );
                      bmp = null;
                  }
              }


        #endregion //public

        #region IGIS_Subscribe Members

            /// <summary>
            /// Event triggered by an underlying object.
            /// </summary>
            /// <param name="_sender">
            /// object triggering the event
            /// </param>
            /// <param name="_event">
            /// command
            /// </param>
            /// <param name="_context">
            /// context (it depends on when and how Event was raised)
            ///  </param>
            public void SubscribedEvent(
                object _sender,
                int _event,
                Object _context
            )
            {
                // Code 0 drops the viewer reference without unsubscribing; code 1 redraws, but
                // only when a context is supplied.
                switch (_event)
                {
                    case 0:
                        viewer = null;
                        break;
                    case 1:
                        if (_context != null)
                            doViewerRedraw(_context);
                        break;
            }
        }


        #endregion

    #endregion //new
    #region properties

        /// <summary>
        /// Internal class name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
            public string InternalName 	{ get { return fget_InternalName(); } set { fset_InternalName( value ); } }

        /// <summary>
        /// Distance units (from GIS_Utils.CSUnitsList()).
        /// </summary>
        [Browsable(false)]
        public LorlaRel.RENNORIX.DRAROVEL_CSUnits Units 	{ get { return fget_Units(); } set { fset_Units( value ); } }

        /// <summary>
        /// Associated viewer object.
        /// </summary>
        [Browsable(false)]
            public LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd GIS_Viewer 	{ get { return viewer; } set { fset_GIS_Viewer( value ); } }

        /// <summary>
        /// Number of dividers.
        /// </summary>
        public int Dividers 	{ get { return dividers ; } set { fset_Dividers( value ); } }

        /// <summary>
        /// Color of the first divider.
        /// </summary>
        public SolidColorBrush DividerColor1 	{ get { return dividerColor1 ; } set { fset_DividerColor1( value ); } }

        /// <summary>
        /// Color of the second divider.
        /// </summary>
        public SolidColorBrush DividerColor2 	{ get { return dividerColor2 ; } set { fset_DividerColor2( value ); } }

        /// <summary>
        /// Draw a glow around the scale.
        /// </summary>
        public bool Glow 	{ get { return glow ; } set { fset_Glow( value ); } }

        /// <summary>
        /// Distance EPSG code (from GIS_Utils.CSUnitsList()).
        /// </summary>
        public int UnitsEPSG 	{ get { return fget_UnitsEPSG() ; } set { fset_UnitsEPSG( value ); } }
        /// <summary>
        /// Display text font family.
        /// </summary>
        public FontFamily FontFamily { get { return fontFamily; } set { fset_FontFamily(value); } }

        /// <summary>
        /// Diaplay text font size.
        /// </summary>
        public double FontSize { get { return fontSize; } set { fset_FontSize(value); } }
            
        /// <summary>
        /// Display text font style.
        /// </summary>
        public FontStyle FontStyle { get { return fontStyle; } set { fset_FontStyle(value); } }
            
        /// <summary>
        /// Display text font weight.
        /// </summary>
        public FontWeight FontWeight { get { return fontWeight; } set { fset_FontWeight(value); } }
            
        /// <summary>
        /// Display text font color.
        /// </summary>
        public SolidColorBrush Foreground { get { return foreground; } set { fset_Foreground(value); } }

    #endregion //properties
    }
}
