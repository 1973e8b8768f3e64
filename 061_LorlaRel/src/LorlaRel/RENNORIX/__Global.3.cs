using System;
using System.Text;

using LorlaRel.RTL;
using Global = LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        #region privates
            internal static DRAROVEL_PasswordList FKeyList;
            internal static DRAROVEL_PasswordList FPasswordList;
            internal static LorlaRel.RTL.TStringList FMetadata;
            internal static DRAROVEL_EnvironmentInfo FEnvironmentInfo;
            internal static DRAROVEL_ProxySettings FProxySettings;
            internal static DRAROVEL_ColorRampList FColorRampList;
        #endregion // privates
        #region __Global
        public const string LOCAL_FIELD_NAME = "NAME" ;// default name of a first field
        public const string GIS_CONFIG_FILE = "LorlaRel.ini" ;// name of default configuration file
        public const string GIS_CONFIG_FILE_SAMPLES = "Samples11" ;// name of default configuration section for Samples 11 product
        public const string GIS_CONFIG_FILE_DATADIR = "DataDir" ;// name of default configuration attribute containing Sample Data directory
        public const string GIS_INI_AXIS_ORDER_NE = "NE" ;// axis order North, East
        public static string GIS_RS_ERR_COORDINATE_INVALID;
        public const string GIS_PRODUCTID = "DK11.NET" ;

        #pragma warning disable 1591

        /// <summary>
        /// Returns the point of segment AB nearest to _ptg. When the perpendicular foot falls
        /// outside the segment, the closer endpoint is returned instead.
        /// </summary>
        public static DRAROVEL_Point GisPointOnLine (
          DRAROVEL_Point        _lineA ,
          DRAROVEL_Point        _lineB ,
          DRAROVEL_Point        _ptg
        )
        { DRAROVEL_Point result ;
            double param, distA, lenSqr, distB ;

          // A segment whose two ends coincide has zero length, which would divide by zero below,
          // so its single point is returned.
          if (
                ( _lineA.X == _lineB.X ) &&
                ( _lineA.Y == _lineB.Y )
          )
            result = _lineA ;
          else {
            lenSqr = ( ( Global.Sqr( _lineB.X - _lineA.X ) +
                             Global.Sqr( _lineB.Y - _lineA.Y ) )
                           )
                           ;
            // param is the projection of _ptg onto AB in units of the segment length: 0 at A and 1
            // at B. For A(0,0), B(10,0) and _ptg(4,3), param is 0.4, giving (4,0).
            param =
              (
                ( ( _lineA.Y - _ptg.Y ) * ( _lineA.Y - _lineB.Y ) - ( _lineA.X - _ptg.X ) * ( _lineB.X - _lineA.X ) ) /
                lenSqr
              )
              ;

            if ( ( param >= 0  ) && ( param <= 1 )
            ) {
              result = GisPoint (
                       _lineA.X + param * ( _lineB.X - _lineA.X ) ,
                       _lineA.Y + param * ( _lineB.Y - _lineA.Y )
                     );
            }
            else {
              distA =
                Global.Sqrt ( Global.Sqr( _lineA.X - _ptg.X ) + Global.Sqr( _lineA.Y - _ptg.Y ) );

              distB =
                Global.Sqrt ( Global.Sqr( _lineB.X - _ptg.X ) + Global.Sqr( _lineB.Y - _ptg.Y ) );

               // On equal distances B is returned.
               if ( distA <
               distB )           {
                 result = _lineA ;
               }
               else {
                 result = _lineB ;
               }
             }
          }

          return result ;
        }

        /// <summary>
        /// Only X and Y take part in the calculation; Z and M of the inputs are not used.
        /// </summary>
        public static DRAROVEL_Point3D GisPointOnLine3D (
          DRAROVEL_Point3D        _lineA ,
          DRAROVEL_Point3D        _lineB ,
          DRAROVEL_Point3D        _ptg
        )
        {
            return GisPoint3DFrom2D( GisPointOnLine( GisPoint2DFrom3D( _lineA ), GisPoint2DFrom3D( _lineB ), GisPoint2DFrom3D( _ptg ) ) );
        }

        /// <summary>
        /// Tests whether two segments cross or touch. Parallel and collinear segments, where denom
        /// is 0, always return false, even when they overlap.
        /// </summary>
        public static bool GisIsLinesCommonPoint (
          DRAROVEL_Line        _line1 ,
          DRAROVEL_Line        _line2
        )
        { double ua, ub, denom ; bool result ;

            denom =
            ( ( _line1.B.X - _line1.A.X ) * ( _line2.B.Y - _line2.A.Y ) ) -
            ( ( _line1.B.Y - _line1.A.Y ) * ( _line2.B.X - _line2.A.X ) )
            ;

            // ua and ub are the intersection positions along line1 and line2; both must lie in
            // 0..1 for the crossing to fall on both segments, endpoints included.
            if ( denom != 0 )  {
              ua =
                (
                  ( ( _line1.A.Y - _line2.A.Y ) * ( _line2.B.X - _line2.A.X ) -
                    ( _line1.A.X - _line2.A.X ) * ( _line2.B.Y - _line2.A.Y )
                  ) /
                  denom
                )
                ;

              if ( ( ua >= 0  ) &&
                   ( ua <= 1 )
              ) {
                ub = ( ( _line1.A.Y - _line2.A.Y ) * ( _line1.B.X - _line1.A.X ) -
                             ( _line1.A.X - _line2.A.X ) * ( _line1.B.Y - _line1.A.Y ) ) /
                           denom ;

                if ( ( ub >= 0  ) &&
                     ( ub <= 1 )
                ) {
                  result = true ;
                } else {
                    result = false ;
                }
              }
              else {
                result = false ;
              }
            }
            else {
              result = false ;
            }
            return result ;
        }

        /// <summary>
        /// Same test as GisIsLinesCommonPoint; _ptg is written only when true is returned and is
        /// otherwise left unchanged.
        /// </summary>
        public static bool GisGetLinesCrossing (
          DRAROVEL_Line        _line1 ,
          DRAROVEL_Line        _line2 ,
          ref DRAROVEL_Point  _ptg
        )
        { double ua, ub, denom ; bool result ;

            denom =
            ( ( _line1.B.X - _line1.A.X ) * ( _line2.B.Y - _line2.A.Y ) ) -
            ( ( _line1.B.Y - _line1.A.Y ) * ( _line2.B.X - _line2.A.X ) )
            ;

            if ( denom != 0 )  {
              ua =
                (
                  ( ( _line1.A.Y - _line2.A.Y ) * ( _line2.B.X - _line2.A.X ) -
                    ( _line1.A.X - _line2.A.X ) * ( _line2.B.Y - _line2.A.Y )
                  ) /
                  denom
                )
                ;

              if ( ( ua >= 0  ) &&
                   ( ua <= 1 )
              ) {
                ub = ( ( _line1.A.Y - _line2.A.Y ) * ( _line1.B.X - _line1.A.X ) -
                             ( _line1.A.X - _line2.A.X ) * ( _line1.B.Y - _line1.A.Y ) ) /
                           denom ;

                if ( ( ub >= 0  ) &&
                     ( ub <= 1 )
                ) {
                  // The crossing point is taken along line1 at position ua.
                  _ptg.X = _line1.A.X + ua * ( _line1.B.X - _line1.A.X ) ;
                  _ptg.Y = _line1.A.Y + ua * ( _line1.B.Y - _line1.A.Y ) ;
                  result = true ;
                } else {
                    result = false ;
                }
              }
              else {
                result = false ;
              }
            }
            else {
              result = false ;
            }
            return result ;
        }

        public static DRAROVEL_Point GisPointsDelta (
          DRAROVEL_Point        _ptg1 ,
          DRAROVEL_Point        _ptg2
        ) {
            DRAROVEL_Point result ;
          result.X = _ptg1.X - _ptg2.X ;
          result.Y = _ptg1.Y - _ptg2.Y ;
          return result ;
        }

        public static DRAROVEL_Point3D GisPointsDelta3D (
          DRAROVEL_Point3D        _ptg1 ,
          DRAROVEL_Point3D        _ptg2
        ) {
            DRAROVEL_Point3D result ;
          result.X = _ptg1.X - _ptg2.X ;
          result.Y = _ptg1.Y - _ptg2.Y ;
          result.Z = _ptg1.Z - _ptg2.Z ;
          result.M = _ptg1.M - _ptg2.M ;
          return result ;
        }

        public static DRAROVEL_Point GisMovePoint (
          DRAROVEL_Point        _ptg ,
          DRAROVEL_Point        _delta
        ) {
            DRAROVEL_Point result ;
          result.X = _ptg.X + _delta.X ;
          result.Y = _ptg.Y + _delta.Y ;
          return result ;
        }

        public static DRAROVEL_Point3D GisMovePoint3D (
          DRAROVEL_Point3D        _ptg ,
          DRAROVEL_Point3D        _delta
        ) {
            DRAROVEL_Point3D result ;
          result.X = _ptg.X + _delta.X ;
          result.Y = _ptg.Y + _delta.Y ;
          result.Z = _ptg.Z + _delta.Z ;
          result.M = _ptg.M + _delta.M ;
          return result ;
        }

        public static DRAROVEL_Point GisScalePoint (
          DRAROVEL_Point        _ref ,
          DRAROVEL_Point        _ptg ,
          double        _scale
        ) {
            DRAROVEL_Point result ;
          result.X = _ref.X +  ( _ptg.X - _ref.X ) * _scale ;
          result.Y = _ref.Y +  ( _ptg.Y - _ref.Y ) * _scale ;
          return result ;
        }

        /// <summary>
        /// Scales X, Y and Z away from _ref by _scale, while M is copied from _ref rather than
        /// scaled.
        /// </summary>
        public static DRAROVEL_Point3D GisScalePoint3D (
          DRAROVEL_Point3D        _ref ,
          DRAROVEL_Point3D        _ptg ,
          double        _scale
        ) {
            DRAROVEL_Point3D result ;
          result.X = _ref.X + ( _ptg.X - _ref.X ) * _scale ;
          result.Y = _ref.Y + ( _ptg.Y - _ref.Y ) * _scale ;
          result.Z = _ref.Z + ( _ptg.Z - _ref.Z ) * _scale ;
          result.M = _ref.M                                ;
          return result ;
        }

        /// <summary>
        /// Rotates _ptg about _ref by _angle in radians; with Y pointing up, a positive angle turns
        /// counter-clockwise.
        /// </summary>
        public static DRAROVEL_Point GisRotatePoint (
          DRAROVEL_Point        _ref ,
          DRAROVEL_Point        _ptg ,
          double        _angle
        )
        {  double sinA = 0, cosA = 0 ;
            DRAROVEL_Point result ;
          Global.SinCos( _angle,
                           ref sinA ,
                           ref cosA
                         ) ;
          double dx = ( _ptg.X - _ref.X ) ;
          double dy = ( _ptg.Y - _ref.Y ) ;
          result.X = _ref.X + ( dx * cosA - dy * sinA ) ;
          result.Y = _ref.Y + ( dx * sinA + dy * cosA ) ;
          return result ;
        }

        public static DRAROVEL_Point GisCenterPoint (
          DRAROVEL_Extent        _extent
        ) {
            DRAROVEL_Point result ;
          result.X = _extent.XMin + ( _extent.XMax - _extent.XMin ) / 2 ;
          result.Y = _extent.YMin + ( _extent.YMax - _extent.YMin ) / 2 ;
          return result ;
        }

        /// <summary>
        /// Maps a bearing in radians to one of eight compass sectors, each 45 degrees wide and
        /// centred on its direction. Negative angles are first shifted by one full turn, so -10
        /// degrees becomes 350 and maps to N. Values of 360 degrees or more fall into the last
        /// branch and also give N.
        /// </summary>
        public static string GisRadToCompass (
          double        _angle
        )
        { string result = null ;
            double angle;

            angle = Global.RadToDeg( _angle ) ;
            if ( angle < 0 ) {
              angle = 360 + angle ;
            }

            if ( angle < 22.5 ) {
              result = new string( 'N', 1 ) ;
            }
            else if ( ( 22.5 <= angle )    &&
                      ( angle < 67.5 ) ) {
              // The NE sector reuses the axis-order constant, whose text is the same.
              result = GIS_INI_AXIS_ORDER_NE ;
            }
            else if ( ( 67.5 <= angle ) &&
                      ( angle < 112.5 ) ) {
              result = new string( 'E', 1 ) ;
            }
            else if ( ( 112.5 <= angle ) &&
                      ( angle < 157.5 ) ) {
              result = "SE" ;
            }
            else if ( ( 157.5 <= angle ) &&
                      ( angle < 202.5 ) ) {
              result = new string( 'S', 1 ) ;
            }
            else if ( ( 202.5 <= angle ) &&
                      ( angle < 247.5 ) ) {
              result = "SW" ;
            }
            else if ( ( 247.5 <= angle ) &&
                      ( angle < 292.5 ) ) {
              result = new string( 'W', 1 ) ;
            }
            else if ( ( 292.5 <= angle ) &&
                      ( angle < 337.5 ) ) {
              result = "NW" ;
            }
            else if ( 337.5 <= angle ) {
              result = new string( 'N', 1 ) ;
            }

            return result ;
        }

        /// <summary>
        /// Returns the default value for a new field of the given type. Float and Number both
        /// default to a double zero; unknown types give the null variant.
        /// </summary>
        public static object GisDefaultField (
          DRAROVEL_FieldType         _type
        ) {
            double zero = 0 ; object result ;
          switch (_type)
          { case DRAROVEL_FieldType.String :
                       result = "" ;
                       break ;
            case DRAROVEL_FieldType.Float :
                       result = zero ;
                       break ;
            case DRAROVEL_FieldType.Number :
                       result = zero ;
                       break ;
            case DRAROVEL_FieldType.Boolean :
                       result = false ;
                       break ;
            case DRAROVEL_FieldType.Date :
                       result = Global.EncodeDate( 1899, 12, 31 ) ;
                       break ;
            default :
                       result = Global.NullVar() ;
                       break ;
          }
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
          DRAROVEL_IniFile ini = null ;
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
                ini = new DRAROVEL_IniFile( System.Environment.GetEnvironmentVariable( "SystemRoot" ) + "\\" + GIS_CONFIG_FILE ) ;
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
                  ini = obj as DRAROVEL_IniFile ;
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

        public static string GisSamplesDataDirDownload (
        )
        { string result ;
          result = GisSamplesDataDir(
          )
          ;
          return result ;
        }

        public static string GisCanonicalSQLName (
          string        _name
        )
        { string result ;
            result = GisCanonicalSQLName(
                           _name,
                          LOCAL_FIELD_NAME);
          return result ;
        }

        /// <summary>
        /// Makes an upper-case SQL identifier. Characters above 127, a first character other than
        /// A..Z, or later characters outside A..Z, 0..9 and underscore are replaced by underscores.
        /// </summary>
        public static string GisCanonicalSQLName (
          string        _name ,
          string        _template
        )
        {            int  lastIndex,
                       replaced ;
            char chr ;
            object obj ;

            System.Text.StringBuilder sb = null ;
            try {
                sb = new System.Text.StringBuilder(
                        );
              string upperName = Global.UpperCase( _name ) ;
              replaced = 0 ;

              lastIndex = Global.StringLast(
                           upperName) ;
              for ( int i = 0 ; i <= lastIndex ; i++  ) {
                chr = upperName[ i ] ;

                if ( i == 0 ) {
                  if ( chr > 127 ) {
                    sb.Append( '_' ) ;
                    replaced = replaced + 1 ;
                  } else
                    if ( !InCharSet(
                          chr,
                          new string[] { "AZ" }
                        ) ) {
                    sb.Append( '_' ) ;
                    replaced = replaced + 1 ;
                  } else {
                    sb.Append( chr ) ;
                  }
                } else
                  if ( chr > 127 ) {
                  sb.Append( '_' ) ;
                  replaced = replaced + 1 ;
                } else
                if ( !InCharSet(
                        chr,
                        new string[] { "AZ" ,
                                  GDF_RELDEFREC,
                                  new string( '_', 1 )
                                }
                      ) ) {
                  sb.Append( '_' ) ;
                  replaced = replaced + 1 ;
                } else {
                  sb.Append( chr ) ;
                }
              }

              // When more than a quarter of the characters had to be replaced, the name is dropped
              // and the template plus a hex tick count is used instead. For example, 3 bad
              // characters out of 8 gives NAME_ followed by a hex number.
              if ( replaced > ( ( upperName != null ? upperName.Length : 0 ) / 4.0 ) ) {
                return
              Global.Format(
                     "%s_%x",
                     new object[] { _template ,
                               Global.GetTickCount(
                        ) } )
                ;
              }
              else {
                return
                       sb.ToString()
                     ;
              }
            } finally {
              obj = sb ;
              Global.FreeObject( ref obj ) ;
              sb = obj as System.Text.StringBuilder ;
            }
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
        /// Removes one enclosing pair of square brackets. Any other name, including null or empty,
        /// is returned unchanged.
        /// </summary>
        public static string GisDeNormalizedSQLName (
          string        _name
        ) {
            string result = _name ;
          if ( !Global.IsStringEmpty( _name ) ) {
            if ( ( _name[ 0 ] == '[' ) &&
                 ( _name[ Global.StringLast( _name ) ] == ']' ) ) {
              result = Global.Copy(
                               _name ,
                               1 ,
                               Global.StringLast( _name ) - 1 ) ;
            }
          }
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

        public static string GisAngleToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = EncodeAngle( _val ,
                               0 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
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

        public static string GisLatitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = EncodeAngle( _val ,
                               2 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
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

        public static string GisLongitudeToStr (
          double        _val ,
          bool        _spaces ,
          int        _prec ,
          bool        _leading
        ) {
            string result = EncodeAngle( _val ,
                               1 ,
                               _spaces ,
                               _prec ,
                               _leading
                             ) ;
          return result ;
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

        public static LorlaRel.RTL.TStringList GisMetadata(
                )
                 { DRAROVEL_ThreadClass threadLock = null ;
                    object obj ;
                    LorlaRel.RTL.TStringList result
                       ;
                    if ( FMetadata
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                if ( FMetadata
                                     == null ) {
                                    FMetadata =  new LorlaRel.RTL.TStringList() ;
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
                    result =  FMetadata  ;
                    return result ;
                }

        /// <summary>
        /// Tells whether metadata has been created, without creating it the way GisMetadata does.
        /// </summary>
        public static bool GisMetadataAssigned (
          )
          { bool result ;
            result = FMetadata
          != null;
            return result ;
          }

        /// <summary>
        /// An empty or missing metadata value yields _default.
        /// </summary>
        public static bool GisMetadataAsBoolean (
          string        _name ,
          bool        _default
        ) {
          string value ;
            bool result = _default ;
          value      = GisMetadataAsString(
                                 _name ,
                                 "");
          result       = ParamBoolean( value ,
                                           _default
                                         ) ;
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

        public static string GisMetadataAsString (
          string        _name ,
          string        _default
        )
        {
            string result = _default ;
            string value ;

          value    = GisMetadata().get_Values( _name ) ;

          if ( !Global.IsStringEmpty( value ) ) {
            result = value ;
          }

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

        public static int GisSystemCodePage (
          )
          { int result ;
            result = Global.GetACP();
            return result ;
          }

        public static bool GisIsMetricSystem (
          )
          { bool result ;
            result = Global.IsMetricSystem();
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

        public static DRAROVEL_ProxySettings GisProxySettings(
                )
                 { DRAROVEL_ThreadClass threadLock = null ;
                    object obj ;
                    DRAROVEL_ProxySettings result
                       ;
                    if ( FProxySettings
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                if ( FProxySettings
                                     == null ) {
                                    FProxySettings =  new DRAROVEL_ProxySettings() ;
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
                    result =  FProxySettings  ;
                    return result ;
                }

        #pragma warning restore 1591

        #endregion __Global
    }
}
