namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   <para>
    ///     Class representing bands color zone. All values within the color's zone are
    ///     converted into color.
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelColorZones.Add( "$ff0000, $00ff00, $00ffff" );
    ///   </para>
    ///   <para>
    ///     NOTES: 1) first three color from PixelBandsOrder are used to initialize color
    ///     zone - in this case layer shows Red as R, Green as G, Blue as B; So zone is
    ///     adjusted to R value. Colors sequence within zone definition is just ignored. 2)
    ///     colors are expressed in LorlaRel Scanline Notation (tsn) - bbggrr color
    ///     representation;
    ///   </para>
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("$ff0000, $00ff00, RGB");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("0, 0, 255");
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("0, 255, 0");
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("255, 0, 0");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample in LorlaRel Legend Editor (from Demo)
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Clear();
    ///   </para>
    ///   <para>
    ///     for k := 0 to lbColorZonesOutSelect.Items.Count - 1 do
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add(lbColorZonesOutSelect.Items[k]);
    ///   </para>
    /// </example>
    ///
    public class DRAROVEL_PixelColorZone : DRAROVEL_Object
    {
        /// <summary>
        ///   Value/color conversion - start pixel color.
        /// </summary>
        public DRAROVEL_Color FromColorStart ;

        /// <summary>
        ///   Value/color conversion - stop color.
        /// </summary>
        public DRAROVEL_Color FromColorStop ;

        /// <summary>
        ///   Value/color conversion - converted color.
        /// </summary>
        public DRAROVEL_Color ToColor ;

        /// <summary>
        ///   Creates a text representation of the zone.
        /// </summary>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            )
        {
            // Same as the Default hex form.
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
            String fromColorStop  ;
            String toColor        ;

            switch( _format )
            {
                case DRAROVEL_PixelZoneFormat.Obsolete :
                    fromColorStart = __Global.ConstructParamColor( FromColorStart );
                    fromColorStop = __Global.ConstructParamColor( FromColorStop );
                    toColor = __Global.ConstructParamColor( ToColor );
                    // The Obsolete form writes each color through ConstructParamColor with no
                    // extra prefix.
                    return Format( "%s,%s,%s", fromColorStart, fromColorStop, toColor );
                default :
                    // Each color is written as at least six hex digits of ABGR, which the '$'
                    // check in pixelColorZonesToColor reads back.
                    return Format( "$%.6X,$%.6X,$%.6X",
                                   FromColorStart.ToABGR(),
                                   FromColorStop.ToABGR(),
                                   ToColor.ToABGR()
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
                // Only this zone type rejects empty text before tokenizing, so an empty string
                // leaves every color unchanged.
                if( IsStringEmpty( _text ) )
                {
                    return;
                }

                t.ExecuteEx( _text, ',' );
                i = t.Result.Count ;

                ch.isrgb = false ;
                // A trailing RGB or BGR marker is taken out of the count before checking for the
                // minimum of two colors.
                if( CompareText( t.Result[i - 1], "RGB" ) == 0 )
                {
                    --i ;
                    ch.isrgb = true ;
                }
                else if( CompareText( t.Result[i - 1], "BGR" ) == 0 )
                {
                    --i ;
                }

                // With fewer than two colors the zone keeps its current values.
                if( i < 2 )
                {
                    return;
                }
                FromColorStart = pixelColorZonesToColor( ref ch, t.Result[0] );
                FromColorStop = pixelColorZonesToColor( ref ch, t.Result[1] );

                // With two colors ToColor keeps its previous value, which is the default for a new
                // zone.
                if( i >= 3 )
                {
                    ToColor = pixelColorZonesToColor( ref ch, t.Result[2] );
                }
            }
            finally
            {
                // The tokenizer is always freed, including on the early returns.
                object obj = t ;
                FreeObject( ref obj );
            }
        }

        #region private

        /// <summary>
        /// Byte-order flag for the tokens of one text.
        /// </summary>
        internal struct TokenByteOrder
        {
            public bool isrgb ;
        }

        /// <summary>
        /// An empty token gives a transparent zero color rather than the Black default.
        /// </summary>
        internal static DRAROVEL_Color pixelColorZonesToColor( ref TokenByteOrder a, String s )
        {
            DRAROVEL_Color result = DRAROVEL_Color.FromARGB( 0 );

            if( IsStringEmpty( s ) )
            {
                return result;
            }

            result = __Global.ParamColor( s, DRAROVEL_Color.Black );

            // Only tokens starting with '$' or a digit are swapped to ABGR, and only without the
            // RGB marker.
            if( !a.isrgb && ( ( s[0] == '$' ) || ( ( s[0] >= '0' ) && ( s[0] < ':' ) ) ) )
            {
                result = DRAROVEL_Color.FromABGR( result.ARGB );
            }

            return result;
        }
        #endregion private
    }
}
