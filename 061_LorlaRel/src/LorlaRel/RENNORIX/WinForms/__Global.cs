    /*
     * Static helpers for Windows Forms dialogs and previews. Controls are laid out beside a
     * neighbour or the parent edge, with right-to-left awareness, and sizes are converted between
     * units through twips. Color, angle and size settings held as text are read, and legend and
     * scale strings are built and parsed. A Direct2D bitmap is copied into a GDI+ bitmap, hex text
     * is parsed into ARGB bytes, and a checkerboard color swatch is drawn. Everything is static,
     * so the fields (the persistent form, the bitmap cache keyed by string, Settings and
     * oldHandle) are shared by every caller in the process.
     */
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using SharpDX;
    using SharpDX.Direct2D1;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    namespace LorlaRel.RENNORIX.WinForms
    {
        #region DRAROVEL_Global

        /// <summary>
        /// Global definitions for Windows Forms 
        /// </summary>
        public static class __Global
        {

            internal static DRAROVEL_PersistentForm oPersistentForm;


            public static void AlignVertically(System.Windows.Forms.Control _control, System.Windows.Forms.Control _referenceControl)
            {
                // Puts the vertical centres of the two controls at the same height. For example, a
                // reference with Top 10 and Height 20, and a control of Height 30, gives Top = 10
                // - (30 - 20) / 2 = 5, so both centres sit at 20. Integer division truncates, so
                // an odd height difference leaves the control half a pixel off.
                _control.Top = _referenceControl.Top - (_control.Height - _referenceControl.Height) / 2;
            }

            public static System.Drawing.Point RightBottomCorner(System.Windows.Forms.Control _control)
            {
                System.Drawing.Point oResult = new System.Drawing.Point();

                // Left and Top are relative to the parent, so the point is in parent client
                // coordinates. It lies one pixel past the last covered column and row, the same as
                // the control's Right and Bottom.
                oResult.X = _control.Left + _control.Width;
                oResult.Y = _control.Top + _control.Height;

                return oResult;
            }

            public static void PlaceControl(System.Windows.Forms.RightToLeft _rightToLeft,
                                              System.Windows.Forms.Control _previousControl,
                                              System.Windows.Forms.Control _control,
                                              Int32 _offset,
                                              Int32 _width)
            {
                Int32 position;
                Boolean rlFirst;

                Int32 adjustLabel = 0;

                // rlFirst set means the control goes to the left of its anchor. Under
                // RightToLeft.Yes a non-negative offset means leftwards and a negative one
                // rightwards; under No or Inherit the meaning is mirrored. Only the sign of
                // _offset picks the side, and its magnitude is the gap.
                if (_rightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    if (_offset >= 0)
                        rlFirst = true;
                    else
                        rlFirst = false;
                }
                else
                {
                    if (_offset >= 0)
                        rlFirst = false;
                    else
                        rlFirst = true;
                }

                // Only the horizontal Left and Width are changed here. Top is never touched, so
                // callers place rows vertically themselves.
                Int32 offset = Math.Abs(_offset);

                // For a label, the gap shrinks by a sixth of one text line's height (rounded up)
                // and the width grows by twice that, so the label starts closer to its anchor. For
                // example, with a line height of 13, adjustLabel = ceil(13/6) = 3: an offset of 8
                // becomes 5 and a width of 100 becomes 106.
                if (_control is System.Windows.Forms.Label)
                {
                    using (var lblGraphics = _control.CreateGraphics())
                    {
                        Int32 height = System.Windows.Forms.TextRenderer.MeasureText(lblGraphics as System.Drawing.IDeviceContext, "Ay",
                                                                _control.Font,
                                                                System.Drawing.Size.Empty,
                                                                System.Windows.Forms.TextFormatFlags.Default).Height;
                        adjustLabel = (Int32)Math.Ceiling((double)height / (double)6);
                        offset -= adjustLabel;
                    } // using
                }

                // The anchor is the near edge of the previous control, or the parent's client edge
                // when there is none. In that case, and when _width is -1, the control must
                // already have a Parent.
                if (_previousControl != null)
                {
                    if (rlFirst == true)
                        position = _previousControl.Left;
                    else
                        position = _previousControl.Left + _previousControl.Width;
                }
                else
                {
                    if (rlFirst == true)
                        position = _control.Parent.ClientRectangle.Width;
                    else
                        position = 0;
                }

                // A _width of -1 means stretch to the parent's client width minus the gap on both
                // sides. Any other value is used as given, plus the label widening.
                if (_width == -1)
                    _control.Width = _control.Parent.ClientRectangle.Width - 2 * offset;
                else
                    _control.Width = _width + 2 * adjustLabel;

                // Traced without right-to-left: offset 8, previous control at Left 10 with Width
                // 50, width 100 gives position 60, Left 68. With RightToLeft.Yes the same input
                // gives position 10 and Left = 10 - 8 - 100 = -98.
                if (rlFirst == true)
                    _control.Left = position - offset - _control.Width;
                else
                    _control.Left = position + offset;
            }

            /// <summary>
            /// Convert \n\r to \r.
            /// </summary>
            /// <param name="_string">string to be converted</param>
            /// <returns>
            ///   Converted string.
            /// </returns>
            public static String ExtractLF(String _string)
            {
                // Only the order LF followed by CR is matched. A standard "\r\n" pair is left as
                // it is.
                String s = _string.Replace("\n\r", new string('\r', 1));
                return s;
            }


            internal static Dictionary<String, DRAROVEL_Bitmap> oItemCache = new Dictionary<String, DRAROVEL_Bitmap>();

            #region Combo helper stuff

            /// <summary>
            /// Selectable item type ID.
            /// </summary>
            public const Char COMBO_HELPER_TYPE_SELECTABLE = '#';

            /// <summary>
            /// Action item type ID.
            /// </summary>
            public const Char COMBO_HELPER_TYPE_CUSTOMACTION = '@';

            /// <summary>
            /// Position of top combo item.
            /// </summary>
            public const Char COMBO_HELPER_POS_TOP = 'T';

            /// <summary>
            /// Position of last used combo item.
            /// </summary>
            public const Char COMBO_HELPER_POS_LRU = 'L';

            /// <summary>
            /// Position of custom combo item.
            /// </summary>
            public const Char COMBO_HELPER_POS_CUSTOM = 'C';

            /// <summary>
            /// Position of bottom combo item.
            /// </summary>
            public const Char COMBO_HELPER_POS_BOTTOM = 'B';
            #endregion


            /// <summary>
            /// These mirror Win32 constants for CreateFile access and creation modes and for serial
            /// ports: parity, stop bits, comm event mask bits, baud rates and PurgeComm flags.
            /// GENERIC_READ and INFINITE are uint because their values do not fit in a signed int.
            /// </summary>
            public const int INVALID_HANDLE_VALUE = -1;
            public const uint GENERIC_READ = 0x80000000;
            public const int GENERIC_WRITE = 0x40000000;
            public const int GENERIC_EXECUTE = 0x20000000;
            public const int GENERIC_ALL = 0x10000000;
            public const int NOPARITY = 0;
            public const int ODDPARITY = 1;
            public const int EVENPARITY = 2;
            public const int MARKPARITY = 3;
            public const int SPACEPARITY = 4;
            public const int ONESTOPBIT = 0;
            public const int ONE5STOPBITS = 1;
            public const int TWOSTOPBITS = 2;
            public const int IGNORE = 0;
            public const uint INFINITE = 0xFFFFFFFF;
            public const int CREATE_NEW = 1;
            public const int CREATE_ALWAYS = 2;
            public const int OPEN_EXISTING = 3;
            public const int OPEN_ALWAYS = 4;
            public const int TRUNCATE_EXISTING = 5;
            public const int EV_RXCHAR = 0x0001;
            public const int EV_RXFLAG = 0x0002;
            public const int EV_TXEMPTY = 0x0004;
            public const int EV_CTS = 0x0008;
            public const int EV_DSR = 0x0010;
            public const int EV_RLSD = 0x0020;
            public const int EV_BREAK = 0x0040;
            public const int EV_ERR = 0x0080;
            public const int EV_RING = 0x0100;
            public const int EV_PERR = 0x0200;
            public const int EV_RX80FULL = 0x0400;
            public const int EV_EVENT1 = 0x0800;
            public const int EV_EVENT2 = 0x1000;
            public const int CBR_110 = 110;
            public const int CBR_300 = 300;
            public const int CBR_600 = 600;
            public const int CBR_1200 = 1200;
            public const int CBR_2400 = 2400;
            public const int CBR_4800 = 4800;
            public const int CBR_9600 = 9600;
            public const int CBR_14400 = 14400;
            public const int CBR_19200 = 19200;
            public const int CBR_38400 = 38400;
            public const int CBR_56000 = 56000;
            public const int CBR_57600 = 57600;
            public const int CBR_115200 = 115200;
            public const int CBR_128000 = 128000;
            public const int CBR_256000 = 256000;
            public const int PURGE_TXABORT = 0x0001;
            public const int PURGE_RXABORT = 0x0002;
            public const int PURGE_TXCLEAR = 0x0004;
            public const int PURGE_RXCLEAR = 0x0008;

            public const int evntOnNmeaMessage = 1;
            public const int evntOnNmea = 2;
            public const int evntOnPosition = 3;
            /// <summary>
            /// These are a Win32 window style bit, an edit control style bit and the WM_SETREDRAW
            /// message ID.
            /// </summary>
            public const int WS_CLIPCHILDREN = 0x02000000;
            public const int ES_MULTILINE = 4;
            public const uint WM_SETREDRAW = 0x000B;
            internal static Internal.WinFormsSettings Settings;

            /// <summary>
            /// The filter uses the file dialog format of a description, a '|', then a wildcard
            /// pattern.
            /// </summary>
            public const string LOCAL_DLG_FILTER = "Symbol file (*.sym)|*.sym";
            public const string LOCAL_DLG_DEFEXT = "sym";

            public const int LEFT_GAP = 8;
            public const int TOP_GAP = 8;
            public const int RIGHT_GAP = 8;
            public const int BOTTOM_GAP = 16;

            public const int BUTTON_LATENCY = 500;
            public const int BUTTON_HEIGHT = 24;
            public const int BUTTON_WIDTH = 80;
            public const int BUTTON_GAP = 8;
            public const int LABEL_GAP = 2;

            public const int GIS_PLNPRMEDT_NAME_COL = 0;
            public const int GIS_PLNPRMEDT_REQUIRED_COL = 1;
            public const int GIS_PLNPRMEDT_VALUE_COL = 2;

            public const int HGAP = 4;
            public const int VGAP = 2;
            public const int GGAP = 6;

            public const int GIS_COLOR_HUE_SIZE = 1530;
            public const int GIS_COLOR_WHEEL_MARGIN = 14;
            /// <summary>
            /// Each ...MARGIN2 value is half of the matching ...MARGIN value.
            /// </summary>
            public const int GIS_COLOR_WHEEL_MARGIN2 = 7;
            public const int GIS_COLOR_GRADIENT_MARGIN = 8;
            public const int GIS_COLOR_GRADIENT_MARGIN2 = 4;

            public const int HGAP1 = 16;
            public const int HGAP2 = 82;
            public const int HGAP3 = 51;
            public const int LABEL_WIDTH = 63;
            public const int LABEL2_WIDTH = 43;

            public const int GIS_LEGEND_UPDATE_DELAY = 1000;
            public const int GIS_LEGEND_EXPAND_RECT_SIZE = 9;
            public const int GIS_LEGEND_CHECKBOX_RECT_SIZE = 12;
            public const int GIS_LEGEND_LEVEL_INDENT = 12;

            public const string GIS_RENDERER_WINFORMS_CLASSNAME = "DRAROVEL_RendererWinForms";

            public const int WIDTH_WIDE = 414;
            public const int WIDTH_NARROW = 304;
            public const int WIDTH_2COL = 182;
            public const int WIDTH_3COL = 107;
            public const int WIDTH_NORMAL = 380;

            public const int LEFT_2COL_1 = 182;
            public const int LEFT_2COL_2 = 216;
            public const int LEFT_3COL_1 = 16;
            public const int LEFT_3COL_2 = 136;
            public const int LEFT_3COL_3 = 256;
            public const int LEFT_3COL_4 = 326;

            public const int PANEL_TOP_HEIGHT = 18;
            public const int GROUPBOX_TOP = 4;
            public const int GROUPBOX_LEFT = 8;
            public const int GROUPBOX_TOP_GAP = 24;
            public const int GROUPBOX_BOTTOM_GAP = 16;
            public const int GROUPBOX_GAP = 8;

            /// <summary>
            /// This equals 1440 / DEFAULT_PPI, the px-to-twips factor that convert_size uses for
            /// PX.
            /// </summary>
            public const int DIP_TO_TWIPS = 15;

            public const int MAX_PREVIEW_SIZE_LINE = 240;
            public const int MAX_PREVIEW_SIZE_OUTLINE = 180;
            public const int MAX_PREVIEW_SIZE_MAKER = 480;
            public const int MAX_PREVIEW_SIZE_FONT = 480;
            public const int MAX_PREVIEW_SIZE_PATTERNSYMBOL = 360;
            public const int MAX_PREVIEW_SIZE_RENDERER = 180;

            public const int GIS_CONTAINER_INDEX = 1;
            public const int DEFAULT_PPI = 96;

            public const string SIZE_M_SC = "m*";
            public const string SIZE_MM = "mm";
            public const string SIZE_IN = "in";
            public const string SIZE_PT = "pt";
            public const string SIZE_PX = "px";

            /// <summary>
            /// Converts in two steps through twips (1440 per inch). The first switch turns the
            /// source into twips and the second turns twips into the target. TWIPS and any unlisted
            /// unit pass through unchanged in either step. Worked example: 10 PX becomes 10 * 15 =
            /// 150 twips, and as MM that is 150 / 1440 * 25.4 ≈ 2.646.
            /// </summary>
            internal static double convert_size(double _val,
                                        DRAROVEL_SpinEditUnits _src,
                                        DRAROVEL_SpinEditUnits _dst
                                        )
            {
                double default_ppi = DEFAULT_PPI;
                double tmp;
                switch (_src)
                {
                    case DRAROVEL_SpinEditUnits.PX:
                        // Pixels are taken at the fixed DEFAULT_PPI of 96, not the screen's real
                        // DPI, so 1 px is always 15 twips here.
                        tmp = _val * (1440.0 / default_ppi);
                    break;
                    case DRAROVEL_SpinEditUnits.MM:
                        // A millimetre is 1440 / 25.4 ≈ 56.69 twips, written as 1440 / 2.54 / 10.
                        tmp = _val * (1440.0 / 2.54 / 10.0);
                    break;
                    case DRAROVEL_SpinEditUnits.MScales:
                        // Metres at map scale ("m*"): 1000 times the millimetre factor; the reverse
                        // conversion below divides by the same 1000.
                        tmp = _val * (1440.0 / 2.54 / 10.0 * 1000.0);
                    break;
                    case DRAROVEL_SpinEditUnits.PT:
                        // A point is 1/72 inch, so it is 20 twips.
                        tmp = _val * (1440.0 / 72.0);
                    break;
                    default:
                        tmp = _val;
                    break;
                }
                // now convert Twips to destination value
                switch (_dst)
                {
                    // Each case here undoes the matching source factor above, so converting X to Y
                    // and back returns X apart from floating-point rounding.
                    case DRAROVEL_SpinEditUnits.PX:
                        tmp = tmp / 1440.0 * default_ppi;
                    break;
                    case DRAROVEL_SpinEditUnits.MM:
                        tmp = tmp / 1440.0 * 2.54 * 10.0;
                    break;
                    case DRAROVEL_SpinEditUnits.MScales:
                        tmp = tmp / 1440.0 * 2.54 * 10.0 / 1000.0;
                    break;
                    case DRAROVEL_SpinEditUnits.PT:
                        tmp = tmp / 1440.0 * 72.0;
                    break;
                    default:
                        // for DRAROVEL_SpinEditUnits.TWIPS do nothing
                        break;
                }
                return tmp;
            }

            /// <summary>
            /// Only direct children are set; controls nested inside child containers are not
            /// visited. When enabling, the group box is enabled before its children. When
            /// disabling, it is disabled after them, so it changes state last in that direction.
            /// </summary>
            internal static void local_SetEnabledOnControl(System.Windows.Forms.GroupBox _control, bool _enable )
            {
                if (_enable) _control.Enabled = _enable;
                System.Windows.Forms.Control temp;
                for (int i = 0; i <= _control.Controls.Count-1; i++)
                {
                    temp = _control.Controls[i];
                    temp.Enabled = _enable;
                }
                if (!_enable) _control.Enabled = _enable;
            }



            #region GIS_Functions

            /// <summary>
            /// Convert string containing setting split by '$' to Color structure.
            /// </summary>
            /// <param name="_color">string containing settings</param>
            /// <returns>Converted color</returns>
            internal static DRAROVEL_Color convert_color (String _color)
            {
                String cname = null;
                String cvalues = null;
                String cdefvalue = null;

                // The text is split by the shared parameter parser into a name, a values part and
                // a default part; only the name and values are used here.
                LorlaRel.RENNORIX.__Global.SplitParamAsText ( _color, ref cname, ref cvalues, ref cdefvalue );

                // Only the name "ARGB" yields a real color. Its values part gets a "$" prefix, is
                // parsed by StrToInt64, and is cast to uint for FromARGB. Any other name,
                // including an empty one, gives Gray.
                if ( cname == "ARGB" )
                    return DRAROVEL_Color.FromARGB ( (uint)LorlaRel.RTL.__Global.StrToInt64("$" + cvalues) );
                else
                    return DRAROVEL_Color.Gray;
            }

            internal static DRAROVEL_Color normalize_color( DRAROVEL_Color _color,
                                           String         _colorAsText
                                         )
            {
                String cname = null;
                String cvalues = null;
                String cdefvalue = null;

                LorlaRel.RENNORIX.__Global.SplitParamAsText ( _colorAsText, ref cname, ref cvalues, ref cdefvalue ) ;

                // A color driven by FIELD or RENDERER has no single value to preview, so DimGray
                // is returned in its place. Every other name keeps the color passed in.
                if ( cname == "FIELD" )
                    return DRAROVEL_Color.DimGray;
               else if ( cname == "RENDERER" )
                return DRAROVEL_Color.DimGray;
            else
                return _color;
            }

            internal static Double normalize_angle( Double _angle,
                                                    String _angleAsText
                                                   )
            {
                String cname = null;
                String cvalue = null;
                String clevel = null;
                String cdefvalue = null;

                LorlaRel.RENNORIX.__Global.SplitNumberAsText( _angleAsText, ref cname, ref cvalue, ref clevel, ref cdefvalue );

                // Only FIELD is replaced, by 45 degrees in radians (about 0.785). A RENDERER name,
                // unlike in normalize_color and normalize_size, keeps the given angle.
                if (cname == "FIELD")
                    return LorlaRel.RTL.__Global.DegToRad(45);
                else
                    return _angle;
            }

            internal static Int32 normalize_size(IGIS_Viewer _vwr,
                                               Int32 _size,
                                               String _sizeAsText,
                                               Int32 _max_points
                                               )
            {
                String cname = null;
                String cvalue = null;
                String clevel = null;
                String cdefvalue = null;

                // Empty text skips parsing and leaves cname as "", so the size is then decided by
                // its number alone.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(_sizeAsText))
                    LorlaRel.RENNORIX.__Global.SplitNumberAsText(_sizeAsText, ref cname, ref cvalue, ref clevel, ref cdefvalue);
                else
                    cname = "";

                Int32 iSize;

                // FIELD, RENDERER and any magnitude above one billion all fall back to 180 twips.
                // Otherwise _size is taken as twips and turned into pixels by the viewer.
                if (cname == "FIELD")
                   iSize = _vwr.TwipsToPixels( 180 );
                else if ( cname == "RENDERER" )
                  iSize = _vwr.TwipsToPixels( 180 );
                else if (LorlaRel.RTL.__Global.Abs(_size) > 1000000000)
                    iSize = _vwr.TwipsToPixels(180);
                else
                    iSize = _vwr.TwipsToPixels(_size);

                // The cap compares pixels with pixels, after both values have gone through
                // TwipsToPixels. A negative iSize is never above the cap, so it passes unchanged.
                if ( iSize > _vwr.TwipsToPixels( _max_points ) )
                    iSize = _vwr.TwipsToPixels( _max_points );

                // The sign is flipped on every path, so a positive size in twips comes back as a
                // negative pixel count.
                iSize = -iSize;
                return iSize;
            }

        #endregion

        internal static String lstParamsPrepare( Boolean     _visible,
                                                 String      _minscale,
                                                 String      _maxscale,
                                                 String      _query,
                                                 String      _renderer,
                                                 String      _legend

                                                )
        {
            String param;

            // The text starts with the localized visible or hidden word. The parts added below use
            // printf-style %s formatting.
            if (_visible)
                param = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_VISIBLE );
            else
                param = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_HIDDEN );

            // A scale range is added when either bound is set, and an empty bound prints as
            // nothing. For example, min "1:1000" with an empty max gives "<scale>[ 1:1000.. ]".
            if ( (!LorlaRel.RTL.__Global.IsStringEmpty(_minscale)) ||
                 (!LorlaRel.RTL.__Global.IsStringEmpty(_maxscale)) )
                param += LorlaRel.RTL.__Global.Format(" %s[ %s..%s ]", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_SCALE),
                                                 _minscale,
                                                 _maxscale }
                               );

            if ( !LorlaRel.RTL.__Global.IsStringEmpty(_query) )
                param += LorlaRel.RTL.__Global.Format(" %s[ %s ]", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_QUERY), _query });

            if ( !LorlaRel.RTL.__Global.IsStringEmpty(_renderer) )
                param += LorlaRel.RTL.__Global.Format(" %s[ %s ]", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_RENDERER), _renderer });

            // This uses '=' rather than '+=', so a non-empty legend replaces everything built
            // above with a space followed by the legend text.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty(_legend) )
                param = LorlaRel.RTL.__Global.Format(" %s", new object[] { _legend } );

            return param;
        }

        internal static String prepareScale(double oval)
        {
            String scale = null;
            // 0 and values above 1e300 give an empty string. Values below 1 give "1:N" with N =
            // 1/oval rounded to a whole number, so 0.0005 gives "1:2000". Values of 1 or more give
            // "N:1", so 2 gives "2:1". A negative value goes down the "1:N" branch. NaN fails
            // every test and returns null.
            if (oval == 0) scale = "" ; else
                if (oval > 1e300) scale = "" ; else
                    if (oval < 1) scale = LorlaRel.RTL.__Global.Format("1:%.0f", new object[] { 1 / oval }) ; else
                          if (oval >=1 ) scale = LorlaRel.RTL.__Global.Format("%.0f:1", new object[] { oval / 1 }) ;

            return scale;
        }

        internal static double prepareScale(String oval, double def)
        {
            String[] vvar;
            double fvar;

            if ( LorlaRel.RTL.__Global.IsStringEmpty( oval ) )
                fvar = def ;
            else {
                // Only the text after the first ':' is read when a colon exists, so the left side
                // of the ratio is not used. For example, "1:2000" reads 2000 and returns 1/2000 =
                // 0.0005, the value that prepareScale(double) turns back into "1:2000". Text
                // without a colon is read whole.
                vvar = oval.Split(new Char[] { ':' });
                if ( (vvar != null) && (vvar.Length > 1) )
                    fvar = LorlaRel.RTL.__Global.DotStrToFloat(vvar[1]);
                else
                    fvar = LorlaRel.RTL.__Global.DotStrToFloat(vvar[0]);

                // A zero result (which DotStrToFloat gives for the parsed text) has no reciprocal,
                // so the default is returned instead of dividing by zero.
                if (fvar != 0)
                    fvar = 1 / fvar ;
                else
                    fvar = def ;

                return fvar;
            }
            return fvar;
        }

        public const String METADATA_PAINTSHARPDXRENDERTARGETTYPESOFTWARE = "DRAROVEL_ViewerWnd.Paint.SharpDX.RenderTargetType.Software";
        public const String METADATA_PAINTFULLSHARPDX = "DRAROVEL_ViewerWnd.Paint.SharpDX.Full";
        internal static System.Drawing.Bitmap CreateWinFormsBitmap(global::SharpDX.Direct2D1.Factory _factory, global::SharpDX.Direct2D1.Bitmap _bmp, global::SharpDX.Direct2D1.RenderTargetProperties _properties)
        {

            // Direct2D content cannot be read back directly, so it is drawn onto a WIC bitmap,
            // read out as bytes, and then copied into a GDI+ bitmap.
            global::SharpDX.WIC.ImagingFactory  imagingFactory = new global::SharpDX.WIC.ImagingFactory();
            global::SharpDX.WIC.Bitmap bitmap = null;
            global::SharpDX.Direct2D1.WicRenderTarget wicEncoder = null;
            Int32 w = (Int32)LorlaRel.RTL.__Global.RoundS(_bmp.Size.Width);
            Int32 h = (Int32)LorlaRel.RTL.__Global.RoundS(_bmp.Size.Height);
            byte[] window = null;
            try
            {
                // The format is premultiplied BGRA, whose byte layout matches the GDI+
                // Format32bppPArgb used below, so the bytes are copied without any per-pixel
                // conversion.
                bitmap = new global::SharpDX.WIC.Bitmap(imagingFactory, w, h, global::SharpDX.WIC.PixelFormat.Format32bppPBGRA, global::SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad);
                wicEncoder = new global::SharpDX.Direct2D1.WicRenderTarget(_factory, bitmap, _properties);
                // EndDraw sits in the finally block so that every BeginDraw is paired with it,
                // even if DrawBitmap throws. The render target is disposed there as well.
                wicEncoder.BeginDraw();
                try
                {
                    wicEncoder.DrawBitmap(_bmp, 1.0f, BitmapInterpolationMode.NearestNeighbor);
                }
                finally
                {
                    wicEncoder.EndDraw();
                    wicEncoder.Dispose();
                }
                // The buffer holds tightly packed rows of w * 4 bytes, and CopyPixels fills it
                // with that stride.
                int size = w * h * 4;
                Array.Resize(ref window, size);
                bitmap.CopyPixels(window, w * 4);
            }
            finally
            {
                bitmap.Dispose();
                imagingFactory.Dispose();
            }

            // then, convert it to GDI+ bitmap with correct format
            System.Drawing.Bitmap dbitmap = new System.Drawing.Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // The GDI+ bitmap is locked write-only in the same premultiplied format, and
            // UnlockBits in the finally block releases it even if a copy fails.
            BitmapData data = dbitmap.LockBits(new System.Drawing.Rectangle(0, 0, dbitmap.Width, dbitmap.Height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            try
            {
              // When the GDI+ stride equals the packed row length, the whole image goes in one
              // copy. Otherwise each packed row is written at its own stride offset.
              if (w * 4 == data.Stride)
                System.Runtime.InteropServices.Marshal.Copy(window, 0, data.Scan0, dbitmap.Height * data.Stride);
              else
                for (int recline = 0; recline <= dbitmap.Height - 1; recline++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(window, recline * (w * 4), ((IntPtr)data.Scan0) + (recline * data.Stride), data.Stride);
                }
            }
            finally
            {
                dbitmap.UnlockBits(data);
                Array.Resize(ref window, 0);
            }
            return dbitmap;
        }

        /// <summary>
        /// The color is built with three components, so it is fully opaque. It pairs with clValid,
        /// which returns White.
        /// </summary>
        internal static System.Drawing.Color clInvalid()
        {
	        System.Drawing.Color result = System.Drawing.Color.FromArgb( 250, 189, 175 );
	        return result ;} //{ clInvalid }

        internal static System.Drawing.Color clValid()
        {
            System.Drawing.Color result = System.Drawing.Color.White;
            return result;
        } //{ clValid }

        /// <summary>
        /// The string is read from its last character back to its first. Each digit 0-9, A-F or a-f
        /// becomes 0-15 and is multiplied by 16 raised to its distance from the end. For example,
        /// "1F" gives 15 * 1 + 1 * 16 = 31. Any other character stops the loop and returns false
        /// with _val set to 0.
        /// </summary>
        internal static Boolean local_HexStrToInt(String _str, out int _val)
        {
        int ret,i,j;
        Boolean ok ;
        int c ;

        ret   = 0;
        i     = 0;
        ok    = true;
        for (int recchar = LorlaRel.RTL.__Global.StringLast(_str); recchar >= 0; recchar--)
                {
          // Only the low byte of each character is tested against the ASCII ranges '0'-'9',
          // 'A'-'F' and 'a'-'f'.
          c = (byte)_str[recchar];
          if ((c >= 0x30) && (c <= 0x39))
           i = c-0x30 ;
           else
            if ((c >= 0x41) && (c <= 0x46))
             i = c-0x37;
            else
             if ((c >= 0x61) && (c <= 0x66))
              i = c-0x57 ;

          if (((c >= 0x30) && (c <= 0x39)) ||
              ((c >= 0x41) && (c <= 0x46)) ||
              ((c >= 0x61) && (c <= 0x66))
                )
              {
              if (recchar== LorlaRel.RTL.__Global.StringLast(_str))
                j = 1 ;
              else
               {
               // The weight is rebuilt from scratch for each digit: 16, times 16 once for each
               // further step from the end. That gives 16^(last - recchar).
               j = 16 ;
               for (int temp=1;temp <= LorlaRel.RTL.__Global.StringLast(_str)-recchar-1;temp++)
                  j = j * 16 ;
               }
              ret  += i*j ;
              }
          else
           {      _val = 0 ;
                  ok  = false ;
                  return ok ;
           }
        }
        _val = ret ;
        return ok;
        }

        internal static Boolean local_HexStrToARGB(String _str, out byte _a, out byte _r, out byte _g, out byte _b )
        {
            int a,r,g,b;
            Boolean ret = false ;

            _a = 0; _r = 0; _g = 0; _b = 0;

            // Exactly eight hex digits in AARRGGBB order are required. The outputs are zeroed
            // first, so any failure returns false with all four bytes at 0.
            if ( (_str==null) || (_str.Length != 8 ))
                return ret ;

            // Each two-digit pair is at most 255, so the byte casts below lose nothing. For
            // example, "80FF0000" gives a = 128, r = 255, g = 0, b = 0.
            if ( !local_HexStrToInt ( LorlaRel.RTL.__Global.Copy( _str, 0, 2 ), out a ) )
                return ret ;

            if ( !local_HexStrToInt ( LorlaRel.RTL.__Global.Copy( _str, 2, 2 ), out r ) )
                return ret ;

            if ( !local_HexStrToInt ( LorlaRel.RTL.__Global.Copy( _str, 4, 2 ), out g ) )
                return ret ;

            if ( !local_HexStrToInt ( LorlaRel.RTL.__Global.Copy( _str, 6, 2 ), out b ) )
                return ret ;

            _a = (byte)a ;
            _r = (byte)r ;
            _g = (byte)g ;
            _b = (byte)b ;

            ret = true ;

            return ret ;
        }


	/// <summary>
	/// Draws the color over a checkerboard, blended by the color's alpha, so transparency shows
	/// against light and dark cells. The rectangle is filled cell by cell and clipped at its right
	/// and bottom edges.
	/// </summary>
	internal static void draw_color( System.Drawing.Graphics           _canvas,
                                          DRAROVEL_Color _color,
							    System.Drawing.Rectangle     _rect,
							    int _cellsize,
							    bool _enabled       // visual
                              )
        {
	        int                                 num_x, num_y;
	        System.Drawing.Pen		            pen;
	        System.Drawing.Brush	            brush;
            Boolean                             on_switch ;
	        double                              ratio ;
            Byte                                r, g, b, r1, g1, b1, r2, g2, b2;
            Int32                               r_, g_, b_, r1_, g1_, b1_;
            DRAROVEL_Color                          clColor ;

            // When enabled, the board uses white (0xff) and light grey (0xc0) cells. When
            // disabled, the color becomes FromARGB(0) and darker greys are used; if that color's
            // alpha is 0, ratio is 0 and only the greys show.
            if ( _enabled )
            {
               clColor = _color ;
                r1 = 0xff;
                g1 = 0xff;
                b1 = 0xff;
                r2 = 0xc0;
                g2 = 0xc0;
                b2 = 0xc0;
            }
            else
            {
                clColor = DRAROVEL_Color.FromARGB( 0x00 );
                r1 = 0xc0;
                g1 = 0xc0;
                b1 = 0xc0;
                r2 = 0x88;
                g2 = 0x88;
                b2 = 0x88;
            }

            // One extra cell is added in each direction, and the loops below run to num_x and
            // num_y inclusive, so the board can overshoot the rectangle. The clamping in the
            // drawing calls trims those extra cells to zero size.
            num_x = (Int32)(LorlaRel.RTL.__Global.RoundS((double)_rect.Width / (double)_cellsize) + 1);
            num_y = (Int32)(LorlaRel.RTL.__Global.RoundS((double)_rect.Height / (double)_cellsize) + 1);

            // Each channel is (1 - ratio) * base + ratio * color, for both cell shades. For
            // example, red with alpha 128 gives ratio ≈ 0.502. The white cells then become about
            // (255, 127, 127) and the grey cells about (224, 96, 96).
            ratio = ((Byte)clColor.A) / 255.0;

	        r = clColor.R ;
            g = clColor.G ;
    	    b = clColor.B ;
            r_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * r1 + ratio * r);
            g_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * g1 + ratio * g);
            b_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * b1 + ratio * b);
            r1_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * r2 + ratio * r);
            g1_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * g2 + ratio * g);
            b1_ = (Int32)LorlaRel.RTL.__Global.RoundS((1 - ratio) * b2 + ratio * b);

            for (int rec_y = 0; rec_y <= num_y; rec_y++)
    	     {
         		// Even rows start with the light cell, and the flag flips after every cell, so
         		// neighbouring rows are offset and form a checkerboard.
         		on_switch = (rec_y % 2) == 0 ;
                for (int rec_x = 0; rec_x <= num_x; rec_x++)
                 {

			     if ( on_switch )
                    {
				        pen   = new System.Drawing.Pen ( System.Drawing.Color.FromArgb( r_, g_, b_ ));
                        brush = new System.Drawing.SolidBrush ( System.Drawing.Color.FromArgb(r_, g_, b_)) ;
                    }
			     else
                    {
				        pen   = new System.Drawing.Pen ( System.Drawing.Color.FromArgb( r1_, g1_, b1_ ));
                        brush = new System.Drawing.SolidBrush ( System.Drawing.Color.FromArgb(r1_, g1_, b1_)) ;
                    }

                // Each cell starts one pixel in from its grid corner. Its position is capped at
                // the rectangle's Right and Bottom, and its size is capped at what remains, never
                // below 0. For example, with width 24 and cellsize 8, the cell at x = 2 starts at
                // Left + 17 and is 7 wide.
                _canvas.FillRectangle( brush, Math.Min(_rect.Right, _rect.Left + rec_x * _cellsize + 1),
                                    Math.Min(_rect.Bottom, _rect.Top + rec_y * _cellsize + 1),
                                    Math.Min(Math.Max(0, _rect.Right - (_rect.Left + rec_x * _cellsize + 1)), _cellsize),
                                    Math.Min(Math.Max(0, _rect.Bottom - (_rect.Top + rec_y * _cellsize + 1)), _cellsize) ) ;

                _canvas.DrawRectangle( pen, Math.Min(_rect.Right, _rect.Left + rec_x * _cellsize + 1),
                                    Math.Min(_rect.Bottom, _rect.Top + rec_y * _cellsize + 1),
                                    Math.Min(Math.Max(0, _rect.Right - (_rect.Left + rec_x * _cellsize + 1)), _cellsize),
                                    Math.Min(Math.Max(0, _rect.Bottom - (_rect.Top + rec_y * _cellsize + 1)), _cellsize) ) ;

                pen.Dispose() ;
                brush.Dispose() ;

                // The pen and brush are created fresh for each cell and disposed just above, so no
                // GDI+ objects stay alive after the call.
                on_switch = !on_switch;

            }
        }
	}

        #endregion // DRAROVEL_Global

        #region Internal routines
        /// <summary>
        /// These are the Win32 key-state flags carried in the wParam of mouse messages.
        /// </summary>
        public const int MK_LBUTTON = 1;
        public const int MK_MBUTTON = 2;
        public const int MK_RBUTTON = 4;
        public const int MK_SHIFT = 8;
        public const int MK_CONTROL = 16;
        /// <summary>
        /// This value is Int32.MinValue.
        /// </summary>
        public const int NO_MOUSE_POS = -2147483648;

        internal static IntPtr oldHandle = IntPtr.Zero;
        #endregion

    }
}
