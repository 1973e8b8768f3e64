using System ;
using System.Drawing ;
using System.Drawing.Drawing2D ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{

    namespace WinForms
    {
        internal class DRAROVEL_CanvasInternal : DRAROVEL_ObjectDisposable
        {

            #region DRAROVEL_CanvasInternal

            internal Graphics Canvas ;

            internal DRAROVEL_Pen Pen;

            internal DRAROVEL_Brush Brush ;

            internal DRAROVEL_Font Font ;

            internal object GdiPen ;

            internal object GdiBrush ;

            internal object GdiFont ;

            internal Region clipRegion ;

            internal Matrix oldMatrix;

            internal int transparency ;

            internal bool usePen ;

            internal bool useBrush ;
            
            #endregion

            #region Private

            private
                void init(){
                    Pen        = new DRAROVEL_Pen();
                    Brush      = new DRAROVEL_Brush();
                    Font       = new DRAROVEL_Font();
                    GdiPen     = new T_Pen();
                    GdiBrush   = new T_Brush();
                    // The font resolution is taken from the canvas DPI, rounded, so point sizes
                    // map to pixel heights for this surface; e.g. a DpiX of 96.0 gives 96.
                    GdiFont    = new T_Font((int)LorlaRel.RTL.__Global.TruncS(Math.Round(Canvas.DpiX, 0)));
                    clipRegion = null;
                    oldMatrix  = null;
                    // Transparency starts at 100 and pen and brush use starts enabled.
                    transparency = 100;
                    usePen       = true ;
                    useBrush     = true ;
                }

            #endregion

            #region Bitmap
			private
				Bitmap        baseMap    ;
            private
                bool          needsCanvasFree ;
            #endregion

            #region Constructor, Destructor

            /// <summary>
            /// Common part for destroying the class.
            /// </summary>
            protected internal override
                void doDestroy()               {
                    // Native objects are freed before the settings objects, and the surface last,
                    // after everything that may draw on it.
                    object dObj ;
                    dObj = GdiFont ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; GdiFont = dObj    ;
                    dObj = GdiBrush; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; GdiBrush = dObj   ;
                    dObj = GdiPen;   LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; GdiPen = dObj     ;
                    dObj = Font ;    LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; Font = (DRAROVEL_Font)dObj ;
                    dObj = Brush;    LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; Brush = (DRAROVEL_Brush)dObj ;
                    dObj = Pen  ;    LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; Pen = (DRAROVEL_Pen)dObj ;

                    // The surface is freed only when this object created it from a bitmap; a
                    // Graphics passed in stays owned by the caller.
                    if (needsCanvasFree) {
                        dObj = Canvas  ;      LorlaRel.RTL.__Global.FreeObject(ref dObj) ; Canvas = (Graphics)dObj;
                    }

                    baseMap = null;

                    base.doDestroy() ;
                }

            /// <summary>
            /// Standard constructor.
            /// </summary>
            /// <param name="_canvas">canvas in device context</param>
            public
                DRAROVEL_CanvasInternal(
                    Graphics _canvas
                ) : base() {
                    baseMap = null ;
                    Canvas  = _canvas ;
                    needsCanvasFree = false ;
                    init();
            }

            /// <summary>
            /// Standard constructor.
            /// </summary>
            /// <param name="_basemap">offscreen base map in device context</param>
			public
                DRAROVEL_CanvasInternal(
                Bitmap _basemap
            ) : base() {
                baseMap = _basemap ;
                // Creates the drawing surface over the bitmap; this object owns it and frees it on
                // destruction.
                Canvas = Graphics.FromImage(baseMap);
                needsCanvasFree = true;
                init() ;
            }
        #endregion
        }

        internal class T_Pen : DRAROVEL_ObjectDisposable
        {

            #region Private

            private Pen                       fToolPen       ;

            private DRAROVEL_Color                fColor         ;
            private int                       fWidth         ;
            private DRAROVEL_PenStyle             fPenStyle      ;
            private DRAROVEL_LineCap              fLineCap       ;
            private DRAROVEL_LineJoin             fLineJoin      ;
            private DRAROVEL_Bitmap               fBitmap        ;
            private Point                     fBitmapOrigin  ;
            private DRAROVEL_BrushStyle           fBrushStyle    ;
            private bool                      fChanged       ;

            #endregion

            #region set/get

            protected void fset_Color
                         (
                            DRAROVEL_Color _value
                         )
            {
                // Colours are compared by their ARGB value, so assigning an equal colour does not
                // force a rebuild.
                if ( fColor.ARGB != _value.ARGB ) {
                    fColor = _value ;
                    fChanged = true ;
                }
            }

            protected void fset_Width
                         (
                            int _value
                         )
            {
                if ( fWidth != _value ) {
                    fWidth = _value ;
                    fChanged = true ;
                }
            }

            protected DRAROVEL_PenStyle fget_Style(
                                 )
            {
                return fPenStyle ;
            }

            protected void fset_Style(
                                 DRAROVEL_PenStyle _value
                         )
            {
                if ( fPenStyle != _value ) {
                    fPenStyle = _value ;
                    fChanged = true ;
                }
            }
            
            protected void fset_LineCap(
                                 DRAROVEL_LineCap _value
                         )
            {
                if ( fLineCap != _value ) {
                    fLineCap = _value ;
                    fChanged = true ;
                }
            }
            
            protected void fset_LineJoin(
                                 DRAROVEL_LineJoin _value
                         )
            {
                if ( fLineJoin != _value ) {
                    fLineJoin = _value ;
                    fChanged = true ;
                }
            }

            protected void fset_Bitmap(
                                 DRAROVEL_Bitmap _value
                         )
            {
                if ( fBitmap != _value ) {
                    fBitmap = _value ;
                    fChanged = true ;
                }
            }

            protected void fset_BitmapOrigin(
                                 Point _value
                         )
            {
                if ( fBitmapOrigin.X != _value.X || fBitmapOrigin.Y != _value.Y ) {
                    fBitmapOrigin = _value ;
                    fChanged = true ;
                }
            }

            protected void fset_Pattern(
                                 DRAROVEL_BrushStyle _value
                         )
            {
                if ( fBrushStyle != _value ) {
                    fBrushStyle = _value ;
                    fChanged = true ;
                }
            }

            protected bool fget_IsPattern(
                                )
            {
                // True only for a hatch style with no bitmap; a bitmap always overrides the style.
                return 
                    ( fBrushStyle != DRAROVEL_BrushStyle.Solid     ) &
                    ( fBrushStyle != DRAROVEL_BrushStyle.Clear ) &
                    (fBitmap == null) ;
            }


            #endregion

            #region private methods

            private
                DashStyle penStyleToDashStyle() {
                    DashStyle resDashStyle ;
                    switch (fPenStyle) {
                        case DRAROVEL_PenStyle.Solid:
                            resDashStyle = DashStyle.Solid;
                            break;
                        case DRAROVEL_PenStyle.Dash     :
                            resDashStyle = DashStyle.Dash;
                            break ;
                        case DRAROVEL_PenStyle.Dot     :
                            resDashStyle = DashStyle.Dot;
                            break ;
                        case DRAROVEL_PenStyle.DashDot :
                            resDashStyle = DashStyle.DashDot;
                            break ;
                        case DRAROVEL_PenStyle.DashDotDot :
                            resDashStyle = DashStyle.DashDotDot;
                            break ;
                        default :
                            resDashStyle = DashStyle.Solid;
                            break ;
                    }
                    return resDashStyle ;
                }

            private
                LineCap penCapToGDIcap(
                            DRAROVEL_LineCap cap
                        )
                {
                    LineCap res ;
                    switch (cap) {
                        case DRAROVEL_LineCap.Flat   :
                            res = System.Drawing.Drawing2D.LineCap.Flat ;
                            break;
                        case DRAROVEL_LineCap.Round  :
                            res = System.Drawing.Drawing2D.LineCap.Round ;
                            break ;
                        case DRAROVEL_LineCap.Square :
                            res = System.Drawing.Drawing2D.LineCap.Square ;
                            break ;
                        default :
                            res = System.Drawing.Drawing2D.LineCap.Round ;
                            break ;
                    }
                    return res ;
                }

            private
                LineJoin penJoinToGDIjoin(
                            DRAROVEL_LineJoin join
                        )
                {
                    LineJoin res ;
                    switch (join) {
                        case DRAROVEL_LineJoin.Round :
                            res = System.Drawing.Drawing2D.LineJoin.Round ;
                            break;
                        case DRAROVEL_LineJoin.Bevel  :
                            res = System.Drawing.Drawing2D.LineJoin.Bevel ;
                            break ;
                        case DRAROVEL_LineJoin.Miter :
                            res = System.Drawing.Drawing2D.LineJoin.Miter ;
                            break ;

                        default :
                            res = System.Drawing.Drawing2D.LineJoin.Round ;
                            break ;
                    }
                    return res ;
                }

            #endregion

            #region Destructor
            /// <summary>
            /// Common part for destroying the class.
            /// </summary>
            protected internal override
                void doDestroy(
                ) {
                    object dObj ;
                    dObj = fToolPen; LorlaRel.RTL.__Global.FreeObject(ref dObj) ; fToolPen = (Pen)dObj ;
                    base.doDestroy() ;
                }

            #endregion
            /// <summary>
            /// Standard constructor. Creates a wrapping GDI Pen component
            /// </summary>
            public T_Pen(
                ) : base() {
                    fColor         = DRAROVEL_Color.Black ;
                    fWidth         = 1 ;
                    fPenStyle      = DRAROVEL_PenStyle.Solid ;
                    fBrushStyle    = DRAROVEL_BrushStyle.Solid ;
                    fLineCap       = DRAROVEL_LineCap.Round ;
                    fLineJoin      = DRAROVEL_LineJoin.Round ;
                    fBitmap        = null;
                    fBitmapOrigin  = LorlaRel.RTL.__Global.Point(0, 0);
                    fToolPen       = null ;
                    fChanged       = false ;
            }

            #region public methods

            /// <summary>
            /// Select
            /// </summary>
            /// <returns>tool pen</returns>
            public
                    Pen SelectPen()
            {
                Pen oldToolPen ;
                object dObj ;
                // The native pen is rebuilt only when none exists or a setter flagged a change;
                // the previous pen is freed only after the new one has been made.
                if ( ( fToolPen == null ) |  fChanged ) {
                    oldToolPen = fToolPen;
                    MakeToolPen();
                    if( oldToolPen != null ) {
                         dObj = oldToolPen; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; oldToolPen = (Pen)dObj ;
                    }
                }
                Pen result = fToolPen;
                // The flag is cleared even when MakeToolPen yields null for a clear style or zero
                // width, so later calls return null until a property changes.
                fChanged = false;
                return result;
            }
            #endregion

            #region properties

            /// <summary>
            /// Specifies the pen color of a pen
            /// </summary>
            public DRAROVEL_Color Color {
                get { return fColor; }
                set { fset_Color( value ); }
            }

            /// <summary>
            /// Specifies the width of a pen
            /// </summary>
            public int Width {
                get { return fWidth ; }
                set { fset_Width( value ); }
            }

            /// <summary>
            /// Specifies the line style  of of a pen
            /// </summary>
            public DRAROVEL_PenStyle Style {
                get { return fget_Style(); }
                set { fset_Style( value ); }
            }

            /// <summary>
            /// Specifies the line cap  of of a pen
            /// </summary>
            public DRAROVEL_LineCap LineCap {
                get { return fLineCap ; }
                set { fset_LineCap( value ); }
            }

            /// <summary>
            /// Specifies the line join style of a pen
            /// </summary>
            public DRAROVEL_LineJoin LineJoin {
                get { return fLineJoin ; }
                set { fset_LineJoin( value ); }
            }

            /// <summary>
            /// Specifies the pattern brush of a pen
            /// </summary>
            public DRAROVEL_BrushStyle Pattern {
                get { return fBrushStyle; }
                set { fset_Pattern( value ); }
            }

            /// <summary>
            /// Is brush pattern or solid
            /// </summary>
            public bool IsPattern {
                get { return fget_IsPattern(); }
            }

            /// <summary>
            /// Specifies the bitmap of a pen
            /// </summary>
            public DRAROVEL_Bitmap Bitmap {
                get { return fBitmap ; }
                set { fset_Bitmap( value ); }
            }
            
            /// <summary>
            /// Specifies the bitmap origin of a pen
            /// </summary>
            public System.Drawing.Point BitmapOrigin
            {
                get { return fBitmapOrigin ; }
                set { fset_BitmapOrigin( value ); }
            }
            #endregion
            private void MakeToolPen() {
                float[] dashPattern = null ;
                // A clear style or zero width yields no pen, so callers must handle null from
                // SelectPen.
                if ( ( fPenStyle == DRAROVEL_PenStyle.Clear ) || ( fWidth == 0 ) ) {
                    fToolPen = null;
                    return;
                }
                Brush b;
                object dObj ;
                // A bitmap takes precedence over the pattern style, and the texture is shifted by
                // the origin so fills line up across drawing calls.
                if ( fBitmap != null ) {
                    b = new TextureBrush( fBitmap.NativeBitmap as Image );
                    (b as TextureBrush).TranslateTransform(
                        fBitmapOrigin.X,
                        fBitmapOrigin.Y
                    );
                    try {
                        fToolPen = new Pen( b, fWidth );
                    } finally {
                        // The pen keeps its own copy of the brush settings, so the temporary brush
                        // is freed straight after the pen is made.
                        dObj = b ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; b = (Brush)dObj ;
                    }
                }
                else {
                    if( fBrushStyle == DRAROVEL_BrushStyle.Clear ) {
                        fToolPen =null ;
                        return ;
                    }
                    if ( fBrushStyle != DRAROVEL_BrushStyle.Solid ) {
                        HatchStyle hs ;
                        switch( fBrushStyle ) {
                            case DRAROVEL_BrushStyle.Horizontal          : {
                                hs = HatchStyle.Horizontal ;
                                break ;
                            }
                            case DRAROVEL_BrushStyle.Vertical            : {
                                hs = HatchStyle.Vertical ;
                                break ;
                            }
                            case DRAROVEL_BrushStyle.FDiagonal           : {
                                hs = HatchStyle.ForwardDiagonal ;
                                break ;
                            }
                            case DRAROVEL_BrushStyle.BDiagonal           : {
                                hs = HatchStyle.BackwardDiagonal ;
                                break ;
                            }
                            case DRAROVEL_BrushStyle.Cross               :  {
                                hs = HatchStyle.Cross ;
                                break ;
                            }
                            case DRAROVEL_BrushStyle.DiagonalCross       :  {
                                hs = HatchStyle.DiagonalCross ;
                                break ;
                            }
                            default :  {
                                hs = HatchStyle.Horizontal ;
                                break ;
                            }
                        }
                        // Hatch lines are drawn in the pen colour over a transparent background,
                        // so only the lines themselves are painted.
                        b = new HatchBrush( hs,  LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent  ) ;
                        try {
                            fToolPen = new Pen( b, fWidth ) ;
                        } finally {
                            dObj = b ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; b = (Brush)dObj ;
                        }
                    }
                    else {
                        fToolPen = new Pen( LorlaRel.RTL.__Global.WinFormsColor( fColor ), fWidth );
                    }
                }//else

                fToolPen.DashStyle = penStyleToDashStyle();
                // A one-pixel dotted pen is given an explicit dash pattern of 2 on and 3 off,
                // because the stock dot pattern draws nothing visible at this width.
                if ((fWidth <= 1) && (fToolPen.DashStyle == DashStyle.Dot))
                {
                    fToolPen.DashStyle = DashStyle.Custom;
                    // GDI+ workaround for empty penpattern
                    Array.Resize(ref dashPattern, 2);
                    dashPattern[0] = 2.0f;
                    dashPattern[1] = 3.0f;
                    fToolPen.DashPattern = dashPattern;
                }
                fToolPen.LineJoin = penJoinToGDIjoin(fLineJoin);
                fToolPen.EndCap = penCapToGDIcap(fLineCap);
                // Both ends share one cap setting.
                fToolPen.StartCap = fToolPen.EndCap;


            }
        }

        internal class T_Brush : DRAROVEL_ObjectDisposable
        {
            #region private
            // GDI+ brush
            private Brush                       fBrush;

            private DRAROVEL_Color                  fColor;

            private DRAROVEL_BrushStyle             fStyle;

            private DRAROVEL_Bitmap                 fBitmap;

            private Point                       fBitmapOrigin;

            private bool                        fChanged;
            #endregion

            #region set/get

            protected void fset_Color(
                                 DRAROVEL_Color _color
                         )
            {
                if ( fColor.ARGB != _color.ARGB ) {
                    fColor = _color ;
                    fChanged = true ;
                }
            }

            protected DRAROVEL_BrushStyle fget_Style(
                                 )
            {
                return fStyle ;
            }

            protected void fset_Style(
                                 DRAROVEL_BrushStyle _style
                         )
            {
                if ( fStyle != _style ) {
                    fStyle = _style ;
                    fChanged = true ;
                }
            }

            protected void fset_Bitmap(
                                 DRAROVEL_Bitmap _bitmap
                         )
            {
                if ( fBitmap != _bitmap ) {
                    fBitmap = _bitmap ;
                    fChanged = true ;
                }
            }

            protected void fset_BitmapOrigin(
                                 Point _origin
                         )
            {
                if ( fBitmapOrigin.X != _origin.X || fBitmapOrigin.Y != _origin.Y ) {
                    fBitmapOrigin = _origin;
                    fChanged = true;
                }
            }

            protected bool fget_IsPattern(
                                )
            {
                return
                    ( fStyle       != DRAROVEL_BrushStyle.Solid     ) &
                    ( fStyle       != DRAROVEL_BrushStyle.Clear ) &
                    ( fBitmap == null);
            }

            #endregion

            #region Destructor
            /// <summary>
            /// Common part for destroying the class.
            /// </summary>
            protected internal override
                void doDestroy(
                ) {
                    object dObj ;
                    dObj = fBrush; LorlaRel.RTL.__Global.FreeObject(ref dObj) ; fBrush = (Brush)dObj ;
                    fBitmap = null;
                    base.doDestroy() ;
                }

            #endregion

            /// <summary>
            /// Standard constructor. Creates a wrapping GDI Brush component
            /// </summary>
            public T_Brush()
                : base()
            {
                fColor = DRAROVEL_Color.White;
                fStyle = DRAROVEL_BrushStyle.Solid;
                fBitmap = null;
                fBitmapOrigin = new System.Drawing.Point(0, 0);
                fBrush = null;
                fChanged = false;
                return;
            }

            #region public methods
            /// <summary>
            /// Select
            /// </summary>
            /// <returns>tool brush</returns>
            public
                    Brush SelectBrush()
            {
                Brush previousBrush ;
                object dObj ;
                // Same rebuild rule as SelectPen; a clear style leaves the brush null, and an
                // unlisted style leaves it null as well.
                if ( ( fBrush == null ) |  fChanged ) {
                    previousBrush = fBrush;
                    MakeBrush();
                    if( previousBrush != null ) {
                        dObj = previousBrush ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; previousBrush = (Brush)dObj ;
                    }
                }
                Brush result = fBrush ;
                fChanged = false;
                return result;
            }
            #endregion

            #region properties

            /// <summary>
            /// Specifies the brush color
            /// </summary>
            public DRAROVEL_Color Color
            {
                get { return fColor; }
                set { fset_Color( value ); }
            }

            /// <summary>
            /// Specifies the brush style
            /// </summary>
            public DRAROVEL_BrushStyle Style
            {
                get { return fget_Style(); }
                set { fset_Style( value ); }
            }

            /// <summary>
            /// Is brush pattern or solid
            /// </summary>
            public bool IsPattern
            {
                get { return fget_IsPattern(); }
            }
            
            /// <summary>
            /// Specifies the bitmap
            /// </summary>
            public DRAROVEL_Bitmap Bitmap
            {
                get { return fBitmap; }
                set { fset_Bitmap( value ); }
            }

            /// <summary>
            /// Specifies the origin of the bitmap
            /// </summary>
            public System.Drawing.Point BitmapOrigin
            {
                get { return fBitmapOrigin; }
                set { fset_BitmapOrigin( value ); }
            }
            #endregion

            private void MakeBrush()
            {
                if ( fStyle == DRAROVEL_BrushStyle.Clear )
                {
                    fBrush = null;
                    return;
                }
                // A bitmap overrides every style except Clear, which is tested first.
                if ( fBitmap != null )
                {
                    fBrush = new TextureBrush( fBitmap.NativeBitmap as Image );
                    (fBrush as TextureBrush).TranslateTransform(
                        fBitmapOrigin.X,
                        fBitmapOrigin.Y
                    );
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.Solid )
                {
                    fBrush = new SolidBrush( LorlaRel.RTL.__Global.WinFormsColor( fColor ) );
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.Horizontal )
                {
                    fBrush = new HatchBrush(HatchStyle.Horizontal, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.Vertical )
                {
                    fBrush = new HatchBrush(HatchStyle.Vertical, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.FDiagonal )
                {
                    fBrush = new HatchBrush(HatchStyle.ForwardDiagonal, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.BDiagonal )
                {
                    fBrush = new HatchBrush(HatchStyle.BackwardDiagonal, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.Cross )
                {
                    fBrush = new HatchBrush(HatchStyle.Cross, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

                if ( fStyle == DRAROVEL_BrushStyle.DiagonalCross )
                {
                    fBrush = new HatchBrush(HatchStyle.DiagonalCross, LorlaRel.RTL.__Global.WinFormsColor( fColor ), System.Drawing.Color.Transparent);
                    return;
                }

            }
        }

        internal class T_Font : DRAROVEL_ObjectDisposable
        {
            #region private
            private Font    fRealFont     ;
            private string  fFontName     ;
            private DRAROVEL_Color fFontColor ;
            private int     fCharHeight   ;
            private int     fOrientation  ;
            private DRAROVEL_FontStyle fFontStyle    ;
            private int     fPixelsPerInch        ;
            private bool    fChanged      ;
            #endregion
            
            #region status check
            protected string st_Name ;
            
            protected DRAROVEL_FontStyle st_Style ;
            
            protected int st_Height ;
            
            protected int st_Orientation ;
            
            protected int st_PixelsPerInch ;
            #endregion

            #region init
            private
                void init(
                    int _pixelsPerInch
                ) {
                    fFontName        = "MS Sans Serif" ;
                    fFontColor       = DRAROVEL_Color.Black ;
                    fPixelsPerInch   = _pixelsPerInch ;
                    // Height is kept as a negative pixel count derived from an 8 point size; e.g.
                    // at 96 DPI, MulDiv(8, 96, 72) is 11, stored as -11.
                    fCharHeight      = -LorlaRel.RTL.__Global.MulDiv(8, fPixelsPerInch, 72) ;
                    fOrientation     = 0 ;
                    fFontStyle       = DRAROVEL_FontStyle.Regular ;
                    fChanged         = false ;

                    st_store();
                }

            protected void st_store()
            {
                st_Name = fFontName;
                st_Style = fFontStyle;
                st_Height = fCharHeight;
                st_Orientation = fOrientation;
                st_PixelsPerInch = fPixelsPerInch;
            }


            protected bool st_changed()
            {
                if ((st_Name == fFontName) &&
                    (st_Style == fFontStyle) &&
                    (st_Height == fCharHeight) &&
                    (st_Orientation == fOrientation) &&
                    (st_PixelsPerInch == fPixelsPerInch))
                    return false;
                else
                    return true;
            }
            #endregion

            #region set/get

            protected void fset_Name(
                                 string _name
                         )
            {
                // An empty name is ignored, so the font always keeps a usable face name.
                if( LorlaRel.RTL.__Global.IsStringEmpty (_name ) )
                    return ;

                if( fFontName != _name )
                {
                    fFontName = _name;
                    fChanged = true;
                }
            }

            protected void fset_Color(
                                 DRAROVEL_Color _color
                         )
            {
                if (fFontColor.ARGB != _color.ARGB )
                {
                    fFontColor = _color;
                    fChanged = true;
                }
            }

            protected void fset_Orientation(
                                 int _orientation
                         )
            {
                if( fOrientation != _orientation )
                {
                    fOrientation = _orientation;
                    fChanged = true ;
                }
            }
            protected void fset_Style(
                                 DRAROVEL_FontStyle _style
                         )
            {
                if( fFontStyle != _style ) {
                    fFontStyle = _style;
                    fChanged = true;
                }
            }

            protected int fget_Size(
                                 )
            {
                // Converts the negative pixel height back to points; e.g. -11 at 96 DPI gives 8
                // after rounding.
                return -LorlaRel.RTL.__Global.MulDiv(fCharHeight, 72, fPixelsPerInch );
            }

            protected void fset_Size(
                                 int _size
                         )
            {
                // A size of zero gives a height of zero, and the change is flagged only when the
                // derived height differs, so two sizes that round to the same pixel height do not
                // cause a rebuild.
                int charHeight = -LorlaRel.RTL.__Global.MulDiv(_size, fPixelsPerInch, 72);
                if( fCharHeight != charHeight )
                {
                    fCharHeight = charHeight;
                    fChanged = true;
                }
            }

            protected void fset_PixelsPerInch(
                                 int _pixelsPerInch
                         )
            {
                int iSize;
                if( fPixelsPerInch != _pixelsPerInch ) {
                    // The size in points is read before the resolution changes, so the font keeps
                    // its point size and only its pixel height is recomputed for the new DPI.
                    iSize = Size;
                    fPixelsPerInch = _pixelsPerInch;
                    fCharHeight = -LorlaRel.RTL.__Global.MulDiv( iSize, fPixelsPerInch, 72 ) ;
                    fChanged = true ;
                }
            }
            #endregion

            #region Overrides

            /// <summary>
            /// Common part for destroying the class.
            /// </summary>
            protected internal override
                void doDestroy(
                ) {
                    object dObj ;
                    dObj = fRealFont; LorlaRel.RTL.__Global.FreeObject(ref dObj) ; fRealFont = (Font)dObj ;
                    base.doDestroy() ;
                }
            #endregion

            /// <summary>
            /// Standard constructor. Creates a wrapping GDI Font component
            /// </summary>
            public T_Font()
                : this(96)
            {
                fFontName = "MS Sans Serif" ;
                fFontColor = DRAROVEL_Color.Black ;
                fOrientation = 0 ;
                fFontStyle = DRAROVEL_FontStyle.Regular ;
                fChanged = true ;
            }
            /// <summary>
            /// Standard constructor. Creates a wrapping GDI Font component with non-standard screen DPI
            /// </summary>
            /// <param name="_pixelsPerInch">screen resolution</param>
            public T_Font(int _pixelsPerInch)
                : base()
            {
                init(_pixelsPerInch);
                fRealFont = null;
            }

            #region public methods
            public 
                void SetFontStyle(System.Drawing.FontStyle _style) {
                    DRAROVEL_FontStyle newStyle = DRAROVEL_FontStyle.Regular;
                    if( ((int)_style & (int)System.Drawing.FontStyle.Bold     ) == (int)System.Drawing.FontStyle.Bold     ) 
                        newStyle = newStyle | DRAROVEL_FontStyle.Bold;
                    if( ((int)_style & (int)System.Drawing.FontStyle.Italic   ) == (int)System.Drawing.FontStyle.Italic   ) 
                        newStyle = newStyle | DRAROVEL_FontStyle.Italic ;
                    if( ((int)_style & (int)System.Drawing.FontStyle.Strikeout) == (int)System.Drawing.FontStyle.Strikeout) 
                        newStyle = newStyle | DRAROVEL_FontStyle.StrikeOut;
                    if( ((int)_style & (int)System.Drawing.FontStyle.Underline) == (int)System.Drawing.FontStyle.Underline) 
                        newStyle = newStyle | DRAROVEL_FontStyle.Underlined; 
                    Style = newStyle;

                }

            /// <summary>
            /// Selects the font into the device context.
            /// </summary>
            /// <param name="_factor">implicit rescaling factor</param>
            /// <returns>Select font</returns>
            public
                    Font SelectFont( float _factor )
            {
                Font oldFont = null ;
                if( fRealFont == null )
                {
                    MakeFont(_factor);
                }
                else if( fChanged && st_changed() )
                {
                    oldFont = fRealFont;
                    MakeFont(_factor);
                }
                object dObj ;
                if( oldFont != null ) {
                    dObj = oldFont ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; oldFont = (Font)dObj ;
                }
                Font result = fRealFont ;
                fChanged = false;
                return result;
            }
            #endregion

            #region properties

            /// <summary>
            /// Specifies the font face name
            /// </summary>
            public string Name  {
                get { return fFontName ; }
                set { fset_Name( value ); }
            }

            /// <summary>
            /// Specifies the font color
            /// </summary>
            public DRAROVEL_Color Color {
                get { return fFontColor; }
                set { fset_Color( value ); }
            }

            /// <summary>
            /// Specifies the height of a font in pixels
            /// </summary>
            public int Height {
                get { return fCharHeight ; }
            }

            /// <summary>
            /// Specifies the orientation of a font
            /// </summary>
            public int Orientation {
                get { return fOrientation ; }
                set { fset_Orientation( value ); }
            }

            /// <summary>
            /// Specifies the style of a font
            /// </summary>
            public DRAROVEL_FontStyle Style
            {
                get { return fFontStyle; }
                set { fset_Style( value ); }
            }


            /// <summary>
            /// Specifies the size in points of a font
            /// </summary>
            public int Size {
                get { return fget_Size(); }
                set { fset_Size( value ); }
            }


            /// <summary>
            /// Specifies the resolution of a font
            /// </summary>
            public int PixelsPerInch {
                get { return fPixelsPerInch ; }
                set { fset_PixelsPerInch( value ); }
            }
            #endregion

            private FontStyle GetFontStyle()
            {
                T_Font fFP = this ;
                FontStyle result = FontStyle.Regular ;
                if ( ((int)DRAROVEL_FontStyle.Bold  & (int)fFP.Style  ) != 0 ) result = result |  FontStyle.Bold  ;
                if ( ((int)DRAROVEL_FontStyle.Italic & (int)fFP.Style ) != 0 ) result = result |  FontStyle.Italic  ;
                if ( ((int)DRAROVEL_FontStyle.StrikeOut & (int)fFP.Style)!= 0 ) result = result|  FontStyle.Strikeout  ;
                if ( ((int)DRAROVEL_FontStyle.Underlined & (int)fFP.Style) != 0 ) result = result |  FontStyle.Underline ;
                return result ;
            }
            private void MakeFont( float _factor )
            {
                // The snapshot is stored before the font is built, so later comparisons in
                // st_changed measure against what this build used, even when the fallback path
                // alters Style.
                this.st_store();
                FontStyle fs = GetFontStyle();
                try
                {
                    // The point size is recovered from the pixel height and then scaled; e.g.
                    // fCharHeight -11 at 96 DPI gives 8 points, and a factor of 1.5 gives 12.
                    fRealFont =
                        new Font(this.Name, - LorlaRel.RTL.__Global.MulDiv(fCharHeight, 72, fPixelsPerInch) * _factor, fs, GraphicsUnit.Point );
                }
                catch( Exception )
                {
                    FontFamily ff = new FontFamily(this.Name);
                    object dObj ;
                    // When the requested style is not offered by the family, the nearest available
                    // style is chosen and written back to Style, so the wrapper reports the style
                    // actually used.
                    if( ! ff.IsStyleAvailable(fs) )
                    {
                        try
                        {
                            if (ff.IsStyleAvailable(FontStyle.Regular))
                            {
                                fs = FontStyle.Regular;
                                this.Style = DRAROVEL_FontStyle.Regular;
                            }
                            else if (ff.IsStyleAvailable(FontStyle.Bold))
                            {
                                fs = FontStyle.Bold;
                                this.Style = DRAROVEL_FontStyle.Bold;
                            }
                            else if (ff.IsStyleAvailable(FontStyle.Italic))
                            {
                                fs = FontStyle.Italic;
                                this.Style = DRAROVEL_FontStyle.Italic;
                            }
                            else if (ff.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                            {
                                fs = FontStyle.Bold | FontStyle.Italic;
                                this.Style = DRAROVEL_FontStyle.Bold | DRAROVEL_FontStyle.Italic;
                            }
                            dObj = fRealFont ; LorlaRel.RTL.__Global.FreeObject(ref dObj) ; fRealFont = (Font)dObj ;
                            fRealFont = new Font(this.Name, - LorlaRel.RTL.__Global.MulDiv(fCharHeight, 72, fPixelsPerInch) * _factor, fs, GraphicsUnit.Point );
                        }
                        finally
                        {
                            dObj = ff ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; ff = (FontFamily)dObj ;
                        }
                    }
                    else {
                        dObj = ff ; LorlaRel.RTL.__Global.FreeObject( ref dObj ) ; ff = (FontFamily)dObj ;
                        throw;
                    }
                }
            }

        }
  }
}
