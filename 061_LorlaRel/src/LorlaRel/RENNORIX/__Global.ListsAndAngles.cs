using System;
using System.Text;
using LorlaRel.RTL;
using Global = LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
            internal static DRAROVEL_PasswordList FKeyList;
            internal static DRAROVEL_PasswordList FPasswordList;
            internal static DRAROVEL_EnvironmentInfo FEnvironmentInfo;

            internal static DRAROVEL_ColorRampList FColorRampList;

        /// <summary>
        /// Created lazily without a lock, unlike the other shared lists below.
        /// </summary>
        public static DRAROVEL_EnvironmentInfo
                    GisEnvironmentInfo (
                )
                { DRAROVEL_EnvironmentInfo result ;
                    if ( FEnvironmentInfo
                         == null ) {
                        FEnvironmentInfo =  new DRAROVEL_EnvironmentInfo() ;
                  }
                    result =  FEnvironmentInfo  ;
                    return result ;
                }

        /// <summary>
        /// Double-checked lazy creation: the second null test inside the lock stops two threads
        /// from both creating the list.
        /// </summary>
        public static DRAROVEL_PasswordList GisKeyList(
                )
                { DRAROVEL_ThreadClass threadLock = null ;
                    object obj ;
                    DRAROVEL_PasswordList result
                       ;
                    if ( FKeyList
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                if ( FKeyList
                                     == null ) {
                                    FKeyList =  new DRAROVEL_PasswordList() ;
                                }
               } finally {
                  threadLock.UnlockThread() ;
               }
              } finally {
                obj = threadLock ;
                Global.FreeObject( ref obj ) ;
                threadLock = obj as DRAROVEL_ThreadClass ;
              }
         }
                    result =  FKeyList  ;
                    return result ;
                }

        public static DRAROVEL_PasswordList GisPasswordList(
                )
                 { DRAROVEL_ThreadClass threadLock = null ;
                    object obj ;
                    DRAROVEL_PasswordList result
                       ;
                    if ( FPasswordList
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                if ( FPasswordList
                                     == null ) {
                                    FPasswordList =  new DRAROVEL_PasswordList() ;
                                }
              } finally {
                  threadLock.UnlockThread() ;
              }
              } finally {
                obj = threadLock ;
                Global.FreeObject( ref obj ) ;
                threadLock = obj as DRAROVEL_ThreadClass ;
              }
         }
                    result =  FPasswordList  ;
                    return result ;
                }

        /// <summary>
        /// The alias list is held per thread, not in a shared field.
        /// </summary>
        public static DRAROVEL_AliasList GisAliasList(
                )
                { DRAROVEL_AliasList result
                       ;
                    result = ThreadStorage().GisAliasList ;
                    return result ;
                }

        public static DRAROVEL_ColorRampList
                    GisColorRampList (
                )
                { DRAROVEL_ThreadClass threadLock ;
                    object obj ;
                    DRAROVEL_ColorRampList result
                       ;
                    if ( FColorRampList
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                if ( FColorRampList
                                     == null ) {
                                    FColorRampList =  new DRAROVEL_ColorRampList() ;
                                }
               } finally {
                  threadLock.UnlockThread() ;
               }
              } finally {
                obj = threadLock ;
                Global.FreeObject( ref obj ) ;
                threadLock = obj as DRAROVEL_ThreadClass ;
              }
         }
                    result =  FColorRampList  ;
                    return result ;
                }



        /// <summary>
        /// Finds the sample data folder. It tries, in order, the first line of a file under the
        /// user profile, then a registry value, then an ini file in the system root; the first
        /// non-empty result wins. The result ends with a directory separator, or is empty when no
        /// candidate exists on disk.
        /// </summary>
        public static string GisSamplesDataDir (
        )
        { LorlaRel.RTL.TStringList         _sl = null ;
          string userPath, fileName ;
          LorlaRel.RTL.TIniFile ini = null ;
          LorlaRel.RTL.TRegistry reg = null ;
          string regKey ;
          uint accessFlags ;
          object obj ;
          string dataDir = "" ;
          try {
            fileName =
              ( "." + "LorlaRel"
              + new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) + GIS_PRODUCTID + new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 )
              + "SamplesDataDir" )
              ;

            regKey = "SOFTWARE\\LorlaRel\\DK11.NET" ;

            userPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.UserProfile ) ;
            if ( !userPath.EndsWith( new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ) ) {
              userPath = userPath + new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ;
            }

            userPath = userPath + fileName ;
            try {
              _sl = new LorlaRel.RTL.TStringList() ;
              try {
                if ( Global.FileExists( userPath ) ) {
                  _sl.LoadFromFile( userPath ) ;
                  if ( _sl.Text != "" ) {
                    dataDir = Global.Trim( _sl[ 0 ] ) ;
                  }
                }
              }
              catch ( Exception ) {
              }
            } finally {
              obj = _sl ;
              Global.FreeObject( ref obj ) ;
              _sl = obj as LorlaRel.RTL.TStringList ;
            }

            if ( dataDir == "" ) {
              // The registry key is opened for reading only.
              accessFlags = 0x00020019 | 0x00000200 ;

              reg = new LorlaRel.RTL.TRegistry( accessFlags ) ;
              try {
                if ( reg.OpenKey( regKey ,
                                  false )
                                         ) {
                  dataDir = Global.Trim( reg.ReadString(
                                           "SamplesDataDir"
                                          )
                                 )
                                 ;
                  reg.CloseKey() ;
                }
                else {
                  dataDir = "" ;
                }
              } finally {
                obj = reg ;
                Global.FreeObject( ref obj ) ;
                reg = obj as LorlaRel.RTL.TRegistry ;
              }

              if ( dataDir == "" ) {
                ini = new LorlaRel.RTL.TIniFile( System.Environment.GetEnvironmentVariable( "SystemRoot" ) + "\\" + GIS_CONFIG_FILE ) ;
                try {
                  dataDir = ini.ReadString( GIS_CONFIG_FILE_SAMPLES,
                                            GIS_CONFIG_FILE_DATADIR,
                                            ""
                                          ) ;
                  if ( ( dataDir != "" ) && !dataDir.EndsWith( new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ) ) {
                    dataDir = dataDir + new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ;
                  }
                } finally {
                  obj = ini ;
                  Global.FreeObject( ref obj ) ;
                  ini = obj as LorlaRel.RTL.TIniFile ;
                }
              }
            }
          } finally {
              // Runs even when a lookup step throws, so callers always get either an existing
              // directory ending with a separator or an empty string.
              if ( ( dataDir != "" ) && !dataDir.EndsWith( new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ) ) {
                dataDir = dataDir + new string( Convert.ToChar(GisEnvironmentInfo().DirSep ), 1 ) ;
              }
              if ( !Global.DirectoryExists(
                   dataDir ) ) {
                dataDir = "" ;
              }
            }
            return dataDir ;
        }

        /// <summary>
        /// Name being checked by GisNormalizedSQLName and its first character.
        /// </summary>
        internal struct SqlNameState
        {
            internal string tmpname ;
            internal char   c ;
        }

        /// <summary>
        /// A regular SQL name is a letter followed by letters, digits and underscores (the SQL
        /// standard's regular identifier); a name already delimited by double quotes or square
        /// brackets counts as regular too.
        /// </summary>
        internal static bool IsRegularSQLName( ref SqlNameState state )
        {
            string name = state.tmpname ;
            int last = name.Length - 1 ;
            if ( state.c == '"' )
              return ( last > 0 ) && ( name[ last ] == '"' ) ;
            if ( state.c == '[' )
              return ( last > 0 ) && ( name[ last ] == ']' ) ;
            for ( int i = 1 ; i <= last ; i++ )
            {
              char ch = name[ i ] ;
              if ( !( ( ch >= 'A' && ch <= 'Z' ) || ( ch >= 'a' && ch <= 'z' ) ||
                      ( ch >= '0' && ch <= '9' ) || ( ch == '_' ) ) )
                return false ;
            }
            return true ;
        }

        /// <summary>
        /// Returns the trimmed name as it is when it is a regular SQL name; otherwise it is wrapped
        /// in square brackets. Empty or blank input returns an empty string.
        /// </summary>
        public static string GisNormalizedSQLName (
          string        _name
        )
        {                bool isRegular ;
                __Global.SqlNameState state ;

                state = new SqlNameState();
                state.tmpname = Global.Trim(
                           _name) ;
          if ( Global.IsStringEmpty(
                 state.tmpname) ) {
                    return
                           ""
                         ;
          }

          state.c = state.tmpname[ 0 ] ;
          // Only names starting with an ASCII letter, a double quote or an opening bracket are
          // checked further; any other first character forces bracketing.
          if ( state.c < 128
           && InCharSet(
                             state.c,
                             new string[] { "AZ" ,
                                              "az" ,
                                              "\"" ,
                                              "["
                                            }
                           )
          ) {
                isRegular = IsRegularSQLName( ref state ) ;
          }
          else {
              isRegular = false ;
          }

          if ( isRegular ) {
            return
                   state.tmpname
                 ;
          } else {
            return
                   ( "[" + state.tmpname + "]" )
                 ;
          }
        }

        /// <summary>
        /// Splits an angle in radians into whole degrees, minutes, seconds and a fraction of a
        /// second scaled by 10^prec, with the sign returned separately.
        /// </summary>
        public static void GisDecodeAngle (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign ,
          int        _prec
        )
        {  int prec ;
            double value ;

          // Only angles within one full turn either way are accepted; anything beyond plus or
          // minus TWOPI throws.
          if ( ( _val < -TWOPI ) ||
               ( _val > TWOPI  )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( _val )), 0 );
          }

          // Zero yields sign 1, so a zero angle decodes as positive.
          _sign = Global.Sign( _val ) ;
          if ( _sign == 0 ) {
            _sign = 1 ;
          }

          // The precision is clamped to 0..15 digits.
          prec = _prec ;
          if ( prec > 15 ) {
            prec = 15 ;
          }
          else if ( prec < 0 ) {
            prec = 0 ;
          }

          // A value within 1e-9 of a whole degree snaps to it, so 30 degrees stored as
          // 29.9999999999 decodes as 30 0 0 rather than 29 59 59.99.
          value = Global.Abs( Global.RadToDeg( _val ) ) ;
          if ( Global.Abs( Global.RoundS( value ) - value ) < 1e-9 ) {
            value = Global.RoundS( value ) ;
          }
          _deg = Global.FloorS( value ) ;
          value = Global.Frac( value ) * 60 ;
          _min = Global.FloorS( value ) ;
          value = Global.Frac( value ) * 60 ;
          _sec = Global.FloorS( value ) ;
          // With prec 2, 12.345 seconds gives sec 12 and frac round(0.345*100) = 35.
          value = Global.Frac( value ) * Global.IntPower( 10,
                                                                prec
                                                              ) ;
          _frac = (int)Global.RoundS( value ) ;

          // Rounding can push frac up to 10^prec, for example 59.996 seconds at prec 2 gives 100;
          // the carries below turn that into the next second, then the next minute and degree.
          if (_frac >= 1 * Global.Power(10, prec)) {
            _sec = _sec + 1;
            _frac = 0;
          }

          if (_sec >= 60) {
            _min = _min + 1;
            _sec = 0;
          }

          if (_min >= 60) {
            _deg = _deg + 1;
            _min = 0;
          }
        }

        /// <summary>
        /// Same as GisDecodeAngle, but only values within plus or minus HALFPI are accepted.
        /// </summary>
        public static void GisDecodeLatitude (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign ,
          int        _prec
        ) {
          if ( ( _val < -HALFPI )  ||
               ( _val > HALFPI  )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( _val )), 0 );
          }

          GisDecodeAngle( _val ,
                        ref _deg ,
                        ref _min ,
                        ref _sec ,
                        ref _frac ,
                        ref _sign ,
                        _prec
                      ) ;
        }

        /// <summary>
        /// Values above pi up to TWOPI are wrapped down by one turn, so 270 degrees decodes as -90;
        /// anything above TWOPI or below -pi throws.
        /// </summary>
        public static void GisDecodeLongitude (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign ,
          int        _prec
        )
        {
            double value = _val ;
          if ( value > TWOPI ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( value )), 0 );
          }

          if ( value > Math.PI ) {
            value = value - TWOPI ;
          }

          if ( ( value <  -Math.PI )  ||
               ( value >  Math.PI )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( value )), 0 );
          }

          GisDecodeAngle( value ,
                        ref _deg ,
                        ref _min ,
                        ref _sec ,
                        ref _frac ,
                        ref _sign ,
                        _prec
                      ) ;
        }

        /// <summary>
        /// Builds radians from degrees, minutes and seconds. The parts are added as absolute
        /// values, so the sign comes only from a negative _deg or from _sign, with 0 taken as
        /// positive. For example 10, 30, 36 gives 10.51 degrees.
        /// </summary>
        public static double GisEncodeAngle (
          double        _deg ,
          double        _min ,
          double        _sec ,
          int        _sign
        )
        { double result ;  int sign ;
          // A negative degree value overrides _sign, so minus 10 with _sign 1 still encodes as
          // negative.
          if ( _deg < 0 ) {
            sign = -1 ;
          }
          else {
            sign = _sign ;
          }

          if ( sign == 0 ) {
            sign = 1 ;
          }

          result = sign *
                  Global.DegToRad( Global.Abs(_deg) + Global.Abs(_min / 60) + Global.Abs(_sec / 60 / 60) ) ;

          if ( result > TWOPI ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( result )), 0 );
          }

          if ( ( result < -TWOPI ) ||
               ( result > TWOPI )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( result )), 0 );
          }

          return result ;
        }

        /// <summary>
        /// Encodes like GisEncodeAngle, then throws if the result lies outside plus or minus
        /// HALFPI.
        /// </summary>
        public static double GisEncodeLatitude (
          double        _deg ,
          double        _min ,
          double        _sec ,
          int        _sign
        ) {
            double result = GisEncodeAngle( _deg ,
                                     _min ,
                                     _sec ,
                                     _sign
                                   ) ;
          if ( ( result < -HALFPI ) ||
               ( result > HALFPI  )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( result )), 0 );
          }

          return result ;
        }

        /// <summary>
        /// Encodes like GisEncodeAngle; a result above pi is wrapped by one turn, so 270 degrees
        /// becomes -90, before the range check against plus or minus pi.
        /// </summary>
        public static double GisEncodeLongitude (
          double        _deg ,
          double        _min ,
          double        _sec ,
          int        _sign
        ) {
            double result = GisEncodeAngle( _deg ,
                                     _min ,
                                     _sec ,
                                     _sign
                                   ) ;
          if ( result > Math.PI ) {
            result = result - TWOPI ;
          }

          if ( ( result < -Math.PI ) ||
               ( result > Math.PI )
          ) {
            throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                     Global.FloatToStr(Global.DegToRad( result )), 0 );
          }

          return result ;
        }

        public static string GisAngleToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = FormatAngleText( _val ,
                               0 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
          return result ;
        }

        public static string GisLatitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = FormatAngleText( _val ,
                               2 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
          return result ;
        }

        public static string GisLongitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = FormatAngleText( _val ,
                               1 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
          return result ;
        }

        /// <summary>
        /// Splits angle text as FormatAngleText writes it (e.g. "12° 34' 56.7\" N", "-12:34:56") into
        /// up to three numbers - degrees, minutes, seconds - separated by anything else than digits
        /// and the decimal point. The sign is a leading '+' or '-', or a letter before or after the
        /// numbers (returned upper-cased), else ' '. A fourth number or a second sign raises.
        /// </summary>
        internal static void DecodeStrToAngle( string _txt, ref double _deg, ref double _min,
                                               ref double _sec, ref char _sign )
        {
          double[] parts = new double[ 3 ] ;
          int count = 0 ;
          int i = 0 ;
          _sign = ' ' ;
          while ( i < _txt.Length )
          {
            char ch = _txt[ i ] ;
            if ( ( ch >= '0' && ch <= '9' ) || ch == '.' )
            {
              int start = i ;
              while ( i < _txt.Length && ( ( _txt[ i ] >= '0' && _txt[ i ] <= '9' ) || _txt[ i ] == '.' ) )
                i++ ;
              if ( count == 3 )
                throw new FormatException( _txt ) ;
              parts[ count++ ] = double.Parse( _txt.Substring( start, i - start ),
                                               System.Globalization.CultureInfo.InvariantCulture ) ;
              continue ;
            }
            if ( ch == '+' || ch == '-' || char.IsLetter( ch ) )
            {
              if ( _sign != ' ' )
                throw new FormatException( _txt ) ;
              _sign = char.ToUpperInvariant( ch ) ;
            }
            i++ ;
          }
          if ( count == 0 )
            throw new FormatException( _txt ) ;
          _deg = parts[ 0 ] ;
          _min = parts[ 1 ] ;
          _sec = parts[ 2 ] ;
        }

        /// <summary>
        /// Parses text to an angle in radians; any parse failure, unknown sign character or
        /// out-of-range value is rethrown as a single invalid-coordinate exception carrying the
        /// original text.
        /// </summary>
        public static double GisStrToAngle (
          string        _txt
        )
        {   double deg = 0, min = 0, sec = 0 ;
            char signChar = '\0' ;
            int sign ;
          try {
            DecodeStrToAngle( _txt ,
                              ref deg ,
                              ref min ,
                              ref sec ,
                              ref signChar
                            ) ;

            sign = 1 ;
            switch ( signChar )
            {
              case ' ' :
              case '+' :
                sign = 1 ;
                break ;
              case '-' :
                sign = -1 ;
                break ;
              // A sign character other than space, plus or minus aborts, which the catch below
              // turns into the invalid-coordinate exception.
              default:
                // The thrown abort is caught below and reported as an invalid coordinate, so a bad
                // sign never returns a value.
                Global.Abort();
                break ;
            }

            return GisEncodeAngle( deg ,
                                   min ,
                                   sec ,
                                   sign
                                 ) ;
          }
          catch (Exception ) {
              throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                       _txt, 0 );
          }
        }

        /// <summary>
        /// Like GisStrToAngle, but also accepts N as positive and S as negative, and the result
        /// must lie within plus or minus HALFPI.
        /// </summary>
        public static double GisStrToLatitude (
          string        _txt
        )
        {   double deg = 0, min = 0, sec = 0 ;
            char signChar = '\0' ;
            int sign ;
          try {
            DecodeStrToAngle( _txt ,
                              ref deg ,
                              ref min ,
                              ref sec ,
                              ref signChar
                            ) ;

            sign = 1 ;
            switch ( signChar )
            {
              case ' ' :
              case '+' :
              case 'N' :
                sign = 1 ;
                break ;
              case '-' :
              case 'S' :
                sign = -1 ;
                break ;
              default:
                Global.Abort();
                break ;
            }

            return GisEncodeLatitude( deg ,
                                      min ,
                                      sec ,
                                      sign
                                    ) ;
          }
          catch (Exception ) {
              throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                       _txt, 0 );
          }
        }

        /// <summary>
        /// Like GisStrToAngle, but also accepts E as positive and W as negative; the result is
        /// wrapped into the range minus pi to pi.
        /// </summary>
        public static double GisStrToLongitude (
          string        _txt
        )
        {double deg = 0, min = 0, sec = 0 ;
            char signChar = '\0' ;
            int sign ;
          try {
            DecodeStrToAngle( _txt ,
                              ref deg ,
                              ref min ,
                              ref sec ,
                              ref signChar
                            ) ;

            sign = 1 ;
            switch ( signChar )
            {
              case ' ' :
              case '+' :
              case 'E' :
                sign = 1 ;
                break ;
              case '-' :
              case 'W' :
                sign = -1 ;
                break ;
              default:
                Global.Abort();
                break ;
            }

            return GisEncodeLongitude( deg ,
                                       min ,
                                       sec ,
                                       sign
                                     ) ;
          }
          catch (Exception ) {
              throw new EGIS_Exception(_rsrc( GIS_RS_ERR_COORDINATE_INVALID ),
                                       _txt, 0 );
          }
        }



        public static bool GisIsMetricSystem (
          )
          { bool result ;
            result = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
            return result ;
          }

        /// <summary>
        /// Each assignment goes through GisProxySettings, so the settings object is created on the
        /// first call if needed.
        /// </summary>
        public static void GisSetProxySettings(
          string        _server,
          int        _port,
          string        _user,
          string        _pass,
          string        _domain
                )
                { GisProxySettings().Server = _server ;
                    GisProxySettings().Port = _port ;
                    GisProxySettings().User = _user ;
                    GisProxySettings().Pass = _pass ;
                    GisProxySettings().Domain = _domain ;
                }

        public static string GisSamplesDataDirDownload (
        )
        { string result ;
          result = GisSamplesDataDir(
          )
          ;
          return result ;
        }

        public static void GisDecodeAngle (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign
        ) {
          GisDecodeAngle( _val ,
                        ref _deg ,
                        ref _min ,
                        ref _sec ,
                        ref _frac ,
                        ref _sign ,
                        2
                      ) ;
        }

        public static void GisDecodeLatitude (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign
        ) {
          GisDecodeLatitude( _val ,
                           ref _deg ,
                           ref _min ,
                           ref _sec ,
                           ref _frac ,
                           ref _sign ,
                           2
                         ) ;
        }

        public static void GisDecodeLongitude (
          double        _val ,
          ref int        _deg ,
          ref int        _min ,
          ref int        _sec ,
          ref int        _frac ,
          ref int        _sign
        ) {
          GisDecodeLongitude( _val ,
                            ref _deg ,
                            ref _min ,
                            ref _sec ,
                            ref _frac ,
                            ref _sign ,
                            2
                          ) ;
        }

        public static double GisEncodeAngle (
          double        _deg
        ) {
            double result ;
            result = GisEncodeAngle(
                                _deg,
                                0,
                                0,
                                1
                              )
                              ;
          return result ;
        }

        public static double GisEncodeAngle (
          double        _deg ,
          double        _min
        )
        { double result ;
            result = GisEncodeAngle(
                                _deg,
                        _min,
                          0,
                                1
                              )
                              ;
          return result ;
        }

        public static double GisEncodeAngle (
          double        _deg ,
          double        _min ,
          double        _sec
        )
        {  double result ;
            result = GisEncodeAngle(
                                _deg,
                        _min,
                        _sec,
                                1
                              )
                              ;
          return result ;
        }

        public static double GisEncodeLatitude (
          double        _deg
        )
        {  double result ;
            result = GisEncodeLatitude(
                                 _deg,
                                 0,
                                 0,
                                 1
                               )
                               ;
          return result ;
        }

        public static double GisEncodeLatitude (
          double        _deg ,
          double        _min
        )
        { double result ;
            result = GisEncodeLatitude(
                                 _deg,
                         _min,
                           0,
                                 1
                               )
                               ;
          return result ;
        }

        public static double GisEncodeLatitude (
          double        _deg ,
          double        _min ,
          double        _sec
        )
        {
            double result ;
          result = GisEncodeLatitude( _deg ,
                           _min ,
                           _sec ,
                           1
                         ) ;
          return result ;
        }

        public static double GisEncodeLongitude (
          double        _deg
        )
        {     double  result ;
            result = GisEncodeLongitude(
                                 _deg,
                                 0,
                                 0,
                                 1
                               )
                               ;
          return result ;
        }

        public static double GisEncodeLongitude (
          double        _deg ,
          double        _min
        )
        { double result ;
            result = GisEncodeLongitude(
                                 _deg,
                         _min,
                           0,
                                 1
                               )
                               ;
          return result ;
        }

        public static double GisEncodeLongitude (
          double        _deg ,
          double        _min ,
          double        _sec
        )
        {
            double result ;
          result = GisEncodeLongitude( _deg ,
                            _min ,
                            _sec ,
                            1
                          ) ;
          return result ;
        }

        public static string GisAngleToStr (
          double        _val
        ) { string result ;
            result = GisAngleToStr(
                             _val,
                     true,
                             2,
                             false
                           )
                           ;
          return result ;
        }

        public static string GisAngleToStr (
          double        _val ,
          bool        _spaces
        ) {
            string result = GisAngleToStr( _val ,
                                   _spaces ,
                                   2 ,
                                   false
                                 ) ;
          return result ;
        }

        public static string GisAngleToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec
        )
        {  string result ;
            result = GisAngleToStr(
                             _val,
                     _spaces,
                     _prec,
                             false
                           )
                           ;
          return result ;
        }

        public static string GisLatitudeToStr (
          double        _val
        ) { string result ;
            result = GisLatitudeToStr(
                                 _val,
                         true,
                                 2,
                                 false
                               )
                               ;
          return result ;
        }

        public static string GisLatitudeToStr (
          double        _val ,
          bool        _spaces
        ) {
            string result = GisLatitudeToStr( _val ,
                                       _spaces ,
                                       2 ,
                                       false
                                     ) ;
          return result ;
        }

        public static string GisLatitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec
        )
        {  string result ;
            result = GisLatitudeToStr(
                                 _val,
                         _spaces,
                         _prec,
                                 false
                               )
                               ;
          return result ;
        }

        public static string GisLongitudeToStr (
          double        _val
        ) { string result ;
            result = GisLongitudeToStr(
                             _val,
                     true,
                     2,
                             false
                           )
                           ;
          return result ;
        }

        public static string GisLongitudeToStr (
          double        _val ,
          bool        _spaces
        ) {
            string result = GisLongitudeToStr( _val ,
                                        _spaces ,
                                        2 ,
                                        false
                                      ) ;
          return result ;
        }

        public static string GisLongitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec
        )
        {  string result ;
            result = GisLongitudeToStr(
                             _val,
                     _spaces,
                     _prec,
                             false
                           )
                           ;
          return result ;
        }

        /// <summary>
        /// A missing value or one that does not parse as an integer keeps _default.
        /// </summary>
        public static int GisMetadataAsInteger (
          string        _name ,
          int        _default
        ) {
          string value ;
            int result = _default ;
          value    = GisMetadata().get_Values( _name ) ;

          if ( value != "" ) {
            try {
              result = Global.StrToInt( value ) ;
            }
            catch (Exception ) {
            }
          }
          return result ;
        }

        /// <summary>
        /// Values are parsed with a dot as the decimal separator; a parse failure keeps _default.
        /// </summary>
        public static double GisMetadataAsFloat (
          string        _name ,
          double        _default
        ) {
          string value ;
            double result = _default ;
          value    = GisMetadata().get_Values( _name ) ;

          if ( value != "" ) {
            try {
              result = Global.DotStrToFloat( value ) ;
            }
            catch (Exception ) {
            }
          }
          return result ;
        }
    }
}
