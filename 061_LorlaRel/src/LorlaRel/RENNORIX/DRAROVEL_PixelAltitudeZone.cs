namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   Class representing one altitude zone. All values within zone are converted into
    ///   color. Zone might have an optional description.
    /// </summary>
    /// <example>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelAltitudeZones.Add( "-12000, 0, $f07D43", "deep blue" );
    ///   </para>
    ///   <para>
    ///     layer.PixelAltitudeZones.Add( "0, 1000, $EBC3B5", "meddle blue" );
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample in LorlaRel Legend Editor (from Demo)
    ///   </para>
    ///   <para>
    ///     layer.PixelAltitudeZones.Clear();
    ///   </para>
    ///   <para>
    ///     for k := 0 to lbAltZones.Items.Count - 1 do
    ///   </para>
    ///   <para>
    ///     layer.PixelAltitudeZones.Add(lbAltZones.Items[k]);
    ///   </para>
    /// </example>
    public class DRAROVEL_PixelAltitudeZone : DRAROVEL_Object
    {
        /// <summary>
        ///   Minimum altitude value
        /// </summary>
        public double FromValueStart ;

        /// <summary>
        ///   Maximum altitude value
        /// </summary>
        public double FromValueStop ;

        /// <summary>
        ///   Altitude slice color.
        /// </summary>
        public DRAROVEL_Color ToColor ;

        /// <summary>
        ///   Zone description.
        /// </summary>
        public String Legend ;

        /// <summary>
        ///   Creates a text representation of the zone.
        /// </summary>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            )
        {
            // Default form: a decimal range, a hex color, and an optional legend.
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
            String toColor ;

            switch( _format )
            {
                case DRAROVEL_PixelZoneFormat.Obsolete :
                    toColor = __Global.ConstructParamColor( ToColor );
                    // The legend is written only if it is non-empty after trimming. A legend of
                    // spaces only is dropped.
                    if( !IsStringEmpty( Trim( Legend ) ) )
                    {
                        // The legend is written raw. A comma inside it would split into extra
                        // tokens on reading, and only the first part is kept.
                        return
                            Format( "%s,%s,%s,%s",
                                DotFloatToStr( FromValueStart ),
                                DotFloatToStr( FromValueStop ),
                                toColor,
                                Trim( Legend )
                            );
                    }
                    else
                    {
                        return
                            Format( "%s,%s,%s",
                                DotFloatToStr( FromValueStart ),
                                DotFloatToStr( FromValueStop ),
                                toColor
                            );
                    }
                // Default writes the range with DotFloatToStr, so a dot is the decimal separator
                // whatever the locale.
                default :
                    if( !IsStringEmpty( Trim( Legend ) ) )
                    {
                        return
                            Format( "%s,%s,$%.6X,%s",
                                DotFloatToStr( FromValueStart ),
                                DotFloatToStr( FromValueStop ),
                                ToColor.ToABGR(),
                                Trim( Legend )
                            );
                    }
                    else
                    {
                        return
                            Format( "%s,%s,$%.6X",
                                DotFloatToStr( FromValueStart ),
                                DotFloatToStr( FromValueStop ),
                                ToColor.ToABGR()
                            );
                    }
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

            t = new DRAROVEL_Tokenizer() ;
            try
            {
                t.ExecuteEx( _text, ',' );
                // Resets to the widest range, Black and no legend before parsing. Short text then
                // gives a catch-all zone instead of leftover values.
                FromValueStart = -3.4e+38 ;
                FromValueStop = 3.4e+38 ;
                ToColor = DRAROVEL_Color.Black;
                Legend = "";

                // Fewer than two tokens keeps the defaults set just above.
                if( t.Result.Count < 2 )
                {
                    return;
                }

                // A dot is always the decimal separator here, which matches how AsString writes
                // the values.
                FromValueStart = DotStrToFloat( t.Result[0] );
                FromValueStop = DotStrToFloat( t.Result[1] );

                if( t.Result.Count >= 3 )
                {
                    // No ABGR swap happens here, unlike the other zone types. A "$..." token is
                    // kept as ParamColor returns it.
                    ToColor = pixelAltitudeZonesToColor( t.Result[2] );
                }

                if( t.Result.Count >= 4 )
                {
                    // The legend keeps any whitespace around it from the tokenizer. AsString trims
                    // it when writing.
                    Legend = t.Result[3];
                }
            }
            finally
            {
                object obj = t ;
                FreeObject( ref obj );
            }
        }

        #region private

        internal static DRAROVEL_Color pixelAltitudeZonesToColor( String s )
        {
            // An empty token gives a transparent zero color, not Black.
            DRAROVEL_Color result = DRAROVEL_Color.FromARGB( 0 );

            if( IsStringEmpty( s ) )
            {
                return result;
            }

            result = __Global.ParamColor( s, DRAROVEL_Color.Black );

            return result;
        }
        #endregion private
    }
}
