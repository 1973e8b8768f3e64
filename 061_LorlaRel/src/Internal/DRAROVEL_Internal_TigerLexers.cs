/*
 * Parses fixed-width text lines of TIGER records into typed fields. Initialize reads one line from
 * the stream and resets a character cursor, and each get helper takes a fixed number of characters
 * at that cursor and moves it forward, so a subclass must call the helpers in the exact column
 * order of its record. The version string given through TigerVersion sets tigerVersion, which a
 * subclass can use to pick its column layout. Subclasses that do not override Initialize only load
 * the line and parse no fields, and Adjust does nothing in any class here.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using RTL = LorlaRel.RTL;
using RENNORIX = LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// TIGER record:
    /// </summary>
    internal class TIL_Lexer_File_Record
    {
        /// <summary>
        /// Layout selector read by subclass Initialize overrides; assign TigerVersion before
        /// reading a record, since nothing else in these classes sets it.
        /// </summary>
        internal tiger_version_value tigerVersion;
        /// <summary>
        /// The raw line and the cursor into it; every get helper reads at i and then moves i past
        /// the field it took.
        /// </summary>
        protected string str;
        protected int i ;

        /// <summary>
        /// Reorders the four characters as 2, 3, 0, 1 before parsing, so "0203" becomes "0302",
        /// which is 302 and lands in the tgv2003a range. val needs at least four characters,
        /// because indexing a shorter string throws IndexOutOfRangeException.
        /// </summary>
        protected internal void setTigerVersion( string val )
        {
            var ver = RTL.__Global.StrToInt(
                new string( val[2], 1 ) + new string( val[3], 1 ) +
                new string( val[0], 1 ) + new string( val[1], 1 )
            );

            // Ranges are tested in this order, and values that fall in the gaps between them, such
            // as 304 or 207, reach the final else and throw.
            if ( ver > 306 )
                tigerVersion = tiger_version_value.tgv2004 ;
            else if ( ( ver >= 210 && ver <= 301 ) || ( ver >= 305 && ver <= 306 ) )
                tigerVersion = tiger_version_value.tgv2003 ;
            else if ( ver >= 302 && ver <= 303 )
                tigerVersion = tiger_version_value.tgv2003a ;
            else if ( ver >= 203 && ver <= 205 )
                tigerVersion = tiger_version_value.tgv2002 ;
            else if ( ver >= 103 && ver <= 108 )
                tigerVersion = tiger_version_value.tgv2001 ;
            else if ( ver >= 10 && ver <= 11 )
                tigerVersion = tiger_version_value.tgv2000 ;
            else
                throw new EGIS_Exception(
                    RENNORIX.__Global._rsrc( RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT ),
                    "unsupported TIGER file version " + val,
                    0
                ) ;
        }

        /// <summary>
        /// Write-only: assigning a version string runs setTigerVersion, so an unsupported value
        /// throws here, at assignment time.
        /// </summary>
        public string TigerVersion
        {
            set
            {
                setTigerVersion( value ) ;
            }
        }

        /// <summary>
        /// Loads the next line and rewinds the cursor to its start; overrides call this first and
        /// then read their fields from position 0.
        /// </summary>
        protected internal virtual void Initialize( DRAROVEL_Stream stream )
        {
            str = stream.ReadLine();
            i = 0;
        }

        protected internal virtual void Adjust(DRAROVEL_Shape shp )
        {
            // override in descendants
        }

        /// <summary>
        /// Returns the character at the cursor and advances the cursor by one.
        /// </summary>
        protected internal char getChar( )
        {
            var ch = RTL.__Global.Copy(str, i, 1)[0]; ++i;
            return ch;
        }

        /// <summary>
        /// Takes val characters, trims them and parses the rest; an all-blank field is replaced
        /// with "0", so "    " yields 0 instead of reaching StrToInt empty.
        /// </summary>
        protected internal int getInt(int val)
        {
            var s = RTL.__Global.Copy(str, i, val); i += val;
            s = RTL.__Global.Trim(s);
            if (RTL.__Global.IsStringEmpty(s))
                s = new string('0', 1);
            int integer = RTL.__Global.StrToInt(s);
            return integer;
        }

        /// <summary>
        /// Returns the next val characters with padding trimmed, so "AB   " gives "AB", and
        /// advances the cursor by the full width.
        /// </summary>
        protected internal string getString(int val)
        {
            var s = RTL.__Global.Trim(RTL.__Global.Copy( str, i, val )) ;
            i += val;
            return s;
        }

        /// <summary>
        /// A space in the flag column counts as "0", so it gives false; "1" gives true and "0"
        /// gives false.
        /// </summary>
        protected internal bool getBool( )
        {
            var s = RTL.__Global.Copy(str, i, 1); ++i;
            if (s == new string(' ', 1))
                s = new string('0', 1) ;
            bool position = (sbyte)RTL.__Global.StrToInt(s) != 0;
            return position;
        }

        /// <summary>
        /// Takes ten characters and scales them by 0.000001, so "0040500000" gives 40.5; the cursor
        /// advances by 10.
        /// </summary>
        protected internal double getLatitude( )
        {
            var s = RTL.__Global.Copy(str, i, 10); i += 10;
            double lat = RTL.__Global.DotStrToFloat(s) * 0.000001;
            return lat;
        }

        protected internal double getLongitude()
        {
            // The field is a 10-character integer in millionths of a degree. For example,
            // "-073123456" gives -73.123456.
            var s = RTL.__Global.Copy(str, i, 10); i += 10;
            double lng = RTL.__Global.DotStrToFloat(s) * 0.000001;
            return lng;
        }
    }

    /// <summary>
    /// Adds nothing to the base record: reading one only loads the line through the base
    /// Initialize.
    /// </summary>
    internal class TG2002 : TIL_Lexer_File_Record
    {

    }

    internal class TIL_Lexer_File_Rt1 : TIL_Lexer_File_Record
    {

    }


    internal class TIL_Lexer_File_Rt2 : TIL_Lexer_File_Record
    {

    }

    internal class TIL_Lexer_File_RtI : TIL_Lexer_File_Record
    {
        /// <summary>
        /// The fields below are read in declaration order with widths 1, 4, 10, 4, 1, 5, 10, 5, 10
        /// and 1, which is 51 characters per line.
        /// </summary>
        public char   recordType ;
        public int    version ;
        public string tlid ;
        public int    file ;
        public string rtLink ;
        public string cenIdLeft ;
        public int    polyIdLeft ;
        public string cenIdRight ;
        public int    polyIdRight ;
        public char   filler ;

        protected internal override void Initialize(DRAROVEL_Stream stream)
        {
            TIL_Lexer_File_RtI one = this ;

            base.Initialize(stream);
            one.recordType  = one.getChar() ;
            one.version     = one.getInt( 4 ) ;
            one.tlid        = one.getString( 10 ) ;
            one.file        = one.getInt( 4 ) ;
            // The one-character link column is kept as a string rather than a char.
            one.rtLink      = new string( one.getChar(), 1 ) ;
            one.cenIdLeft   = one.getString( 5 ) ;
            one.polyIdLeft  = one.getInt( 10 ) ;
            one.cenIdRight  = one.getString( 5 ) ;
            one.polyIdRight = one.getInt( 10 ) ;
            one.filler      = one.getChar() ;
        }

        protected internal override void Adjust( DRAROVEL_Shape shp)
        {
        }
    }

    internal class TIL_Lexer_File_RtC : TIL_Lexer_File_Record
    {
        /// <summary>
        /// csa, cbsa, cbsaFlag and reserved are filled only by the tgv2003 and tgv2004 layout, and
        /// every field is left unassigned by the versions that parse nothing.
        /// </summary>
        public char   recordType ;
        public int    version ;
        public string state ;
        public string county ;
        public string dataYear ;
        public string fips ;
        public string fipsClass ;
        public char   placeDescription ;
        public string lsadCode ;
        public char   entity ;
        public string metroArea ;
        public string schoolDistrict ;
        public string aianhh ;
        public string vtdTract ;
        public string uaUga ;
        public string aitsce ;
        public string csa ;
        public string cbsa ;
        public char   cbsaFlag ;
        public string reserved ;
        public string name ;

        protected internal override void Initialize(DRAROVEL_Stream stream)
        {
            TIL_Lexer_File_RtC one = this ;

            base.Initialize(stream);

            // Chooses the column layout from tigerVersion. The tgv2003/tgv2004 layout spans 122
            // characters, and the tgv2001 layout spans 112, because it lacks the 10 characters of
            // csa through reserved and reads name right after aitsce.
            switch ( tigerVersion )
            {
                case tiger_version_value.tgv2004 :
                case tiger_version_value.tgv2003 :
                    one.recordType       = one.getChar() ;
                    one.version          = one.getInt( 4 ) ;
                    one.state            = one.getString( 2 ) ;
                    one.county           = one.getString( 3 ) ;
                    one.dataYear         = one.getString( 4 ) ;
                    one.fips             = one.getString( 5 ) ;
                    one.fipsClass        = one.getString( 2 ) ;
                    one.placeDescription = one.getChar() ;
                    one.lsadCode         = one.getString( 2 ) ;
                    one.entity           = one.getChar() ;
                    one.metroArea        = one.getString( 4 ) ;
                    one.schoolDistrict   = one.getString( 5 ) ;
                    one.aianhh           = one.getString( 4 ) ;
                    one.vtdTract         = one.getString( 6 ) ;
                    one.uaUga            = one.getString( 5 ) ;
                    one.aitsce           = one.getString( 3 ) ;
                    one.csa              = one.getString( 3 ) ;
                    one.cbsa             = one.getString( 5 ) ;
                    one.cbsaFlag         = one.getChar() ;
                    one.reserved         = new string( one.getChar(), 1 ) ;
                    one.name             = one.getString( 60 ) ;
                    break;
                case tiger_version_value.tgv2001 :
                    one.recordType       = one.getChar() ;
                    one.version          = one.getInt( 4 ) ;
                    one.state            = one.getString( 2 ) ;
                    one.county           = one.getString( 3 ) ;
                    one.dataYear         = one.getString( 4 ) ;
                    one.fips             = one.getString( 5 ) ;
                    one.fipsClass        = one.getString( 2 ) ;
                    one.placeDescription = one.getChar() ;
                    one.lsadCode         = one.getString( 2 ) ;
                    one.entity           = one.getChar() ;
                    one.metroArea        = one.getString( 4 ) ;
                    one.schoolDistrict   = one.getString( 5 ) ;
                    one.aianhh           = one.getString( 4 ) ;
                    one.vtdTract         = one.getString( 6 ) ;
                    one.uaUga            = one.getString( 5 ) ;
                    one.aitsce           = one.getString( 3 ) ;
                    one.name             = one.getString( 60 ) ;
                    break;
                // For these versions the line is consumed from the stream, but no field is parsed
                // from it.
                case tiger_version_value.tgv2003a :
                case tiger_version_value.tgv2002 :
                case tiger_version_value.tgv2000 :
                    break;
            }
        }

        protected internal override void Adjust( DRAROVEL_Shape shp)
        {
        }
    }
}
