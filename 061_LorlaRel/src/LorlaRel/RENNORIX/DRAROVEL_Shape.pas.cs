/*
 * Holds helper routines for the shape class: point-buffer edits, attribute joins, field
 * formatting, extent rebuilding, angle math, line simplification and spline smoothing. Each
 * routine takes a context struct by reference, so the caller and the helper share state such as
 * the shape being worked on, the result shape, scratch arrays and cursors, and that state survives
 * across calls. Coordinates are read and written directly in byte buffers: X and Y take two
 * doubles per point, Z and M one double per point, and part start entries are four-byte values
 * after a header in the part buffer. Loops run as a do-while over an inclusive range, guarded
 * first so an empty range runs zero times.
 */
using System.Runtime.InteropServices;
using System.IO.Compression;
using System;
using System.Data;

namespace LorlaRel.RENNORIX
{
  using LorlaRel.RENNORIX;
  using T2DPointArray   = System.Array;
  using T3DPointArray   = System.Array;
  using T2DBoundArray   = System.Array;

  /// <summary>
  ///   Internal implementation of DRAROVEL_ShapeAbstract. Do not use it outside of the
  ///   library.
  /// </summary>
  public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract
  {
    /// <summary>
    /// Closes the gap left by removing one point from a shape with only X and Y. Every point after
    /// the absolute index partoff + ipos moves one slot down and overwrites it. Example: numpoints
    /// 5, partoff 2 and ipos 1 remove index 3, so the point at index 4 is copied into slot 3. The
    /// stored point count is not changed here.
    /// </summary>
    internal static void deletePointShift( ref PartPointIteratorA ctx ) 
    {
      {
        // The count is read fresh so the shift covers every stored point up to the last one.
        ctx.numpoints = ctx.shape.GetNumPoints(  ) ;
        int _i ;
        DRAROVEL_Point _pt ;
        int _off ;
        int _off1;
        // This is an inclusive upper bound, raised by one below so the do-while stops after index
        // numpoints - 1. When the removed point was the last one, the guard fails and nothing
        // moves.
        int _stop = ctx.numpoints - 1;
         _i = ctx.partoff + ctx.ipos + 1;
        if ( _i <= _stop )
        {
          _stop++;
          do
          {
            // Each point takes 16 bytes, X then Y. Point i starts at i * 16 and its target slot,
            // one point earlier, at i * 16 - 16.
            _off = _i * 16 ;
            _off1 = _off - 16;
            _pt.X = ctx.shape.FPoints.ReadDouble (_off ) ;
            _off += 8;
            _pt.Y = ctx.shape.FPoints.ReadDouble (_off ) ;
            ctx.shape.FPoints.WriteDouble ( _off1 , _pt.X);
            _off1 += 8;
            ctx.shape.FPoints.WriteDouble ( _off1 , _pt.Y);
            _i++;
          }
          while ( _i != _stop );
        }
        // Parts after the removed point's part now start one point earlier. Each of their entries
        // in the part table (from byte 40, four bytes each) is passed to Dec. The removed point's
        // own part and the parts before it keep their start.
        _stop = ctx.maxpart ;
         _i = ctx._part + 1;
        if ( _i <= _stop )
        {
          _stop++;
          do
          {
            ctx.shape.FParts.Dec (  40 + _i * 4  ) ;
            _i ++ ;
          }
          while ( _i != _stop );
        };
      };
    }
    /// <summary>
    /// Does the same removal as deletePointShift, but also shifts the separate Z and M buffers when
    /// the shape's dimension has them, so the three buffers stay aligned by point index.
    /// </summary>
    internal static void deletePointShift3D( ref PartPointIteratorB ctx ) 
    {
      {
        ctx.numpoints = ctx.shape.GetNumPoints(  ) ;
        int _i ;
        DRAROVEL_Point _pt ;
        int _off ;
        int _off1;
        int _stop = ctx.numpoints - 1;
         _i = ctx.partoff + ctx.ipos + 1;
        if ( _i <= _stop )
        {
          _stop++;
          do
          {
            _off = _i * 16 ;
            _off1 = _off - 16;
            _pt.X = ctx.shape.FPoints.ReadDouble (_off ) ;
            _off += 8;
            _pt.Y = ctx.shape.FPoints.ReadDouble (_off ) ;
            ctx.shape.FPoints.WriteDouble ( _off1 , _pt.X);
            _off1 += 8;
            ctx.shape.FPoints.WriteDouble ( _off1 , _pt.Y);
            _i++;
          }
          while ( _i != _stop );
        }
        // Z values are stored one double per point, 8 bytes each, in FPointsZ, and move over the
        // same index range as X and Y.
        if ( ( 1 == 0 ) || ( ( ctx.shape.FDimension == DRAROVEL_DimensionType.XYZ ) || ( ctx.shape.FDimension == DRAROVEL_DimensionType.XYZM ) ) )
        {
          double _z;
          _stop = ctx.numpoints - 1;
           _i = ctx.partoff + ctx.ipos + 1;
          if ( _i <= _stop )
          {
            _stop++;
            do
            {
              _off = _i * 8 ;
              _z = ctx.shape.FPointsZ.ReadDouble (_off ) ;
              _off1 = _off - 8;
              ctx.shape.FPointsZ.WriteDouble ( _off1 , _z);
              _i++;
            }
            while ( _i != _stop );
          };
        }
        // M values use the same layout in FPointsM and move only for XYM and XYZM shapes.
        if ( ( 1 == 0 ) || ( ( ctx.shape.FDimension == DRAROVEL_DimensionType.XYM ) || ( ctx.shape.FDimension == DRAROVEL_DimensionType.XYZM ) ) )
        {
          double _m;
          _stop = ctx.numpoints - 1;
           _i = ctx.partoff + ctx.ipos + 1;
          if ( _i <= _stop )
          {
            _stop++;
            do
            {
              _off = _i * 8 ;
              _m = ctx.shape.FPointsM.ReadDouble (_off ) ;
              _off1 = _off - 8;
              ctx.shape.FPointsM.WriteDouble ( _off1 , _m );
              _i++;
            }
            while ( _i != _stop );
          };
        }
        {
          // Part starts are adjusted once, after all coordinate buffers have moved.
          _stop = ctx.maxpart ;
           _i = ctx._part + 1;
          if ( _i <= _stop )
          {
            _stop++;
            do
            {
              ctx.shape.FParts.Dec (  40 + _i * 4  ) ;
              _i ++ ;
            }
            while ( _i != _stop );
          };
        };
      };
    }
    /// <summary>
    /// Orders two join key values so that empty or null counts as smaller than any real value and
    /// equal to another empty or null, which makes rows without a key sort first. Example: null
    /// against 5 gives -1, 5 against null gives 1, null against empty gives 0. VarCompareInt is
    /// used only when both sides hold values.
    /// </summary>
    internal static int compareJoinValues( ref DataReaderContext ctx , object _v1 , object  _v2 ) 
    {
      int __Result = 0;
      if ( LorlaRel.RTL.__Global.VarIsEmpty(  _v1 ) || LorlaRel.RTL.__Global.VarIsNull(  _v1 ) )
      {
        if ( LorlaRel.RTL.__Global.VarIsEmpty(  _v2 ) || LorlaRel.RTL.__Global.VarIsNull(  _v2 ) )
        {
          __Result = 0 ;
        }
        else
        {
          __Result = -1 ;
        }
      }
      else
       if ( LorlaRel.RTL.__Global.VarIsEmpty(  _v2 ) || LorlaRel.RTL.__Global.VarIsNull(  _v2 ) )
      {
        if ( LorlaRel.RTL.__Global.VarIsEmpty(  _v1 ) || LorlaRel.RTL.__Global.VarIsNull(  _v1 ) )
        {
          __Result = 0 ;
        }
        else
        {
          __Result = 1 ;
        }
      }
      else
      {
        __Result = LorlaRel.RTL.__Global.VarCompareInt(  _v1 , _v2 ) ;
      }
      return __Result;
    }
    /// <summary>
    /// Positions the layer's join cursor for a new pass and reports whether it did so. The
    /// reset_count guard lets this run at most once per context; later calls return false without
    /// touching the cursor. With _first set, it first tries to keep the current source position: it
    /// reads the foreign key there into f_uid and clears Reset when that key is not greater than
    /// p_uid. Otherwise, or when _first is false, the cursor is rewound.
    /// </summary>
    internal static bool resetJoin( ref DataReaderContext ctx , bool _first ) 
    {
      int _i ;
      bool __Result = false;
      if ( ctx.reset_count > 0 )
      {
        return __Result;
      }
      ctx.reset_count = ctx.reset_count + 1;
      __Result = true;
      DRAROVEL_LayerVector _lv =  ctx.shape.Layer ;
      // A rewind is assumed to be needed until a kept position is proven below.
      _lv.JoinCursor.Reset = true ;
      int _cnt;
      if ( _first )
      {
        if ( _lv.JoinNET is IDataReader)
        {
          ctx.dr = (IDataReader)_lv.JoinNET ;
          _lv.JoinCursor.ForeignRowNET = null ;
          // The reader's schema table has one row per column. The row whose ColumnName matches
          // JoinForeign becomes the descriptor ConvertNETFieldCP uses to read the key; if no row
          // matches, ForeignRowNET stays null.
          _cnt = ctx.dr.GetSchemaTable(  ).Rows.Count - 1;
          _i = 0 ;
          if ( _i <= _cnt )
          {
            _cnt++;
            do
            {
              if ( ( ctx.dr.GetSchemaTable(  ).Rows[_i][ "ColumnName"   ] .ToString(  ) == _lv.JoinForeign ) )
              {
                _lv.JoinCursor.ForeignRowNET = ctx.dr.GetSchemaTable(  ).Rows[_i] ;
                break;
              }
              _i ++ ;
            }
            while ( _i != _cnt );
          };
          // This Read consumes a row. If the reader returns no row, beof keeps its old value and
          // Reset stays true.
          if ( ctx.dr.Read(  ) )
          {
            ctx.beof = false ;
            ctx.f_uid = __Global.ConvertNETFieldCP( ctx.dr , _lv.JoinCursor.ForeignRowNET , _lv.JoinCodePage ) ;
            // A foreign key at or below p_uid means the wanted row can still lie ahead, so the
            // cursor is kept. Example: f_uid 3 with p_uid 7 keeps it, while f_uid 9 forces the
            // rewind below.
            if ( compareJoinValues( ref ctx , ctx.f_uid , ctx.p_uid ) <= 0 )
            {
              _lv.JoinCursor.Reset = false ;
            }
          };
        }
        else
         if ( _lv.JoinNET is DataTable)
        {
          ctx.dt = (DataTable)_lv.JoinNET ;
          _lv.JoinCursor.ForeignColNET = ctx.dt.Columns[ _lv.JoinForeign ] ;
          // RowNET equal to the row count means the cursor is past the last row. In that case no
          // key is read and the rewind below runs.
          if ( _lv.JoinCursor.RowNET != ctx.dt.Rows.Count )
          {
            ctx.beof = false ;
            ctx.f_uid = __Global.ConvertNETFieldCP( ctx.dt.Rows[_lv.JoinCursor.RowNET] , _lv.JoinCursor.ForeignColNET , _lv.JoinCodePage ) ;
            if ( compareJoinValues( ref ctx , ctx.f_uid , ctx.p_uid ) <= 0 )
            {
              _lv.JoinCursor.Reset = false ;
            }
          }
        }
      };
      if ( _lv.JoinCursor.Reset )
      {
        // A data reader only moves forward, so this branch reads one more row and looks up the key
        // column again. This loop has no break, so the last matching schema row is the one kept.
        if ( _lv.JoinNET is IDataReader)
        {
          ctx.dr = (IDataReader)_lv.JoinNET ;
          ctx.dr.Read (  ) ;
          _cnt = ctx.dr.GetSchemaTable(  ).Rows.Count - 1;
          _i = 0 ;
          if ( _i <= _cnt )
          {
            _cnt++;
            do
            {
              if ( ( ctx.dr.GetSchemaTable(  ).Rows[_i][ "ColumnName"   ] .ToString(  ) == _lv.JoinForeign ) )
              {
                _lv.JoinCursor.ForeignRowNET = ctx.dr.GetSchemaTable(  ).Rows[_i] ;
              }
              _i ++ ;
            }
            while ( _i != _cnt );
          };
        }
        else
         if ( _lv.JoinNET is DataTable)
        {
          // A DataTable rewinds by setting the row index to 0 and refreshing the key column.
          ctx.dt = (DataTable)_lv.JoinNET ;
          _lv.JoinCursor.RowNET = 0 ;
          _lv.JoinCursor.ForeignColNET = ctx.dt.Columns[ _lv.JoinForeign ] ;
        }
        _lv.JoinCursor.Reset = false ;
        // Prev is cleared to unassigned so no key from an earlier pass carries over.
        _lv.JoinCursor.Prev = LorlaRel.RTL.__Global.Unassigned(  ) ;
      };
      return __Result;
    }
    /// <summary>
    /// Appends the value of the field named by lname to res, formatted by fmt. With no format,
    /// floating values are written with G15 (up to 15 significant digits, so 0.1 + 0.2 appears as
    /// 0.3), and every other type goes through VarToString. With a format, '%' is placed in front
    /// of fmt and used as a Format pattern for strings and numbers, while dates use fmt itself as a
    /// date pattern.
    /// </summary>
    internal static void appendFieldValue( ref FormatContext ctx ) 
    {
      object _value = ctx.shape.GetField (ctx.lname.ToString(  )  ) ;
      string _date;
      long _llvalue;
      string _fmt = ctx.fmt.ToString(  ) ;
      // Any exception from reading, converting or formatting is caught and dropped. Append runs
      // only after Format returns, so a failing value adds nothing to res and the caller carries
      // on.
      try
      {
        if ( LorlaRel.RTL.__Global.IsStringEmpty(  _fmt ) )
        {
          switch ( LorlaRel.RTL.__Global.VarTypeEx(  _value ) )
          {
            case LorlaRel.RTL.__Global.varSingle :
            case LorlaRel.RTL.__Global.varDouble :
              double _dd = LorlaRel.RTL.__Global.VarToDouble( _value);
              ctx.res.Append( _dd.ToString( "G15"  )  );
            break ;
            default :
              ctx.res.Append( LorlaRel.RTL.__Global.VarToString(  _value )) ;
            break ;
          }
        }
        else
        {
          // With a format given, types not listed here append nothing, and varString ignores the
          // format.
          switch ( LorlaRel.RTL.__Global.VarTypeEx(  _value ) )
          {
            case LorlaRel.RTL.__Global.varOleStr :

              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new Object[]{( _value as string  )  }  )  ) ;
              break ;
            case LorlaRel.RTL.__Global.varStrArg :
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new Object[]{( _value as string  )  }  )  ) ;
              break ;
            case LorlaRel.RTL.__Global.varDate :
              // Dates take fmt without the '%' prefix, as a pattern for DateTimeToString.
              _date = LorlaRel.RTL.__Global.DateTimeToString( _fmt ,LorlaRel.RTL.__Global.VarToDateTime( _value)) ;
              ctx.res.Append( _date  ) ;
              break ;
            case LorlaRel.RTL.__Global.varString :
              ctx.res.Append( LorlaRel.RTL.__Global.VarToString(  _value )) ;
              break ;
            case LorlaRel.RTL.__Global.varLongWord :
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{( uint)  _value}) ) ;
              break ;
            case LorlaRel.RTL.__Global.varDouble :
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{(  (double) _value) }) ) ;
              break ;
            case LorlaRel.RTL.__Global.varInt32 :
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{(  ((int) _value))}) ) ;
              break ;
            case LorlaRel.RTL.__Global.varUInt64 :
              // The unsigned 64-bit value is converted to long so Format gets the same argument
              // type as in the signed case.
              _llvalue = (long)LorlaRel.RTL.__Global.VarToUInt64( _value);
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{ _llvalue}) ) ;
              break ;
            case LorlaRel.RTL.__Global.varInt64 :
              _llvalue = LorlaRel.RTL.__Global.VarToInt64( _value);
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{ _llvalue}) ) ;
              break ;
            case LorlaRel.RTL.__Global.varSingle :
              ctx.res.Append(LorlaRel.RTL.__Global.Format( ( "%"  )   + ( _fmt  )  , new object[]{(  LorlaRel.RTL.__Global.VarToDouble( _value) ) }) ) ;
              break ;
            default :
              break ;
          }
        }
      }
      catch ( System.Exception _ )
      {
      }
    }
    /// <summary>
    /// The four extreme-point helpers read the segment's endpoint order from lrgx (for X) or lrgy
    /// (for Y). A code of 1 means p1 is the smaller end and p2 the larger; 2 means the reverse. Any
    /// other code returns a zero-filled point. Example: p1 (5, 0) and p2 (2, 1) with lrgx 2 make
    /// minXPoint return p2 and maxXPoint return p1.
    /// </summary>
    internal static DRAROVEL_Point minXPoint( ref SegmentContext ctx ) 
    {
      DRAROVEL_Point __Result = new DRAROVEL_Point();
      switch ( ctx.lrgx )
      {
        case 1 :
          __Result = ctx.p1 ;
          break ;
        case 2 :
          __Result = ctx.p2 ;
          break ;
        default :
          break ;
      }
      return __Result;
    }
    /// <summary>
    /// Mirrors minXPoint: lrgx 1 returns p2 and 2 returns p1.
    /// </summary>
    internal static DRAROVEL_Point maxXPoint( ref SegmentContext ctx ) 
    {
      DRAROVEL_Point __Result = new DRAROVEL_Point();
      switch ( ctx.lrgx )
      {
        case 1 :
          __Result = ctx.p2 ;
          break ;
        case 2 :
          __Result = ctx.p1 ;
          break ;
        default :
          break ;
      }
      return __Result;
    }
    /// <summary>
    /// Uses the same rule as minXPoint but keyed on lrgy, for the Y direction.
    /// </summary>
    internal static DRAROVEL_Point minYPoint( ref SegmentContext ctx ) 
    {
      DRAROVEL_Point __Result = new DRAROVEL_Point();
      switch ( ctx.lrgy )
      {
        case 1 :
          __Result = ctx.p1 ;
          break ;
        case 2 :
          __Result = ctx.p2 ;
          break ;
        default :
          break ;
      }
      return __Result;
    }
    /// <summary>
    /// Mirrors minYPoint on lrgy: 1 returns p2 and 2 returns p1.
    /// </summary>
    internal static DRAROVEL_Point maxYPoint( ref SegmentContext ctx ) 
    {
      DRAROVEL_Point __Result = new DRAROVEL_Point();
      switch ( ctx.lrgy )
      {
        case 1 :
          __Result = ctx.p2 ;
          break ;
        case 2 :
          __Result = ctx.p1 ;
          break ;
        default :
          break ;
      }
      return __Result;
    }
    /// <summary>
    /// Rebuilds the shape's extent by walking every point of every part through GetPoint3D. The
    /// first point seeds the X, Y, Z and M ranges, and each later point widens them. X and Y bounds
    /// are written both to ext and to the first four doubles of the part buffer, as XMin, YMin,
    /// XMax, YMax at bytes 0, 8, 16 and 24. A shape with no points leaves all of these untouched.
    /// </summary>
    internal static void recalculateExtent3D( ref ExtentContext ctx ) 
    {
      {
        int _j ;
        int _i ;
        DRAROVEL_Point3D _p3d ;
        {
          int _stop = ctx.shape.GetNumParts(  ) - 1;
           _i = 0;
          if ( _i <= _stop )
          {
            _stop++;
            do
            {
              {
                int _stop2 = ctx.shape.GetPartSize( _i ) - 1;
                 _j = 0;
                if ( _j <= _stop2 )
                {
                  _stop2++;
                  do
                  {
                    _p3d = ctx.shape.GetPoint3D( _i , _j ) ;
                    // Seeding from the first point keeps every bound equal to a real coordinate
                    // rather than to a fixed extreme.
                    if ( ( _i == 0 ) && ( _j == 0 ) )
                    {
                      ctx.ext.XMin = _p3d.X ;
                      ctx.ext.XMax = _p3d.X ;
                      ctx.ext.YMin = _p3d.Y ;
                      ctx.ext.YMax = _p3d.Y ;
                      ctx.shape.FParts.WriteDouble (  0 , ctx.ext.XMin ) ;
                      ctx.shape.FParts.WriteDouble (  8 , ctx.ext.YMin ) ;
                      ctx.shape.FParts.WriteDouble (  16 , ctx.ext.XMax ) ;
                      ctx.shape.FParts.WriteDouble (  24 , ctx.ext.YMax ) ;
                      ctx.shape.FPointsZMin = _p3d.Z ;
                      ctx.shape.FPointsZMax = _p3d.Z ;
                      {
                        {
                          // A NaN M cannot seed the range, so the range becomes 0 to 0 and later
                          // real M values widen it from 0. Example: M values NaN, 5, 7 give MMin 0
                          // and MMax 7.
                          Boolean _mIsNan = LorlaRel.RTL.__Global.IsNan( _p3d.M );
                          if ( ! _mIsNan )
                          {
                            ctx.shape.FPointsMMin = _p3d.M ;
                            ctx.shape.FPointsMMax = _p3d.M ;
                          }
                          else
                          {
                            ctx.shape.FPointsMMin = 0.0 ;
                            ctx.shape.FPointsMMax = 0.0 ;
                          }
                        };
                      };
                    }
                    // The else-if is enough because the range is seeded from the first point, so a
                    // value below the minimum cannot also be above the maximum.
                    if ( _p3d.X < ctx.ext.XMin )
                    {
                      ctx.ext.XMin = _p3d.X ;
                      ctx.shape.FParts.WriteDouble (  0 , ctx.ext.XMin ) ;
                    }
                    else
                     if ( _p3d.X > ctx.ext.XMax )
                    {
                      ctx.ext.XMax = _p3d.X ;
                      ctx.shape.FParts.WriteDouble (  16 , ctx.ext.XMax ) ;
                    }
                    if ( _p3d.Y < ctx.ext.YMin )
                    {
                      ctx.ext.YMin = _p3d.Y ;
                      ctx.shape.FParts.WriteDouble (  8 , ctx.ext.YMin ) ;
                    }
                    else
                     if ( _p3d.Y > ctx.ext.YMax )
                    {
                      ctx.ext.YMax = _p3d.Y ;
                      ctx.shape.FParts.WriteDouble (  24 , ctx.ext.YMax ) ;
                    }
                    if ( _p3d.Z < ctx.shape.FPointsZMin )
                    {
                      ctx.shape.FPointsZMin = _p3d.Z ;
                    }
                    else
                     if ( _p3d.Z > ctx.shape.FPointsZMax )
                    {
                      ctx.shape.FPointsZMax = _p3d.Z ;
                    }
                    {
                      {
                        // NaN M values are skipped, so they never move the M range.
                        Boolean _mIsNan = LorlaRel.RTL.__Global.IsNan( _p3d.M );
                        if ( ! _mIsNan )
                        {
                          if ( _p3d.M < ctx.shape.FPointsMMin )
                          {
                            ctx.shape.FPointsMMin = _p3d.M ;
                          }
                          else
                           if ( _p3d.M > ctx.shape.FPointsMMax )
                          {
                            ctx.shape.FPointsMMax = _p3d.M ;
                          }
                        }
                      };
                    };
                     _j ++ ;
                  }
                  while( _j != _stop2 );
                };
              };
               _i ++ ;
            }
            while( _i != _stop );
          };
        };
      };
    }
    /// <summary>
    /// Wraps an angle in radians into the range (-PI, PI] by adding or subtracting 2 PI until it
    /// fits. Example: 4 PI becomes 2 PI on the first pass and 0 on the second. -PI itself becomes
    /// PI because the lower end of the range is open.
    /// </summary>
    internal static double normalizeAngle(double _angle ) 
    {
      double __Result = 0;
      bool stop = false ;
      do
      {
        if ( _angle <= -System.Math.PI )
        {
          _angle = _angle + System.Math.PI * 2 ;
        }
        if ( _angle > System.Math.PI )
        {
          _angle = _angle - System.Math.PI * 2 ;
        }
        stop = ( _angle > -System.Math.PI ) && ( _angle <= System.Math.PI ) ;
      }
      while ( ! stop );
      __Result = _angle;
      return __Result;
    }
    /// <summary>
    /// Returns the angle of the vector (dx, dy) in (-PI, PI]. It takes the arctangent of |dy / dx|
    /// and picks the quadrant from the signs. A dx of 0 gives PI/2 for dy &gt;= 0 and -PI/2
    /// otherwise. Example: dx -1, dy 1 gives _atan PI/4 and a result of PI - PI/4 = 3 PI/4. dx -1,
    /// dy 0 gives -PI, which normalizeAngle turns into PI.
    /// </summary>
    internal double arcTan2( double _dy , double _dx ) 
    {
      double __Result = 0;
      double _atan ;
      {
        if ( _dx == 0.0 )
        {
          if ( _dy >= 0 )
          {
            __Result = ( + System.Math.PI * 2 ) / 4 ;
          }
          else
          {
            __Result = ( - System.Math.PI * 2 ) / 4 ;
          }
        }
        else
        {
          // Using the absolute ratio keeps _atan in [0, PI/2), so the branches below only have to
          // place it in the right quadrant.
          _atan = LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Abs( _dy / _dx ) );
          if ( _dx > 0 )
          {
            if ( _dy > 0 )
            {
              __Result = _atan ;
            }
            else
            {
              // This branch covers dx > 0 with dy <= 0, where the angle is -_atan; dy of 0 lands
              // here and gives 0.
              __Result = normalizeAngle(  - _atan ) ;
            }
          }
          else
          {
            if ( _dy > 0 )
            {
              __Result = normalizeAngle(  System.Math.PI  - _atan ) ;
            }
            else
            {
              __Result = normalizeAngle(  - System.Math.PI  + _atan ) ;
            }
          }
        }
      };
      return __Result;
    }
    /// <summary>
    /// Returns true when CompareText returns 0 for the name held in the context and the given name.
    /// </summary>
    internal static bool isSameName( ref FieldNameContext ctx , string _name ) 
    {
      bool __Result = 0 == LorlaRel.RTL.__Global.CompareText( ctx._name , _name );
      return __Result;
    }
    /// <summary>
    /// Applies the same test as isSameName to the name held in a parameter-name context.
    /// </summary>
    internal static bool isSameName2( ref ParamNameContext ctx , string _name ) 
    {
      bool __Result = 0 == LorlaRel.RTL.__Global.CompareText( ctx._name , _name );
      return __Result;
    }
    /// <summary>
    /// Tests the shape against its own extent rectangle. A temporary one-part polygon is built from
    /// the corners XMin/YMin, XMin/YMax, XMax/YMax and XMax/YMin, then Relate is called with
    /// pattern "T" against ctx.shape, and its result is returned. Both temporary objects are
    /// disposed in finally blocks, so they are released even when Relate throws.
    /// </summary>
    internal static bool isExtentRelated( ref ShapeExtentContext ctx ) 
    {
      DRAROVEL_Topology top ;
      DRAROVEL_Shape shp = new DRAROVEL_ShapePolygon(  );
      bool __Result;
      try
      {
        shp.AddPart(  ) ;
        shp.AddPoint( __Global.GisPoint( ctx._extent.XMin , ctx._extent.YMin ) );
        shp.AddPoint( __Global.GisPoint( ctx._extent.XMin , ctx._extent.YMax ) );
        shp.AddPoint( __Global.GisPoint( ctx._extent.XMax , ctx._extent.YMax ) );
        shp.AddPoint( __Global.GisPoint( ctx._extent.XMax , ctx._extent.YMin ) );
        top = new DRAROVEL_Topology(  );
        try
        {
          __Result = top.Relate( shp , ctx.shape , "T" ) ;
        }
        finally
        {
          top.Dispose(  ) ;
        };
      }
      finally
      {
        shp.Dispose(  ) ;
      };
      return __Result;
    }
    /// <summary>
    /// These vector helpers treat a point as a vector from the origin. The squared forms avoid a
    /// square root, which is why tolerances are compared as squares.
    /// </summary>
    internal static double dot( ref SimplifyContext ctx , DRAROVEL_Point  _p ,DRAROVEL_Point  _q) 
    {
      double __Result = _p.X * _q.X + _p.Y * _q.Y;
      return __Result;
    }
    internal static double dot3D( ref SimplifyContext ctx , DRAROVEL_Point3D  _p ,DRAROVEL_Point3D  _q) 
    {
      double __Result = _p.X * _q.X + _p.Y * _q.Y + _p.Z * _q.Z;
      return __Result;
    }
    internal static double norm2( ref SimplifyContext ctx , DRAROVEL_Point _p) 
    {
      double __Result = dot( ref ctx , _p , _p );
      return __Result;
    }
    internal static double norm2_3D( ref SimplifyContext ctx , DRAROVEL_Point3D _p) 
    {
      double __Result = dot3D( ref ctx , _p , _p );
      return __Result;
    }
    internal static double norm( ref SimplifyContext ctx , DRAROVEL_Point _p) 
    {
      double __Result = LorlaRel.RTL.__Global.Sqrt( norm2( ref ctx , _p ) );
      return __Result;
    }
    internal static double norm3D( ref SimplifyContext ctx , DRAROVEL_Point3D _p) 
    {
      double __Result = LorlaRel.RTL.__Global.Sqrt( norm2_3D( ref ctx , _p ) );
      return __Result;
    }
    /// <summary>
    /// Returns the squared distance between two points, the form that the simplification compares
    /// against tol2. Example: (0,0) and (3,4) give 25.
    /// </summary>
    internal static double distance2( ref SimplifyContext ctx , DRAROVEL_Point  _p ,DRAROVEL_Point  _q) 
    {
      double __Result = norm2( ref ctx , __Global.GisPointsDelta( _p , _q ) );
      return __Result;
    }
    internal static double distance2_3D( ref SimplifyContext ctx , DRAROVEL_Point3D  _p ,DRAROVEL_Point3D  _q) 
    {
      double __Result = norm2_3D( ref ctx , __Global.GisPointsDelta3D( _p , _q ) );
      return __Result;
    }
    /// <summary>
    /// Returns the true distance, the square root of the squared form; (0,0) to (3,4) gives 5.
    /// </summary>
    internal static double distance( ref SimplifyContext ctx , DRAROVEL_Point  _p ,DRAROVEL_Point  _q) 
    {
      double __Result = norm( ref ctx , __Global.GisPointsDelta( _p , _q ) );
      return __Result;
    }
    internal static double distance3D( ref SimplifyContext ctx , DRAROVEL_Point3D  _p ,DRAROVEL_Point3D  _q) 
    {
      double __Result = norm3D( ref ctx , __Global.GisPointsDelta3D( _p , _q ) );
      return __Result;
    }
    /// <summary>
    /// Multiplies each coordinate by _v, so a factor of 0 gives the origin.
    /// </summary>
    internal static DRAROVEL_Point scalePoint( ref SimplifyContext ctx , DRAROVEL_Point _p ,double  _v) 
    {
      DRAROVEL_Point __Result = new DRAROVEL_Point();
      {
        __Result.X = _p.X * _v;
        __Result.Y = _p.Y * _v;
      };
      return __Result;
    }
    internal static DRAROVEL_Point3D scalePoint3D( ref SimplifyContext ctx , DRAROVEL_Point3D _p ,double  _v) 
    {
      DRAROVEL_Point3D __Result = new DRAROVEL_Point3D();
      {
        __Result.X = _p.X * _v;
        __Result.Y = _p.Y * _v;
        __Result.Z = _p.Z * _v;
      };
      return __Result;
    }
    /// <summary>
    /// Runs one Douglas-Peucker step on vt[_b.._e]. It finds the interior point farthest, by
    /// squared distance, from the segment vt[_b] to vt[_e]. If that distance exceeds tol2, it marks
    /// the point in mk and recurses on both halves. A range with no interior point returns at once.
    /// Only points whose mk entry is set survive in simplifyPart.
    /// </summary>
    internal static void simplifyDP( ref SimplifyContext ctx , int _b ,int  _e) 
    {
      if ( _e <= _b + 1 )
      {
        return;
      }
      int _i ;
      int _id = _b;
      double _d = 0.0;
      {
        DRAROVEL_Line _ln ;
        _ln.A = ctx.vt[ _b ] ;
        _ln.B = ctx.vt[ _e ] ;
        {
          // _u is the segment direction and _t its squared length. A point's projection parameter
          // is _n / _t, where 0 is at A and 1 is at B.
          DRAROVEL_Point _u = __Global.GisPointsDelta( _ln.B , _ln.A );
          double _t = dot( ref ctx , _u , _u );
          DRAROVEL_Point _w , _ls ;
          double _g , _n, _h ;
          {
            int _stop = _e - 1;
             _i = _b + 1;
            if ( _i <= _stop )
            {
              _stop++;
              do
              {
                _w = __Global.GisPointsDelta( ctx.vt[_i] , _ln.A );
                _n = dot( ref ctx , _w , _u );
                // A projection before A or past B is measured to the nearer endpoint instead of
                // the infinite line. A zero-length segment has _t and _n both 0, so every point is
                // measured to A.
                if ( _n <= 0 )
                {
                  _h = distance2( ref ctx , ctx.vt[_i] , _ln.A );
                }
                else
                 if ( _t <= _n )
                {
                  _h = distance2( ref ctx , ctx.vt[_i] , _ln.B );
                }
                else
                {
                  // An interior projection is measured to the foot point A + g * u. Example: A
                  // (0,0), B (10,0) and point (5,3) give u (10,0), t 100, n 50, g 0.5, foot (5,0)
                  // and squared distance 9. That point is marked when tol2 is below 9, for
                  // instance 4 for a tolerance of 2.
                  _g = _n / _t;
                  _ls = __Global.GisMovePoint( _ln.A , __Global.GisScalePoint( __Global.GisPoint ( 0 , 0), _u , _g ) );
                  _h = distance2( ref ctx , ctx.vt[_i] , _ls );
                }
                // The strict comparison keeps the first of several equally far points, and a
                // distance of 0 never selects a point.
                if ( _h <= _d )
                {
                }
                else
                {
                  _id = _i ;
                  _d = _h ;
                }
                 _i ++ ;
              }
              while( _i != _stop );
            };
          };
        };
      };
      // The split point is marked before the recursion, so both halves share it as an endpoint.
      if ( _d > ctx.tol2 )
      {
        ctx.mk[_id] = 1 ;
        simplifyDP( ref ctx , _b , _id ) ;
        simplifyDP( ref ctx , _id , _e ) ;
      }
    }
    /// <summary>
    /// Runs the same algorithm as simplifyDP on vt_3d, measuring distance with X, Y and Z. It still
    /// compares against ctx.tol2 and writes its marks into the same mk array.
    /// </summary>
    internal static void simplifyDP3D( ref SimplifyContext ctx , int _b ,int  _e) 
    {
      if ( _e <= _b + 1 )
      {
        return;
      }
      int _i ;
      int _id = _b;
      double _d = 0.0;
      {
        DRAROVEL_Line3D _ln ;
        _ln.A = ctx.vt_3d[_b] ;
        _ln.B = ctx.vt_3d[_e] ;
        {
          DRAROVEL_Point3D _u = __Global.GisPointsDelta3D( _ln.B , _ln.A );
          double _t = dot3D( ref ctx , _u , _u );
          DRAROVEL_Point3D _w , _ls ;
          double _g , _n, _h ;
          {
            int _stop = _e - 1;
             _i = _b + 1;
            if ( _i <= _stop )
            {
              _stop++;
              do
              {
                _w = __Global.GisPointsDelta3D( ctx.vt_3d[_i] , _ln.A );
                _n = dot3D( ref ctx , _w , _u );
                if ( _n <= 0 )
                {
                  _h = distance2_3D( ref ctx , ctx.vt_3d[_i] , _ln.A );
                }
                else
                 if ( _t <= _n )
                {
                  _h = distance2_3D( ref ctx , ctx.vt_3d[_i] , _ln.B );
                }
                else
                {
                  _g = _n / _t;
                  _ls = __Global.GisMovePoint3D( _ln.A , __Global.GisScalePoint3D( __Global.GisPoint3D ( 0 , 0, 0 ), _u , _g ) );
                  _h = distance2_3D( ref ctx , ctx.vt_3d[_i] , _ls );
                }
                if ( _h <= _d )
                {
                }
                else
                {
                  _id = _i ;
                  _d = _h ;
                }
                 _i ++ ;
              }
              while( _i != _stop );
            };
          };
        };
      };
      if ( _d > ctx.tol2 )
      {
        ctx.mk[_id] = 1 ;
        simplifyDP3D( ref ctx , _b , _id ) ;
        simplifyDP3D( ref ctx , _id , _e ) ;
      }
    }
    /// <summary>
    /// Simplifies one part into ctx.res in two passes. The first pass drops each point closer than
    /// tol2 (a squared distance) to the last kept point, keeps the first and last points, and packs
    /// the survivors into vt. The second runs simplifyDP over vt with both ends marked, then
    /// appends the marked points in order. vt and mk are scratch buffers held in the context and
    /// reused across parts.
    /// </summary>
    internal static void simplifyPart( ref SimplifyContext ctx ,int  _part ) 
    {
      int _j, _k, _q ;
      int _stop = ctx.shape.GetPartSize( _part ) ;
      // An empty part adds nothing.
      if ( _stop <= 0 )
      {
        return;
      }
      DRAROVEL_Point _p ;
      {
        int _max ;
        if ( ctx.vt != null ) 
        {
          // The buffers only grow, to at least the part's point count, so a smaller part after a
          // larger one needs no reallocation.
          _max = LorlaRel.RTL.__Global.Max( ctx.vt.Length, _stop) ;
          Array.Resize( ref ctx.vt, _max ) ;
        }
        else
        {
          Array.Resize( ref ctx.vt,  _stop) ;
        }
      };
      {
        int _max ;
        if ( ctx.mk != null ) 
        {
          _max = LorlaRel.RTL.__Global.Max( ctx.mk.Length, _stop) ;
          Array.Resize( ref ctx.mk, _max ) ;
        }
        else
        {
          Array.Resize( ref ctx.mk,  _stop) ;
        }
      };
      {
        ref DRAROVEL_Point _firstPt = ref ctx.vt[0];
        _firstPt = ctx.shape.GetPoint( _part , 0 );
      };
      // _k counts the points packed into vt. _j is the source index of the last kept point, so
      // each new point is measured against that point, not against its direct neighbour.
      _k = 1;
      _j = 0;
      {
        int _stop0 = _stop - 1;
         _q = 1;
        if ( _q <= _stop0 )
        {
          _stop0++;
          do
          {
            _p = ctx.shape.GetPoint( _part , _q ) ;
            // Example with tol2 1: for points (0,0), (0.5,0), (3,0), the first is kept, (0.5,0) is
            // dropped at squared distance 0.25 and (3,0) is kept at 9.
            if ( distance2( ref ctx , _p , ctx.shape.GetPoint( _part , _j ) ) < ctx.tol2 )
            {
            }
            else
            {
              ctx.vt[_k] = _p ;
              _j = _q ;
              _k ++ ;
            }
             _q ++ ;
          }
          while( _q != _stop0 );
        };
      };
      // If the final source point was dropped as too close, it is appended anyway so the part
      // keeps its end. _k cannot exceed the part size here, because this runs only when the last
      // point was not already packed.
      if ( _j < _stop - 1 )
      {
        ref DRAROVEL_Point _lastPt = ref ctx.vt[_k];
        _lastPt = ctx.shape.GetPoint( _part , _stop - 1 );
        _k ++ ;
      }
      // Both endpoints are marked, so the output holds at least the first and last packed points.
      // A one-point part gives _k 1, marks index 0 twice and outputs that single point.
      ctx.mk[0] = 1 ;
      ctx.mk[_k-1] = 1 ;
      simplifyDP( ref ctx , 0 , _k - 1 ) ;
      {
        int _stop0 = _k - 1;
         _q = 0;
        if ( _q <= _stop0 )
        {
          _stop0++;
          do
          {
            if ( ctx.mk[_q] != 0 )
            {
              ctx.res.AddPoint( ctx.vt[_q] ) ;
            }
             _q ++ ;
          }
          while( _q != _stop0 );
        };
      };
    }
    /// <summary>
    /// Works as the 3D counterpart of simplifyPart, using vt_3d and GetPoint3D. Its near-point
    /// filter squares ctx._tolerance itself instead of reading tol2, while the recursion uses tol2.
    /// </summary>
    internal static void simplifyPart3D( ref SimplifyContext ctx ,int  _part ) 
    {
      int _j, _k, _q ;
      int _stop = ctx.shape.GetPartSize( _part ) ;
      if ( _stop <= 0 )
      {
        return;
      }
      double _tolerance = ctx._tolerance * ctx._tolerance;
      DRAROVEL_Point3D _p ;
      {
        int _max ;
        if ( ctx.vt != null ) 
        {
          _max = LorlaRel.RTL.__Global.Max( ctx.vt.Length, _stop) ;
          Array.Resize( ref ctx.vt_3d, _max ) ;
        }
        else
        {
          Array.Resize( ref ctx.vt_3d,  _stop) ;
        }
      };
      {
        int _max ;
        if ( ctx.mk != null ) 
        {
          _max = LorlaRel.RTL.__Global.Max( ctx.mk.Length, _stop) ;
          Array.Resize( ref ctx.mk, _max ) ;
        }
        else
        {
          Array.Resize( ref ctx.mk,  _stop) ;
        }
      };
      {
        ref DRAROVEL_Point3D _firstPt = ref ctx.vt_3d[0];
        _firstPt = ctx.shape.GetPoint3D( _part , 0 );
      };
      _k = 1;
      _j = 0;
      {
        int _stop0 = _stop - 1;
         _q = 1;
        if ( _q <= _stop0 )
        {
          _stop0++;
          do
          {
            _p = ctx.shape.GetPoint3D( _part , _q ) ;
            if ( distance2_3D( ref ctx , _p , ctx.shape.GetPoint3D( _part , _j ) ) < _tolerance )
            {
            }
            else
            {
              ctx.vt_3d[_k] = _p ;
              _j = _q ;
              _k ++ ;
            }
             _q ++ ;
          }
          while( _q != _stop0 );
        };
      };
      if ( _j < _stop - 1 )
      {
        ref DRAROVEL_Point3D _lastPt = ref ctx.vt_3d[_k];
        _lastPt = ctx.shape.GetPoint3D( _part , _stop - 1 );
        _k ++ ;
      }
      ctx.mk[0] = 1 ;
      ctx.mk[_k-1] = 1 ;
      simplifyDP3D( ref ctx , 0 , _k - 1 ) ;
      {
        int _stop0 = _k - 1;
         _q = 0;
        if ( _q <= _stop0 )
        {
          _stop0++;
          do
          {
            if ( ctx.mk[_q] != 0 )
            {
              ctx.res.AddPoint3D( ctx.vt_3d[_q] ) ;
            }
             _q ++ ;
          }
          while( _q != _stop0 );
        };
      };
    }
    /// <summary>
    /// Copies the first siz - _max + 1 points of the part, unchanged, into a new part of res. Arcs
    /// copy all siz points; other types copy siz - 1 and leave out the last point. Example: siz 5
    /// on a polygon copies indices 0 to 3. siz comes from the context, not from the shape.
    /// </summary>
    internal static void copyPart( ref ReprojectContext ctx ,int  _part ) 
    {
      int _i ;
      int _max ;
      if ( ctx.shape.ShapeType == DRAROVEL_ShapeType.Arc )
      {
        _max = 1;
      }
      else
      {
        _max = 2;
      }
      ctx.res.AddPart(  ) ;
      int _stop = ctx.siz - _max;
       _i = 0;
      if ( _i <= _stop )
      {
        _stop++;
        do
        {
          ctx.res.AddPoint( ctx.shape.GetPoint( _part , _i ) ) ;
           _i ++ ;
        }
        while( _i != _stop );
      };
    }
    /// <summary>
    /// Emits one spline span from the control points p0 to p3. It first adds p1 itself, then up to
    /// f samples at equal steps d = (max weight - min weight) / f1, counted from the minimum
    /// weight. A sample is added only when ctmAddPoint returns true and the sample differs from the
    /// last point added, which is tracked in pt. Example: weights 0 to 1 with f1 4 and f 3 give
    /// samples at 0.25, 0.5 and 0.75.
    /// </summary>
    internal static void addSplineSegment( ref ReprojectContext ctx ) 
    {
      int _i;
      int _stop;

      ctx.crs.ctmSetPoints( ctx.p0 , ctx.p1 , ctx.p2 , ctx.p3 ) ;
      ctx.pt = ctx.p1 ;
      ctx.res.AddPoint3D( ctx.p1 ) ;
      ctx.d = ( ctx.crs.ctmGetMaxWeight(  ) - ctx.crs.ctmGetMinWeight(  ) ) / ctx.f1 ;
      {
         _stop = ctx.f;
         _i = 1;
        if ( _i <= _stop )
        {
          _stop++;
          do
          {
            if ( ctx.crs.ctmAddPoint(  ) )
            {
              ctx.pi = ctx.crs.ctmGetPoint( ctx.crs.ctmGetMinWeight(  ) + _i * ctx.d ) ;
              if ( ! __Global.GisIsSamePoint3D( ctx.pi , ctx.pt ) )
              {
                ctx.res.AddPoint3D( ctx.pi ) ;
                ctx.pt = ctx.pi ;
              }
            }
             _i ++ ;
          }
          while( _i != _stop );
        };
      };
    }
    /// <summary>
    /// Advances _i to the next point of the part that differs from the current point pc, makes that
    /// point the new pc and returns it, so runs of repeated points are skipped. In a closed part
    /// the index wraps from siz to 0. In an open part, reaching siz stops the search and returns pc
    /// unchanged, with _i left at siz.
    /// </summary>
    internal static DRAROVEL_Point3D nextPoint( ref ReprojectContext ctx , int _part , ref int _i ) 
    {
      DRAROVEL_Point3D __Result = new DRAROVEL_Point3D();
      DRAROVEL_Point3D _p = ctx.pc ;
      for ( ; ;  )
      {
        _i = _i + 1;
        if ( _i >= ctx.siz )
        {
          if ( ctx.cls )
          {
            _i = 0 ;
          }
          else
          {
            break;
          }
        }
        _p = ctx.shape.GetPoint3D( _part , _i ) ;
        if ( __Global.GisIsSamePoint3D( ctx.pc , _p ) )
        {
        }
        else
        {
          ctx.pc = _p ;
          break;
        }
      }
      __Result = ctx.pc;
      return __Result;
    }
    /// <summary>
    /// Smooths a closed ring into a new part of res by sliding a four-point window along it and
    /// calling addSplineSegment for each span. The window starts with p0 at point siz - 2, the
    /// point before the closing one, so the first span from point 0 has its real predecessor. p1 to
    /// p3 come from nextPoint, which skips repeats and wraps past the end.
    /// </summary>
    internal static void smoothClosedPart( ref ReprojectContext ctx ,int  _part ) 
    {
      ctx.cls = true;
      ctx.res.AddPart(  ) ;
      // pc also seeds the repeat check, so a point 0 equal to point siz - 2 is skipped.
      ctx.pc = ctx.shape.GetPoint3D( _part , ctx.siz - 2 ) ;
      ctx.p0 = ctx.pc ;
      int _i = -1;
      ctx.p1 = nextPoint( ref ctx , _part , ref _i ) ;
      ctx.p2 = nextPoint( ref ctx , _part , ref _i ) ;
      ctx.p3 = nextPoint( ref ctx , _part , ref _i ) ;
      addSplineSegment( ref ctx ) ;
      // Each pass shifts the window forward by one distinct point and runs while _i is below siz -
      // 1. One more span is emitted after the loop, using points wrapped from the start.
      while ( _i < ctx.siz - 1 )
      {
        ctx.p0 = ctx.p1 ;
        ctx.p1 = ctx.p2 ;
        ctx.p2 = ctx.p3 ;
        ctx.p3 = nextPoint( ref ctx , _part , ref _i ) ;
        addSplineSegment( ref ctx ) ;
      }
      ctx.p0 = ctx.p1 ;
      ctx.p1 = ctx.p2 ;
      ctx.p2 = ctx.p3 ;
      ctx.p3 = nextPoint( ref ctx , _part , ref _i ) ;
      addSplineSegment( ref ctx ) ;
      // Arc output also gets the final p2 explicitly, since addSplineSegment emits only a span's
      // start and its interior samples.
      if ( ctx.shape.ShapeType == DRAROVEL_ShapeType.Arc )
      {
        ctx.res.AddPoint3D( ctx.p2 ) ;
      }
    }
    /// <summary>
    /// Smooths an open line into a new part of res with the same sliding window. Because there are
    /// no neighbours past the ends, it builds them by reflection: the first p0 is p2 mirrored about
    /// p1, and the last p3 is p1 mirrored about p2.
    /// </summary>
    internal static void smoothOpenPart( ref ReprojectContext ctx ,int  _part ) 
    {
      ctx.cls = false;
      ctx.res.AddPart(  ) ;
      // pc starts at the last point only to seed the repeat check for point 0. The p0 taken from
      // it is replaced by the reflected point before the first span.
      ctx.pc = ctx.shape.GetPoint3D( _part , ctx.siz - 1 ) ;
      ctx.p0 = ctx.pc ;
      int _i = -1;
      ctx.p1 = nextPoint( ref ctx , _part , ref _i ) ;
      ctx.p2 = nextPoint( ref ctx , _part , ref _i ) ;
      ctx.p3 = nextPoint( ref ctx , _part , ref _i ) ;
      // pt is the step from p1 to p2, and p0 = p1 - pt. Example: p1 (0,0,0) and p2 (1,0,0) give p0
      // (-1,0,0).
      ctx.pt = __Global.GisPoint3D( ctx.p2.X-ctx.p1.X , ctx.p2.Y-ctx.p1.Y , ctx.p2.Z-ctx.p1.Z ) ;
      ctx.p0 = __Global.GisPoint3D( ctx.p1.X-ctx.pt.X , ctx.p1.Y-ctx.pt.Y , ctx.p1.Z-ctx.pt.Z ) ;
      addSplineSegment( ref ctx ) ;
      while ( _i < ctx.siz - 1 )
      {
        ctx.p0 = ctx.p1 ;
        ctx.p1 = ctx.p2 ;
        ctx.p2 = ctx.p3 ;
        ctx.p3 = nextPoint( ref ctx , _part , ref _i ) ;
        addSplineSegment( ref ctx ) ;
      }
      ctx.p0 = ctx.p1 ;
      ctx.p1 = ctx.p2 ;
      ctx.p2 = ctx.p3 ;
      // Here pt is the step from p2 back to p1, so p3 = p2 - pt = 2 * p2 - p1. Example: p1 (4,0,0)
      // and p2 (5,0,0) give p3 (6,0,0).
      ctx.pt = __Global.GisPoint3D( ctx.p1.X-ctx.p2.X , ctx.p1.Y-ctx.p2.Y , ctx.p1.Z-ctx.p2.Z ) ;
      ctx.p3 = __Global.GisPoint3D( ctx.p2.X-ctx.pt.X , ctx.p2.Y-ctx.pt.Y , ctx.p2.Z-ctx.pt.Z ) ;
      addSplineSegment( ref ctx ) ;
      // The line's last point p2 is added explicitly, since a span never emits its own end.
      ctx.res.AddPoint3D( ctx.p2 ) ;
    }
  }
}
