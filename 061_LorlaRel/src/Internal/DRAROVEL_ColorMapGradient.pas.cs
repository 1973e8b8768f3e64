namespace Internal
{
    using __Global = LorlaRel.RTL.__Global;

    #region .Internal

    internal partial class DRAROVEL_ColorMapGradient : LorlaRel.RTL.DRAROVEL_Object
    {
        #region .Declarations

        internal struct ParseState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Color res;
        } // struct ParseState

        /// <summary>
        /// Swaps the red and blue channels of state.res, turning a colour read in one byte
        /// order into the other; alpha and green stay.
        /// </summary>
        private static void orIl(ref ParseState _state)
        {
            LorlaRel.RENNORIX.DRAROVEL_Color c = _state.res;
            _state.res = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(c.A, c.B, c.G, c.R);
        }

        private int FCount;

        private bool FIsRGB;

        private LorlaRel.RENNORIX.DRAROVEL_Tokenizer FTokenizer;

        #endregion .Declarations

        #region .Destroy
        protected internal override void doDestroy()
        {
            object a = FTokenizer;
            LorlaRel.RTL.__Global.FreeObject(ref a);
            FTokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)a;
            base.doDestroy();
        }
        #endregion .Destroy
        /// <summary>
        /// <para>
        /// Create an instance.
        /// </para>
        /// </summary>
        /// <param name="_colorDef">
        ///  color definition
        /// </param>
        public DRAROVEL_ColorMapGradient(string _colorDef)
        {
            // Defaults to RGB order; only a trailing "BGR" token switches it off.
            FIsRGB = true;
            FTokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            FTokenizer.ExecuteEx(_colorDef, ',');
            FCount = FTokenizer.Result.Count;
            // An empty definition leaves FCount at zero, so Count reports no colours and the
            // last-token check is skipped.
            if (FCount > 0)
            {
                // A trailing "RGB" or "BGR" token is an order marker, not a colour, so it is
                // excluded from Count but stays in the tokenizer result.
                if (LorlaRel.RTL.__Global.CompareText(FTokenizer.Result[FCount - 1], "RGB") == 0)
                {
                    FIsRGB = true;
                    FCount--;
                }
                else if (LorlaRel.RTL.__Global.CompareText(FTokenizer.Result[FCount - 1], "BGR") == 0)
                {
                    FIsRGB = false;
                    FCount--;
                }
            }
        }

        #region .Properties

        /// <summary>
        /// <para>
        /// Parses the string-based color definition and returns the appropriate DRAROVEL_Color 
        /// value for the given index. 
        /// Several interpretations are available depending on the string format:
        /// if only a color name or a simple ARGB value is specified, the returned color will 
        /// be the same as common Parse function;
        /// if the string has format Color1[°%:]Color2[°%:]..[°%:]ColorN, where each color may 
        /// also be named or have the RGB hex format (#hex) with possibility to add opacity: 
        /// [ARGB] the returned color will depend on the given index, possibly interpolated 
        /// between adjacent colors; the separator between index and color will tell how to 
        /// do it: ° for no interpolation, % - linear and : - truncated log. 
        /// Example: Red°%Green°%Yellow°%Blue. 
        /// </para>
        /// </summary>
        /// <param name="_index">
        /// index
        ///  </param>
        /// <returns>
        /// parsed color
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_Color parse(int _index)
        {
            string s;
            ParseState state = new ParseState();
            LorlaRel.RENNORIX.DRAROVEL_Color result;
            // Transparent zero colour is what an empty token at the index returns.
            state.res = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(0);
            try
            {
                // The index is not range-checked here; callers are expected to keep it below
                // Count.
                s = FTokenizer.Result[_index];
                if (LorlaRel.RTL.__Global.IsStringEmpty(s))
                {
                    result = state.res;
                    return result;
                }

                // Black is the fallback ParamColor uses when the token cannot be parsed.
                state.res = LorlaRel.RENNORIX.__Global.ParamColor(s, LorlaRel.RENNORIX.DRAROVEL_Color.Black);
                // A colon after the first character is read as a ramp with stops, and the order
                // swap applies only when the definition is BGR.
                if (LorlaRel.RTL.__Global.Pos(":", s) > 1)
                {
                    if (!FIsRGB)
                        orIl(ref state);
                }
                else
                {
                    // Tokens starting with '$' or a digit are numeric colour values and are
                    // swapped only for RGB order, while named colours are always passed through
                    // orIl.
                    if ((s[0] == '$') || ((s[0] >= '0') && (s[0] <= '9')))
                    {
                        if (FIsRGB)
                            orIl(ref state);
                    }
                    else
                    {
                        orIl(ref state);
                    }
                }
            }
            finally 
            {
                // Whatever state.res holds when the try block is left is returned, including the
                // value it had before any exception.
                result = state.res;
            }
            return result;
        }

        /// <summary>
        /// <para>
        /// Returns the appropriate floating point value for the given index. 
        /// </para>
        /// </summary>
        /// <param name="_index">
        /// index
        ///  </param>
        /// <returns>
        /// floating point value
        /// </returns>
        public double parseValue(int _index)
        {
            // Values are parsed with a dot as the decimal separator, whatever the current culture
            // is.
            double result = LorlaRel.RTL.__Global.DotStrToFloat(FTokenizer.Result[_index]);
            return result;
        }

        /// <summary>
        /// <para>
        /// Color count.
        /// </para>
        /// </summary>
        public int Count
        {
            get
            {
                return FCount;
            }
        }

        /// <summary>
        /// <para>
        /// Return true if colors are defined in RGB order.
        /// </para>
        /// </summary>
        public bool IsRGB()
        {
            return FIsRGB;
        }
        #endregion .Properties
    }

    #endregion .Internal
}
