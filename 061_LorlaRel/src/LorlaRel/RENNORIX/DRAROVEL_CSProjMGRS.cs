/*
 * Converts between geographic coordinates and text grid references made of a zone number, a band
 * letter, a two-letter 100 km square and paired easting and northing digits. ProjectedTxt uses the
 * UTM helper for latitudes from -80 to 84 degrees and the UPS helper otherwise: it reconfigures
 * that helper, projects the point and builds the letters with LatBandIndex. UnprojectedTxt parses
 * the text, recovers metres with LatBandShift and the same lettering offsets, then unprojects
 * through the same helper. Both methods hold critSect for their whole run because they change the
 * shared utm and ups objects' parameters, and doDestroy frees the helpers and the lock.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    /// MGRS to providing grid references throughout the world.
    /// </summary>
    public class DRAROVEL_CSProjMGRS : DRAROVEL_CSProjGridAbstract
    {
        #region MetaClass

        /// <summary>
        /// Class being used when DRAROVEL_CSProjMGRS.CreateInstance is called.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjGridAbstract.MetaClass
        {
            #region MetaClass

            /// <summary>
            /// A singleton instance.
            /// </summary>
            public static readonly MetaClass Instance;

            static MetaClass()
            {
                // Runs once per type, so every GetMetaClass call on an MGRS object hands back this
                // same instance.
                Instance = new MetaClass();
            }
        #endregion MetaClass

            #region HiddenMethods

            /// <summary>
            ///  Create a MetaClass. 
            /// </summary>
            protected internal MetaClass()
                : base()
            {
            // intentionally left empty
            }
        #endregion HiddenMethods

        public override Type ActualType() {
            // Reports MGRS itself; the F16-GRS subclass has its own MetaClass that overrides this.
            return typeof( DRAROVEL_CSProjMGRS );
        } // ActualType

            public override Object @new( Int32 _epsg, String _wkt )
            {
                // Factory path: builds a new MGRS projection from the EPSG code and WKT name,
                // which the constructor passes on to the grid base class.
                return new DRAROVEL_CSProjMGRS( _epsg, _wkt );
            } // new

        } // MetaClass
        #endregion MetaClass

        /// <summary>
        /// Serialises ProjectedTxt and UnprojectedTxt, which both rewrite utm's zone or ups's
        /// latitude of origin and toggle their v_DefaultParameters before projecting; without it,
        /// two threads could project with each other's settings.
        /// </summary>
        internal LorlaRel.RTL.TCriticalSection critSect;

        #region Private
        /// <summary>
        /// Helper built with EPSG 0 and an empty name; its Zone parameter is set on every UTM-range
        /// conversion and negated south of the equator.
        /// </summary>
        internal DRAROVEL_CSProjUniversalTransverseMercator utm;
        /// <summary>
        /// Helper for the polar areas; its LatitudeOfOrigin is set to 1 or -1 before each use to
        /// select the north or south sheet pair.
        /// </summary>
        internal DRAROVEL_CSProjUniversalPolarStereographic ups;
        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            // Chains to the grid base class first; the constructor and the F16-GRS override both
            // pass through here.
            base.datumChanged();

            v_DefaultParameters = false;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Each owned object goes through FreeObject via an object-typed local because its ref
            // parameter is typed object; whatever FreeObject leaves in the local is cast back into
            // the field.
            object obj                                          = utm;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            utm                                                 = (DRAROVEL_CSProjUniversalTransverseMercator)obj;
            obj                                                 = ups;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            ups                                                 = (DRAROVEL_CSProjUniversalPolarStereographic)obj;
            obj                                                 = critSect;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            critSect                                            = (LorlaRel.RTL.TCriticalSection)obj;
            // The base class is torn down last, after the helpers and the lock this class created.
            base.doDestroy();
        } // doDestroy

        internal static String LatBandIndex( int _value, int _shift, int _m )
        {
            int k = _value + _shift;

            if ( _m > 0 )
            {
                // E.g. _value 15, _shift 6, _m 20: 21 % 20 = 1, 'A'; a sum of exactly 20 becomes 0
                // and is reset to 20, 'V'.
                k %= _m;

                if ( k == 0 )
                    k = _m;


            }                                                   // if _m > 0
            else
                k %= 25;

            switch ( k )
            {
                case 1: return new String( 'A', 1 );            // A
                case 2: return new String( 'B', 1 );            // B
                case 3: return new String( 'C', 1 );            // C
                case 4: return new String( 'D', 1 );            // D
                case 5: return new String( 'E', 1 );            // E
                case 6: return new String( 'F', 1 );            // F
                case 7: return new String( 'G', 1 );            // G
                case 8: return new String( 'H', 1 );            // H
                case 9: return new String( 'J', 1 );            // J
                case 10: return new String( 'K', 1 );           // K
                case 11: return new String( 'L', 1 );           // L
                case 12: return new String( 'M', 1 );           // M
                case 13: return new String( 'N', 1 );           // N
                case 14: return new String( 'P', 1 );           // P
                case 15: return new String( 'Q', 1 );           // Q
                case 16: return new String( 'R', 1 );           // R
                case 17: return new String( 'S', 1 );           // S
                case 18: return new String( 'T', 1 );           // T
                case 19: return new String( 'U', 1 );           // U
                case 20: return new String( 'V', 1 );           // V
                case 21: return new String( 'W', 1 );           // W
                case 22: return new String( 'X', 1 );           // X
                case 23: return new String( 'Y', 1 );           // Y
                case 24: return new String( 'Z', 1 );           // Z
                default:
                    // Positions outside 1..24 reach Abort, such as a sum of 0 or 25 with _m at
                    // zero, or a negative sum; if control returns, 'A' is given.
                    LorlaRel.RTL.__Global.Abort();
                    return new String( 'A', 1 );
            }                                                   // switch
        }                                                       // LatBandIndex

        internal static int LatBandShift( char _value, int _shift, int _m )
        {
            int k;

            switch ( _value )
            {
                case 'A': k = 1; break;
                case 'B': k = 2; break;
                case 'C': k = 3; break;
                case 'D': k = 4; break;
                case 'E': k = 5; break;
                case 'F': k = 6; break;
                case 'G': k = 7; break;
                case 'H': k = 8; break;
                case 'J': k = 9; break;
                case 'K': k = 10; break;
                case 'L': k = 11; break;
                case 'M': k = 12; break;
                case 'N': k = 13; break;
                case 'P': k = 14; break;
                case 'Q': k = 15; break;
                case 'R': k = 16; break;
                case 'S': k = 17; break;
                case 'T': k = 18; break;
                case 'U': k = 19; break;
                case 'V': k = 20; break;
                case 'W': k = 21; break;
                case 'X': k = 22; break;
                case 'Y': k = 23; break;
                case 'Z': k = 24; break;
                default:
                    k = 1;
                    // Characters outside the alphabet, including lower case, I, O and digits,
                    // reach Abort; k is preset to 1 so the arithmetic below still has a value if
                    // control returns.
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }                                                   // switch   

            int q;
            if ( _m > 0 )
            {
                // A single add of _m is enough because k is at least 1 and the callers' shifts
                // with _m 20 are 1 or 6.
                if ( k - _shift < 0 )
                    q = ( ( k - _shift ) + _m ) % _m;
                else
                    q = ( k - _shift ) % _m;
            }                                                   // if _m > 0
            else
                q = ( k - _shift ) % 25;

            return q;
        }                                                       // LatBandShift
        #endregion

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">WKT name</param>
        public DRAROVEL_CSProjMGRS( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            // The lock and both helpers are created before datumChanged runs below and belong to
            // this object until doDestroy frees them.
            critSect                                            = new LorlaRel.RTL.TCriticalSection();
            utm                                                 =
                new DRAROVEL_CSProjUniversalTransverseMercator( 0, "" );
            ups                                                 =
                new DRAROVEL_CSProjUniversalPolarStereographic( 0, "" );

            FSubtype                                            = DRAROVEL_CSProjType.Grid;
            FParametersSet                                      = 0;
            FIsPureCylindrical                                  = false;
            FIsRevertible                                       = true;
            FIsEllipsoid                                        = true;
            FIsSpheroid                                         = true;
            FIsGrid                                             = true;
            FDescription                                        = "";

            // Called last, once every flag is set; because it is virtual, a subclass's override
            // runs here too.
            datumChanged();
        } // DRAROVEL_CSProjMGRS

        /// <inheritdoc /> 
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // The copy is rebuilt from the EPSG code and WKT name only; its helpers and lock are
            // fresh.
            var rtn                                             = (DRAROVEL_CSProjAbstract)new DRAROVEL_CSProjMGRS( this.EPSG,
                                                                          this.WKT );
            return rtn;
        } // CreateCopy

        /// <inheritdoc /> 
        public override String ProjectedTxt( DRAROVEL_Point _coords )
        {
            // Defaults to five digits per coordinate, the largest value the clamp in the
            // two-argument overload allows.
            String rtn = ProjectedTxt( _coords, 5 );
            return rtn;
        } // ProjectedTxt

        /// <inheritdoc /> 
        public override String ProjectedTxt( DRAROVEL_Point _coords,
                                             Int32 _prec )
        {
            // The lock is taken before the try so that Leave in finally runs only after a
            // successful Enter; the whole conversion, including the return, happens inside it.
            critSect.Enter( );
            try
            {
                // Digits per coordinate, clamped to 0..5: -1 becomes 0 and 8 becomes 5, because
                // each padded digit string below has only five digits left after the leading ones
                // are dropped.
                Int32 prec                                      = _prec;
                if ( prec < 0 )
                    prec                                        = 0;
                if ( prec > 5 )
                    prec                                        = 5;

                String rtn;

                // Y is latitude and X longitude in radians; latitudes from -80 to 84 degrees, both
                // ends included, use UTM, and all others use the polar stereographic sheets.
                if ( _coords.Y >= -80.0 * Math.PI / 180.0 && _coords.Y <=
                         84.0 * Math.PI / 180.0 )
                { // UTM

                    // (λ + π)·30/π equals (longitude in degrees + 180)/6, so 15° E gives 32.5,
                    // floored to 32, plus 1 = zone 33; the clamp keeps values at ±180° inside
                    // 1..60.
                    Int32 lonZone                               =
                        LorlaRel.RTL.__Global.FloorS( ( adjustLongitude( _coords.X ) + Math.PI )
                                                        * 30 / Math.PI ) + 1;
                    if ( lonZone < 1 )
                        lonZone                                 = 1;
                    else if ( lonZone > 60 )
                        lonZone                                 = 60;
                    // The sign of the zone carries the hemisphere into utm's Zone parameter; Abs
                    // is used wherever the zone number is printed or used for lettering.
                    if ( _coords.Y < 0.0 )
                        lonZone                                 = -lonZone;

                    // Band index counts 8-degree steps from -80°: 50° gives 130/8 = 16.25,
                    // truncated to 16, which LatBandIndex with shift 3 prints as 'U'.
                    Int32 latBand                               =
                        (Int32)LorlaRel.RTL.__Global.TruncS( ( LorlaRel.RTL.__Global.RadToDeg(
                                                 _coords.Y ) + 80.0 ) / 8.0 );
                    // Band 'X' spans 12 degrees, from 72 to 84, so latitudes above 80 stay in it.
                    if ( latBand > 19 )
                        latBand                                 = 19;

                    // utm is reconfigured for this zone on every call, which is why the lock is
                    // held.
                    utm.FParameters.Zone                        = lonZone;
                    utm.datumChanged( );
                    var c                                       =
                        LorlaRel.RENNORIX.__Global.GisPoint3DFrom2D( _coords );
                    utm.v_DefaultParameters                     = false;
                    // The point is projected in place, so c.X and c.Y afterwards hold the metre
                    // values the lettering below works from.
                    utm.Project3D_Ref( ref c );
                    utm.v_DefaultParameters                     = true;

                    // The zone is printed with at least two digits (zone 5 as '05') and followed
                    // by the band letter; band 0 plus shift 3 is 'C' and band 19 is 'X'.
                    rtn                                         =
                        LorlaRel.RTL.__Global.Format( "%.2d%s", LorlaRel.RTL.__Global.Abs( lonZone ),
                                  DRAROVEL_CSProjMGRS.LatBandIndex( latBand, 3,
                                                                0 ) );

                    // Easting truncated and padded to six digits; its first digit is the 100 km
                    // column, e.g. 512345 gives 5.
                    String strEasting                           =
                        LorlaRel.RTL.__Global.Format( "%.6d", LorlaRel.RTL.__Global.TruncS( c.X ) );
                    Int32 q;
                    q                                           =
                        LorlaRel.RTL.__Global.StrToInt( new String( strEasting[0], 1 ) );
                    // Column letter: the 100 km digit shifted by 0, 8 or 16 as the zone number
                    // cycles modulo 3, giving the sets A–H, J–R and S–Z; zone 33 with column 5
                    // gives 5 + 16 = 21, 'W'.
                    rtn                                         += DRAROVEL_CSProjMGRS.LatBandIndex( q,
                                  ( LorlaRel.RTL.__Global.Abs(
                                        lonZone ) - 1 ) % 3 * 8,
                                  0 );

                    // Northing reduced modulo 2,000,000 and padded to seven digits because row
                    // letters repeat every 2,000 km: 5,540,000 becomes '1540000'.
                    String strNorthing                          =
                        LorlaRel.RTL.__Global.Format( "%.7d",
                                  LorlaRel.RTL.__Global.TruncS( c.Y ) - LorlaRel.RTL.__Global.TruncS(
                                                      c.Y / 2000000.0 ) * 2000000 );
                    // The first two digits give the 100 km row within that cycle, 15 in the
                    // example.
                    q                                           =
                        LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Copy( strNorthing, 0,
                                                               2 ) );
                    // Row letter over a 20-letter cycle A–V, offset by 1 for odd zones and 6 for
                    // even ones: row 15 in zone 33 gives 16, 'R'.
                    rtn                                         += DRAROVEL_CSProjMGRS.LatBandIndex( q,
                                  ( LorlaRel.RTL.__Global.Abs(
                                        lonZone ) - 1 ) % 2 * 5+ 1,
                                  20 );

                    // Digits are cut, not rounded: the easting loses its 100 km digit and the
                    // northing its two leading digits, then each keeps prec digits, so prec 3 on
                    // '512345' and '1540000' appends '123' and '400'.
                    rtn                                         = rtn + LorlaRel.RTL.__Global.Copy( strEasting, 1,
                                                      prec ) + LorlaRel.RTL.__Global.Copy( strNorthing, 2,
                                                                                prec );
                }                                               // UTM
                else                                            // UPS
                {
                    Int32 utmSet;
                    Double deltaEasting;
                    Double deltaNorthing;
                    double nouth;

                    // Polar sheets: the hemisphere picks the north pair Y/Z or the south pair A/B,
                    // and the sign of the longitude picks left or right. utmSet is the first
                    // column count (1 for A, 9 for J), and the deltas are subtracted from the
                    // projected metres before dividing by 100 km.
                    if ( _coords.Y > 0.0 )                      // north
                    {
                        if ( _coords.X > 0.0 )                  // right sheet
                        {
                            utmSet                              = 1;
                            deltaEasting                        = 2000000.0;
                            deltaNorthing                       = 1300000.0;
                            nouth                               = 1.0;

                            rtn                                 = new String( 'Z', 1 );
                        }                                       // right sheet
                        else                                    // left sheet
                        {
                            utmSet                              = 9;
                            deltaEasting                        = 800000.0;
                            deltaNorthing                       = 1300000.0;
                            nouth                               = 1.0;

                            rtn                                 = new String( 'Y', 1 );
                        }
                    }                                           // north
                    else                                        // south
                    {
                        if ( _coords.X > 0.0 )                  // right sheet
                        {
                            utmSet                              = 1;
                            deltaEasting                        = 2000000.0;
                            deltaNorthing                       = 800000.0;
                            nouth                               = -1.0;

                            rtn                                 = new String( 'B', 1 );
                        }                                       // right sheet
                        else                                    // left sheet
                        {
                            utmSet                              = 9;
                            deltaEasting                        = 800000.0;
                            deltaNorthing                       = 800000.0;
                            nouth                               = -1.0;

                            rtn                                 = new String( 'A', 1 );
                        }
                    }                                           // south

                    // nouth selects the pole through ups's LatitudeOfOrigin, so ups is
                    // reconfigured on every polar call.
                    ups.FParameters.LatitudeOfOrigin            = nouth;
                    ups.datumChanged( );
                    var c                                       =
                        LorlaRel.RENNORIX.__Global.GisPoint3DFrom2D( _coords );
                    ups.v_DefaultParameters                     = false;
                    ups.Project3D_Ref( ref c );
                    ups.v_DefaultParameters                     = true;

                    // An easting at or past 2,000,000 puts the point on the right sheet whatever
                    // the longitude sign said, so the sheet letter is replaced; the utmSet and
                    // deltas chosen above are kept.
                    if ( c.X >= 2000000.0 )
                    {
                        if ( nouth > 0 )                        // north
                            rtn                                 = new String( 'Z', 1 );
                        else                                    // south
                            rtn                                 = new String( 'B', 1 );
                    }                                           // if C.X

                    // Column and row counts from 100 km steps past the deltas, using rounded
                    // metres: on the north right sheet an easting of 2,350,000 gives 1 + 3 = 4,
                    // and a northing of 1,650,000 gives 1 + 3 = 4.
                    int easting                                 =
                        (int)( utmSet + LorlaRel.RTL.__Global.TruncS( ( LorlaRel.RTL.__Global.RoundS( c.X ) -
                                                deltaEasting ) / 100000 ) );
                    int northing                                =
                        (int)( 1 + LorlaRel.RTL.__Global.TruncS( ( LorlaRel.RTL.__Global.RoundS( c.Y ) -
                                                deltaNorthing ) /
                                           100000 ) );

                    // The column count skips letter gaps: on the left sheet, counts above 11 and
                    // then above 19 gain 2, so 12 prints as 'P' and 18 as 'X'; on the right sheet,
                    // counts above 3 and above 11 gain 2, so 4 becomes 6, 'F', and 10 becomes 14,
                    // 'P'.
                    if ( c.X < 2000000.0 )
                    {
                        if ( easting > 11 )
                            easting += 2;
                        if ( easting > 19 )
                            easting += 2;
                    }                                           // left sheet
                    else
                    {
                        if ( easting > 3 )
                            easting += 2;
                        if ( easting > 11 )
                            easting += 2;
                    }                                           // right sheet

                    // Both letters use the full 24-letter wrap; the row count gets no gap
                    // adjustment, so the example gives 'F' for the column and 'D' for the row.
                    rtn                                         = rtn + DRAROVEL_CSProjMGRS.LatBandIndex( easting, 0,
                                      24 ) +
                          DRAROVEL_CSProjMGRS.LatBandIndex( northing, 0, 24 );

                    // Here the metres are rounded, not truncated as in the UTM branch, and the
                    // northing is taken modulo 2,000,000 before being padded to seven digits.
                    String strEasting                           =
                        LorlaRel.RTL.__Global.Format( "%.7d", LorlaRel.RTL.__Global.RoundS( c.X ) );
                    String strNorthing                          =
                        LorlaRel.RTL.__Global.Format( "%.7d", LorlaRel.RTL.__Global.RoundS( c.Y ) -
                                  LorlaRel.RTL.__Global.TruncS( c.Y / 2000000.0 ) * 2000000 );
                    // Both strings drop their first two digits and keep prec more, so an easting
                    // of 2,350,000 at prec 5 contributes '50000'.
                    rtn                                         = rtn + LorlaRel.RTL.__Global.Copy( strEasting, 2,
                                          prec ) + LorlaRel.RTL.__Global.Copy( strNorthing, 2, prec );
                }                                               // UPS
                return rtn;
            }                                                   // critSect
            finally
            {
            // Released on every exit, including when a helper projection throws.
            critSect.Leave();
            }
        } // ProjectedTxt

        /// <inheritdoc /> 
        public override DRAROVEL_Point UnprojectedTxt( String _coords )
        {
            // rtn is returned as the point on success and carries the 1.7e+308 error marker when
            // parsing or projection throws.
            DRAROVEL_Point rtn                                      = new DRAROVEL_Point( );

            bool[] charset1                                     = new bool[128];
            bool[] charset2                                     = new bool[128];

            critSect.Enter( );
            try
            {
                // Digit and letter sets used to classify characters; spaces are accepted within
                // and between groups, and any other character ends the current group.
                charset1                                        =
                    LorlaRel.RENNORIX.__Global.PrepareCharSet( new String[]
                                  {
                                      "09"
                                  } );
                charset2                                        =
                    LorlaRel.RENNORIX.__Global.PrepareCharSet( new String[]
                                  {
                                      "az",
                                      "AZ"
                                  } );

                // First group: the zone digits. Blank or missing digits mean zone 0, which selects
                // the polar branch below.
                Int32 ii                                        = 0;
                String s1                                       = "";
                char chr;
                while ( ii <= LorlaRel.RTL.__Global.StringLast( _coords ) )
                {
                    chr                                         = _coords[ii];
                    if ( LorlaRel.RENNORIX.__Global.InCharSet( chr, charset1 ) )
                        s1                                      = s1 + new String( chr, 1 );
                    else if ( chr != ' ' )
                        break;
                    ii++;
                }                                               // while
                if ( LorlaRel.RTL.__Global.IsStringEmpty( s1 ) )
                    s1                                          = new String( '0', 1 );

                Int32 lonZone                                   = LorlaRel.RTL.__Global.StrToInt( s1 );
                Int32 latBand                                   = 0;

                // The next character is the band letter; if the text ends before it, Abort is
                // reached. With a zone, shift 3 turns the letter into the 0..19 band index ('U'
                // gives 16); without a zone it stays the raw position 1..24, so the polar switch
                // can test 24 'Z', 23 'Y', 2 'B' and 1 'A'.
                if ( ii <= LorlaRel.RTL.__Global.StringLast( _coords ) )
                {
                    chr                                         = _coords[ii];

                    if ( lonZone != 0 )
                        latBand                                 =
                            DRAROVEL_CSProjMGRS.LatBandShift( LorlaRel.RTL.__Global.UpCase( chr ), 3, 0 );
                    else
                        latBand                                 =
                            DRAROVEL_CSProjMGRS.LatBandShift( LorlaRel.RTL.__Global.UpCase( chr ), 0, 0 );
                    ii++;
                }                                               // if ii
                else
                    LorlaRel.RTL.__Global.Abort( );

                // Second group: the square letters, upper-cased; any count other than two reaches
                // Abort.
                String setOrigin                                = "";
                while ( ii <= LorlaRel.RTL.__Global.StringLast( _coords ) )
                {
                    chr                                         = _coords[ii];
                    if ( LorlaRel.RENNORIX.__Global.InCharSet( chr, charset2 ) )
                        setOrigin                               = setOrigin + new String(
                                                    LorlaRel.RTL.__Global.UpCase( chr ),
                                                    1 );
                    else if ( chr != ' ' )
                        break;
                    ii++;
                }                                               // while
                if ( setOrigin.Length != 2 )
                    LorlaRel.RTL.__Global.Abort( );

                s1                                              = "";
                // Third group: the numeric part, which must have an even length so that it splits
                // into equal easting and northing halves.
                while ( ii <= LorlaRel.RTL.__Global.StringLast( _coords ) )
                {
                    chr                                         = _coords[ii];
                    if ( LorlaRel.RENNORIX.__Global.InCharSet( chr, charset1 ) )
                        s1                                      = s1 + new String( chr, 1 );
                    else if ( chr != ' ' )
                        break;
                    ii++;
                }                                               // while
                Int32 total                                     = s1.Length;
                if ( s1.Length % 2 != 0 )
                    LorlaRel.RTL.__Global.Abort( );
                total                                           /= 2;

                // Anything other than spaces after the digits reaches Abort.
                while ( ii <= LorlaRel.RTL.__Global.StringLast( _coords ) )
                {
                    chr                                         = _coords[ii];
                    if ( chr != ' ' )
                        LorlaRel.RTL.__Global.Abort( );
                    ii++;
                }                                               // while
                Int32 precF;
                // Scale from digits per half to metres: one digit means 10 km steps and five
                // digits means metres; no digits gives zero offsets, and more than five per half
                // reaches Abort.
                switch ( total )
                {
                    case 0: precF                               = 1; break;
                    case 1: precF                               = 10000; break;
                    case 2: precF                               = 1000; break;
                    case 3: precF                               = 100; break;
                    case 4: precF                               = 10; break;
                    case 5: precF                               = 1; break;
                    default:
                        precF                                   = 0;
                        LorlaRel.RTL.__Global.Abort( );
                        break;
                }                                               // switch

                // E.g. '123456' gives total 3 and precF 100, so X = 12,300 and Y = 45,600 metres
                // within the square.
                if ( total != 0 )
                {
                    rtn.X                                       =
                        LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Copy( s1, 0, total ) ) *
                        precF;
                    rtn.Y                                       =
                        LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Copy( s1, 0 + total,
                                       total ) ) * precF;
                }                                               // if total
                else
                {
                    rtn.X                                       = 0;
                    rtn.Y                                       = 0;
                }                                               // else total

                if ( lonZone != 0 )
                {                                               // UTM
                    // Adds the 100 km column, decoded with the same zone-dependent shift used when
                    // printing: 'W' in zone 33 is 21 - 16 = 5, which adds 500,000.
                    rtn.X                                       += DRAROVEL_CSProjMGRS.LatBandShift( setOrigin[0],
                                  ( lonZone - 1 ) % 3 * 8, 0 ) * 100000;
                    // Turns the row letter back into its 0..19 position: 'R' in zone 33 gives 15
                    // and adds 1,500,000. At this point the northing is known only modulo 2,000
                    // km.
                    rtn.Y                                       += DRAROVEL_CSProjMGRS.LatBandShift( setOrigin[1],
                                  ( lonZone - 1 ) % 2 * 5 + 1,
                                  20 ) * 100000;

                    // Bands below index 10 lie south of the equator, so the zone is negated to
                    // match the sign ProjectedTxt gives utm.
                    if ( latBand < 10 )
                        lonZone                                 = -lonZone;

                    DRAROVEL_Point3D c;

                    // South-west corner of the zone and band in degrees, converted to radians:
                    // zone 33, band 16 is 12° E, 48° N.
                    c.X                                         =
                        LorlaRel.RTL.__Global.DegToRad( -180.0 +
                                  ( LorlaRel.RTL.__Global.Abs(
                                        lonZone ) - 1 ) * 6 );
                    c.Y                                         =
                        LorlaRel.RTL.__Global.DegToRad( -80.0 +
                                  latBand * 8 );
                    c.Z                                         = 0;
                    c.M                                         = 0;

                    // Projecting that corner gives the northing where the band starts, which fixes
                    // the 2,000 km cycle the decoded row belongs to.
                    utm.FParameters.Zone                        = lonZone;
                    utm.datumChanged( );

                    utm.v_DefaultParameters                     = false;
                    utm.Project3D_Ref( ref c );
                    utm.v_DefaultParameters                     = true;

                    // Corner northing truncated to whole 100 km.
                    Int32 base_northing                         =
                        (int)( LorlaRel.RTL.__Global.TruncS( c.Y / 100000.0 ) * 100000 );

                    // ni is that corner northing modulo 2,000,000, the same cycle the row letters
                    // use.
                    Int32 ni                                    = base_northing;
                    while ( ni >= 2000000 )
                        ni                                      -= 2000000;
                    // Offset of the decoded northing from ni within the cycle, wrapped so it stays
                    // non-negative. If base_northing were 5,300,000, ni would be 1,300,000, and a
                    // decoded 1,545,600 would give 245,600 and a full northing of 5,545,600.
                    int grid_northing                           =
                        (int)LorlaRel.RTL.__Global.RoundS( rtn.Y );
                    if ( grid_northing >= 2000000 )
                        grid_northing                           -= 2000000;
                    grid_northing                               -= ni;
                    if ( grid_northing < 0 )
                        grid_northing                           += 2000000;

                    // The decoded easting and the rebuilt full northing are unprojected with the
                    // same zone to get the geographic point.
                    c.X                                         = rtn.X;
                    c.Y                                         = base_northing + grid_northing;

                    utm.Unproject3D_Ref( ref c );
                    utm.v_DefaultParameters                     = true;
                    rtn.X                                       = c.X;
                    rtn.Y                                       = c.Y;
                }                                               // UTM
                else                                            // UPS
                {
                    Int32 utmSet;
                    Double deltaEasting;
                    Double deltaNorthing;
                    Int32 nouth;

                    // The raw band letter picks the polar sheet, with the same utmSet and deltas
                    // ProjectedTxt uses; any other letter reaches Abort.
                    switch ( latBand )
                    {
                        case 24:                                // Z right sheet
                            utmSet                              = 1;
                            deltaEasting                        = 2000000.0;
                            deltaNorthing                       = 1300000.0;
                            nouth                               = 1;
                            break;
                        case 23:                                // Y left sheet
                            utmSet                              = 9;
                            deltaEasting                        = 800000.0;
                            deltaNorthing                       = 1300000.0;
                            nouth                               = 1;
                            break;
                        case 2:                                 // B right sheet
                            utmSet                              = 1;
                            deltaEasting                        = 2000000.0;
                            deltaNorthing                       = 800000.0;
                            nouth                               = -1;
                            break;
                        case 1:                                 // A left sheet
                            utmSet                              = 9;
                            deltaEasting                        = 800000.0;
                            deltaNorthing                       = 800000.0;
                            nouth                               = -1;
                            break;
                        default:
                            utmSet                              = 0;
                            deltaEasting                        = 0.0;
                            deltaNorthing                       = 0.0;
                            nouth                               = 0;
                            LorlaRel.RTL.__Global.Abort( );
                            break;
                    }                                           // switch

                    // The row letter's position minus one, times 100 km, is added above the
                    // sheet's northing delta: 'D' on a north sheet adds 1,300,000 + 300,000.
                    rtn.Y                                       += deltaNorthing +
                                        DRAROVEL_CSProjMGRS.LatBandShift( setOrigin[1], 1,
                                            0 ) * 100000;

                    // Column letter position, with the letter gaps removed in reverse order to
                    // ProjectedTxt: on the right sheet 'F' (6) becomes 4 and 'P' (14) becomes 10;
                    // on the left sheet 'X' (22) becomes 18.
                    int easting                                 =
                        DRAROVEL_CSProjMGRS.LatBandShift( setOrigin[0], 0, 0 );

                    if ( utmSet != 1 )
                    {
                        if ( easting > 11 )
                            easting                             -= 2;
                        if ( easting > 19 )
                            easting                             -= 2;
                    }                                           // left sheet
                    else
                    {
                        if ( easting > 3 )
                            easting                             -= 2;
                        if ( easting > 11 )
                            easting                             -= 2;
                    }                                           // right sheet

                    // Column count minus the sheet's first count, in 100 km steps past
                    // deltaEasting: 'F' on the right sheet gives 2,000,000 + 3 × 100,000.
                    rtn.X                                       +=
                        deltaEasting + ( easting - utmSet ) * 100000;

                    // ups is set to the pole from the band letter before unprojecting.
                    ups.FParameters.LatitudeOfOrigin            = nouth;
                    ups.datumChanged( );

                    DRAROVEL_Point3D c                              =
                        LorlaRel.RENNORIX.__Global.GisPoint3DFrom2D( rtn );
                    ups.v_DefaultParameters                     = false;
                    ups.Unproject3D_Ref( ref c );
                    ups.v_DefaultParameters                     = true;
                    rtn                                         =
                        LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( c );
                }                                               // UPS
            }
            catch ( System.Exception )
            {
                // Any exception during parsing or projection yields 1.7e+308 on both axes, and
                // FError 100 records the failure for the caller.
                rtn.X = 1.7e+308;
                rtn.Y = 1.7e+308;
                FError = 100;
            }
            finally
            {
                // Released whether the conversion ended normally or through the catch.
                critSect.Leave( );
            }

            return rtn;

        } // UnprojectedTxt

        /// <inheritdoc /> 
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass( )
        {
            return MetaClass.Instance;
        } // GetMetaClass
    } // DRAROVEL_CSProjMGRS
} // namespace LorlaRel.RENNORIX
