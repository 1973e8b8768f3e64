/*
 * Shows a live GPS fix in a panel of caption and value labels, fed either by NMEA text from a
 * serial port or by the system location service. Characters from the port (rxChar), from
 * ParseMessage or ParseText, and from sentences built by checkLocation all go through parseChar.
 * parseChar splits them into comma fields and hands each finished line to parseSentence.
 * parseSentence decodes GGA, RMC and GSA sentences into numeric fields and display strings, then
 * posts label updates and events to the control's thread with BeginInvoke. A 3-second timer
 * recolors or clears the labels by how long ago lastFix was set, and Com chooses the source: 0
 * selects the location service, polled by a 1-second timer, and any other value selects the serial
 * port.
 */
using System ;
using System.ComponentModel ;
using System.Device.Location ;
using System.Drawing ;
using System.Text ;
using System.Windows.Forms;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;
using static LorlaRel.RTL.__Global ;
using static LorlaRel.RENNORIX.__Global ;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// GPS NMEA devices support.
    /// </summary>
    [Description("GPS NMEA devices support.")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(DRAROVEL_GpsNmea))]
    public class DRAROVEL_GpsNmea : Panel

    {
        #region fields

        /// <summary>
        /// Caption labels (lblTime, lblLong and so on) get fixed resource texts in OnPaint; each
        /// matching ...Val label shows the display string for that row.
        /// </summary>
        internal Label                    lblTime ;
        internal Label                    lblTimeVal ;
        internal Label                    lblLong ;
        internal Label                    lblLongVal ;
        internal Label                    lblLat ;
        internal Label                    lblLatVal ;
        internal Label                    lblAlt ;
        internal Label                    lblAltVal ;
        internal Label                    lblSpeed ;
        internal Label                    lblSpeedVal ;
        internal Label                    lblCourse ;
        internal Label                    lblCourseVal ;
        internal Label                    lblSat ;
        internal Label                    lblSatVal ;
        internal Label                    lblPrec ;
        internal Label                    lblPrecVal ;
        /// <summary>
        /// Created enabled in doCreate and runs for the whole life of the control, active or not,
        /// driving checkTime's recoloring and clearing.
        /// </summary>
        internal Timer                    tmrCheck ;
        /// <summary>
        /// Polls the watcher once a second through checkLocation; in system-GPS mode its Enabled
        /// flag is also what Active reports.
        /// </summary>
        internal Timer                    tmrLocation ;
        /// <summary>
        /// Display strings written by parseSentence and copied to the value labels by updateLabels;
        /// they start empty and hold the undefined resource text after a failed or empty field.
        /// </summary>
        internal string                   timeVal ;
        internal string                   longVal ;
        internal string                   latVal ;
        internal string                   altVal ;
        internal string                   speedVal ;
        internal string                   courseVal ;
        internal string                   satVal ;
        internal string                   precVal ;
        /// <summary>
        /// Milliseconds, copied to the serial port's TimeOut only when Active is assigned, so a
        /// change takes effect on the next activation.
        /// </summary>
        internal int                      timeout ;
        /// <summary>
        /// After a failed field parseSentence leaves marker values: positionPrec 99, speed -1,
        /// course 360, positionTime at tick 0, and 0 for latitude, longitude, altitude and
        /// satellites.
        /// </summary>
        internal DateTime                 positionTime ;
        internal double                   positionPrec ;
        /// <summary>
        /// Longitude and latitude are held in radians, negative for west and south.
        /// </summary>
        internal double                   longitude ;
        internal double                   latitude ;
        internal double                   speed ;
        internal double                   course ;
        internal int                      satellites ;
        internal double                   altitude ;
        /// <summary>
        /// Delegate fields behind the public events; they are checked for null before a call is
        /// posted and invoked later by doEvent on the control's thread.
        /// </summary>
        internal EventHandler             positionEvent ;
        internal DRAROVEL_GpsNmeaEvent        nmeaEvent ;
        internal DRAROVEL_GpsNmeaMessageEvent nmeaMessageEvent ;
        /// <summary>
        /// True when Com is 0 and data comes from the watcher instead of comPort; the Active, Com
        /// and BaudRate accessors all branch on it.
        /// </summary>
        internal bool                     useSystemGps ;
        internal GeoCoordinateWatcher     watcher ;
        /// <summary>
        /// Held as object and cast to T_comPort at each use; doCreate creates it at 4800 baud with
        /// rxChar attached to its character event.
        /// </summary>
        internal object                   comPort ;
        /// <summary>
        /// Field texts of the sentence being received; index 0 holds the sentence name such as
        /// "$GPGGA". An empty list means no sentence is in progress.
        /// </summary>
        internal TStringList              tokens ;
        /// <summary>
        /// Raw characters of the current sentence, passed to NmeaMessageEvent and emptied after
        /// each parse.
        /// </summary>
        internal StringBuilder            message ;
        /// <summary>
        /// Characters of the field being collected; copied into the last tokens slot when a ',' or
        /// '*' ends the field.
        /// </summary>
        internal StringBuilder            token ;
        internal DRAROVEL_Object              gisObject ;
        /// <summary>
        /// Local time of the last GGA or RMC time and position update, or of activation; checkTime
        /// compares it with Now.
        /// </summary>
        internal DateTime                 lastFix ;
        /// <summary>
        /// Set at the start of doDestroy so that Dispose runs the teardown only once.
        /// </summary>
        internal bool                     destroyed ;
        /// <summary>
        /// Set by any GGA sentence with enough fields and cleared on each Active change. While it
        /// is set, GSA no longer writes precision and RMC no longer writes time and position, so
        /// GGA values take priority.
        /// </summary>
        internal bool                     ggaReceived ;
        internal Container                components ;

        #endregion fields

        #region Properties

#region DRAROVEL_GpsNmea

        /// <summary>
        /// In system mode the timer state is reported, because the watcher exists only while
        /// acquisition runs; otherwise the port's own Active flag is returned.
        /// </summary>
        internal protected  bool fget_Active(

        )
        {

            if ( useSystemGps )
            {
                return  tmrLocation.Enabled ;
            }
            else
            {
                return ( (T_comPort)comPort ).Active ;
            }
        }


        /// <summary>
        /// Starts or stops acquisition on the current source, then clears the fix state so that old
        /// values are not shown as current.
        /// </summary>
        internal protected  void fset_Active(
            bool _val
        )
        {

            if ( useSystemGps )
            {
                // The current state is read from tmrLocation, so assigning the same value returns
                // before the watcher is rebuilt.
                if ( _val == Active )
                {
                    return ;
                }

                // The old watcher is dropped first, so switching on always starts from a fresh
                // GeoCoordinateWatcher and switching off leaves none behind.
                tmrLocation.Enabled = false ;

                releaseObject( ref watcher ) ;

                if ( _val )
                {
                    watcher                    = new System.Device.Location.GeoCoordinateWatcher() ;

                    // Waits up to one second for the service to start; the return value is not
                    // used, and the status check below decides instead.
                    watcher.TryStart( false, TimeSpan.FromMilliseconds( 1000 ) ) ;

                    resetLabels() ;

                    // When the service is disabled, the watcher is freed and the method returns
                    // with the timer off. Active then stays false, and ggaReceived and lastFix are
                    // left as they were.
                    if ( watcher.Status ==
                        System.Device.Location.GeoPositionStatus.Disabled )
                    {
                        releaseObject( ref watcher ) ;
                        tmrLocation.Enabled = false ;
                        return ;
                    }

                    tmrLocation.Enabled        = true ;
                }
                else
                {
                    tmrLocation.Enabled        = false ;
                }
            }
            else
            {
                ( comPort as T_comPort ).TimeOut = timeout ;

                // The port timeout has already been refreshed from Timeout; an unchanged state
                // returns here without touching the fix state.
                if ( ( comPort as T_comPort ).Active == _val )
                {
                    return ;
                }

                ( comPort as T_comPort ).Active = _val ;
            }

            // A new session must not keep GGA priority from before, so GSA and RMC may fill
            // precision, time and position again until a GGA arrives.
            ggaReceived                    = false ;

            resetLabels() ;

            // Stamping lastFix at activation keeps checkTime from clearing the labels for up to 30
            // seconds while the first data is awaited. The default DateTime used when inactive
            // makes the next tick clear them.
            if ( Active )
            {
                lastFix  = Now() ;
            }
            else
            {
                lastFix  = new DateTime();
            }
        }

        /// <summary>
        /// 0 is returned in system mode, the same value that selects that mode in fset_Com.
        /// </summary>
        internal protected  int fget_Com(
        )
        {
            if ( useSystemGps )
            {
                return 0 ;
            }
            else
            {
                return ( comPort as T_comPort ).Com ;
            }
        }
        internal protected  void fset_Com(
            int _val
        )
        {
           // The previous state is saved and acquisition stopped, so the switch happens with the
           // port closed and the watcher released; the old state is then restored on the new
           // source.
           bool init = Active;
           Active = false;
            
            // 0 selects the system location service; any other value is taken as a serial port
            // number and leaves system mode.
            if ( _val == 0 )
            {
                if ( !useSystemGps )
                {
                    releaseObject( ref watcher ) ;
                }

                useSystemGps = true ;
            }
            else
            {
                useSystemGps = false ;

                releaseObject( ref watcher ) ;

                ( comPort as T_comPort ).Com = _val;
            }

                // Reactivation goes through fset_Active, which creates a watcher or opens the port
                // for the source chosen above.
                Active = init;
        }

        internal protected  int fget_BaudRate(
        )
        {
            if ( useSystemGps )
            {
                return 0 ;
            }
            else
            {
                return ( comPort as T_comPort ).BaudRate ;
            }
        }

        internal protected  void fset_BaudRate(
            int _val
        )
        {
            // In system mode the rate is neither applied nor stored, so it must be set again after
            // switching back to a port.
            if ( useSystemGps )
            {
                return ;
            }
            else
            {
                ( comPort as T_comPort ).BaudRate = _val ;
            }
        }

        /// <summary>
        /// The display-string getters below return what parseSentence last wrote, which may be the
        /// undefined resource text or, before any data, an empty string.
        /// </summary>
        internal protected  string fget_TimeVal(
        )
        {
            string result ;

            result = timeVal ;

            return result ;
        }

        internal protected  string fget_LongVal(
        )
        {
            string result ;

            result = longVal ;

            return result ;
        }

        internal protected  string fget_LatVal(
        )
        {
            string result ;

            result = latVal ;

            return result ;
        }

        internal protected  string fget_AltVal(
        )
        {
            string result ;

            result = altVal ;

            return result ;
        }

        internal protected  string fget_SpeedVal(
        )
        {
            string result ;

            result = speedVal ;

            return result ;
        }

        internal protected  string fget_CourseVal(
        )
        {
            string result ;

            result = courseVal ;

            return result ;
        }

        internal protected  string fget_SatVal(
        )
        {
            string result ;

            result = satVal ;

            return result ;
        }

        internal protected  string fget_PrecVal(
        )
        {
            string result ;

            result = precVal ;

            return result ;
        }
#endregion
#endregion

//=============================================================================
#region .Private

        private static void     releaseObject<T>(
                                  ref T _obj
                                ) where T : class
        {
            // Passes a typed field through an object variable, so that FreeObject, which takes a
            // ref object, can be used on labels, timers, builders and the watcher. The possibly
            // changed reference is cast back into the field.
            object obj ;

            obj = _obj ;
            FreeObject( ref obj ) ;
            _obj = (T)obj ;
        }

        /// <summary>
        /// Incremental NMEA tokenizer fed one character at a time. For "$GPGGA,1235" then '\r': '$'
        /// opens slot 0, ',' stores "$GPGGA" there and opens slot 1, the digits build "1235" in
        /// token, and '\r' calls parseSentence. Text after the last separator is still in token,
        /// not in tokens, when the line ends; in real sentences that is the checksum after '*',
        /// which parseSentence does not read.
        /// </summary>
        internal void           parseChar(
                                     char _chr
                                 )
        {
            string str ;
            int    len ;

            switch ( _chr )
            {
                // Line ends finish a sentence only when one is in progress, so a CR LF pair or
                // blank lines produce a single parse.
                case '\n' :
                case '\r' :
                    if ( tokens.Count > 0 )
                    {
                        parseSentence() ;
                    }
                    return ;
                case '*' :
                case ',' :
                    // A separator that arrives first still opens slot 0, leaving an empty sentence
                    // name that no pattern matches.
                    if ( tokens.Count == 0 )
                    {
                        tokens.Add( "" ) ;
                        if ( token.Length > 0 )
                        {
                            // The builder can still hold the trailing field of the previous
                            // sentence, because line ends do not clear it; it is replaced when a
                            // new sentence starts.
                            token = new StringBuilder() ;
                        }
                    }
                    message.Append( _chr ) ;
                    // Stores the finished field in the open slot and opens the next one, so after
                    // n separators there are n + 1 slots.
                    tokens[ tokens.Count - 1 ] = token.ToString() ;
                    tokens.Add( "" ) ;
                    if ( token.Length > 0 )
                    {
                        token = new StringBuilder() ;
                    }
                    break ;
                default :
                    message.Append( _chr ) ;
                    if ( tokens.Count == 0 )
                    {
                        tokens.Add( "" ) ;
                        // Same reset as above for a sentence that starts with an ordinary
                        // character, which is the usual '$' case.
                        if ( token.Length > 0 )
                        {
                            token = new StringBuilder() ;
                        }
                    }
                    token.Append( _chr ) ;
                    break ;
            }

            // Caps buffering of input without line ends: more than 99 fields, or a stored last
            // field over 9999 characters, discards the fields, and the next character starts a new
            // sentence.
            if ( tokens.Count > 0 )
            {
                str = tokens[ tokens.Count - 1 ] ;
                if ( str != null )
                {
                    len = str.Length ;
                }
                else
                {
                    len = 0 ;
                }

                if ( len > 9999 )
                {
                    tokens.Clear() ;
                }
                if ( tokens.Count > 99 )
                {
                    tokens.Clear() ;
                }
            }
        }

        /// <summary>
        /// Runs on the control's thread after raiseEvent posted it. Kind 1 is the raw-message
        /// event, 2 the parsed-sentence event and 3 the position event; any other kind does
        /// nothing.
        /// </summary>
        internal void           doEvent(
                                      int            _kind ,
                                      EventArgs      _args
                                  )
        {
            switch ( _kind )
            {
                case 1 :
                    // The handler may have been removed since the check before posting, so it is
                    // read again here and skipped when nothing is attached.
                    nmeaMessageEvent?.Invoke( this, _args as DRAROVEL_GpsNmeaMessageEventArgs ) ;
                    break ;
                case 2 :
                    nmeaEvent?.Invoke( this, _args as DRAROVEL_GpsNmeaEventArgs ) ;
                    break ;
                case 3 :
                    positionEvent?.Invoke( this, _args ) ;
                    break ;
            }
        }

        /// <summary>
        /// Posted by raiseUpdate after each sentence. It only sets texts, so colors stay as
        /// checkTime or resetLabels last left them, and new values appear gray after a reset until
        /// the next tick turns them green.
        /// </summary>
        internal void           updateLabels(
                                 )
        {
            lblSatVal.Text    = satVal ;
            lblPrecVal.Text   = precVal ;
            lblTimeVal.Text   = timeVal ;
            lblLatVal.Text    = latVal ;
            lblLongVal.Text   = longVal ;
            lblAltVal.Text    = altVal ;
            lblSpeedVal.Text  = speedVal ;
            lblCourseVal.Text = courseVal ;
        }

        /// <summary>
        /// Decodes the collected fields of one sentence. GSA, GGA and RMC from any two-character
        /// talker are recognized, and each field has its own try block, so a bad field sets only
        /// its own value to the undefined marker. Any other exception is swallowed, and the finally
        /// block always empties tokens and message for the next sentence.
        /// </summary>
        internal void           parseSentence(
                                )
        {
            string sentence ;
            string str ;
            string deg ;
            string min ;
            int    pos ;
            int    cnt ;
            int    i ;
            bool   parsed ;
            ushort hour, minute, second ;
            ushort year, month, day ;

            try
            {
                try
                {
                    if ( tokens.Count < 1 )
                    {
                        return ;
                    }

                    sentence = tokens[0] ;
                    parsed   = false ;

                    // Raised for every sentence before its type is checked, including types this
                    // method ignores and ones that return early for too few fields.
                    if ( nmeaMessageEvent != null )
                    {
                        raiseEvent( 1, new DRAROVEL_GpsNmeaMessageEventArgs( message.ToString() ) ) ;
                    }

                    // tokens[0] is the text before the first comma; '-' in the pattern matches any
                    // character, so "$GPGSA" and "$GNGSA" both match.
                    if ( matchSentence( sentence, "$--GSA" ) )
                    {
                        // GSA needs fields up to index 15: 3 to 14 are twelve satellite slots and
                        // 15 is the precision value read below. A shorter sentence returns before
                        // the labels update or NmeaEvent is raised.
                        if ( tokens.Count < 16 )
                        {
                            return ;
                        }

                        // Counts filled satellite slots, 0 to 12: slots 04, 05, empty, 09, 12,
                        // empty, empty, 24 and four empty give 5.
                        cnt = 0 ;
                        for ( i = 3 ; i <= 14 ; ++i )
                        {
                            if ( !IsStringEmpty( tokens[i] ) )
                            {
                                cnt++ ;
                            }
                        }
                        satellites = cnt ;
                        satVal     = Format( "%10d", new object[]{ satellites } ) ;

                        // The GGA precision field takes priority; GSA supplies precision only
                        // until the first GGA of the session.
                        if ( !ggaReceived )
                        {
                            try
                            {
                                str = tokens[15] ;
                                // An empty field goes through Abort into the catch, which shows
                                // the undefined text and sets positionPrec to 99.
                                if ( IsStringEmpty( str ) )
                                {
                                    Abort() ;
                                }
                                positionPrec = DotStrToFloat( str ) ;
                                precVal      = Format( "%11.1f m", new object[]{ PositionPrec } ) ;
                            }
                            catch ( Exception )
                            {
                                positionPrec = 99 ;
                                precVal      = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                            }
                        }

                        parsed = true ;
                    }
                    else if ( matchSentence( sentence, "$--GGA" ) )
                    {
                        // Reads field 1 time, 2 and 3 latitude and hemisphere, 4 and 5 longitude
                        // and hemisphere, 7 satellites, 8 precision and 9 altitude, so at least
                        // ten fields are needed.
                        if ( tokens.Count < 10 )
                        {
                            return ;
                        }

                        ggaReceived = true ;

                        try
                        {
                            str = tokens[1] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            // Only the first six characters are used, so "123519.00" gives
                            // 12:35:19 and fractional seconds are dropped.
                            hour   = (ushort)StrToInt( Copy( str, 0, 2 ) ) ;
                            minute = (ushort)StrToInt( Copy( str, 2, 2 ) ) ;
                            second = (ushort)StrToInt( Copy( str, 4, 2 ) ) ;
                            // GGA carries no date, so today's UTC date is combined with the UTC
                            // time of day.
                            DecodeDate( Now().ToUniversalTime(), out year, out month, out day ) ;
                            positionTime = new DateTime( year, month, day, hour, minute, second ) ;
                            timeVal      = Convert.ToString( PositionTime ) ;
                        }
                        catch ( Exception )
                        {
                            positionTime = new DateTime( 0 ) ;
                            timeVal      = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        // Set after the time block whether or not the time parsed, so any GGA with
                        // enough fields counts as a fix for checkTime's colors.
                        lastFix = Now() ;

                        try
                        {
                            str = tokens[2] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            // The field is degrees followed by two-digit minutes, so the two
                            // characters before the '.' begin the minutes. "4807.038" splits into
                            // "48" and "07.038": 48 + 7.038 / 60 = 48.1173 degrees, about 0.8398
                            // radians.
                            pos = Pos( ".", str ) ;
                            deg = Copy( str, 0, pos - 2 ) ;
                            min = Copy( str, pos - 2, 255 ) ;
                            latitude = DotStrToFloat( deg ) * Math.PI / 180 +
                                       DotStrToFloat( min ) * Math.PI / 180 / 60 ;
                            // Only an exact "S" negates; an empty or other hemisphere field leaves
                            // the value north.
                            if ( tokens[3] == "S" )
                            {
                                latitude = -latitude ;
                            }
                            latVal = GisLatitudeToStr( Latitude ) ;
                        }
                        catch ( Exception )
                        {
                            latitude = 0 ;
                            latVal   = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        try
                        {
                            str = tokens[4] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            // Same split for longitude, whose degree part has three digits:
                            // "01131.000" gives "011" and "31.000", that is 11.5167 degrees.
                            pos = Pos( ".", str ) ;
                            deg = Copy( str, 0, pos - 2 ) ;
                            min = Copy( str, pos - 2, 255 ) ;
                            longitude = DotStrToFloat( deg ) * Math.PI / 180 +
                                        DotStrToFloat( min ) * Math.PI / 180 / 60 ;
                            // Only an exact "W" negates; anything else is taken as east.
                            if ( tokens[5] == "W" )
                            {
                                longitude = -longitude ;
                            }
                            longVal = GisLongitudeToStr( Longitude ) ;
                        }
                        catch ( Exception )
                        {
                            longitude = 0 ;
                            longVal   = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        try
                        {
                            // Field 7 is the satellite count as a whole number; it replaces any
                            // count set by a GSA sentence.
                            str = tokens[7] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            satellites = StrToInt( str ) ;
                            satVal     = Format( "%10d", new object[]{ satellites } ) ;
                        }
                        catch ( Exception )
                        {
                            satellites = 0 ;
                            satVal     = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        try
                        {
                            // Field 8 becomes positionPrec and is shown with one decimal and " m".
                            str = tokens[8] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            positionPrec = DotStrToFloat( str ) ;
                            precVal      = Format( "%11.1f m", new object[]{ PositionPrec } ) ;
                        }
                        catch ( Exception )
                        {
                            positionPrec = 99 ;
                            precVal      = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        try
                        {
                            // Field 9 is altitude; the unit field after it is not read.
                            str = tokens[9] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            altitude = DotStrToFloat( str ) ;
                            altVal   = Format( "%11.1f m", new object[]{ altitude } ) ;
                        }
                        catch ( Exception )
                        {
                            altitude = 0 ;
                            altVal   = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        // The position event is posted once all GGA fields are decoded, even when
                        // some of them failed.
                        if ( positionEvent != null )
                        {
                            raiseEvent( 3, new EventArgs() ) ;
                        }

                        parsed = true ;
                    }
                    else if ( matchSentence( sentence, "$--RMC" ) )
                    {
                        // Reads field 1 time, 3 to 6 position, 7 speed, 8 course and 9 date.
                        if ( tokens.Count < 7 )
                        {
                            return ;
                        }

                        try
                        {
                            str = tokens[7] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            // Knots to km/h: 10 knots gives 18.52.
                            speed    = DotStrToFloat( str ) * 1.852 ;
                            speedVal = Format( "%11.1f km/h", new object[]{ Speed } ) ;
                        }
                        catch ( Exception )
                        {
                            speed    = -1 ;
                            speedVal = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        try
                        {
                            str = tokens[8] ;
                            if ( IsStringEmpty( str ) )
                            {
                                Abort() ;
                            }
                            course = DotStrToFloat( str ) ;
                            // 360 is the "no course" marker, so a parsed 360 is sent to the catch
                            // and shown as undefined; values below it pass.
                            if ( Course == 360 )
                            {
                                Abort() ;
                            }
                            courseVal = Format( "%3.0f°", new object[]{ Course } ) ;
                        }
                        catch ( Exception )
                        {
                            course    = 360 ;
                            courseVal = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                        }

                        // Time and position come from RMC only until a GGA has been seen in this
                        // session.
                        if ( !ggaReceived )
                        {
                            try
                            {
                                str = tokens[1] ;
                                if ( IsStringEmpty( str ) )
                                {
                                    Abort() ;
                                }
                                // hhmmss comes from field 1 and ddmmyy from field 9; "123519" with
                                // "230394" gives 23 March 1994, 12:35:19.
                                hour   = (ushort)StrToInt( Copy( str, 0, 2 ) ) ;
                                minute = (ushort)StrToInt( Copy( str, 2, 2 ) ) ;
                                second = (ushort)StrToInt( Copy( str, 4, 2 ) ) ;

                                str = tokens[9] ;
                                if ( IsStringEmpty( str ) )
                                {
                                    Abort() ;
                                }
                                day   = (ushort)StrToInt( Copy( str, 0, 2 ) ) ;
                                month = (ushort)StrToInt( Copy( str, 2, 2 ) ) ;
                                year  = (ushort)StrToInt( Copy( str, 4, 2 ) ) ;
                                // Two-digit years below 80 map to 2000 to 2079, and 80 to 99 map
                                // to 1980 to 1999.
                                if ( year < 80 )
                                {
                                    year += 2000 ;
                                }
                                else
                                {
                                    year += 1900 ;
                                }
                                positionTime = new DateTime( year, month, day, hour, minute, second ) ;
                                timeVal      = Convert.ToString( PositionTime ) ;
                            }
                            catch ( Exception )
                            {
                                positionTime = new DateTime( 0 ) ;
                                timeVal      = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                            }

                            // As with GGA, set whether or not the time parsed.
                            lastFix = Now() ;

                            try
                            {
                                // Same degree and minute split as in GGA, shifted one field right
                                // because field 2 sits between the time and the latitude.
                                str = tokens[3] ;
                                if ( IsStringEmpty( str ) )
                                {
                                    Abort() ;
                                }
                                pos = Pos( ".", str ) ;
                                deg = Copy( str, 0, pos - 2 ) ;
                                min = Copy( str, pos - 2, 255 ) ;
                                latitude = DotStrToFloat( deg ) * Math.PI / 180 +
                                           DotStrToFloat( min ) * Math.PI / 180 / 60 ;
                                if ( tokens[4] == "S" )
                                {
                                    latitude = -latitude ;
                                }
                                latVal = GisLatitudeToStr( Latitude ) ;
                            }
                            catch ( Exception )
                            {
                                latitude = 0 ;
                                latVal   = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                            }

                            try
                            {
                                str = tokens[5] ;
                                if ( IsStringEmpty( str ) )
                                {
                                    Abort() ;
                                }
                                pos = Pos( ".", str ) ;
                                deg = Copy( str, 0, pos - 2 ) ;
                                min = Copy( str, pos - 2, 255 ) ;
                                longitude = DotStrToFloat( deg ) * Math.PI / 180 +
                                            DotStrToFloat( min ) * Math.PI / 180 / 60 ;
                                if ( tokens[6] == "W" )
                                {
                                    longitude = -longitude ;
                                }
                                longVal = GisLongitudeToStr( Longitude ) ;
                            }
                            catch ( Exception )
                            {
                                longitude = 0 ;
                                longVal   = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
                            }
                        }

                        // Posted for every RMC that gets this far, even when the position came
                        // from an earlier GGA.
                        if ( positionEvent != null )
                        {
                            raiseEvent( 3, new EventArgs() ) ;
                        }

                        parsed = true ;
                    }

                    // Labels are refreshed for every sentence that reaches this point, recognized
                    // or not, through a call posted to the control's thread.
                    raiseUpdate() ;

                    if ( nmeaEvent != null )
                    {
                        // parsed is false for unrecognized types, so handlers can tell which
                        // sentences this method did not decode.
                        raiseEvent( 2, new DRAROVEL_GpsNmeaEventArgs( sentence, tokens, parsed ) ) ;
                    }
                }
                catch ( Exception )
                {
                }
            }
            finally
            {
                // Runs on the early returns too, so a short sentence never leaves fields behind
                // for the next one.
                tokens.Clear() ;
                message.Length = 0 ;
            }
        }

        /// <summary>
        /// Green marks a fix less than 5 seconds old, as decided by checkTime.
        /// </summary>
        internal void           setColorsActive(
                                )
        {
            lblTimeVal.ForeColor   = Color.Green ;
            lblLongVal.ForeColor   = Color.Green ;
            lblLatVal.ForeColor    = Color.Green ;
            lblPrecVal.ForeColor   = Color.Green ;
            lblSpeedVal.ForeColor  = Color.Green ;
            lblCourseVal.ForeColor = Color.Green ;
            lblAltVal.ForeColor    = Color.Green ;
            lblSatVal.ForeColor    = Color.Green ;
        }

        /// <summary>
        /// Red marks values that are 5 to 30 seconds old.
        /// </summary>
        internal void           setColorsStale(
                                )
        {
            lblTimeVal.ForeColor   = Color.Red ;
            lblLongVal.ForeColor   = Color.Red ;
            lblLatVal.ForeColor    = Color.Red ;
            lblPrecVal.ForeColor   = Color.Red ;
            lblSpeedVal.ForeColor  = Color.Red ;
            lblCourseVal.ForeColor = Color.Red ;
            lblAltVal.ForeColor    = Color.Red ;
            lblSatVal.ForeColor    = Color.Red ;
        }

        /// <summary>
        /// Gray and the undefined text mean no current data. Called at creation, on each Active
        /// change, and when data is older than 30 seconds.
        /// </summary>
        internal void           resetLabels(
                                )
        {
            lblTimeVal.ForeColor   = Color.Gray ;
            lblLongVal.ForeColor   = Color.Gray ;
            lblLatVal.ForeColor    = Color.Gray ;
            lblPrecVal.ForeColor   = Color.Gray ;
            lblAltVal.ForeColor    = Color.Gray ;
            lblSpeedVal.ForeColor  = Color.Gray ;
            lblCourseVal.ForeColor = Color.Gray ;
            lblSatVal.ForeColor    = Color.Gray ;

            lblTimeVal.Text        = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblLongVal.Text        = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblLatVal.Text         = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblPrecVal.Text        = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblAltVal.Text         = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblSpeedVal.Text       = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblCourseVal.Text      = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
            lblSatVal.Text         = _rsrc( GIS_RS_GPS_UNDEFINED ) ;
        }

        /// <summary>
        /// Handler for the port's character event; passes each character at index 0 to StringLast
        /// of the chunk to parseChar, line ends included, so sentences finish as they arrive.
        /// </summary>
        internal protected void rxChar(
                                  object _sender ,
                                  string _string
                                )
        {
            int i1 ;
            int i2 ;

            i2 = StringLast( _string ) ;
            for ( i1 = 0 ; i1 <= i2 ; ++i1 )
            {
                parseChar( _string[i1] ) ;
            }
        }

        /// <summary>
        /// Every 3 seconds: less than 5 s since lastFix shows green, less than 30 s red, and
        /// otherwise the labels are cleared. While inactive, lastFix holds its default, so each
        /// tick clears them.
        /// </summary>
        internal protected void checkTime(
                                  object    _sender ,
                                  EventArgs _e
                                )
        {
            if ( Now() - lastFix < new TimeSpan( 0, 0, 5 ) )
            {
                setColorsActive() ;
            }
            else if ( Now() - lastFix < new TimeSpan( 0, 0, 30 ) )
            {
                setColorsStale() ;
            }
            else
            {
                resetLabels() ;
            }
        }

        /// <summary>
        /// Turns the watcher's current reading into one RMC and one GGA sentence and parses them
        /// with ParseMessage, so location-service data follows the same path and rules as serial
        /// NMEA. RMC is sent first, so on the first tick of a session it supplies time and position
        /// before GGA sets ggaReceived.
        /// </summary>
        internal protected void checkLocation(
                                  object    _sender ,
                                  EventArgs _e
                                )
        {
            GeoCoordinate loc ;
            double   lat ;
            double   lon ;
            double   prec ;
            double   alt ;
            double   spd ;
            double   crs ;
            string   latStr, latHemi ;
            string   lonStr, lonHemi ;
            string   altStr ;
            string   crsStr ;
            string   spdStr ;
            string   precStr ;
            string   timeStr ;
            string   dateStr ;
            DateTime utc ;
            int      deg  = 0 ;
            int      min  = 0 ;
            int      sec  = 0 ;
            int      frac = 0 ;
            int      sign = 0 ;
            int      minFrac ;

            // An unknown location skips the tick and no sentence is parsed, so lastFix ages and
            // checkTime turns the labels red and later clears them.
            loc = watcher.Position.Location ;
            if ( loc.IsUnknown )
            {
                return ;
            }

            lat  = loc.Latitude ;
            lon  = loc.Longitude ;
            // The worse of horizontal and vertical accuracy is reported as precision. An unknown
            // accuracy is NaN in System.Device.Location. An unknown vertical accuracy is skipped,
            // and a remaining NaN becomes 0 below.
            prec = IsNan( loc.VerticalAccuracy ) ? loc.HorizontalAccuracy
                                                 : Math.Max( loc.VerticalAccuracy, loc.HorizontalAccuracy ) ;
            alt  = loc.Altitude ;
            spd  = loc.Speed ;
            crs  = loc.Course ;

            // Without both coordinates no sentence is built.
            if ( IsNan( lat ) )
            {
                return ;
            }
            if ( IsNan( lon ) )
            {
                return ;
            }
            if ( IsNan( prec ) )
            {
                prec = 0 ;
            }

            // The decoder is given radians, so degrees are converted first; frac is treated as
            // hundredths of a second.
            GisDecodeLatitude( DegToRad( lat ), ref deg, ref min, ref sec, ref frac, ref sign, 2 ) ;
            // Seconds become ten-thousandths of a minute: 2.28 s gives 2.28 * 10000 / 60 = 380, so
            // 48° 07' 02.28" is written "4807.0380".
            minFrac = (int)TruncS( ( sec + frac / 100.0 ) * 10000 / 60 ) ;
            // Degrees are not zero-padded, so 8.5 degrees gives "830.0000"; parseSentence still
            // splits it correctly because it counts back from the '.'.
            latStr  = Format( "%d%.2d.%.4d", new object[]{ deg, min, minFrac } ) ;
            // Any sign that is not positive gives "S"; the longitude below works the same with
            // "W".
            if ( sign > 0 )
            {
                latHemi = "N" ;
            }
            else
            {
                latHemi = "S" ;
            }

            GisDecodeLongitude( DegToRad( lon ), ref deg, ref min, ref sec, ref frac, ref sign, 2 ) ;
            minFrac = (int)TruncS( ( sec + frac / 100.0 ) * 10000 / 60 ) ;
            lonStr  = Format( "%d%.2d.%.4d", new object[]{ deg, min, minFrac } ) ;
            if ( sign > 0 )
            {
                lonHemi = "E" ;
            }
            else
            {
                lonHemi = "W" ;
            }

            // Precision is rounded to 0.1 with RoundTo(..., -1), as are altitude, course and speed
            // below.
            precStr = DotFloatToStr( RoundTo( prec, -1 ) ) ;

            // A missing altitude, course or speed becomes an empty field, which parseSentence
            // turns into the undefined text.
            if ( IsNan( alt ) )
            {
                altStr = "" ;
            }
            else
            {
                altStr = DotFloatToStr( RoundTo( alt, -1 ) ) ;
            }

            if ( IsNan( crs ) )
            {
                crsStr = "" ;
            }
            else
            {
                crsStr = DotFloatToStr( RoundTo( crs, -1 ) ) ;
            }

            if ( IsNan( spd ) )
            {
                spdStr = "" ;
            }
            else
            {
                // m/s to knots, the unit RMC carries: 5 m/s is 18 km/h, or 9.72 knots, sent as
                // 9.7; parseSentence multiplies it back by 1.852 to about 17.96 km/h.
                spdStr = DotFloatToStr( RoundTo( spd * 3.6 / 1.852, -1 ) ) ;
            }

            // The time stamp is the UTC clock at the tick, not a time reported by the service.
            utc     = Now().ToUniversalTime() ;
            timeStr = FormatDateTime( "HHnnss", utc ) ;
            dateStr = FormatDateTime( "DDMMYY", utc ) ;

            // RMC fields in order: time, status "A", position, speed, course, date, then "0" and a
            // trailing empty field.
            ParseMessage(
              Format( "$GPRMC,%s,A,%s,%s,%s,%s,%s,%s,%s,0,",
                      new object[]{ timeStr, latStr, latHemi, lonStr, lonHemi,
                                    spdStr, crsStr, dateStr }
                    )
            ) ;
            // GGA gets fix quality "0" and an empty satellite field, so Satellites shows as
            // undefined; precision and altitude fill fields 8 and 9.
            ParseMessage(
              Format( "$GPGGA,%s,%s,%s,%s,%s,0,,%s,%s,,,",
                      new object[]{ timeStr, latStr, latHemi, lonStr, lonHemi,
                                    precStr, altStr }
                    )
            ) ;
        }

        /// <summary>
        /// Builds the labels, timers, buffers and the serial port; called once from the
        /// constructor. The control starts inactive in serial-port mode at 4800 baud.
        /// </summary>
        internal void           doCreate(
                                )
        {
            gisObject = new DRAROVEL_Object() ;

            Width  = 100 ;
            Height = 100 ;
            Text   = " " ;

            timeVal   = "" ;
            longVal   = "" ;
            latVal    = "" ;
            altVal    = "" ;
            speedVal  = "" ;
            precVal   = "" ;
            courseVal = "" ;
            satVal    = "" ;

            lblTime      = new Label() ;
            lblTimeVal   = new Label() ;
            lblLong      = new Label() ;
            lblLongVal   = new Label() ;
            lblLat       = new Label() ;
            lblLatVal    = new Label() ;
            lblPrec      = new Label() ;
            lblPrecVal   = new Label() ;
            lblAlt       = new Label() ;
            lblAltVal    = new Label() ;
            lblSpeed     = new Label() ;
            lblSpeedVal  = new Label() ;
            lblCourse    = new Label() ;
            lblCourseVal = new Label() ;
            lblSat       = new Label() ;
            lblSatVal    = new Label() ;

            Controls.Add( lblTimeVal   ) ;
            Controls.Add( lblTime      ) ;
            Controls.Add( lblLong      ) ;
            Controls.Add( lblLongVal   ) ;
            Controls.Add( lblLat       ) ;
            Controls.Add( lblLatVal    ) ;
            Controls.Add( lblPrec      ) ;
            Controls.Add( lblPrecVal   ) ;
            Controls.Add( lblAlt       ) ;
            Controls.Add( lblAltVal    ) ;
            Controls.Add( lblSpeed     ) ;
            Controls.Add( lblSpeedVal  ) ;
            Controls.Add( lblCourse    ) ;
            Controls.Add( lblCourseVal ) ;
            Controls.Add( lblSat       ) ;
            Controls.Add( lblSatVal    ) ;

            lblTime.AutoSize      = true ;
            lblTimeVal.AutoSize   = true ;
            lblLong.AutoSize      = true ;
            lblLongVal.AutoSize   = true ;
            lblLat.AutoSize       = true ;
            lblLatVal.AutoSize    = true ;
            lblPrec.AutoSize      = true ;
            lblPrecVal.AutoSize   = true ;
            lblAlt.AutoSize       = true ;
            lblAltVal.AutoSize    = true ;
            lblSpeed.AutoSize     = true ;
            lblSpeedVal.AutoSize  = true ;
            lblCourse.AutoSize    = true ;
            lblCourseVal.AutoSize = true ;
            lblSat.AutoSize       = true ;
            lblSatVal.AutoSize    = true ;

            // Needs the value labels created above.
            resetLabels() ;

            // Temporary position; OnPaint places every label on each paint.
            lblCourseVal.Left = 10 ;
            lblCourseVal.Top  = 10 ;

            tmrCheck          = new Timer() ;
            tmrCheck.Tick    += new EventHandler( checkTime ) ;
            tmrCheck.Interval = 3000 ;
            tmrCheck.Enabled  = true ;

            tmrLocation          = new Timer() ;
            tmrLocation.Tick    += new EventHandler( checkLocation ) ;
            tmrLocation.Interval = 1000 ;
            // Turned on only by fset_Active in system mode.
            tmrLocation.Enabled  = false ;

            tokens  = new TStringList() ;
            message = new StringBuilder() ;
            token   = new StringBuilder() ;

            timeout      = 1000 ;
            positionTime = new DateTime( 0 ) ;
            lastFix      = new DateTime( 0 ) ;
            positionPrec = 0 ;
            longitude    = 0 ;
            latitude     = 0 ;
            altitude     = 0 ;
            satellites   = 0 ;

            comPort = new T_comPort() ;
            ( comPort as T_comPort ).BaudRate = 4800 ;
            ( comPort as T_comPort ).RXCharEvent += rxChar ;

            watcher      = null ;
            useSystemGps = false ;
            destroyed    = false ;
        }

        /// <summary>
        /// Sets destroyed first so that Dispose does not repeat the teardown, then stops
        /// acquisition while the timer, watcher and port that fset_Active uses still exist.
        /// </summary>
        internal void           doDestroy(
                                )
        {
            destroyed = true ;

            Active = false ;

            ( comPort as T_comPort ).RXCharEvent -= rxChar ;
            // The character handler was detached on the line above, so no data reaches the token
            // buffers while they are released below.
            FreeObjectNotNil( comPort as T_comPort ) ;

            releaseObject( ref tokens  ) ;
            releaseObject( ref message ) ;
            releaseObject( ref token   ) ;

            // A new delegate with the same target and method removes the one added in doCreate.
            tmrCheck.Tick -= new EventHandler( checkTime ) ;
            releaseObject( ref tmrCheck ) ;

            tmrLocation.Tick -= new EventHandler( checkLocation ) ;
            releaseObject( ref tmrLocation ) ;

            releaseObject( ref watcher ) ;

            releaseObject( ref lblTime      ) ;
            releaseObject( ref lblTimeVal   ) ;
            releaseObject( ref lblLong      ) ;
            releaseObject( ref lblLongVal   ) ;
            releaseObject( ref lblLat       ) ;
            releaseObject( ref lblLatVal    ) ;
            releaseObject( ref lblPrec      ) ;
            releaseObject( ref lblPrecVal   ) ;
            releaseObject( ref lblAlt       ) ;
            releaseObject( ref lblAltVal    ) ;
            releaseObject( ref lblSpeed     ) ;
            releaseObject( ref lblSpeedVal  ) ;
            releaseObject( ref lblCourse    ) ;
            releaseObject( ref lblCourseVal ) ;
            releaseObject( ref lblSat       ) ;
            releaseObject( ref lblSatVal    ) ;

            releaseObject( ref gisObject ) ;
        }

#endregion Private


//=============================================================================
#region .Public

        /// <summary>
        /// Create an instance.
        /// </summary>
        public DRAROVEL_GpsNmea()
        {
            Internal.Initializer.Init() ;

            components = null ;

            doCreate() ;
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        /// <param name="_disposing">
        /// true if managed resources should be released
        /// </param>
        protected override void Dispose(
            bool _disposing
        )
        {
            // Dispose can run more than once; the flag limits doDestroy to a single run, on both
            // the disposing and the finalizing path.
            if ( !destroyed )
            {
                doDestroy() ;
            }

            if ( _disposing && ( components != null ) )
            {
                components.Dispose() ;
            }

            base.Dispose( _disposing ) ;
        }

        /// <summary>
        /// Paint the control and arrange its labels.
        /// </summary>
        /// <param name="_e">
        /// paint event arguments
        /// </param>
        protected override void OnPaint(
            PaintEventArgs _e
        )
        {
            int left ;
            int gap ;
            int width ;

            base.OnPaint( _e ) ;

            // Captions are set before measuring, because AutoSize labels take their width from
            // their text.
            lblTime.Text   = _rsrc( GIS_RS_GPS_TIME       ) ;
            lblLong.Text   = _rsrc( GIS_RS_GPS_LONGITUDE  ) ;
            lblLat.Text    = _rsrc( GIS_RS_GPS_LATITUDE   ) ;
            lblPrec.Text   = _rsrc( GIS_RS_GPS_PRECISION  ) ;
            lblAlt.Text    = _rsrc( GIS_RS_GPS_ALTITUDE   ) ;
            lblSpeed.Text  = _rsrc( GIS_RS_GPS_SPEED      ) ;
            lblCourse.Text = _rsrc( GIS_RS_GPS_COURSE     ) ;
            lblSat.Text    = _rsrc( GIS_RS_GPS_SATELLITES ) ;

            // Two columns: captions at x = 10 and values at the widest caption width + 25, so a 60
            // px widest caption puts the values at 85.
            left = 10 ;
            lblTime.Left   = left ;
            lblLong.Left   = left ;
            lblLat.Left    = left ;
            lblPrec.Left   = left ;
            lblAlt.Left    = left ;
            lblSpeed.Left  = left ;
            lblCourse.Left = left ;
            lblSat.Left    = left ;

            width = 0 ;
            width = Max( width, lblTime.Width   ) ;
            width = Max( width, lblLong.Width   ) ;
            width = Max( width, lblLat.Width    ) ;
            width = Max( width, lblPrec.Width   ) ;
            width = Max( width, lblAlt.Width    ) ;
            width = Max( width, lblSpeed.Width  ) ;
            width = Max( width, lblCourse.Width ) ;
            width = Max( width, lblSat.Width    ) ;

            left = 25 ;
            lblTimeVal.Left   = width + left ;
            lblLongVal.Left   = width + left ;
            lblLatVal.Left    = width + left ;
            lblPrecVal.Left   = width + left ;
            lblAltVal.Left    = width + left ;
            lblSpeedVal.Left  = width + left ;
            lblCourseVal.Left = width + left ;
            lblSatVal.Left    = width + left ;

            // Rows start at y = 10, each placed 5 px below the caption above; value labels share
            // their caption's Top.
            gap = 5 ;
            lblTime.Top   = 10 ;
            lblLong.Top   = lblTime.Top   + lblTime.Height   + gap ;
            lblLat.Top    = lblLong.Top   + lblLong.Height   + gap ;
            lblPrec.Top   = lblLat.Top    + lblLat.Height    + gap ;
            lblAlt.Top    = lblPrec.Top   + lblPrec.Height   + gap ;
            lblSpeed.Top  = lblAlt.Top    + lblAlt.Height    + gap ;
            lblCourse.Top = lblSpeed.Top  + lblSpeed.Height  + gap ;
            lblSat.Top    = lblCourse.Top + lblCourse.Height + gap ;

            lblTimeVal.Top   = lblTime.Top   ;
            lblLongVal.Top   = lblLong.Top   ;
            lblLatVal.Top    = lblLat.Top    ;
            lblPrecVal.Top   = lblPrec.Top   ;
            lblAltVal.Top    = lblAlt.Top    ;
            lblSpeedVal.Top  = lblSpeed.Top  ;
            lblCourseVal.Top = lblCourse.Top ;
            lblSatVal.Top    = lblSat.Top    ;
        }

        /// <summary>
        /// Place the received message for evaluation by the component.
        /// </summary>
        /// <param name="_message">
        /// string containing NMEA message received by SerialPort object.
        /// </param>
        public  void ParseMessage(
            string _message
        )
        {
            int     i1 ;
            int     i2 ;

            // Takes one sentence: characters after the first '\r' are ignored, and a '\r' is
            // always fed at the end, so the sentence is parsed before the method returns, with or
            // without a line ending.
            i2 = StringLast(_message) ;
            for (i1 = 0 ; i1 <= i2 ; ++i1) {
                if (_message[i1] == '\r') {
                    break;
                }
                parseChar(_message[i1]);
            }
            parseChar('\r');
        }

        /// <summary>
        /// Place the received message for evaluation by the component.
        /// </summary>
        /// <param name="_text">
        /// string containing NMEA messages received by SerialPort object.
        /// </param>
        public  void ParseText(
            string _text
        )
        {
            int     i1 ;
            int     i2 ;

            // Takes any number of sentences; each is parsed when its line end arrives, and text
            // after the last line end stays buffered for the next call.
            i2 = StringLast(_text) ;
            for (i1 = 0 ; i1 <= i2 ; ++i1) {
                parseChar(_text[i1]);

                // Lets posted label updates and events, and timer ticks, run between characters,
                // so they can fire while the text is still being parsed.
                Application.DoEvents();
            }
        }

    #endregion .Public

//=============================================================================
#region properties

        /// <summary>
        /// <para>
        /// Location acquisition activation.
        /// </para>
        /// </summary>
        [Browsable(false)]
        public bool           Active
        {
            get
            {
                return fget_Active() ;
            }

            set
            {
                // Setting goes through fset_Active, which also resets the labels and fix state
                // whenever the state changes.
                fset_Active( value ) ;
            }
        }

        /// <summary>
        /// Longitude in radians.
        /// </summary>
        [Browsable(false)]
        public  double         Longitude
        {
            get {
                
                return longitude ;
            }
        }

        /// <summary>
        /// Latitude in radians.
        /// </summary>
        [Browsable(false)]
        public  double         Latitude
        {
            get {
                
                return latitude ;
            }
        }

        /// <summary>
        /// Speed in in kilometers / hour.
        /// </summary>
        [Browsable(false)]
        public  double         Speed
        {
            get {
                // -1 after a failed or empty speed field.
                return speed ;
            }
        }

        /// <summary>
        /// Course in degrees in the real 0-360 projection, or 360 if not available.
        /// </summary>
        [Browsable(false)]
        public  double         Course
        {
            get {
                return course ;
            }
        }

        /// <summary>
        /// Altitude in meters. If unavailable, a value 0 is assigned.
        /// </summary>
        [Browsable(false)]
        public  double         Altitude
        {
            get {
                
                return altitude ;
            }
        }

        /// <summary>
        /// How many satellites are in view.
        /// </summary>
        [Browsable(false)]
        public  int            Satellites
        {
            get {
                // Set from the GSA count of filled satellite slots or from the GGA count,
                // whichever arrived last.
                return satellites ;
            }
        }

        /// <summary>
        /// TimeVal as string messages label.
        /// </summary>
        public  string         TimeValTxt
        {
            get {
                return fget_TimeVal() ;
            }
        }

        /// <summary>
        /// LongVal as string messages label.
        /// </summary>
        public  string         LongValTxt
        {
            get {
                return fget_LongVal() ;
            }
        }

        /// <summary>
        /// LatVal as string messages label.
        /// </summary>
        public  string         LatValTxt
        {
            get {
                return fget_LatVal() ;
            }
        }

        /// <summary>
        /// AltVal as string messages label.
        /// </summary>
        public  string         AltValTxt
        {
            get {
                return fget_AltVal() ;
            }
        }

        /// <summary>
        /// SpeedVal as string messages label.
        /// </summary>
        public  string         SpeedValTxt
        {
            get {
                return fget_SpeedVal() ;
            }
        }

        /// <summary>
        /// CourseVal as string messages label.
        /// </summary>
        public  string         CourseValTxt
        {
            get {
                return fget_CourseVal() ;
            }
        }

        /// <summary>
        /// SatVal as string messages label.
        /// </summary>
        public  string         SatValTxt
        {
            get {
                return fget_SatVal() ;
            }
        }

        /// <summary>
        /// PrecVal as string messages label.
        /// </summary>
        public  string         PrecValTxt
        {
            get {
                return fget_PrecVal() ;
            }
        }

        /// <summary>
        /// Timeout defining a cycle for acquisition process.
        /// Timeout is given in milliseconds.
        /// </summary>
        public  int            Timeout
        {
            get
            {
                return timeout ;
            }
            set
            {
                timeout = value ;
            }
        }

        /// <summary>
        /// Communnication port number.
        /// Set to 0 to aquire data from the system location service.
        /// </summary>
        public  int            Com
        {
            get
            {
                return fget_Com() ;
            }
            set
            {
                fset_Com( value ) ;
            }
        }

        /// <summary>
        /// Communication port baud rate for reading position.
        /// </summary>
        public  int            BaudRate
        {
            get
            {
                return fget_BaudRate() ;
            }
            set
            {
                fset_BaudRate( value ) ;
            }
        }

        /// <summary>
        /// Time of last position.
        /// </summary>
        [Browsable(false)]
        public  DateTime      PositionTime
        {
            get {
                // Taken from GGA with today's UTC date, or from RMC with its own date; tick 0
                // after a failed time field.
                return positionTime ;
            }
        }

        /// <summary>
        /// Dilution of precision in meters.
        /// </summary>
        [Browsable(false)]
        public  double         PositionPrec
        {
            get {
                // 99 after a failed or empty precision field.
                return positionPrec ;
            }
        }


#endregion properties

//=============================================================================
#region events
        /// <summary>
        /// Occurs after successfull getting of new position.
        /// </summary>
        public event EventHandler      PositionEvent
        {
            // Handlers of all three events are called through raiseEvent, so they run on the
            // control's thread after the sentence has been parsed.
            add {
                positionEvent += value ;
             }
            remove {
                positionEvent -= value ;
        }
        }

        /// <summary>
        /// Occurs for every NMEA message.
        /// </summary>
        public event DRAROVEL_GpsNmeaEvent NmeaEvent
        {
            add {
                nmeaEvent += value ;
             }
            remove {
                nmeaEvent -= value ;
             }
        }

        /// <summary>
        /// Occurs for every received NMEA message.
        /// </summary>
        public event DRAROVEL_GpsNmeaMessageEvent NmeaMessageEvent
        {
            add {
                nmeaMessageEvent += value ;
             }
            remove {
                nmeaMessageEvent -= value ;
             }
        }

        internal void raiseEvent( int _kind, EventArgs _args )
        {
            // BeginInvoke queues doEvent and returns at once; it requires the control's window
            // handle to have been created.
            BeginInvoke(
                new Action<int, EventArgs>( doEvent ),
                new Object[]{ _kind, _args }
            );
        }

        internal void   raiseUpdate(
        )
        {
            // Label texts change on the control's thread, whichever thread ran the parse.
            BeginInvoke( new MethodInvoker( updateLabels ) ) ;
        }
#endregion events

//=============================================================================
#region private

        internal bool matchSentence(
                string _text,
                string _pattern
                           )
        {
            int  i1, i2 ;
            bool result = false ;

            // Both strings must have the same length; then '-' in the pattern matches any
            // character and every other character must match exactly, so "$GPRMC" matches "$--RMC"
            // and "$GPRMCX" does not.
            i2 = StringLast( _text ) ;
            if (i2 != StringLast(_pattern)) {
                return result;
            }

            for (i1 = 0 ; i1 <= i2 ; ++i1) {
                if (_pattern[i1] == '-') {
                } else if (_text[i1] != _pattern[i1]) {
                    return result;
                }
            }

            result = true;

            return result;
        }
#endregion private

    } // DRAROVEL_GpsNmea
} // namespace
