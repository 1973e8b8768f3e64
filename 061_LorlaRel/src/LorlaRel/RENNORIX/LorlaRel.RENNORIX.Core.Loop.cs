using System;
using System.IO;
using System.Security;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        /// --------------------------------------------------------------------------
        public static bool GisIsPointInsidePolygon(
            DRAROVEL_Point _ptg , DRAROVEL_ShapePolygon _shape
        )
        {
            bool rv;
            rv = GisIsPointInsidePolygon( _ptg , _shape, -1) ;
            return rv;
        }

        /// --------------------------------------------------------------------------
        public static bool GisIsPointInsidePolygon(
           DRAROVEL_Point _ptg, DRAROVEL_ShapePolygon _shape, int _part
        )
        {
            int    i, np, jFirst, jLast, crossings, j, size;
            int    jPrev;
            bool   rv;
            DRAROVEL_Point   pi, pj;
            DRAROVEL_Extent rect ;

            rv = false;
            if ( ( _shape == null ) || ( _shape.ShapeType != DRAROVEL_ShapeType.Polygon ) )
                return rv ;

            rect = _shape.Extent ;
            // A shape whose extent is one point matches only an exact match on both coordinates.
            if ( ( rect.XMax == rect.XMin ) && ( rect.YMax == rect.YMin ) )
            {
                    if ( ( rect.XMax == _ptg.X ) && ( rect.YMax == _ptg.Y ) )
                    {
                        rv = true ;
                    }
                    return rv;
            }

            np = _shape.GetNumParts();

            if ( _part < 0 )
            {
                jFirst = 0;
                jLast  = np - 1;
            }
            else
            {
                jFirst = _part;
                jLast  = _part;
            }
            // When _part points past the last part, jLast falls to 1, so the loop will run only if
            // _part is 0 or 1.
            if ( jLast > np-1 ) jLast = 1;

            for ( j = jFirst ; j <= jLast ; j++ )
            {
                size = _shape.GetPartSize( j ) ;
                // Each edge joins point i with the previous one; starting jPrev at the last point
                // closes the ring without a repeated vertex.
                jPrev = size - 1 ;
                crossings = 0  ;
                for ( i = 0 ; i <= ( size-1 ) ; i++ )
                {
                    pi = _shape.GetPoint(j, i );
                    pj = _shape.GetPoint(j, jPrev );
                    jPrev = i ;

                    try
                    {
                        // look for an intersection
                        if (
                            (
                                (pi.Y <= _ptg.Y) && (_ptg.Y < pj.Y)
                            ) ||
                            (
                                (pj.Y <= _ptg.Y) && (_ptg.Y < pi.Y)
                            )

                        )
                        {
                            // This is the X where the edge crosses the horizontal line through the
                            // point; only crossings to the right of the point count.
                            if ( _ptg.X < (
                                               (pj.X - pi.X) * (_ptg.Y - pi.Y)
                                        ) / (pj.Y - pi.Y) + pi.X
                            )
                            {
                                crossings++;
                            }
                        }
                    }
                    catch ( Exception )
                    {
                    }
                }

                // odd number of intersections? then the point is inside
                if ( ( crossings % 2 )== 1 )
                    rv = ! rv  ;
            }
            return rv;
        }

        /// --------------------------------------------------------------------------
        public static string  GisExpandLabel(
            string      _text,
            DRAROVEL_Shape  _shp
        )
        {
            // Fields are read from the shape, with no lookup callback.
            string rv = ExpandLabelExpression( _text,  _shp, null );
            return rv;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_Bitmap ParamBitmap(
            string         _value,
            DRAROVEL_Bitmap    _default
        )
        {
            DRAROVEL_Bitmap bmp ;

            // Only GIS_PARAM_NIL keeps the default; an empty value clears the bitmap to null,
            // unlike most Param methods.
            if ( _value == GIS_PARAM_NIL )
            {
                bmp = _default ;
            }
            else
            {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
                    bmp = null ;
                else
                {
                    bmp = new DRAROVEL_Bitmap() ;
                    try
                    {
                        bmp.LoadFromFile( _value );
                    }
                    catch( Exception )
                    {
                        // The bitmap that failed to load is freed before the default takes its
                        // place, so no half-loaded object is returned.
                        object obj = bmp ;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        bmp = _default ;
                    }
                }
            }
            return bmp ;
        }

        /// <summary>
        /// Examine a string to detect the most appropriate field type.
        /// </summary>
        /// <param name="_value">
        /// test string
        /// </param>
        /// <returns>
        /// found type
        /// </returns>
        public static DRAROVEL_FieldType DetectValueType( string _value )
        {
            char c;
            Int64 max_int;
            int iexp, size, istart, i;

            bool number;
            bool float_dot;
            bool float_exp;
            bool negative;

            bool prefix0;
            bool sign;

            DRAROVEL_FieldType tp;

            string value = _value;
            __Global.DetectValueTypeState frame = new __Global.DetectValueTypeState() ;
            frame._value = value ;

            // empty are always strings
            if ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
            {
                tp = DRAROVEL_FieldType.String ;
                return tp;
            }

            // bool
            if ( LorlaRel.RTL.__Global.CompareText(_value, "true"  )==0 ||
                 LorlaRel.RTL.__Global.CompareText(_value, "false" )==0
            )
            {
                tp = DRAROVEL_FieldType.Boolean ;
                return tp;
            }

            number =
                false ; // is this even numeric type
            sign   =
                false ; // single decimal separator check
            float_exp =
                false ; // single exponent check
            float_dot =
                false ; // is this a floating point number
            negative =
                false ; // was there any - or +
            prefix0  =
                false ; // check for 0 prefixed numbers (they should be string)
            iexp     =
                0     ; // exponent position in string

            // StringLast gives the index of the last character, so every scan below runs from the
            // first index through istart inclusive.
            istart = LorlaRel.RTL.__Global.StringLast( value );
            // check leading space
            i = 0 ;
            // Leading whitespace is skipped, so " 12" is still a number; i then points at the
            // first non-space character.
            while ( ( i <= istart ) &&
                    ( char.IsWhiteSpace( value[i] ) )
                  ) i++;

            size = istart ;
            for ( i = i ; i <= size ; i++ )
            {
                // characters for consideration - try to be unicode compatible

                c = value[i];

                // white space in the middle of the string
                // should not count
                // whitespace at the end of string is accepted
                if ( char.IsWhiteSpace( c ) )
                {
                    // check for trailing spaces
                    int j = i ;
                    // Whitespace is accepted only at the end: "12  " counts as a number, but "1 2"
                    // is a string because a non-space character follows the gap.
                    while ( ( j <= istart ) &&
                            ( char.IsWhiteSpace( value[j] ) )
                          ) j++;

                    if ( j <= istart ) {
                        tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }

                    break;
                }

                // check digits
                if ( char.IsDigit( c ) )
                {
                    number  = true ;
                    // A digit clears the flag set after an exponent, so a sign after the
                    // exponent's digits, as in "1e5-", is rejected.
                    negative = false ;

                    // The check uses i == 0, the raw index, so a leading zero after leading spaces
                    // or a sign is not flagged; "007" becomes a string but " 007" does not.
                    if ( ( i == 0   )    &&
                         ( c == '0' )
                    )
                        prefix0 = true ;
                    else if ( prefix0 && !( c == '0' ) )
                    {
                        // A leading zero followed by another non-zero digit makes the value text,
                        // which keeps codes such as "0123" from losing their zero; "0" and "00"
                        // stay numbers.
                        tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }
                    continue ;
                }

                // check + and - sign
                if ( ( c == '+' ) || ( c == '-' ) )
                {
                    // sign is valid only at front or directly after exponent
                    if ( i == 0    ) continue ;
                    // A sign that is neither first nor right after 'e' can only belong to a date
                    // such as "2020-01-02", or else the value is text.
                    if ( !negative )
                    {
                        if ( ySp( ref frame ) )
                            tp = DRAROVEL_FieldType.Date ;
                        else
                            tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }

                    negative = false ;
                    continue ;
                }

                // date recognition
                if ( c == '/' )
                {
                    if ( ySp( ref frame ) )
                        tp = DRAROVEL_FieldType.Date ;
                    else
                        tp = DRAROVEL_FieldType.String ;
                    return tp;
                }

                // check dot and comma
                if ( ( c == '.' ) || ( c == ',' ) )
                {
                    // be compatible with string.ToDouble() - as used in converter
                    // so allow both
                    float_dot = true ;
                    // A second separator, or a separator right after 'e', is not numeric; "1.2.3"
                    // may still turn out to be a date.
                    if ( sign || negative )
                    {
                        if ( ySp( ref frame ) )
                            tp = DRAROVEL_FieldType.Date ;
                        else
                            tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }

                    sign = true ;
                    negative = false ;
                    continue ;
                }

                // check e and E
                if ( ( c == 'e' ) || ( c == 'E' ) )
                {
                    // E is valid only after digit
                    if ( !number )
                    {
                        tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }

                    // character after exponent must be a sign or a digit
                    if ( i < istart )
                        if ( !(
                                ( value[i+1] == '+' ) ||
                                ( value[i+1] == '-' )
                             ) &&
                             !char.IsDigit( value[i+1] )
                        ) {
                            tp = DRAROVEL_FieldType.String ;
                            return tp;
                        }

                    float_dot = true ;
                    if ( !float_exp )
                        float_exp = true ;
                    else {
                        tp = DRAROVEL_FieldType.String ;
                        return tp;
                    }

                    // expecting valid numeric exponent after + or -
                    iexp = i+1 ;
                    // negative is reused here to allow one sign right after the exponent marker.
                    negative = true ;
                    continue ;
                }

                // abort on other character then above
                tp = DRAROVEL_FieldType.String ;
                return tp;
            }

            // absurd exponent values like E2010 are treated as text
            if ( float_dot && iexp > 0 )
                if ( ( istart - iexp ) >= 3 )
                {
                    tp = DRAROVEL_FieldType.String ;
                    return tp;
                }

            if ( float_dot )
                tp = DRAROVEL_FieldType.Float ;
            else
            {
                // check for int64 overflow
                max_int = LorlaRel.RTL.__Global.StringLast(
                              LorlaRel.RTL.__Global.IntToStr( long.MaxValue )
                          );

                // istart is compared with max_int, not the digit count: up to 19 characters
                // without a sign are surely inside Int64, 21 or more are text, and lengths at the
                // border are settled by a real parse.
                if ( istart > max_int + 1 )
                    tp = DRAROVEL_FieldType.String ;
                else if ( ( istart == max_int   ) ||
                          ( istart == max_int+1 )
                )
                {
                    // we actually need to try convert it
                    // and check if it succedes
                    Int64 out_int ;
                    // The parse settles values close to the limit; for example,
                    // 9223372036854775808 fails and becomes a string.
                    if ( LorlaRel.RTL.__Global.TryStrToInt64( value, out out_int ) )
                        tp = DRAROVEL_FieldType.Number ;
                    else
                        tp = DRAROVEL_FieldType.String ;
                }
                else
                    tp = DRAROVEL_FieldType.Number ;
            }

            return tp;
        }

        /// --------------------------------------------------------------------------
        public static string  GisExpandLabel(
            string                _text,
            DRAROVEL_ExpandLabelFun   _getfield
        )
        {
            // No shape is given, so every field value comes from the callback.
            string rv = ExpandLabelExpression( _text, null, _getfield  );
            return rv;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_LabelAlignment  ParamAlignment(
            string               _value,
            DRAROVEL_LabelAlignment  _default
        )
        {
            DRAROVEL_LabelAlignment al;

            // An empty value and GIS_PARAM_NIL both mean "not set" and return the default.
            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ||
                    ( _value == GIS_PARAM_NIL )
                 )
            ) {
                al = _default ;
                return al;
            }

            if ( ParamEquals( _value, GIS_INI_PARAM_ALIGNMENT_SINGLE     )
            )
            {
                al  = DRAROVEL_LabelAlignment.Single ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_ALIGNMENT_LEFTJUSTIFY )
            )
            {
                al  = DRAROVEL_LabelAlignment.LeftJustify ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_ALIGNMENT_CENTER      )
            )
            {
                al  = DRAROVEL_LabelAlignment.Center ;
            }
            else if (  ParamEquals( _value, GIS_INI_PARAM_ALIGNMENT_RIGHTJUSTIFY )
            )
            {
                al  = DRAROVEL_LabelAlignment.RightJustify ;
            }
            else if (  ParamEquals( _value, GIS_INI_PARAM_ALIGNMENT_FOLLOW     )
            )
            {
                al  = DRAROVEL_LabelAlignment.Follow ;
            }
            else
                al  = _default ;
            return al;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamAlignment(
            DRAROVEL_LabelAlignment  _value
        )
        {
            // An enum value with no case returns null, not a keyword.
            string value = null;
            switch ( _value )
            {
                case DRAROVEL_LabelAlignment.Single :
                    value = GIS_INI_PARAM_ALIGNMENT_SINGLE;
                    break ;
                case DRAROVEL_LabelAlignment.LeftJustify :
                    value = GIS_INI_PARAM_ALIGNMENT_LEFTJUSTIFY;
                    break ;
                case DRAROVEL_LabelAlignment.Center :
                    value = GIS_INI_PARAM_ALIGNMENT_CENTER;
                    break ;
                case DRAROVEL_LabelAlignment.RightJustify :
                    value = GIS_INI_PARAM_ALIGNMENT_RIGHTJUSTIFY;
                    break ;
                case DRAROVEL_LabelAlignment.Follow :
                    value = GIS_INI_PARAM_ALIGNMENT_FOLLOW;
                    break ;
           }
           return value ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_MultiUser  ParamMultiUser(
            string            _value,
            DRAROVEL_MultiUser    _default
        )
        {
            DRAROVEL_MultiUser mu ;
            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                mu = _default ;
                return mu;
            }

            if ( ParamEquals( _value, GIS_INI_MULTIUSER_MODE_SINGLE ) )
            {
                mu  = DRAROVEL_MultiUser.SingleUser ;
            }
            else if ( ParamEquals( _value, GIS_INI_MULTIUSER_MODE_MULTI  ) )
            {
                mu  = DRAROVEL_MultiUser.MultiUser ;
            }
            else
            {
                // Unknown text gives Default, not the caller's _default; only empty or
                // GIS_PARAM_NIL returns _default.
                mu  = DRAROVEL_MultiUser.Default ;
            }
            return mu;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamMultiUser(
            DRAROVEL_MultiUser _value
        )
        {
            string result ;
            switch ( _value )
            {
                case DRAROVEL_MultiUser.SingleUser :
                    result = GIS_INI_MULTIUSER_MODE_SINGLE;
                    break;
                case DRAROVEL_MultiUser.MultiUser :
                    result = GIS_INI_MULTIUSER_MODE_MULTI;
                    break;
                case DRAROVEL_MultiUser.Default :
                    // Writes the literal "Default", which ParamMultiUser does not match, so
                    // reading it back goes through the unknown-text branch and still gives
                    // Default.
                    result = "Default";
                    break;
                default:
                    result = "Default";
                    break;
            }
            return result ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_Color ParamColor(
            string          _value,
            DRAROVEL_Color      _default
        )
        {
            DRAROVEL_Color t,v;

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            )
            {
                t = _default ;
                return t;
            }

            // Named colors are checked first; anything else, including numeric forms, goes to
            // zSV, which also decides the result for bad text.
            if ( ParamEquals( _value, GIS_INI_PARAM_COLOR_AQUA    ) ) v = DRAROVEL_Color.Aqua ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_GRAY    )
            )
                v = DRAROVEL_Color.Gray ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_NAVY    )
            )
                v = DRAROVEL_Color.Navy ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_SILVER  )
            )
                v = DRAROVEL_Color.Silver ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_BLACK   )
            )
                v = DRAROVEL_Color.Black ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_GREEN   )
            )
                v = DRAROVEL_Color.Green ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_OLIVE   )
            )
                v = DRAROVEL_Color.Olive ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_TEAL    )
            )
                v = DRAROVEL_Color.Teal ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_BLUE    )
            )
                v = DRAROVEL_Color.Blue ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_LIME    )
            )
                v = DRAROVEL_Color.Lime ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_PURPLE  )
            )
                v = DRAROVEL_Color.Purple ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_WHITE   )
            )
                v = DRAROVEL_Color.White ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_FUCHSIA )
            )
                v = DRAROVEL_Color.Fuchsia ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_MAROON  )
            )
                v = DRAROVEL_Color.Maroon ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_COLOR_RED     )
            )
                v = DRAROVEL_Color.Red ;
            else if (
                ParamEquals( _value, GIS_INI_PARAM_COLOR_YELLOW  )
            )
                v = DRAROVEL_Color.Yellow ;
            else if (
               ParamEquals( _value, GIS_INI_PARAM_RENDER   )
            )
                v = DRAROVEL_Color.RenderColor ;
            else
            {
                __Global.Rl frame = new __Global.Rl() ;
                v = zSV( ref frame, _value, _default ) ;
            }

            t = v ;
            return t ;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamColor(
            DRAROVEL_Color  _value
        )
        {
            string s ;

                     // Colors are compared by ARGB, so a named color with a different alpha is not
                     // a match and is written in numeric form.
                     if ( _value.ARGB == DRAROVEL_Color.Aqua.ARGB    ) s = GIS_INI_PARAM_COLOR_AQUA     ;
                else if ( _value.ARGB == DRAROVEL_Color.Gray.ARGB    ) s = GIS_INI_PARAM_COLOR_GRAY     ;
                else if ( _value.ARGB == DRAROVEL_Color.Navy.ARGB    ) s = GIS_INI_PARAM_COLOR_NAVY     ;
                else if ( _value.ARGB == DRAROVEL_Color.Silver.ARGB  ) s = GIS_INI_PARAM_COLOR_SILVER   ;
                else if ( _value.ARGB == DRAROVEL_Color.Black.ARGB   ) s = GIS_INI_PARAM_COLOR_BLACK    ;
                else if ( _value.ARGB == DRAROVEL_Color.Green.ARGB   ) s = GIS_INI_PARAM_COLOR_GREEN    ;
                else if ( _value.ARGB == DRAROVEL_Color.Olive.ARGB   ) s = GIS_INI_PARAM_COLOR_OLIVE    ;
                else if ( _value.ARGB == DRAROVEL_Color.Teal.ARGB    ) s = GIS_INI_PARAM_COLOR_TEAL     ;
                else if ( _value.ARGB == DRAROVEL_Color.Blue.ARGB    ) s = GIS_INI_PARAM_COLOR_BLUE     ;
                else if ( _value.ARGB == DRAROVEL_Color.Lime.ARGB    ) s = GIS_INI_PARAM_COLOR_LIME     ;
                else if ( _value.ARGB == DRAROVEL_Color.Purple.ARGB  ) s = GIS_INI_PARAM_COLOR_PURPLE   ;
                else if ( _value.ARGB == DRAROVEL_Color.White.ARGB   ) s = GIS_INI_PARAM_COLOR_WHITE    ;
                else if ( _value.ARGB == DRAROVEL_Color.Fuchsia.ARGB ) s = GIS_INI_PARAM_COLOR_FUCHSIA  ;
                else if ( _value.ARGB == DRAROVEL_Color.Maroon.ARGB  ) s = GIS_INI_PARAM_COLOR_MAROON   ;
                else if ( _value.ARGB == DRAROVEL_Color.Red.ARGB     ) s = GIS_INI_PARAM_COLOR_RED      ;
                else if ( _value.ARGB == DRAROVEL_Color.Yellow.ARGB  ) s = GIS_INI_PARAM_COLOR_YELLOW   ;
                else if ( _value.ARGB == DRAROVEL_Color.RenderColor.ARGB ) s = GIS_INI_PARAM_RENDER   ;
                else
                    s = LorlaRel.RTL.__Global.Format("%d:%d:%d:%d", new object[] { _value.R, _value.G, _value.B, _value.A } );

            return s ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_ChartStyle ParamChart(
            string             _value,
            DRAROVEL_ChartStyle    _default
        )
        {
            DRAROVEL_ChartStyle cs ;

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                cs = _default ;
                return cs;
            }

            if ( ParamEquals( _value, GIS_INI_PARAM_CHART_PIE ) )
            {
                cs = DRAROVEL_ChartStyle.Pie ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_CHART_BAR ) )
            {
                cs = DRAROVEL_ChartStyle.Bar ;
            }
            else
                cs = _default ;
            return cs;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamChart(
                DRAROVEL_ChartStyle  _value
        )
        {
            // Enum values other than Pie and Bar return null.
            string value = null;
            switch ( _value )
            {
                case DRAROVEL_ChartStyle.Pie :
                {
                    value = GIS_INI_PARAM_CHART_PIE ;
                    break ;
                }
                case DRAROVEL_ChartStyle.Bar :
                {
                    value = GIS_INI_PARAM_CHART_BAR ;
                    break ;
                }
            }
            return value ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_LayerDormantMode ParamDormant(
                string                 _value,
                DRAROVEL_LayerDormantMode  _default
        )
        {
            DRAROVEL_LayerDormantMode dm ;

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                dm = _default ;
                return dm;
            }

            if ( ParamEquals( _value, GIS_INI_PARAM_DORMANT_OFF ) )
            {
                dm = DRAROVEL_LayerDormantMode.Off ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_DORMANT_STANDARD ) )
            {
                dm = DRAROVEL_LayerDormantMode.Standard ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_DORMANT_AGRESSIVE ) )
            {
                dm = DRAROVEL_LayerDormantMode.Agressive ;
            }
            else
                dm = _default ;
            return dm;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamDormant(
                DRAROVEL_LayerDormantMode  _value
        )
        {
            // Enum values other than the three modes return null.
            string value = null;
            switch ( _value )
            {
                case DRAROVEL_LayerDormantMode.Off :
                {
                    value = GIS_INI_PARAM_DORMANT_OFF ;
                    break ;
                }
                case DRAROVEL_LayerDormantMode.Standard  :
                {
                    value = GIS_INI_PARAM_DORMANT_STANDARD ;
                    break ;
                }
                case DRAROVEL_LayerDormantMode.Agressive  :
                {
                    value = GIS_INI_PARAM_DORMANT_AGRESSIVE ;
                    break ;
                }
            }
            return value ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_FontStyle ParamFontStyle(
            string          _value,
            DRAROVEL_FontStyle  _default
        )
        {
            int i ;
            DRAROVEL_FontStyle val ;
            DRAROVEL_Tokenizer tkz;
            string item;
            DRAROVEL_FontStyle tmp;

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
            ) {
                tmp = _default ;
                return tmp;
            }

            // The style is built from ':'-separated tokens, for example "BOLD:ITALIC" gives Bold
            // with Italic.
            val = 0 ;
            tkz = new DRAROVEL_Tokenizer() ;
            try
            {
                tkz.Execute( _value, new char[] { ':' } ) ;
                for ( i = 0 ; i <= tkz.Result.Count - 1 ; i++ ) {
                    item = tkz.Result[i] ;

                    // A normal token clears every flag and stops, so flags given before it are
                    // dropped.
                    if ( ParamEquals( item, GIS_INI_PARAM_FONTSTYLE_NORMAL ) )
                    {
                        val = 0 ;
                        break;
                    }
                    else if ( ParamEquals( item, GIS_INI_PARAM_FONTSTYLE_BOLD ) )
                        val |= DRAROVEL_FontStyle.Bold ;
                    else if ( ParamEquals( item, GIS_INI_PARAM_FONTSTYLE_ITALIC ) )
                        val |= DRAROVEL_FontStyle.Italic ;
                    else if ( ParamEquals( item, GIS_INI_PARAM_FONTSTYLE_UNDERLINE ) )
                        val |= DRAROVEL_FontStyle.Underline ;
                    else if ( ParamEquals( item, GIS_INI_PARAM_FONTSTYLE_STRIKEOUT ) )
                        val |= DRAROVEL_FontStyle.StrikeOut ;
                    else
                         val = _default ;
                }
            }
            finally
            {
                // The tokenizer is freed even when a comparison throws.
                object obj = tkz ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
            return val;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamFontStyle(
            DRAROVEL_FontStyle  _value
        )
        {
            string s ;
            __Global.FontStyleParamText frame = new __Global.FontStyleParamText() ;

            // A style of 0 is written as the normal keyword, never as an empty string.
            if (_value == 0)
            {
                s = GIS_INI_PARAM_FONTSTYLE_NORMAL;
                return s;
            }

            // Flags are written in a fixed order (bold, italic, underline, strikeout), so the same
            // style always gives the same text.
            frame.res = "";

            if (((DRAROVEL_FontStyle.Bold) & (_value)) != 0)
                fSN(ref frame, GIS_INI_PARAM_FONTSTYLE_BOLD);

            if (((DRAROVEL_FontStyle.Italic) & (_value)) != 0)
                fSN(ref frame, GIS_INI_PARAM_FONTSTYLE_ITALIC);

            if (((DRAROVEL_FontStyle.Underline) & (_value)) != 0)
                fSN(ref frame, GIS_INI_PARAM_FONTSTYLE_UNDERLINE);

            if (((DRAROVEL_FontStyle.StrikeOut) & (_value)) != 0)
                fSN(ref frame, GIS_INI_PARAM_FONTSTYLE_STRIKEOUT);

            s = frame.res;
            return s ;
        }

        /// --------------------------------------------------------------------------
        public static int ParamInteger(
            string  _value,
            int     _default
        )
        {
            int i ;

            // Only GIS_PARAM_NIL keeps the default; an empty value gives 0.
            if ( _value == GIS_PARAM_NIL ) {
                i = _default ;
                return i;
            }

            if ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) {
                i = 0  ;
                return i;
            }

            // The render keyword maps to the GIS_RENDER_SIZE marker value, not to a parsed number.
            if ( ParamEquals( _value, GIS_INI_PARAM_RENDER ) )
            {
                i = GIS_RENDER_SIZE ;
            }
            else if ( !LorlaRel.RTL.__Global.TryStrToInt( _value, out i )  )
                i = _default ;
            return i ;
        }

        /// --------------------------------------------------------------------------
        public static DRAROVEL_MarkerStyle ParamMarker(
            string          _value,
            DRAROVEL_MarkerStyle _default
        )
        {
            DRAROVEL_MarkerStyle se ;

            if ( ( LorlaRel.RTL.__Global.IsStringEmpty( _value ) ) ||
                 ( _value == GIS_PARAM_NIL )
                )
            {
                se = _default ;
                return se ;
            }

            // The first four marker keywords are literal upper-case strings, while the triangle
            // ones come from constants; ConstructParamMarker writes the same strings so a round
            // trip matches.
            if ( ParamEquals( _value, "BOX"     )  )
            {
                se = DRAROVEL_MarkerStyle.Box ;
            }
            else if ( ParamEquals( _value, "CIRCLE"     )  )
            {
                se = DRAROVEL_MarkerStyle.Circle ;
            }
            else if ( ParamEquals( _value, "CROSS"     )  )
            {
                se = DRAROVEL_MarkerStyle.Cross ;
            }
            else if ( ParamEquals( _value, "DIAGCROSS"     )  )
            {
                se = DRAROVEL_MarkerStyle.DiagCross ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_MARKER_TRIANGLEUP)  )
            {
                se = DRAROVEL_MarkerStyle.TriangleUp ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_MARKER_TRIANGLEDOWN)  )
            {
                se = DRAROVEL_MarkerStyle.TriangleDown ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_MARKER_TRIANGLELEFT)  )
            {
                se = DRAROVEL_MarkerStyle.TriangleLeft ;
            }
            else if ( ParamEquals( _value, GIS_INI_PARAM_MARKER_TRIANGLERIGHT)  )
            {
                se = DRAROVEL_MarkerStyle.TriangleRight ;
            }
            else
                se = _default ;
            return se ;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamMarker(
            DRAROVEL_MarkerStyle  _value
        )
        {
            // Enum values with no case return null.
            string value = null;
            switch ( _value )
            {
                case DRAROVEL_MarkerStyle.Box :
                    value = "BOX";
                    break ;
                case DRAROVEL_MarkerStyle.Circle :
                    value = "CIRCLE";
                    break ;
                case DRAROVEL_MarkerStyle.Cross :
                    value = "CROSS";
                    break ;
                case DRAROVEL_MarkerStyle.DiagCross :
                    value = "DIAGCROSS";
                    break ;
                case DRAROVEL_MarkerStyle.TriangleUp :
                    value = GIS_INI_PARAM_MARKER_TRIANGLEUP;
                    break ;
                case DRAROVEL_MarkerStyle.TriangleDown :
                    value = GIS_INI_PARAM_MARKER_TRIANGLEDOWN;
                    break ;
                case DRAROVEL_MarkerStyle.TriangleLeft :
                    value = GIS_INI_PARAM_MARKER_TRIANGLELEFT;
                    break ;
                case DRAROVEL_MarkerStyle.TriangleRight :
                    value = GIS_INI_PARAM_MARKER_TRIANGLERIGHT;
                    break ;
           }
           return value ;
        }

        /// --------------------------------------------------------------------------
        public static string ConstructParamAltitudeMapZone(
            double _minValue, double _maxValue, DRAROVEL_Color _color, string _legend,
            bool _usePrecision = false, int _precision = 0
        )
        {
            string mi, ma;
            string format = "%s,%s,%s,%s";
            // With no legend the format has three fields, so the fourth argument is not used and
            // no trailing comma is written.
            if ( LorlaRel.RTL.__Global.IsStringEmpty(_legend) )
            {
                format = "%s,%s,%s";
            }
            if ( _usePrecision )
            {
                // Precision is used only when asked for; both limits use the same formatting so
                // the pair stays consistent.
                mi = LorlaRel.RTL.__Global.DotFloatToStrPrec( _minValue, _precision );
                ma = LorlaRel.RTL.__Global.DotFloatToStrPrec( _maxValue, _precision );
            }
            else
            {
                mi = LorlaRel.RTL.__Global.DotFloatToStr( _minValue );
                ma = LorlaRel.RTL.__Global.DotFloatToStr( _maxValue );
            }
            string c = ConstructParamColor( _color );
            String result = LorlaRel.RTL.__Global.Format( format,
                                                          new object[] { mi, ma, c, _legend } );
            return result ;
        }
    }
}
