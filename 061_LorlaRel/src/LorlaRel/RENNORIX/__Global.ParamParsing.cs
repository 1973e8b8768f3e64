using System;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        /// <summary>
        /// Name into symbols.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_SymbolAbstract value</returns>
        public static DRAROVEL_SymbolAbstract ParamSymbol(string _value, DRAROVEL_SymbolAbstract _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }


            // Any other non-empty text is handed to the symbol list, so _default is used only for
            // empty or "nil", never for an unknown name.
            return SymbolList().Prepare(_value);
        }


        /// <summary>
        /// True when a parameter value is the given keyword, compared without regard to case.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_param">keyword</param>
        internal static bool ParamEquals(string _value, string _param)
        {
            return LorlaRel.RTL.__Global.CompareText( _value, _param ) == 0;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_BrushStyle value</returns>
        public static DRAROVEL_BrushStyle ParamPattern(string _value, DRAROVEL_BrushStyle _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            if ( ParamEquals( _value, "SOLID" ) )
                return DRAROVEL_BrushStyle.Solid;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PATTERN_BDIAGONAL ) )
                return DRAROVEL_BrushStyle.BDiagonal;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PATTERN_FDIAGONAL ) )
                return DRAROVEL_BrushStyle.FDiagonal;
            else
            if ( ParamEquals( _value, "CROSS" ) )
                return DRAROVEL_BrushStyle.Cross;
            else
            if ( ParamEquals( _value, "DIAGCROSS" ) )
                return DRAROVEL_BrushStyle.DiagCross;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PATTERN_HORIZONTAL ) )
                return DRAROVEL_BrushStyle.Horizontal;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PATTERN_VERTICAL ) )
                return DRAROVEL_BrushStyle.Vertical;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PATTERN_TRANSPARENT ) )
                return DRAROVEL_BrushStyle.Clear;
            else
                return _default;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_PenStyle value</returns>
        public static DRAROVEL_PenStyle ParamPen(string _value, DRAROVEL_PenStyle _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            if ( ParamEquals( _value, "SOLID" ) )
                return DRAROVEL_PenStyle.Solid;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PEN_DASH ) )
                return DRAROVEL_PenStyle.Dash;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PEN_DOT ) )
                return DRAROVEL_PenStyle.Dot;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PEN_DASHDOT ) )
                return DRAROVEL_PenStyle.DashDot;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PEN_DASHDOTDOT ) )
                return DRAROVEL_PenStyle.DashDotDot;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_PEN_CLEAR ) )
                return DRAROVEL_PenStyle.Clear;
            else
                return _default;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_LabelPosition value</returns>
        public static DRAROVEL_LabelPosition ParamPosition(string _value, DRAROVEL_LabelPosition _default)
        {

            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            // Starts from no flags, so a value made only of unknown tokens returns an empty
            // position set rather than _default.
            DRAROVEL_LabelPosition pos  = 0 ;
            DRAROVEL_LabelPosition res  = pos ;

            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try
            {
                // The value is a colon-separated list of position names, e.g. "UPLEFT:DOWNRIGHT"
                // sets both flags; duplicate names are harmless because the flags are OR-ed.
                tkn.Execute( _value, new char[] { ':' } );

                int i = 0;
                while ( i < tkn.Result.Count )
                {
                    string item = tkn.Result[i];
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_UPLEFT ) )
                    {
                        pos = DRAROVEL_LabelPosition.UpLeft;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_UPCENTER ) )
                    {
                        pos = DRAROVEL_LabelPosition.UpCenter;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_UPRIGHT ) )
                    {
                        pos = DRAROVEL_LabelPosition.UpRight;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_MIDDLELEFT ) )
                    {
                        pos = DRAROVEL_LabelPosition.MiddleLeft;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_MIDDLECENTER ) )
                    {
                        pos = DRAROVEL_LabelPosition.MiddleCenter;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_MIDDLERIGHT ) )
                    {
                        pos = DRAROVEL_LabelPosition.MiddleRight;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_DOWNLEFT ) )
                    {
                        pos = DRAROVEL_LabelPosition.DownLeft;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_DOWNCENTER ) )
                    {
                        pos = DRAROVEL_LabelPosition.DownCenter;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_DOWNRIGHT ) )
                    {
                        pos = DRAROVEL_LabelPosition.DownRight;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_ANY ) )
                    {
                        // ANY adds every fixed position except UpLeft and does not add Flow; list
                        // UPLEFT or FLOW as well to include them.
                        pos = DRAROVEL_LabelPosition.UpCenter;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.UpRight;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.MiddleLeft;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.MiddleCenter;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.MiddleRight;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.DownLeft;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.DownCenter;
                        res |= pos;
                        pos = DRAROVEL_LabelPosition.DownRight;
                        res |= pos;
                    }
                    else
                    if ( ParamEquals( item, GIS_INI_PARAM_POSITION_FLOW ) )
                    {
                        pos = DRAROVEL_LabelPosition.Flow;
                        res |= pos;
                    }

                    i++;
                }
            }
            finally
            {
                // The tokenizer is released through FreeObject in the finally block so it is freed
                // even if tokenizing throws.
                object obj = tkn;
                FreeObject( ref obj );
                tkn = obj as DRAROVEL_Tokenizer;
            }

            return res;
        }

        /// <summary>
        /// Construct parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <returns>param value as string</returns>
        public static string ConstructParamPosition(DRAROVEL_LabelPosition _value)
        {
            // Flags are written in fixed order, joined by mSq; a value with no recognised
            // flag produces an empty string, which ParamPosition reads as _default.
            __Global.LabelPositionParamText frame = new __Global.LabelPositionParamText();
            frame.res = "";

            // ANY is never written back; a position set read from ANY is stored as its individual
            // names.
            if ( ( DRAROVEL_LabelPosition.UpLeft & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_UPLEFT );
            }
            if ( ( DRAROVEL_LabelPosition.UpCenter & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_UPCENTER );
            }
            if ( ( DRAROVEL_LabelPosition.UpRight & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_UPRIGHT );
            }
            if ( ( DRAROVEL_LabelPosition.MiddleLeft & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_MIDDLELEFT );
            }
            if ( ( DRAROVEL_LabelPosition.MiddleCenter & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_MIDDLECENTER );
            }
            if ( ( DRAROVEL_LabelPosition.MiddleRight & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_MIDDLERIGHT );
            }
            if ( ( DRAROVEL_LabelPosition.DownLeft & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_DOWNLEFT );
            }
            if ( ( DRAROVEL_LabelPosition.DownCenter & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_DOWNCENTER );
            }
            if ( ( DRAROVEL_LabelPosition.DownRight & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_DOWNRIGHT );
            }
            if ( ( DRAROVEL_LabelPosition.Flow & _value ) != 0 )
            {
                mSq( ref frame, GIS_INI_PARAM_POSITION_FLOW );
            }

            return frame.res;

        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_3DGroundType value</returns>
        public static DRAROVEL_3DGroundType ParamGround(string _value, DRAROVEL_3DGroundType _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            if ( ParamEquals( _value, GIS_INI_PARAM_GROUND_ONDEM ) )
                return DRAROVEL_3DGroundType.OnDem    ;
            else if ( ParamEquals( _value, GIS_INI_PARAM_GROUND_ABOVEDEM ) )
                return DRAROVEL_3DGroundType.AboveDem ;
            else if ( ParamEquals( _value, GIS_INI_PARAM_GROUND_ABOVEZERO ) )
                return DRAROVEL_3DGroundType.AboveZero;
            else return _default;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_3DNormalizationType value</returns>
        public static DRAROVEL_3DNormalizationType ParamNormalized(string _value, DRAROVEL_3DNormalizationType _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            // Boolean-style values are accepted for compatibility: YES, TRUE and "1" mean Max,
            // while NO, FALSE and "0" mean Off.
            if ( ParamEquals( _value, GIS_INI_PARAM_BOOLEAN_YES ) )
                return DRAROVEL_3DNormalizationType.Max;
            else if ( ParamEquals( _value, GIS_INI_PARAM_BOOLEAN_NO ) )
                return DRAROVEL_3DNormalizationType.Off;
            else if ( ParamEquals( _value, GIS_INI_PARAM_BOOLEAN_TRUE ) )
                return DRAROVEL_3DNormalizationType.Max;
            else if ( ParamEquals( _value, GIS_INI_PARAM_BOOLEAN_FALSE ) )
                return DRAROVEL_3DNormalizationType.Off;
            else if ( ParamEquals( _value, new string( '1', 1 ) ) )
                return DRAROVEL_3DNormalizationType.Max;
            else if ( ParamEquals( _value, new string( '0', 1 ) ) )
                return DRAROVEL_3DNormalizationType.Off;
            else if ( ParamEquals( _value, "Off" ) )
                return DRAROVEL_3DNormalizationType.Off;
            else if ( ParamEquals( _value, GIS_INI_PARAM_NORMALIZED_MAX ) )
                return DRAROVEL_3DNormalizationType.Max;
            else if ( ParamEquals( _value, GIS_INI_PARAM_NORMALIZED_RANGE ) )
                return DRAROVEL_3DNormalizationType.Range;
            else return _default;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_3DBasementType value</returns>
        public static DRAROVEL_3DBasementType ParamBasement(string _value, DRAROVEL_3DBasementType _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            if ( ParamEquals( _value, "Off" ) )
                return DRAROVEL_3DBasementType.Off;
            else if ( ParamEquals( _value, GIS_INI_PARAM_BASEMENT_LOWEST ) )
                return DRAROVEL_3DBasementType.Lowest;
            else return _default;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_3DLayerType value</returns>
        public static DRAROVEL_3DLayerType Param3DLayerType(string _value, DRAROVEL_3DLayerType _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            // Unlike most parsers here, unknown non-empty text yields Off rather than _default.
            if ( ParamEquals( _value, GIS_INI_PARAM_3DLAYER_DEM ) )
                return DRAROVEL_3DLayerType.Dem;
            else if ( ParamEquals( _value, GIS_INI_PARAM_3DLAYER_SHAPES ) )
                return DRAROVEL_3DLayerType.Shapes;
            else
                return DRAROVEL_3DLayerType.Off;
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_LayerPixelInterpretation value</returns>
        public static DRAROVEL_LayerPixelInterpretation ParamInterpretation(string _value, DRAROVEL_LayerPixelInterpretation _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            // Unknown non-empty text yields Default rather than _default.
            if ( ParamEquals( _value, GIS_INI_INTERPRETATION_GRID ) )
                return DRAROVEL_LayerPixelInterpretation.Grid;
            else if ( ParamEquals( _value, GIS_INI_INTERPRETATION_PIXEL ) )
                return DRAROVEL_LayerPixelInterpretation.Pixel;
            else return DRAROVEL_LayerPixelInterpretation.Default;
        }

        /// <summary>
        /// Split text parameter.
        /// </summary>
        /// <param name="_text">param text</param>
        /// <param name="_type">param type</param>
        /// <param name="_value1">param value1</param>
        /// <param name="_value2">param value2</param>
        /// <param name="_value3">param value3</param>
        /// <param name="_value4">param value4</param>
        /// <param name="_value5">param value5</param>
        public static void SplitParamAsText(string _text, ref string _type, ref string _value1, ref string _value2, ref string _value3, ref string _value4, ref string _value5)
        {
            // Splits "TYPE:v1:...:v5"; missing parts become empty strings, parts beyond the sixth
            // are ignored, and only the type is upper-cased.
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try
            {
                tkn.Execute( _text, new char[] { ':' } );

                if (tkn.Result.Count > 0)
                    _type = UpperCase(tkn.Result[0]);
                else
                    _type = "";
                if (tkn.Result.Count > 1)
                    _value1 = tkn.Result[1];
                else
                    _value1 = "";
                if (tkn.Result.Count > 2)
                    _value2 = tkn.Result[2];
                else
                    _value2 = "";
                if (tkn.Result.Count > 3)
                    _value3 = tkn.Result[3];
                else
                    _value3 = "";
                if (tkn.Result.Count > 4)
                    _value4 = tkn.Result[4];
                else
                    _value4 = "";
                if (tkn.Result.Count > 5)
                    _value5 = tkn.Result[5];
                else
                    _value5 = "";
            }
            finally
            {
                object obj = tkn;
                FreeObject( ref obj );
                tkn = obj as DRAROVEL_Tokenizer;
            }
        }

        /// <summary>
        /// Split text parameter
        /// </summary>
        /// <param name="_text">param text</param>
        /// <param name="_type">param type</param>
        /// <param name="_value1">param value1</param>
        /// <param name="_value2">param value2</param>
        public static void SplitParamAsText(string _text, ref string _type, ref string _value1, ref string _value2)
        {
            // Same as the six-part overload but keeps only type and two values; e.g.
            // "field:Name:X:Y" gives type "FIELD", values "Name" and "X".
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try
            {
                tkn.Execute( _text, new char[] { ':' } );

                if (tkn.Result.Count > 0)
                    _type = UpperCase(tkn.Result[0]);
                else
                    _type = "";
                if (tkn.Result.Count > 1)
                    _value1 = tkn.Result[1];
                else
                    _value1 = "";
                if (tkn.Result.Count > 2)
                    _value2 = tkn.Result[2];
                else
                    _value2 = "";
            }
            finally
            {
                object obj = tkn;
                FreeObject( ref obj );
                tkn = obj as DRAROVEL_Tokenizer;

            }

        }

        /// <summary>
        /// Splits a "value unit" text (e.g. "10 px", "2.5 cm"; a unit written without the space,
        /// "10px", is split where its trailing letters begin) into the value and the unit; a text
        /// without a unit gives an empty unit.
        /// </summary>
        /// <param name="_text">text</param>
        /// <param name="_value">value part</param>
        /// <param name="_unit">unit part</param>
        internal static void SplitUnit(string _text, ref string _value, ref string _unit)
        {
            string s = LorlaRel.RTL.__Global.Trim( _text ?? "" );
            int i = s.IndexOf( ' ' );
            if ( i >= 0 )
            {
                _value = s.Substring( 0, i );
                _unit  = LorlaRel.RTL.__Global.Trim( s.Substring( i + 1 ) );
                return;
            }
            i = s.Length;
            while ( ( i > 0 ) && System.Char.IsLetter( s[ i - 1 ] ) )
                i--;
            _value = s.Substring( 0, i );
            _unit  = s.Substring( i );
        }

        /// <summary>
        /// Split text parameter
        /// </summary>
        /// <param name="_text">param text</param>
        /// <param name="_type">param type</param>
        /// <param name="_field">param field</param>
        /// <param name="_value">param value</param>
        /// <param name="_unit">param unit</param>
        public static void SplitNumberAsText(string _text, ref string _type, ref string _field, ref string _value, ref string _unit)
        {
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            string text, lastVal;
            try
            {
                // Expected forms are "FIELD:name:value unit" and "SIZE:value unit" or "ANGLE:value
                // unit".
                tkn.Execute( _text, new char[] { ':' } );

                if (tkn.Result.Count > 0)
                    _type = UpperCase(tkn.Result[0]);
                else
                    _type = "";
                if (tkn.Result.Count > 1)
                    text = tkn.Result[1];
                else
                    text = "";
                if (tkn.Result.Count > 2)
                    lastVal = tkn.Result[2];
                else
                    lastVal = "";
            }
            finally
            {
                object obj = tkn;
                FreeObject( ref obj );
                tkn = obj as DRAROVEL_Tokenizer;
            }

            // For any other type the out parameters _field, _value and _unit are left unchanged.
            if (_type == GIS_PARAMTXT_TYPE_FIELD) {
                _field = text;
                SplitUnit(lastVal, ref _value, ref _unit);
            }
            else
            if (_type == GIS_PARAMTXT_TYPE_SIZE || _type == GIS_PARAMTXT_TYPE_ANGLE) {
                _field = "";
                SplitUnit(text, ref _value, ref _unit);
            }
        }

        /// <summary>
        /// Name into parameters.
        /// </summary>
        /// <param name="_value">param value</param>
        /// <param name="_default">default value (if parameter value not set)</param>
        /// <returns>DRAROVEL_OffsetPosition value</returns>
        public static DRAROVEL_OffsetPosition ParamOffsetPosition(string _value, DRAROVEL_OffsetPosition _default)
        {
            if ( ( IsStringEmpty( _value ) ) || ( _value == GIS_PARAM_NIL ) )
            {
                return _default;
            }

            // Only the four corner names are recognised; any other non-empty text yields
            // DownRight, not _default.
            if ( ParamEquals( _value, GIS_INI_PARAM_POSITION_UPLEFT ) )
                return DRAROVEL_OffsetPosition.UpLeft;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_POSITION_UPRIGHT ) )
                return DRAROVEL_OffsetPosition.UpRight;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_POSITION_DOWNLEFT ) )
                return DRAROVEL_OffsetPosition.DownLeft;
            else
            if ( ParamEquals( _value, GIS_INI_PARAM_POSITION_DOWNRIGHT ) )
                return DRAROVEL_OffsetPosition.DownRight;
            else
                return DRAROVEL_OffsetPosition.DownRight;
        }
    }
}
