namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   Class representing multi channel pixel zone. All values within the zone are
    ///   converted into Gray color 0-255.
    /// </summary>
    public class DRAROVEL_PixelChannelZone : DRAROVEL_Object
    {
        /// <summary>
        ///   Value/value conversion - start value in From channel.
        /// </summary>
        public uint FromValueStart ;

        /// <summary>
        ///   Value/value conversion - stop value in From channel.
        /// </summary>
        public uint FromValueStop ;

        /// <summary>
        ///   Value/value conversion - start value in the To channel.
        /// </summary>
        public uint ToValueStart ;

        /// <summary>
        ///   Value/value conversion - stop value in the To channel.
        /// </summary>
        public uint ToValueStop ;

        /// <summary>
        ///   Creates a text representation of the zone.
        /// </summary>
        /// <returns>
        ///   Text representation.
        /// </returns>
        public String AsString(
            )
        {
            // The format argument is ignored by the overload below, so both calls give the same
            // text.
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
            // Writes four decimal values: From start, From stop, To start, To stop.
            return Format( "%d,%d,%d,%d",
                           FromValueStart,
                           FromValueStop,
                           ToValueStart,
                           ToValueStop
                         );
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
                // Needs at least two tokens. Shorter text leaves every value unchanged.
                t.ExecuteEx( _text, ',' );

                if( t.Result.Count < 2 )
                {
                    return;
                }

                // The result of StrToInt is cast to uint, so "-1" becomes 4294967295.
                FromValueStart = (uint)StrToInt( t.Result[0] );
                FromValueStop = (uint)StrToInt( t.Result[1] );

                if( t.Result.Count >= 3 )
                {
                    // With three tokens the To range collapses to a single value, so Stop equals
                    // Start.
                    ToValueStart = (uint)StrToInt( t.Result[2] );
                    ToValueStop = ToValueStart;
                }

                if( t.Result.Count >= 4 )
                {
                    // A fourth token overrides the Stop value that was copied from Start above.
                    ToValueStop = (uint)StrToInt( t.Result[3] );
                }
            }
            finally
            {
                object obj = t ;
                FreeObject( ref obj );
            }
        }
    }
}
