/*
 * Static helpers for flat-plane geometry on points and segments: nearest point on a segment,
 * segment crossing tests, moving, scaling, rotating and extent centres. They also turn a radian
 * heading into a compass label, give a default value per field type, make SQL names canonical, and
 * read a lazily created shared metadata list. The 3D projection runs its arguments through
 * GisPoint2DFrom3D and its result through GisPoint3DFrom2D, so it reuses the 2D projection.
 * FMetadata and FProxySettings are process-wide state; each is built on first use by its getter
 * under a lock and then handed back to every caller. The metadata readers always go through
 * GisMetadata, so they never see a null list.
 */
using System;
using System.Text;

using LorlaRel.RTL;
using Global = LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        #region privates
            /// <summary>
            /// Holds null until GisMetadata first runs. GisMetadataAssigned reads it without
            /// creating it.
            /// </summary>
            internal static LorlaRel.RTL.TStringList FMetadata;
        #endregion // privates
        #region __Global
        public const string LOCAL_FIELD_NAME = "NAME" ;// default name of a first field
        public const string GIS_CONFIG_FILE = "LorlaRel.ini" ;// name of default configuration file
        public const string GIS_CONFIG_FILE_SAMPLES = "Samples11" ;// name of default configuration section for Samples 11 product
        public const string GIS_CONFIG_FILE_DATADIR = "DataDir" ;// name of default configuration attribute containing Sample Data directory
        public const string GIS_INI_AXIS_ORDER_NE = "NE" ;// axis order North, East
        /// <summary>
        /// Unlike the constants around it, this is a mutable static field, so its text can be set
        /// at runtime.
        /// </summary>
        public static string GIS_RS_ERR_COORDINATE_INVALID;
        public const string GIS_PRODUCTID = "DK11.NET" ;

        #pragma warning disable 1591

        /// <summary>
        /// Returns the point of segment AB nearest to _ptg. It projects _ptg onto the line and
        /// clamps to the nearer endpoint when the projection falls outside the segment. Example:
        /// A=(0,0), B=(10,0), P=(3,5) gives param 0.3 and the result (3,0).
        /// </summary>
        public static DRAROVEL_Point GisPointOnLine (
          DRAROVEL_Point        _lineA ,
          DRAROVEL_Point        _lineB ,
          DRAROVEL_Point        _ptg
        )
        { DRAROVEL_Point result ;
            double param, distA, lenSqr, distB ;

          // A zero-length segment would make lenSqr zero and the division below undefined, so A
          // itself is returned.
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
            // This is the dot product (P-A)·(B-A) divided by |B-A|², written with the sign flipped
            // in both factors of the Y term. A value of 0 lands on A and 1 lands on B.
            param =
              (
                ( ( _lineA.Y - _ptg.Y ) * ( _lineA.Y - _lineB.Y ) - ( _lineA.X - _ptg.X ) * ( _lineB.X - _lineA.X ) ) /
                lenSqr
              )
              ;

            // The bounds are inclusive, so a projection landing exactly on an endpoint still takes
            // this branch.
            if ( ( param >= 0  ) && ( param <= 1 )
            ) {
              result = GisPoint (
                       _lineA.X + param * ( _lineB.X - _lineA.X ) ,
                       _lineA.Y + param * ( _lineB.Y - _lineA.Y )
                     );
            }
            else {
              // Outside [0,1] the nearest point on the segment is an endpoint. Example: P=(15,2)
              // gives param 1.5, distA≈15.13 and distB≈5.39, so B is chosen.
              distA =
                Global.Sqrt ( Global.Sqr( _lineA.X - _ptg.X ) + Global.Sqr( _lineA.Y - _ptg.Y ) );

              distB =
                Global.Sqrt ( Global.Sqr( _lineB.X - _ptg.X ) + Global.Sqr( _lineB.Y - _ptg.Y ) );

               // The comparison is strict, so when both distances are equal B is returned.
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

        public static DRAROVEL_Point3D GisPointOnLine3D (
          DRAROVEL_Point3D        _lineA ,
          DRAROVEL_Point3D        _lineB ,
          DRAROVEL_Point3D        _ptg
        )
        {
            return GisPoint3DFrom2D( GisPointOnLine( GisPoint2DFrom3D( _lineA ), GisPoint2DFrom3D( _lineB ), GisPoint2DFrom3D( _ptg ) ) );
        }

        /// <summary>
        /// Tests whether two segments share a point, using the parametric form: ua runs along
        /// _line1 and ub along _line2. Example: (0,0)-(4,4) against (0,4)-(4,0) gives denom -32 and
        /// ua = ub = 0.5, so the result is true.
        /// </summary>
        public static bool GisIsLinesCommonPoint (
          DRAROVEL_Line        _line1 ,
          DRAROVEL_Line        _line2
        )
        { double ua, ub, denom ; bool result ;

            // This is the cross product of the two direction vectors. It is zero for parallel or
            // collinear segments, including overlapping ones, and when either segment has zero
            // length; all of these return false.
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

              // ub is computed only once ua is within range. Touching at an endpoint (parameter 0
              // or 1) counts as a common point.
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
        /// Uses the same test as GisIsLinesCommonPoint. On success it also writes the crossing
        /// point into _ptg; on failure _ptg keeps whatever the caller passed in.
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
                  // The point is rebuilt from _line1 and ua alone. For the 4×4 cross example this
                  // gives (2,2).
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

        /// <summary>
        /// Returns _ptg1 minus _ptg2, so GisMovePoint(p2, GisPointsDelta(p1, p2)) gives back p1.
        /// </summary>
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
          // The measure M is subtracted like a coordinate, unlike in GisScalePoint3D.
          result.M = _ptg1.M - _ptg2.M ;
          return result ;
        }

        public static DRAROVEL_Point GisMovePoint (
          DRAROVEL_Point        _ptg ,
          DRAROVEL_Point        _delta
        ) {
            // Adds _delta part by part; a delta from GisPointsDelta with its arguments swapped
            // moves the point back.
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
          // M is shifted by the delta's M as well, which matches GisPointsDelta3D.
          result.M = _ptg.M + _delta.M ;
          return result ;
        }

        /// <summary>
        /// Scales _ptg about _ref. A scale of 1 returns _ptg, 0 returns _ref, and negatives mirror
        /// through _ref. Example: _ref=(1,1), _ptg=(3,5), scale 2 gives (5,9).
        /// </summary>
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

        public static DRAROVEL_Point3D GisScalePoint3D (
          DRAROVEL_Point3D        _ref ,
          DRAROVEL_Point3D        _ptg ,
          double        _scale
        ) {
            DRAROVEL_Point3D result ;
          result.X = _ref.X + ( _ptg.X - _ref.X ) * _scale ;
          result.Y = _ref.Y + ( _ptg.Y - _ref.Y ) * _scale ;
          result.Z = _ref.Z + ( _ptg.Z - _ref.Z ) * _scale ;
          // M is taken from _ref unscaled, not from _ptg, so the result's measure always matches
          // the reference point.
          result.M = _ref.M                                ;
          return result ;
        }

        /// <summary>
        /// Rotates _ptg about _ref using the standard 2D rotation matrix on the offset from _ref.
        /// For an angle whose sine is 1 and cosine 0, _ref=(0,0) and _ptg=(1,0) give (0,1).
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
          // The midpoint is computed as min plus half the span.
          result.X = _extent.XMin + ( _extent.XMax - _extent.XMin ) / 2 ;
          result.Y = _extent.YMin + ( _extent.YMax - _extent.YMin ) / 2 ;
          return result ;
        }

        /// <summary>
        /// Maps a radian angle to one of eight 45-degree sectors centred on N, NE, E, SE, S, SW, W
        /// and NW. Example: -0.5 rad is about -28.6°, which wraps to 331.4° and gives "NW".
        /// </summary>
        public static string GisRadToCompass (
          double        _angle
        )
        { string result = null ;
            double angle;

            angle = Global.RadToDeg( _angle ) ;
            // Only one 360 is added, so an angle below -360° stays negative and falls into the
            // first branch as "N". Angles of 360° or more reach the last branch, also "N".
            if ( angle < 0 ) {
              angle = 360 + angle ;
            }

            if ( angle < 22.5 ) {
              result = new string( 'N', 1 ) ;
            }
            else if ( ( 22.5 <= angle )    &&
                      ( angle < 67.5 ) ) {
              // The "NE" label comes from GIS_INI_AXIS_ORDER_NE, so changing that constant changes
              // this output too.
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

            // Every finite angle matches a branch. A NaN angle fails every comparison and returns
            // null.
            return result ;
        }

        /// <summary>
        /// Returns a boxed default value for a field type. Unlisted types get whatever
        /// Global.NullVar returns.
        /// </summary>
        public static object GisDefaultField (
          DRAROVEL_FieldType         _type
        ) {
            // zero is a double, so both Float and Number receive a boxed double, not an integer.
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
        /// Uses LOCAL_FIELD_NAME as the prefix for the generated fallback name when the input is
        /// too mangled.
        /// </summary>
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
        /// Upper-cases the name and replaces with '_' every character above 127 or outside the
        /// allowed sets. The first character is checked only against "AZ"; later ones may also
        /// match GDF_RELDEFREC or '_'. If more than a quarter of the characters were replaced, the
        /// mangled text is dropped and a generated name is returned instead.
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

              // The division is floating point, so for a length of 5 the limit is 1.25. Example:
              // "ÄBCD" replaces one character, and since 1 > 1.0 is false it returns "_BCD".
              // "ÄÖCD" replaces two and falls back.
              if ( replaced > ( ( upperName != null ? upperName.Length : 0 ) / 4.0 ) ) {
                // The fallback is the template, an underscore and the tick count in hex. Calls
                // made at different times give different names for the same input, and calls
                // within the same tick give the same one.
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
              // The builder is released in finally, so it is freed even after either return
              // statement has run.
              obj = sb ;
              Global.FreeObject( ref obj ) ;
              sb = obj as System.Text.StringBuilder ;
            }
        }

        /// <summary>
        /// Removes one pair of enclosing square brackets. Empty names, and names that do not both
        /// start with '[' and end with ']', come back unchanged.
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

        /// <summary>
        /// Reports whether the metadata list exists without creating it, unlike GisMetadata.
        /// </summary>
        public static bool GisMetadataAssigned (
          )
          { bool result ;
            result = FMetadata
          != null;
            return result ;
          }

        #pragma warning restore 1591

        #endregion __Global

        /// <summary>
        /// Creates the shared metadata list on first use through a check-lock-check sequence, then
        /// returns the same instance to every later caller.
        /// </summary>
        public static LorlaRel.RTL.TStringList GisMetadata(
                )
                 { DRAROVEL_ThreadClass threadLock = null ;
                    object obj ;
                    LorlaRel.RTL.TStringList result
                       ;
                    // This unlocked fast path skips creating and locking a thread object once the
                    // list exists.
                    if ( FMetadata
                         == null ) {
                        threadLock =  new DRAROVEL_ThreadClass() ;
                        try {
                            threadLock.LockThread() ;
                            try {
                                // Checked again under the lock because another thread may have
                                // created the list between the first check and the lock.
                                if ( FMetadata
                                     == null ) {
                                    FMetadata =  new LorlaRel.RTL.TStringList() ;
                                }
              } finally {
                  threadLock.UnlockThread() ;
              }
              } finally {
                // The lock object is freed whether or not creation threw.
                obj = threadLock ;
                Global.FreeObject( ref obj ) ;
                threadLock = obj as DRAROVEL_ThreadClass ;
              }
         }
                    result =  FMetadata  ;
                    return result ;
                }

        public static string GisMetadataAsString (
          string        _name ,
          string        _default
        )
        {
            string result = _default ;
            string value ;

          // Looks the name up in the shared list, which is created here if needed.
          value    = GisMetadata().get_Values( _name ) ;

          // An empty stored value counts as missing, so an entry set to empty text cannot override
          // _default.
          if ( !Global.IsStringEmpty( value ) ) {
            result = value ;
          }

          return result ;
        }

        public static bool GisMetadataAsBoolean (
          string        _name ,
          bool        _default
        ) {
          string value ;
            bool result = _default ;
          // A missing or empty entry reaches ParamBoolean as "", and ParamBoolean then decides
          // whether _default applies.
          value      = GisMetadataAsString(
                                 _name ,
                                 "");
          result       = ParamBoolean( value ,
                                           _default
                                         ) ;
          return result ;
        }
    
            /// <summary>
            /// Holds null until GisProxySettings first runs; it is then shared by all callers.
            /// </summary>
            internal static DRAROVEL_ProxySettings FProxySettings;

            /// <summary>
            /// Font factory of the platform (the WinForms part sets it).
            /// </summary>
            /// <summary>
            /// Font factory of the platform (the WinForms part sets it).
            /// </summary>
            public static DRAROVEL_FontFactory FontHelper;

        /// <summary>
        /// 32-bit integer stored most significant byte first (SDTS binary 'B' subfields) at _offset.
        /// </summary>
        public static int GetInt32(byte[] _data, int _offset)
        {
            // Reads four bytes with the first as the high byte. Example: 01 02 03 04 gives
            // 0x01020304 = 16909060. A first byte of 0x80 or more shifts into the sign bit and
            // yields a negative int. _offset + 3 must lie inside _data.
            return (_data[_offset] << 24) | (_data[_offset + 1] << 16) | (_data[_offset + 2] << 8) | _data[_offset + 3];
        }

        /// <summary>
        /// Follows the same check-lock-check pattern as GisMetadata, creating the proxy settings
        /// once and returning that instance afterwards.
        /// </summary>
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

        public static int GisSystemCodePage (
          )
          { int result ;
            // The value is not cached here; each call goes to Global.GetACP again.
            result = Global.GetACP();
            return result ;
          }
    }
}
