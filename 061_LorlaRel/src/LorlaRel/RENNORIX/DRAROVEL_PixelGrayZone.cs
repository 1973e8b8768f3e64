namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   Class representing one gray scale zone. Values within zone are converted into
    ///   color.
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Gray Scale Color Zone values
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayZones.Add( "0, 127, $ff0000, $ffff00" );
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayZones.Add( "127, 1e+38, $00ff00, $0000ff" );
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample Gray Scale Color Zone values
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayColors.Add( "0, 127, $ff0000, $ffff00" );
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayColors.Add( "127, 1e+38, $00ff00, $0000ff" );
    ///   </para>
    /// </example>
    public class DRAROVEL_PixelGrayZone : DRAROVEL_Object
    {
        /// <summary>
        ///   Value/color conversion start value.
        /// </summary>
        public uint FromValueStart ;

        /// <summary>
        ///   Value/color conversion stop value.
        /// </summary>
        public uint FromValueStop ;

        /// <summary>
        ///   Value/color conversion start color.
        /// </summary>
        public DRAROVEL_Color ToColorStart ;

        /// <summary>
        ///   Value/color conversion stop color.
        /// </summary>
        public DRAROVEL_Color ToColorStop ;

        /// <summary>
        ///   Creates a text representation of the zone.
        /// </summary>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            )
        {
            // Delegates to the Default hex format.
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
            String toColorStart ;
            String toColorStop  ;
            
            switch( _format )
            {
                case DRAROVEL_PixelZoneFormat.Obsolete :
                    toColorStart = __Global.ConstructParamColor( ToColorStart );
                    toColorStop  = __Global.ConstructParamColor( ToColorStop );
                    // Values are written as hex with at least two digits, so 255 becomes "$FF".
                    // They are read back with StrToInt, which must accept the '$' prefix.
                    return Format( "$%.2X,$%.2X,%s,%s",
                                   FromValueStart, FromValueStop,
                                   toColorStart, toColorStop
                                );
                default :
                    // Default writes the values as $-hex and the colors as six-digit ABGR hex.
                    return Format( "$%.2X,$%.2X,$%.6X,$%.6X",
                                   FromValueStart, FromValueStop,
                                   ToColorStart.ToABGR(),
                                   ToColorStop.ToABGR()
                                );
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
                t.ExecuteEx( _text, ',' );
                i = t.Result.Count ;

                ch.isrgb = false ;
                // Reads the last token as a possible byte-order marker before counting colors.
                if( CompareText( t.Result[i - 1], "RGB" ) == 0 )
                {
                    --i ;
                    ch.isrgb = true ;
                }
                else if( CompareText( t.Result[i - 1], "BGR" ) == 0 )
                {
                    --i ;
                }

                // The guard only ensures two tokens, but index 2 is read next. Text such as
                // "0,127" reaches t.Result[2].
                if( i < 2 )
                {
                    return;
                }

                FromValueStart = (uint)StrToInt( t.Result[0] );
                FromValueStop = (uint)StrToInt( t.Result[1] );
                // With only three tokens the zone is a single color, since Stop copies Start.
                ToColorStart = pixelColorZonesGrayToColor( ref ch, t.Result[2] );
                ToColorStop = ToColorStart;

                if( i >= 4 )
                {
                    ToColorStop = pixelColorZonesGrayToColor( ref ch, t.Result[3] );
                }
            }
            finally
            {
                object obj = t ;
                FreeObject( ref obj );
            }
        }

        #region private

        /// <summary>
        /// Holds the byte-order flag for the tokens of one text.
        /// </summary>
        internal struct TokenByteOrder
        {
            public bool isrgb ;
        }

        /// <summary>
        /// An empty token gives a transparent zero color. Hex and numeric tokens are swapped to
        /// ABGR unless the RGB marker is set.
        /// </summary>
        internal static DRAROVEL_Color pixelColorZonesGrayToColor( ref TokenByteOrder a, String s )
        {
            DRAROVEL_Color result = DRAROVEL_Color.FromARGB( 0 );

            if( IsStringEmpty( s ) )
            {
                return result;
            }

            result = __Global.ParamColor( s, DRAROVEL_Color.Black );

            // A leading digit or '$' marks a numeric color in ABGR order. Named and '#' forms are
            // left as parsed.
            if( !a.isrgb && ( ( s[0] == '$' ) || ( ( s[0] >= '0' ) && ( s[0] < ':' ) ) ) )
            {
                result = DRAROVEL_Color.FromABGR( result.ARGB );
            }

            return result;
        }
        #endregion private
    }
}
