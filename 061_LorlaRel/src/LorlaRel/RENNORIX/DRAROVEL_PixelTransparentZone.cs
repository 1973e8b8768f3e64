namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   <para>
    ///     Class representing transparent color zone. All values within the color's
    ///     zone are converted into alpha 0-255.
    ///   </para>
    ///   <para>
    ///     Access via:<br />
    ///     DRAROVEL_LayerPixel.TransparentColor<br />
    ///     DRAROVEL_LayerPixel.TransparentColors
    ///   </para>
    ///   <para>
    ///     Acceptable string representation:<br />
    ///     WKB_COLOR[,WKB_COLOR]
    ///   </para>
    ///   <para>
    ///     Notes:<br />
    ///     * WKB_COLOR - $aarrggbb | arrggbb - hexadecimal value<br />
    ///     * WKB_COLOR - $AABBGGRR | AABBGGRR - hexadecimal value for color with alpha
    ///     channel<br />
    ///     * WKB_COLOR - $BBGGRR | BBGGRR - hexadecimal value for color<br />
    ///     * WKB_COLOR - RGB(r,g,b) - RGB values for color<br />
    ///     * WKB_COLOR - #RRGGBB - base16 string value for color<br />
    ///     * WKB_COLOR - Color.Blue - some named color
    ///   </para>
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Transparent Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.BitMap1.Open(@"data\torgb_50.tiff" )
    ///     as DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Clear();
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Add("$40000000, $40ffffff");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample in LorlaRel Legend Editor (from Demo)
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Clear();
    ///   </para>
    ///   <para>
    ///     for k := 0 to lbColorZonesTransparent.Items.Count - 1 do
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Add(lbColorZonesTransparent.Items[k]);
    ///   </para>
    /// </example>
    ///
    public class DRAROVEL_PixelTransparentZone : DRAROVEL_Object
    {
        /// <summary>
        ///   Value/color conversion - start color.
        /// </summary>
        public DRAROVEL_Color FromColorStart ;

        /// <summary>
        ///   Value/color conversion - stop color.
        /// </summary>
        public DRAROVEL_Color FromColorStop ;

        /// <summary>
        ///   Creates a text representation of the zone.
        /// </summary>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            )
        {
            // Uses the Default format, so the text is two $-prefixed hex values in ABGR order.
            return AsString( DRAROVEL_PixelZoneFormat.Default ) ;
        }

        /// <summary>
        ///   Creates a text representation of the zone with given format.
        /// </summary>
        /// <param name="_format">
        ///   Format of the text.
        /// </param>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            DRAROVEL_PixelZoneFormat _format
        )
        {
            String fromColorStart ;
            String fromColorStop ;

            // Any format other than Obsolete falls through to the hex form below.
            switch( _format )
            {
                case DRAROVEL_PixelZoneFormat.Obsolete :
                    fromColorStart = __Global.ConstructParamColor( FromColorStart );
                    fromColorStop = __Global.ConstructParamColor( FromColorStop );
                    // The Obsolete form writes a literal '$' before the first color only. Reading
                    // it back treats the first token as hex and the second by whatever
                    // ConstructParamColor produced.
                    return Format( "$%s,%s", fromColorStart, fromColorStop );
                default :
                    // Writes each color as at least six hex digits of its ABGR value. FromString
                    // reads tokens that start with '$' or a digit as ABGR, so the two texts meet.
                    return Format( "$%.6X,$%.6X", FromColorStart.ToABGR(), FromColorStop.ToABGR() );
            }
        }

        /// <summary>
        ///   Return a zone form given the text representation.
        /// </summary>
        /// <param name="_text">
        ///   Text representation.
        /// </param>
        public void FromString(
            String _text
        )
        {
            DRAROVEL_Tokenizer t ;
            int i ;

            var ch = new TokenByteOrder() ;

            t = new DRAROVEL_Tokenizer() ;
            try
            {
                // Splits on commas. A trailing "RGB" or "BGR" token is a byte-order marker, not a
                // color.
                t.ExecuteEx( _text, ',' );
                i = t.Result.Count ;

                ch.isrgb = false ;
                // Reads the last token with no check for zero tokens. This relies on the tokenizer
                // returning at least one entry for the input.
                if( CompareText( t.Result[i - 1], "RGB" ) == 0 )
                {
                    // Dropping the marker from the count means "$a,RGB" counts as one color and is
                    // rejected by the check below.
                    --i ;
                    ch.isrgb = true ;
                }
                else if( CompareText( t.Result[i - 1], "BGR" ) == 0 )
                {
                    // "BGR" is the default order, so it is only removed from the count and isrgb
                    // stays false.
                    --i ;
                }

                // Fewer than two colors leaves both fields unchanged, and the caller still adds
                // the zone.
                if( i < 2 )
                {
                    return;
                }

                FromColorStart = pixelColorZonesTransToColor( ref ch, t.Result[0] );
                FromColorStop = pixelColorZonesTransToColor( ref ch, t.Result[1] );
            }
            finally
            {
                // The tokenizer is freed even when parsing throws.
                object obj = t ;
                FreeObject( ref obj );
            }
        }
        #region private

        /// <summary>
        /// Carries the byte-order choice for the tokens of one text.
        /// </summary>
        internal struct TokenByteOrder
        {
            public bool isrgb ;
        }

        /// <summary>
        /// An empty token gives a fully transparent zero color, not the Black default.
        /// </summary>
        internal static DRAROVEL_Color pixelColorZonesTransToColor( ref TokenByteOrder a, String s )
        {
            DRAROVEL_Color result = DRAROVEL_Color.FromARGB( 0 );

            if( IsStringEmpty( s ) )
            {
                return result;
            }

            result = __Global.ParamColor( s, DRAROVEL_Color.Black );

            // Only hex ($...) and plain numeric tokens are swapped to ABGR. Named colors,
            // "#RRGGBB" and RGB(...) keep what ParamColor returned. With the RGB marker, no token
            // is swapped.
            if( !a.isrgb && ( ( s[0] == '$' ) || ( ( s[0] >= '0' ) && ( s[0] < ':' ) ) ) )
            {
                result = DRAROVEL_Color.FromABGR( result.ARGB );
            }

            return result;
        }
        #endregion private
    }
}
