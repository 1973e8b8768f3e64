/*
 * Converts drawing and 3D layer settings between their enum values and the keyword text kept in
 * INI-style parameter values, and reads such text back as numbers and strings. The Construct
 * methods each map one enum value to a keyword constant or literal, and the Param methods fall
 * back to a caller's default when the input equals GIS_PARAM_NIL. ParamString and
 * ConstructParamString form a pair: one removes the backslash escapes for line breaks and
 * backslashes, the other adds them. ConstructParamAsText and ConstructNumberAsText join parts into
 * colon-separated text. Every method is static and shares nothing but the constants.
 */
using System;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Various utility methods.
    /// </summary>
    public static partial class __Global
    {
        #region GIS_PARAMTXT


        #endregion

        #region GIS_INI

        /// <summary>
        /// Keywords written by ConstructParamInterpretation for the matching pixel interpretation
        /// values.
        /// </summary>
        public const string GIS_INI_INTERPRETATION_PIXEL   = "Pixel"      ;
        public const string GIS_INI_INTERPRETATION_GRID    = "Grid"       ;

        /// <summary>
        /// Pattern and pen keywords used by ConstructParamPattern and ConstructParamPen; SOLID,
        /// CROSS and DIAGCROSS have no constant and are written there as literals.
        /// </summary>
        public const string GIS_INI_PARAM_PATTERN_BDIAGONAL    = "BDIAGONAL"   ;
        public const string GIS_INI_PARAM_PATTERN_FDIAGONAL    = "FDIAGONAL"   ;
        public const string GIS_INI_PARAM_PATTERN_HORIZONTAL   = "HORIZONTAL"  ;
        public const string GIS_INI_PARAM_PATTERN_VERTICAL     = "VERTICAL"    ;
        /// <summary>
        /// Written for the Clear brush style, so a cleared brush is stored as TRANSPARENT rather
        /// than CLEAR.
        /// </summary>
        public const string GIS_INI_PARAM_PATTERN_TRANSPARENT  = "TRANSPARENT" ;
        public const string GIS_INI_PARAM_PEN_DASH             = "DASH"        ;
        public const string GIS_INI_PARAM_PEN_DOT              = "DOT"         ;
        public const string GIS_INI_PARAM_PEN_DASHDOT          = "DASHDOT"     ;
        public const string GIS_INI_PARAM_PEN_DASHDOTDOT       = "DASHDOTDOT"  ;
        /// <summary>
        /// Written for the Clear pen style; pens, unlike brushes, keep the word CLEAR.
        /// </summary>
        public const string GIS_INI_PARAM_PEN_CLEAR            = "CLEAR"       ;

        /// <summary>
        /// Position keywords; in this file ConstructParamOffsetPosition writes only the four corner
        /// ones.
        /// </summary>
        public const string GIS_INI_PARAM_POSITION_UPLEFT        = "UPLEFT"      ;
        public const string GIS_INI_PARAM_POSITION_UPCENTER      = "UPCENTER"    ;
        public const string GIS_INI_PARAM_POSITION_UPRIGHT       = "UPRIGHT"     ;
        public const string GIS_INI_PARAM_POSITION_MIDDLELEFT    = "MIDDLELEFT"  ;
        public const string GIS_INI_PARAM_POSITION_MIDDLECENTER  = "MIDDLECENTER";
        public const string GIS_INI_PARAM_POSITION_MIDDLERIGHT   = "MIDDLERIGHT" ;
        public const string GIS_INI_PARAM_POSITION_DOWNLEFT      = "DOWNLEFT"    ;
        public const string GIS_INI_PARAM_POSITION_DOWNCENTER    = "DOWNCENTER"  ;
        public const string GIS_INI_PARAM_POSITION_DOWNRIGHT     = "DOWNRIGHT"   ;
        public const string GIS_INI_PARAM_POSITION_ANY           = "ANY"         ;
        public const string GIS_INI_PARAM_POSITION_FLOW          = "FLOW"        ;

        /// <summary>
        /// Ground keywords written by ConstructParamGround; AboveZero is also the fallback for any
        /// value that is neither OnDem nor AboveDem.
        /// </summary>
        public const string GIS_INI_PARAM_GROUND_ONDEM           = "OnDem"       ;
        public const string GIS_INI_PARAM_GROUND_ABOVEDEM        = "AboveDem"    ;
        public const string GIS_INI_PARAM_GROUND_ABOVEZERO       = "AboveZero"   ;

        /// <summary>
        /// Normalization and basement keywords; the "Off" state of both, and of the 3D layer type,
        /// is written as a literal rather than a constant.
        /// </summary>
        public const string GIS_INI_PARAM_NORMALIZED_MAX         = "Max"         ;
        public const string GIS_INI_PARAM_NORMALIZED_RANGE       = "Range"       ;
        public const string GIS_INI_PARAM_BASEMENT_LOWEST        = "Lowest"      ;

        /// <summary>
        /// 3D layer type keywords written by ConstructParam3DLayerType.
        /// </summary>
        public const string GIS_INI_PARAM_3DLAYER_DEM            = "Dem"         ;
        public const string GIS_INI_PARAM_3DLAYER_SHAPES         = "Shapes"      ;

        // Keywords of the colour, marker, font-style, alignment, chart, dormant and multi-user
        // values (matched case-insensitively by ParamEquals), in the form of the keywords above.
        public const string GIS_INI_MULTIUSER_MODE_MULTI             = "MULTI"       ;
        public const string GIS_INI_MULTIUSER_MODE_SINGLE            = "SINGLE"      ;

        public const string GIS_INI_PARAM_ALIGNMENT_CENTER           = "CENTER"      ;
        public const string GIS_INI_PARAM_ALIGNMENT_FOLLOW           = "FOLLOW"      ;
        public const string GIS_INI_PARAM_ALIGNMENT_LEFTJUSTIFY      = "LEFTJUSTIFY" ;
        public const string GIS_INI_PARAM_ALIGNMENT_RIGHTJUSTIFY     = "RIGHTJUSTIFY";
        /// <summary>
        /// Has the same text as GIS_INI_MULTIUSER_MODE_SINGLE, so the keyword alone does not say
        /// which setting it belongs to.
        /// </summary>
        public const string GIS_INI_PARAM_ALIGNMENT_SINGLE           = "SINGLE"      ;

        public const string GIS_INI_PARAM_CHART_BAR                  = "BAR"         ;
        public const string GIS_INI_PARAM_CHART_PIE                  = "PIE"         ;

        public const string GIS_INI_PARAM_COLOR_AQUA                 = "AQUA"        ;
        public const string GIS_INI_PARAM_COLOR_BLACK                = "BLACK"       ;
        public const string GIS_INI_PARAM_COLOR_BLUE                 = "BLUE"        ;
        public const string GIS_INI_PARAM_COLOR_FUCHSIA              = "FUCHSIA"     ;
        public const string GIS_INI_PARAM_COLOR_GRAY                 = "GRAY"        ;
        public const string GIS_INI_PARAM_COLOR_GREEN                = "GREEN"       ;
        public const string GIS_INI_PARAM_COLOR_LIME                 = "LIME"        ;
        public const string GIS_INI_PARAM_COLOR_MAROON               = "MAROON"      ;
        public const string GIS_INI_PARAM_COLOR_NAVY                 = "NAVY"        ;
        public const string GIS_INI_PARAM_COLOR_OLIVE                = "OLIVE"       ;
        public const string GIS_INI_PARAM_COLOR_PURPLE               = "PURPLE"      ;
        public const string GIS_INI_PARAM_COLOR_RED                  = "RED"         ;
        public const string GIS_INI_PARAM_COLOR_SILVER               = "SILVER"      ;
        public const string GIS_INI_PARAM_COLOR_TEAL                 = "TEAL"        ;
        public const string GIS_INI_PARAM_COLOR_WHITE                = "WHITE"       ;
        public const string GIS_INI_PARAM_COLOR_YELLOW               = "YELLOW"      ;

        public const string GIS_INI_PARAM_DORMANT_AGRESSIVE          = "AGRESSIVE"   ;
        public const string GIS_INI_PARAM_DORMANT_OFF                = "OFF"         ;
        public const string GIS_INI_PARAM_DORMANT_STANDARD           = "STANDARD"    ;

        public const string GIS_INI_PARAM_FONTSTYLE_BOLD             = "BOLD"        ;
        public const string GIS_INI_PARAM_FONTSTYLE_ITALIC           = "ITALIC"      ;
        public const string GIS_INI_PARAM_FONTSTYLE_NORMAL           = "NORMAL"      ;
        public const string GIS_INI_PARAM_FONTSTYLE_STRIKEOUT        = "STRIKEOUT"   ;
        public const string GIS_INI_PARAM_FONTSTYLE_UNDERLINE        = "UNDERLINE"   ;

        public const string GIS_INI_PARAM_MARKER_TRIANGLEDOWN        = "TRIANGLEDOWN";
        public const string GIS_INI_PARAM_MARKER_TRIANGLELEFT        = "TRIANGLELEFT";
        public const string GIS_INI_PARAM_MARKER_TRIANGLERIGHT       = "TRIANGLERIGHT";
        public const string GIS_INI_PARAM_MARKER_TRIANGLEUP          = "TRIANGLEUP"  ;

        public const string GIS_INI_PARAM_RENDER                     = "RENDER"      ;

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamPattern(DRAROVEL_BrushStyle _value)
        {
            // Stays null for any brush style not listed in the switch, so callers can get null
            // back.
            string result = default(string);

            switch ( _value )
            {
                // Solid, Cross and DiagCross are written as inline literals, the others through
                // the pattern constants.
                case DRAROVEL_BrushStyle.Solid      : result = "SOLID"                   ;break ;
                case DRAROVEL_BrushStyle.BDiagonal  : result = GIS_INI_PARAM_PATTERN_BDIAGONAL  ;break ;
                case DRAROVEL_BrushStyle.FDiagonal  : result = GIS_INI_PARAM_PATTERN_FDIAGONAL  ;break ;
                case DRAROVEL_BrushStyle.Cross      : result = "CROSS"                   ;break ;
                case DRAROVEL_BrushStyle.DiagCross  : result = "DIAGCROSS"               ;break ;
                case DRAROVEL_BrushStyle.Horizontal : result = GIS_INI_PARAM_PATTERN_HORIZONTAL ;break;
                case DRAROVEL_BrushStyle.Vertical   : result = GIS_INI_PARAM_PATTERN_VERTICAL   ;break;
                // A cleared brush is written as TRANSPARENT.
                case DRAROVEL_BrushStyle.Clear      : result = GIS_INI_PARAM_PATTERN_TRANSPARENT;break;
            }

            return result;

        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamPen(DRAROVEL_PenStyle _value)
        {
            // Stays null for any pen style not listed in the switch.
            string result = default(string);

            switch ( _value )
            {
                case DRAROVEL_PenStyle.Solid    : result = "SOLID"                  ;break ;
                case DRAROVEL_PenStyle.Dash     : result = GIS_INI_PARAM_PEN_DASH       ;break ;
                case DRAROVEL_PenStyle.Dot      : result = GIS_INI_PARAM_PEN_DOT        ;break ;
                case DRAROVEL_PenStyle.DashDot  : result = GIS_INI_PARAM_PEN_DASHDOT    ;break ;
                case DRAROVEL_PenStyle.DashDotDot:result = GIS_INI_PARAM_PEN_DASHDOTDOT ;break ;
                case DRAROVEL_PenStyle.Clear    : result = GIS_INI_PARAM_PEN_CLEAR      ;break ;
            }

            return result;

        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>double value</returns>
        public static double ParamFloat(string _value, double _default)
        {
            // GIS_PARAM_NIL selects the caller's default, while an empty string gives 0 rather
            // than the default, so "not set" and "set to empty" read differently.
            if ( _value == GIS_PARAM_NIL )
                return _default;
            else
            if ( IsStringEmpty( _value ) )
                return 0;
            else
            {
                // Any exception from DotStrToFloat, such as on text that is not a number, is
                // caught and the default is returned instead.
                try
                {
                    return DotStrToFloat( _value );
                }
                catch ( System.Exception )
                {
                    return _default;
                }
            }
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamFloat(double _value)
        {
            // The text is produced by DotFloatToStr, the same helper family that ParamFloat reads
            // back with DotStrToFloat.
            string result = DotFloatToStr( _value );
            return result;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>string value</returns>
        public static string ParamString(string _value, string _default)
        {
            // Treats an empty value the same as an unset one, so both return _default.
            return ParamString( _value, _default, true );
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <param name="_emptyAsDefault">if true then empty is as default</param>
        /// <returns>string value</returns>
        public static string ParamString( string _value, string _default, bool _emptyAsDefault )
        {
            int i, len;
            char c;
            int state;
            char[] sb = null;
            int p;
            bool changed;

            // GIS_PARAM_NIL always yields the default, whatever _emptyAsDefault is.
            if ( _value == GIS_PARAM_NIL )
            {
                return _default;
            }

            // With _emptyAsDefault false an empty value comes back as "" and not the default.
            if ( IsStringEmpty( _value ) )
            {
                if ( _emptyAsDefault )
                    return _default;
                else
                    return "";
            }

            // len is used as the index of the last character, since the loop below reads _value[0]
            // through _value[len].
            len = StringLast( _value );
            // One slot per input character is enough because no escape writes more characters than
            // it consumes: "\n" (two chars) becomes CR LF (two chars), and "\\" becomes one
            // backslash.
            Array.Resize<char>( ref sb, len + 1 );

            p = 0;
            state = 0;
            changed = false;

            // State 0 copies plain characters, state 1 follows a backslash, and state 2 copies
            // everything verbatim after a leading '@'.
            for ( i = 0; i <= len; i++ )
            {
                c = _value[i];
                switch ( state )
                {
                    case 0 :
                             {
                                // A leading '@' is dropped and turns off all escape handling for
                                // the rest, so "@a\nb" returns "a\nb" with the backslash kept; "@"
                                // alone returns "@" unchanged because no character follows to set
                                // changed.
                                if ( ( i == 0 ) && ( c == '@' ) )
                                {
                                    state = 2;
                                }
                                else
                                if ( c == '\\' )
                                {
                                    // The backslash is not written yet; the next character decides
                                    // what it becomes.
                                    state = 1;
                                }
                                else
                                {
                                    sb[p] = c;
                                    p++;
                                }
                                break;
                             }
                    case 1 :
                             {
                                // Backslash plus 'n' becomes a CR LF pair, so the text a\nb (four
                                // characters) comes back as a, CR, LF, b.
                                if ( c == 'n' )
                                {
                                    sb[p] = '\r';
                                    p++;
                                    sb[p] = '\n';
                                    p++;
                                    state = 0;
                                    changed = true;
                                }
                                else
                                if ( c == '\\' )
                                {
                                    sb[p] = '\\';
                                    p++;
                                    state = 0;
                                    changed = true;
                                }
                                else
                                {
                                    // Any other escaped character keeps both the backslash and the
                                    // character, and changed is not set because the output equals
                                    // the input there.
                                    sb[p] = '\\';
                                    p++;
                                    sb[p] = c;
                                    p++;
                                    state = 0;
                                }
                                break;
                             }
                    case 2 :
                             {
                                // Each copied character sets changed, so the result is rebuilt
                                // without the leading '@'.
                                sb[p] = c;
                                p++;
                                changed = true;
                                break;
                             }
                }
            }
            // A trailing lone backslash has not been written yet, so it is appended here as is;
            // the slot it held in state 0 is still free.
            if ( state == 1 )
            {
                sb[p] = '\\';
                p++;
            }

            // When no escape was rewritten the built text equals the input, so the original string
            // is returned and the buffer is discarded; otherwise the buffer is cut to the p
            // characters written.
            if ( changed )
            {
                Array.Resize<char>( ref sb, p );
                return new string( sb );
            }
            else
                return _value;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamString(string _value)
        {
            int i, len;
            char c;
            char[] sb = null;
            int p;
            bool changed;

            // len is again the index of the last character; the buffer has room for every
            // character to double, the worst case when all are backslashes or line breaks.
            len = StringLast( _value );
            Array.Resize<char>( ref sb, 2 * ( len + 1 - 0 ) );

            p = 0;
            changed = false;

            for ( i = 0; i <= len; i++ )
            {
                c = _value[i];
                // A CR becomes the two characters backslash and n, and changed is set here only to
                // mark that the previous character was a CR.
                if ( c == '\r' )
                {
                    sb[p] = '\\';
                    p++;
                    sb[p] = 'n';
                    p++;
                    changed = true;
                }
                else
                if ( c == '\n' )
                {
                    // An LF right after a CR is dropped so a CR LF pair becomes a single \n; a
                    // lone LF is also written as \n, so "a\r\nb" and "a\nb" both give a\nb, which
                    // ParamString turns back into CR LF.
                    if ( !changed )
                    {
                        sb[p] = '\\';
                        p++;
                        sb[p] = 'n';
                        p++;
                        changed = false;
                    }
                }
                else
                if ( c == '\\' )
                {
                    // A backslash is doubled so ParamString reads it back as one backslash; every
                    // branch other than CR resets changed.
                    sb[p] = c;
                    p++;
                    sb[p] = '\\';
                    p++;
                    changed = false;
                }
                else
                {
                    sb[p] = c;
                    p++;
                    changed = false;
                }
            }

            // The buffer is cut to the p characters written, so the result is always a new string
            // even when nothing was escaped.
            Array.Resize<char>( ref sb, p );
            string result = new string( sb );
            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamGround(DRAROVEL_3DGroundType _value)
        {
            string result;
            // Any value that is neither OnDem nor AboveDem, including values outside the enum, is
            // written as AboveZero.
            if ( _value == DRAROVEL_3DGroundType.OnDem )
                result = GIS_INI_PARAM_GROUND_ONDEM;
            else if ( _value == DRAROVEL_3DGroundType.AboveDem )
                result = GIS_INI_PARAM_GROUND_ABOVEDEM;
            else
                result = GIS_INI_PARAM_GROUND_ABOVEZERO;
            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamNormalized(DRAROVEL_3DNormalizationType _value)
        {
            string result;
            // Off is written as the literal "Off", Max as its constant, and every other value as
            // Range.
            if ( _value == DRAROVEL_3DNormalizationType.Off )
                result = "Off";
            else if ( _value == DRAROVEL_3DNormalizationType.Max )
                result = GIS_INI_PARAM_NORMALIZED_MAX;
            else
                result = GIS_INI_PARAM_NORMALIZED_RANGE;
            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamBasement(DRAROVEL_3DBasementType _value)
        {
            string result;
            // Every value other than Lowest is written as "Off".
            if ( _value == DRAROVEL_3DBasementType.Lowest )
                result = GIS_INI_PARAM_BASEMENT_LOWEST;
            else
                result = "Off";
            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParam3DLayerType(DRAROVEL_3DLayerType _value)
        {
            string result;
            // Dem and Shapes have keywords; every other value, including undefined ones, becomes
            // "Off".
            switch ( _value )
            {
                case DRAROVEL_3DLayerType.Dem: result = GIS_INI_PARAM_3DLAYER_DEM; break;
                case DRAROVEL_3DLayerType.Shapes: result = GIS_INI_PARAM_3DLAYER_SHAPES; break;
                default: result = "Off"; break;
            }
            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamInterpretation(DRAROVEL_LayerPixelInterpretation _value)
        {
            string result;
            // Every value other than Pixel and Grid, including undefined ones, becomes the literal
            // "Default".
            switch ( _value )
            {
                case DRAROVEL_LayerPixelInterpretation.Pixel: result = GIS_INI_INTERPRETATION_PIXEL; break;
                case DRAROVEL_LayerPixelInterpretation.Grid : result = GIS_INI_INTERPRETATION_GRID; break;
                default: result = "Default"; break;
            }
            return result;
        }
        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_type">param type</param>
        /// <param name="_value1">param value1</param>
        /// <param name="_value2">param value2</param>
        /// <param name="_value3">param value3</param>
        /// <param name="_value4">param value4</param>
        /// <param name="_value5">param value5</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamAsText(string _type, string _value1, string _value2, string _value3, string _value4, string _value5)
        {
            string result;
            // Each non-empty value is appended after a ':' and empty ones are skipped, so ("T",
            // "1", "", "3", "", "") gives "T:1:3" and a value's position in the text does not show
            // which slot it came from.
            result = _type;

            // _type itself is not checked, so an empty type with values gives text that starts
            // with ':'.
            if (!IsStringEmpty(_value1))
                result += ":" + _value1;
            if (!IsStringEmpty(_value2))
                result += ":" + _value2;
            if (!IsStringEmpty(_value3))
                result += ":" + _value3;
            if (!IsStringEmpty(_value4))
                result += ":" + _value4;
            if (!IsStringEmpty(_value5))
                result += ":" + _value5;

            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_type">param type</param>
        /// <param name="_value1">param value1</param>
        /// <param name="_value2">param value2</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamAsText(string _type, string _value1, string _value2)
        {
            // Same joining as the five-value overload: ("T", "", "2") gives "T:2".
            string result = _type;

            if (!IsStringEmpty(_value1))
                result += ":" + _value1;
            if (!IsStringEmpty(_value2))
                result += ":" + _value2;

            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_field">param field</param>
        /// <param name="_value">param value</param>
        /// <param name="_unit">param unit</param>
        /// <returns>param value as string</returns>
        public static string ConstructNumberAsText(string _field, string _value, string _unit)
        {
            // An empty value returns null rather than text with only a field or type part.
            if (IsStringEmpty(_value))
                return default(string);

            string result = "";

            // A named field gives "FIELD:" plus the trimmed field name, and otherwise the
            // GIS_PARAMTXT_TYPE_SIZE prefix is used, so ("H", "5", "") gives "FIELD:H:5".
            if (!IsStringEmpty(_field)) {
                result += "FIELD:" + Trim(_field);
            }
            else
                result += GIS_PARAMTXT_TYPE_SIZE;

            // The trimmed value follows a ':' and a non-empty unit follows a space, so ("", "12",
            // "pt") gives GIS_PARAMTXT_TYPE_SIZE followed by ":12 pt".
            if (!IsStringEmpty(_value)) {
                result += ":" + Trim(_value);
                if (!IsStringEmpty(_unit))
                    result += " " + Trim(_unit);
            }

            return result;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>DRAROVEL_OffsetPosition value as string</returns>
        public static string ConstructParamOffsetPosition(DRAROVEL_OffsetPosition _value)
        {
            string result = default(string);

            // Only the four corner positions are mapped, and any other offset position returns
            // null.
            switch ( _value )
            {
                case DRAROVEL_OffsetPosition.UpLeft    : result = GIS_INI_PARAM_POSITION_UPLEFT ;break ;
                case DRAROVEL_OffsetPosition.UpRight   : result = GIS_INI_PARAM_POSITION_UPRIGHT;break ;
                case DRAROVEL_OffsetPosition.DownLeft  : result = GIS_INI_PARAM_POSITION_DOWNLEFT ;break ;
                case DRAROVEL_OffsetPosition.DownRight : result = GIS_INI_PARAM_POSITION_DOWNRIGHT ;break ;
            }

            return result;

        }
        #endregion

    }
}
