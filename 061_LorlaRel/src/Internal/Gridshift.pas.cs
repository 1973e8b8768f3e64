/*
 * Reads datum grid-shift files and interpolates position shifts from them. GridShiftFormat holds
 * one rectangular grid (extent, cell size, column and row counts, and a row-major array of X/Y
 * shifts) plus a Next link, so a file with several sub-grids becomes a chain of objects. Its
 * constructor wraps the stream and calls the virtual readGrid, which NTv2GridShift overrides for
 * .gsb files and TtkGridShift overrides for files tagged "ttkgridshift". FromName searches a few
 * folders for the file. CreateFromStream asks each format's Recognize, which peeks at the header
 * and restores the stream position, and then constructs the matching reader.
 */
namespace Internal
{
 using System ;
 using LorlaRel.RENNORIX ;
 using LorlaRel.RTL ;
 using static LorlaRel.RTL.__Global ;
 using static LorlaRel.RENNORIX.__Global ;
 /// <summary>
 /// Base grid: Shifts[row * ColumnCount + col] holds the shift at node (col, row). That node sits
 /// at Extent.XMin + col * CellWidth, Extent.YMin + row * CellHeight.
 /// </summary>
 internal abstract class GridShiftFormat
 {
   public DRAROVEL_Extent Extent ;
   /// <summary>
   /// Next sub-grid read from the same file, or null at the end of the chain.
   /// </summary>
   public GridShiftFormat Next ;
   protected internal int ColumnCount;
   protected internal int RowCount;
   protected internal DRAROVEL_Point [ ] Shifts ;
   protected internal double CellWidth;
   protected internal double CellHeight;
   protected internal abstract void readGrid( DRAROVEL_BufferedStream _input ) ;
   /// <summary>
   /// Bilinear interpolation between the four grid nodes around the position, added to X and Y in
   /// place. Positions outside the grid are clamped to the nearest edge column or row with a zero
   /// fraction, so they take the edge value. Example: XMin 0, CellWidth 0.5, ColumnCount 3 and X
   /// 1.2 give lam 2.4 and column 2. Since 2 is not below ColumnCount - 1, the column is held at 2
   /// with fraction 0.
   /// </summary>
   protected internal virtual void applyShift( ref DRAROVEL_Point3D _position )
   {
     double _lam ;
     double _phi ;
     double _dlon ;
     double _dlat ;
     int _ilon ;
     int _jlat ;
     int _ilonp1 ;
     int _jlatp1 ;
     DRAROVEL_Point _p00 ;
     DRAROVEL_Point _p10 ;
     DRAROVEL_Point _p01 ;
     DRAROVEL_Point _p11 ;
     double _t0 ;
     double _t1 ;
     double _sx ;
     double _sy ;

     _lam = ( _position.X - Extent.XMin ) / CellWidth ;
     _ilon = ( int )TruncS ( _lam ) ;
     // Fraction of the way across the cell, 0 at node _ilon and approaching 1 at _ilon + 1.
     _dlon = _lam - _ilon ;
     if ( _ilon < 0 )
     {
       _ilon = 0 ;
       _ilonp1 = 0 ;
       _dlon = 0 ;
     }
     else
     if ( _ilon < ColumnCount - 1 )
     {
       _ilonp1 = _ilon + 1 ;
     }
     else
     {
       _ilon = ColumnCount - 1 ;
       _ilonp1 = _ilon ;
       _dlon = 0 ;
     }

     _phi = ( _position.Y - Extent.YMin ) / CellHeight ;
     _jlat = ( int )TruncS ( _phi ) ;
     _dlat = _phi - _jlat ;
     if ( _jlat < 0 )
     {
       _jlat = 0 ;
       _jlatp1 = 0 ;
       _dlat = 0 ;
     }
     else
     if ( _jlat < RowCount - 1 )
     {
       _jlatp1 = _jlat + 1 ;
     }
     else
     {
       _jlat = RowCount - 1 ;
       _jlatp1 = _jlat ;
       _dlat = 0 ;
     }

     // Row-major lookup. When an index was clamped, both neighbours are the same node, so the
     // interpolation collapses to that node.
     _p00 = Shifts[ _jlat   * ColumnCount + _ilon   ] ;
     _p10 = Shifts[ _jlat   * ColumnCount + _ilonp1 ] ;
     _p01 = Shifts[ _jlatp1 * ColumnCount + _ilon   ] ;
     _p11 = Shifts[ _jlatp1 * ColumnCount + _ilonp1 ] ;

     // X is interpolated along the lower and the upper row by _dlon, then between those two rows
     // by _dlat; the same is repeated for Y.
     _t0 = ( 1 - _dlon ) * _p00.X + _dlon * _p10.X ;
     _t1 = ( 1 - _dlon ) * _p01.X + _dlon * _p11.X ;
     _sx = ( 1 - _dlat ) * _t0 + _dlat * _t1 ;
     _t0 = ( 1 - _dlon ) * _p00.Y + _dlon * _p10.Y ;
     _t1 = ( 1 - _dlon ) * _p01.Y + _dlon * _p11.Y ;
     _sy = ( 1 - _dlat ) * _t0 + _dlat * _t1 ;

     _position.X = _position.X + _sx ;
     _position.Y = _position.Y + _sy ;
   }

   /// <summary>
   /// Same clamped bilinear lookup as applyShift, but the cell is located from the X/Y already held
   /// in _shift, so _shift must carry a position on entry. It is then overwritten with
   /// _theCoordinate minus the interpolated shift, subtracting where applyShift adds.
   /// </summary>
   protected internal virtual void calculateShift( DRAROVEL_Point3D _theCoordinate, ref DRAROVEL_Point3D _shift )
   {
     double _lam ;
     double _phi ;
     double _dlon ;
     double _dlat ;
     int _ilon ;
     int _jlat ;
     int _ilonp1 ;
     int _jlatp1 ;
     DRAROVEL_Point _p00 ;
     DRAROVEL_Point _p10 ;
     DRAROVEL_Point _p01 ;
     DRAROVEL_Point _p11 ;
     double _t0 ;
     double _t1 ;
     double _sx ;
     double _sy ;

     _lam = ( _shift.X - Extent.XMin ) / CellWidth ;
     _ilon = ( int )TruncS ( _lam ) ;
     _dlon = _lam - _ilon ;
     if ( _ilon < 0 )
     {
       _ilon = 0 ;
       _ilonp1 = 0 ;
       _dlon = 0 ;
     }
     else
     if ( _ilon < ColumnCount - 1 )
     {
       _ilonp1 = _ilon + 1 ;
     }
     else
     {
       _ilon = ColumnCount - 1 ;
       _ilonp1 = _ilon ;
       _dlon = 0 ;
     }

     _phi = ( _shift.Y - Extent.YMin ) / CellHeight ;
     _jlat = ( int )TruncS ( _phi ) ;
     _dlat = _phi - _jlat ;
     if ( _jlat < 0 )
     {
       _jlat = 0 ;
       _jlatp1 = 0 ;
       _dlat = 0 ;
     }
     else
     if ( _jlat < RowCount - 1 )
     {
       _jlatp1 = _jlat + 1 ;
     }
     else
     {
       _jlat = RowCount - 1 ;
       _jlatp1 = _jlat ;
       _dlat = 0 ;
     }

     _p00 = Shifts[ _jlat   * ColumnCount + _ilon   ] ;
     _p10 = Shifts[ _jlat   * ColumnCount + _ilonp1 ] ;
     _p01 = Shifts[ _jlatp1 * ColumnCount + _ilon   ] ;
     _p11 = Shifts[ _jlatp1 * ColumnCount + _ilonp1 ] ;

     _t0 = ( 1 - _dlon ) * _p00.X + _dlon * _p10.X ;
     _t1 = ( 1 - _dlon ) * _p01.X + _dlon * _p11.X ;
     _sx = ( 1 - _dlat ) * _t0 + _dlat * _t1 ;
     _t0 = ( 1 - _dlon ) * _p00.Y + _dlon * _p10.Y ;
     _t1 = ( 1 - _dlon ) * _p01.Y + _dlon * _p11.Y ;
     _sy = ( 1 - _dlat ) * _t0 + _dlat * _t1 ;

     _shift.X = _theCoordinate.X - _sx ;
     _shift.Y = _theCoordinate.Y - _sy ;
   }

   /// <summary>
   ///   Constructor.
   /// </summary>
   /// <param name="_defn">
   ///   grid shift data
   /// </param>
   public GridShiftFormat( System.IO.Stream _defn )
   {
     // With a null stream only these defaults are set; readGrid relies on this to create empty
     // chain links that it fills itself.
     Next = null ;
     Extent = GisExtent( 0, 0, 0, 0 ) ;
     if ( _defn == null ) return ;

     var defn = new DRAROVEL_BufferedStream( _defn ) ;
     try
     {
       // readGrid is virtual and runs inside the base constructor, before any derived constructor
       // body, so overrides must depend only on the stream and the base fields.
       readGrid(defn) ;
     }
     finally
     {
       // Reached through finally, so the wrapper goes to FreeObject even when readGrid throws.
       object obj = defn ;
       FreeObject( ref obj ) ;
     }
   }

   /// <summary>
   ///   Applies the grid shift to a position.
   /// </summary>
   /// <param name="_position">
   ///   The coordinate
   /// </param>
   public void ApplyShift(ref DRAROVEL_Point3D _position)
   {
    applyShift(ref _position);
   }

  /// <summary>
  ///   Calculate the shift to be applied to a point
  /// </summary>
  /// <param name="_theCoordinate">
  ///   The Coordinates
  /// </param>
  /// <param name="_shift">
  ///   The Calculated Shift
  /// </param>
  public void CalculateShift(
    DRAROVEL_Point3D _theCoordinate,
    ref DRAROVEL_Point3D _shift
  )
  {
     calculateShift(_theCoordinate, ref  _shift ) ;
     return ;
  }

   /// <summary>
   ///   Checks, if the given grid shift is usable with this format class.
   /// </summary>
   /// <param name="_defn">
   ///   grid shift, as given to the constructor.
   /// </param>
   /// <returns>
   ///   True, if the given grid shift data can be interpreted by this format.
   /// </returns>
   public static bool IsSupported( System.IO.Stream _defn )
   {
     // Static members cannot be overridden, so this base version always throws; each format
     // declares its own IsSupported with new.
     throw new Exception("abstract method") ;
   }

   /// <summary>
   ///   Returns the supported grid shift format for the given defintion.
   /// </summary>
   /// <param name="_defn">
   ///   grid shift data.
   /// </param>
   /// <returns>
   ///   a format-object, if the data is known by any grid shift object.
   /// </returns>
   public static GridShiftFormat FromStream( System.IO.Stream _defn )
   {
     // Uses the base metaclass singleton, whose Factory goes to CreateFromStream; the result is
     // null when no format recognizes the data.
     return MetaClass.Instance.Factory( _defn ) ;
   }

   public static GridShiftFormat FromName(string _str)
   {
    return MetaClass.Instance.Factory(_str);
   }
   /// <summary>
   /// Virtual accessor for the per-class metaclass singleton; each format overrides it to return
   /// its own.
   /// </summary>
   public virtual GridShiftFormat.MetaClass GetMetaClass(){ return MetaClass.Instance ; }
   public class MetaClass
   {
     public static readonly MetaClass Instance = new MetaClass();

     protected internal  MetaClass (
     )
     :base()
     {
     }

     public virtual Type ActualType() { return typeof(GridShiftFormat) ; }

     /// <summary>
     /// Lets a metaclass be used where a Type is expected, yielding ActualType().
     /// </summary>
     public static implicit operator Type ( MetaClass aInst )
     {
       return aInst.ActualType() ;
     }

     public virtual object  @new( System.IO.Stream _strm )
     {
       throw new Exception("abstract method") ;
     }

     public virtual bool Prerecognize( System.IO.Stream _strm )
     {
       throw new Exception("abstract method") ;
     }

     public virtual GridShiftFormat Factory( System.IO.Stream _strm )
     {
       return CreateFromStream( this, _strm);
     }

     public virtual GridShiftFormat Factory( String _name )
     {
       return CreateFromName( this, _name);
     }
   }

   /// <summary>
   /// Returns false whatever the stream holds.
   /// </summary>
   public static bool DefaultPrerecognize(GridShiftFormat.MetaClass _cls, System.IO.Stream _strm)
   {
     bool result;
     result = false;return result;
   }

   /// <summary>
   /// The _cls argument is not consulted. NTv2 is tried first, then the TTK format, and the first
   /// whose Recognize accepts the header is constructed from the same stream. Recognize restores
   /// the position, so the constructor reads from where the caller left the stream.
   /// </summary>
   public static GridShiftFormat CreateFromStream( GridShiftFormat.MetaClass _cls, System.IO.Stream _strm)
   {
     GridShiftFormat     result ;

     result = null ;
     if ( NTv2GridShift.MetaClass.Instance.Prerecognize( _strm ) )
     {
       result = new NTv2GridShift(  _strm ) ;
     }
     else
     if ( TtkGridShift.MetaClass.Instance.Prerecognize( _strm ) )
     {
       result = new TtkGridShift(  _strm ) ;
     }
     return result ;
   }

   /// <summary>
   /// Tries the name as given, then with .gsb, then with .ttkgs, and keeps the first file
   /// openGridFile finds. The grid is read fully inside Factory before finally releases the file
   /// stream. If no file is found the result is null. Any exception from opening, recognizing or
   /// parsing is replaced by a bad-format EGIS_Exception naming _path.
   /// </summary>
   public static GridShiftFormat CreateFromName( GridShiftFormat.MetaClass _cls, string _path)
   {
     DRAROVEL_BufferedFileStream _strm=null;
     GridShiftFormat     result ;
     try {

     result = null ;
     _strm = null ;
     try {

       if ( _strm == null )
         _strm = openGridFile( _path, "" ) ;

       if ( _strm == null )
         _strm = openGridFile( _path, ".gsb" ) ;

       if ( _strm == null )
         _strm = openGridFile( _path, ".ttkgs" ) ;

       if ( _strm != null )
       {
         result = _cls.Factory( _strm ) ;
       }
       return result;
     } finally {
       object obj = _strm ;
       FreeObject( ref obj ) ;
     }

    } catch (Exception) {
      throw new EGIS_Exception( _rsrc(GIS_RS_ERR_FILEBADFORMAT), _path, 0 ) ;
    }
  }

  /// <summary>
  /// Looks for _path + _ext in three places, in this order: appended directly to the executing
  /// folder, in its Datums subfolder, and in the folder set under the metadata key
  /// DRAROVEL_CSTransformGridShift.Folder when that value is not empty. Returns a read-mode stream
  /// for the first hit and null when none exists.
  /// </summary>
  internal static DRAROVEL_BufferedFileStream openGridFile( string _path, string _ext)
  {
    string localPath, fname ;
    DRAROVEL_BufferedFileStream result = null ;

    localPath = DRAROVEL_Utils.ExecutingFolder( ) ;
    fname = String.Concat( localPath, _path, _ext ) ;
    if ( FileExists( fname ) )
    {
      result = new DRAROVEL_BufferedFileStream (
                       fname,
                       DRAROVEL_StreamMode.Read
                       )  ;
      return result;
    }

    fname = String.Concat( localPath, "Datums", GisEnvironmentInfo().DirSep, _path, _ext ) ;
    if ( FileExists( fname ) )
    {
      result = new DRAROVEL_BufferedFileStream (
                       fname,
                       DRAROVEL_StreamMode.Read
                       )  ;
      return result;
    }

    localPath =
      GetPathDirSep(
      GisMetadata().get_Values("DRAROVEL_CSTransformGridShift.Folder")
      );

    if ( localPath != "" )
    {
      fname = String.Concat( localPath, GisEnvironmentInfo().DirSep, _path, _ext );
      if ( FileExists( fname ) )
      {
        result = new DRAROVEL_BufferedFileStream (
                          fname,
                          DRAROVEL_StreamMode.Read
                          )  ;
        return result ;
      }
    }

    return result ;
  }
  }

}

namespace Internal
{
 using System ;
 using LorlaRel.RENNORIX ;
 using LorlaRel.RTL ;
 using static LorlaRel.RTL.__Global ;
 using static LorlaRel.RENNORIX.__Global ;
 /// <summary>
 /// Reader for NTv2 .gsb files: a header of 8-character labels each followed by a value, then one
 /// or more sub-grids ending with an END label.
 /// </summary>
 internal class NTv2GridShift : GridShiftFormat
 {
   /// <summary>
   /// Carries the stream by ref through the small read helpers below.
   /// </summary>
   internal struct GsbReader {
     public DRAROVEL_BufferedStream _strm ;
   }
   protected internal  override void readGrid (
     DRAROVEL_BufferedStream   _input
   )
   {
     GsbReader      _siz ;
     long     _nOREC ;
     long     _nSREC ;
     long     _nFILE ;
     string   _TYPE ;
     string   _VERSION ;
     string   _SYSTEM_F   ;
     string   _SYSTEM_T  ;
     double   _MAJOR_F  ;
     double   _MINOR_F ;
     double   _MAJOR_T  ;
     double   _MINOR_T  ;
     int      _i, _j, _ii ;
     float    _dLat, _dLon ;
     string   _SUB_NAME ;
     string   _PARENT ;
     string   _CREATED;
     string   _UPDATED ;
     double   _S_LAT ;
     double   _N_LAT ;
     double   _E_LONG ;
     double   _W_LONG ;
     double   _LAT_INC ;
     double   _LONG_INC ;
     long     _GS_COUNT ;
     GridShiftFormat      _ptr ;
     double   _f ;
     int      _eobj ;
     System.Collections.Generic.List<DRAROVEL_Point> _pts ;
     int      _k ;

     _siz = new GsbReader();
     _siz._strm = _input;
     _f = 0;
     try {
     expectLabel(ref _siz, "NUM_OREC");
     _nOREC = readInt64(ref _siz);
     expectLabel(ref _siz, "NUM_SREC");
     _nSREC= readInt64(ref _siz);
     expectLabel(ref _siz, "NUM_FILE");
     _nFILE= readInt64(ref _siz);
     expectLabel(ref _siz,  "GS_TYPE") ;
     _TYPE = readLabel(ref _siz);
     // _f converts the file's angle unit to degrees. Values are divided by 3600 for SECONDS, 60
     // for MINUTES and 1 for DEGREES, then multiplied by pi/180 to give radians. Any other GS_TYPE
     // leads to Abort.
     if ( _TYPE == "SECONDS")
     {
       _f = 3600;
     }
     else
     if ( _TYPE == "MINUTES")
     {
       _f = 60;
     }
     else
     if ( _TYPE == "DEGREES")
     {
       _f = 1;
     } else {
       Abort ( ) ;
     }
     expectLabel(ref _siz,  "VERSION");
     _VERSION = readLabel(ref _siz);
     // Either spelling of the source and target labels is accepted.
     expectLabels(ref _siz,  "SYSTEM_F", "DATUM_F");
     _SYSTEM_F  = readLabel(ref _siz);
     expectLabels(ref _siz,  "SYSTEM_T", "DATUM_T");
     _SYSTEM_T = readLabel(ref _siz);
     expectLabel(ref _siz,  "MAJOR_F");
     _MAJOR_F = readDouble(ref _siz);
     expectLabel(ref _siz,  "MINOR_F");
     _MINOR_F = readDouble(ref _siz);
     expectLabel(ref _siz,  "MAJOR_T");
     _MAJOR_T = readDouble(ref _siz);
     expectLabel(ref _siz,  "MINOR_T");
     _MINOR_T = readDouble(ref _siz);
     // This SUB_NAME label is consumed before the loop; later ones are consumed by the label read
     // that ends each pass.
     expectLabel(ref _siz,  "SUB_NAME");

     // _ptr starts at this object and moves one link along the Next chain for each sub-grid.
     _ptr = this;
     for(;;)
     {
       _SUB_NAME = readLabel(ref _siz);
       expectLabel(ref _siz,  "PARENT");
       _PARENT = readLabel(ref _siz);
       expectLabel(ref _siz,  "CREATED");
       _CREATED = readLabel(ref _siz);
       expectLabel(ref _siz,  "UPDATED");
       _UPDATED = readLabel(ref _siz);
       expectLabel(ref _siz,  "S_LAT");
       _S_LAT = readDouble(ref _siz);
       expectLabel(ref _siz,  "N_LAT");
       _N_LAT = readDouble(ref _siz);
       expectLabel(ref _siz,  "E_LONG");
       _E_LONG = readDouble(ref _siz);
       expectLabel(ref _siz,  "W_LONG");
       _W_LONG = readDouble(ref _siz);
       expectLabel(ref _siz,  "LAT_INC");
       _LAT_INC = readDouble(ref _siz);
       expectLabel(ref _siz,  "LONG_INC");
       _LONG_INC = readDouble(ref _siz);
       expectLabel(ref _siz,  "GS_COUNT");
       _GS_COUNT = readInt64(ref _siz);

       // Node counts include both edges. Example: W_LONG 36000, E_LONG 33000 and LONG_INC 300 give
       // (3000 / 300) + 1 = 11 columns.
       _ptr.ColumnCount = (int)(RoundS( ( _W_LONG - _E_LONG ) / _LONG_INC ) + 1 ) ;
       _ptr.RowCount = (int)(RoundS( ( _N_LAT - _S_LAT ) / _LAT_INC ) + 1 ) ;

       // Longitudes are negated, so XMin comes from W_LONG and XMax from E_LONG. Example with
       // SECONDS: a LONG_INC of 300 becomes 300 / 3600 = 0.0833 degrees, about 0.001454 radians,
       // for CellWidth.
       _ptr.Extent.XMin = - _W_LONG / _f * Math.PI / 180.0 ;
       _ptr.Extent.XMax = - _E_LONG / _f * Math.PI / 180.0 ;
       _ptr.Extent.YMin = _S_LAT / _f * Math.PI / 180.0 ;
       _ptr.Extent.YMax = _N_LAT / _f * Math.PI / 180.0 ;
       _ptr.CellWidth = _LONG_INC / _f * Math.PI / 180.0 ;
       _ptr.CellHeight = _LAT_INC / _f * Math.PI / 180.0 ;

       // The product is taken in long so large counts cannot overflow before being compared with
       // GS_COUNT. GS_COUNT must also fit in an int for the cast below.
       if ( ( _ptr.ColumnCount < 1 ) || ( _ptr.RowCount < 1 ) ||
            ( _GS_COUNT > int.MaxValue ) ||
            ( _GS_COUNT != (long)_ptr.ColumnCount * _ptr.RowCount ) )
       {
         Abort ( ) ;
       }

       _eobj = (int)_GS_COUNT;

       _pts = new System.Collections.Generic.List<DRAROVEL_Point>() ;
       for ( _k = 0; _k < _eobj; _k ++ )
       {
         // Checked before each record so a truncated file leads to Abort instead of reading past
         // the end.
         if ( _input.Eof() )
           Abort ( ) ;
         // Each record holds four singles. The first two are the latitude and longitude shifts,
         // and the longitude shift is negated to match the negated extent. The last two are read
         // only to skip them.
         _dLat = readSingle(ref _siz );
         _dLon = readSingle(ref _siz );
         _pts.Add( GisPoint (
                          -_dLon / _f * Math.PI / 180.0,
                          _dLat / _f * Math.PI / 180.0
                          ) ) ;
         readSingle(ref _siz );
         readSingle(ref _siz );
       }

       // Resize allocates the array when Shifts is still null.
       Array.Resize( ref _ptr.Shifts, _eobj ) ;

       // Copies file order into Shifts with each row reversed: row i fills indices i * ColumnCount
       // - 1 down to (i - 1) * ColumnCount. Example with 3 columns: file points 0, 1, 2 go to
       // indices 2, 1, 0, and points 3, 4, 5 go to 5, 4, 3.
       _ii = 0 ;
       _k = 0 ;
       for ( _i = 1; _i <= ( _ptr.RowCount ); _i ++ )
       {
         _ii = _i * ( _ptr.ColumnCount ) ;
         for ( _j = 1; _j <= ( _ptr.ColumnCount ); _j ++ )
         {
           _ii = _ii - 1 ;
           _ptr.Shifts [ _ii ] = _pts [ _k ] ;
           _k ++ ;
         }
       }
       // The label after the last record is either END, which stops reading, or the next
       // sub-grid's SUB_NAME label, which is not checked.
       if ( readLabel(ref _siz ) == "END")
          break ;
       // Null stream, so the new link holds only defaults and is filled on the next pass.
       _ptr.Next = new NTv2GridShift(null);
       _ptr = _ptr.Next;
     }

    } catch (Exception) {
      throw new EGIS_Exception( _rsrc(GIS_RS_ERR_FILEBADFORMAT), "gsb", 0 ) ;
    }
   }
   public static new bool IsSupported( System.IO.Stream _strm )
   {
     return Recognize( MetaClass.Instance, _strm ) ;
   }
   public override GridShiftFormat.MetaClass GetMetaClass(){ return MetaClass.Instance ; }
   public NTv2GridShift( System.IO.Stream _strm ):base( _strm )
   {
   }
   /// <summary>
   /// Reads the first 8 characters through a temporary buffered wrapper and checks for the NUM_OREC
   /// label. The position is put back in finally so later reading starts where it did.
   /// </summary>
   public static bool Recognize( GridShiftFormat.MetaClass _cls, System.IO.Stream _strm)
   {
     long pos ;
     string buf = null ;

     pos = _strm.Position ;
     try
     {
       DRAROVEL_BufferedStream bs = new DRAROVEL_BufferedStream(_strm) ;
       try
       {
          bs.ReadString( ref buf, 8 ) ;
          return Trim(buf) == "NUM_OREC";
       }
       finally
       {
         object obj = bs ;
         FreeObject( ref obj ) ;
       }
     }
     finally
     {
       _strm.Position = pos ;
     }
  }
  /// <summary>
  /// Labels are fixed 8-character fields; trimming removes the padding before comparison.
  /// </summary>
  internal static string readLabel( ref GsbReader _rec )
  {
    string b = null ;

    _rec._strm.ReadString (
               ref b,
               8
               ) ;

    return Trim( b );
  }

  /// <summary>
  /// Reads one label and calls Abort unless it equals _cmp after trimming.
  /// </summary>
  internal static string expectLabel( ref GsbReader _rec, string _cmp )
  {
    string result = readLabel(ref  _rec ) ;
    if (result != _cmp)
    {
      Abort ( ) ;
    }
    return result ;
  }

  internal static string expectLabels( ref GsbReader _rec, string _cmp, string _cmp1)
  {
    string result = readLabel(ref  _rec ) ;
    if ( result != _cmp && result != _cmp1)
    {
      Abort ( ) ;
    }
    return result ;
  }

  internal static bool isEndLabel( ref GsbReader _rec )
  {
    bool result = Copy( readLabel(ref  _rec ), 1, 4 ) == "END " ;
    return result ;
  }

  /// <summary>
  /// Thin wrappers over the buffered stream's readers that return the value instead of filling a
  /// ref.
  /// </summary>
  internal static long readInt64( ref GsbReader _rec )
  {
    long _l = default ;
    _rec._strm.ReadInt64 (
               ref _l
               ) ;
    return _l ;
  }

  internal static double readDouble( ref GsbReader _rec )
  {
    double _d = default ;
    _rec._strm.ReadDouble (
               ref _d
               ) ;
    return _d ;
  }

  internal static float readSingle( ref GsbReader _rec )
  {
    float _f = default ;
    _rec._strm.ReadSingle (
               ref _f
               ) ;
    return _f ;
  }
   public new class MetaClass : GridShiftFormat.MetaClass
   {
     public static new readonly MetaClass Instance = new MetaClass();

     protected internal  MetaClass (
     )
     :base()
     {
     }

     public override Type ActualType() { return typeof(NTv2GridShift) ; }

     public override bool Prerecognize( System.IO.Stream _strm )
     {
       return Recognize(this, _strm)  ;
     }

     public override object  @new( System.IO.Stream _strm )
     {
       return new NTv2GridShift( _strm) ;
     }
   }
  }
}

namespace Internal
{
 using System ;
 using LorlaRel.RENNORIX ;
 using LorlaRel.RTL ;
 using static LorlaRel.RTL.__Global ;
 using static LorlaRel.RENNORIX.__Global ;
 /// <summary>
 /// Reader for the TTK grid-shift format, recognized by the text ttkgridshift at byte 4.
 /// </summary>
 internal class TtkGridShift : GridShiftFormat
 {
   protected internal  override void readGrid (
     DRAROVEL_BufferedStream   _input
   )
   {
     sbyte _col_columns = ( sbyte ) (0);
     int _i;
     int _j;
     int _ii;
     float _dLat = 0f ;
     float _dLon = 0f ;
     GridShiftFormat _ptr ;
     System.Collections.Generic.List<DRAROVEL_Point> _pts ;

     try {

     // Sub-grid data starts at byte 25. Apart from the tag checked by Recognize, the bytes before
     // it are not interpreted here.
     _input.Position = 25 ;
     _ptr = this;
     for(;;)
     {
       // Each sub-grid begins with six doubles read straight into the extent (XMin, YMin, XMax,
       // YMax) and the cell size, without unit conversion. The column and row counts follow.
       _input.ReadDouble (
                  ref _ptr.Extent.XMin
                  ) ;
       _input.ReadDouble (
               ref  _ptr.Extent.YMin
                  ) ;
       _input.ReadDouble (
               ref  _ptr.Extent.XMax
                  ) ;
       _input.ReadDouble (
                  ref _ptr.Extent.YMax
                  ) ;
       _input.ReadDouble (
                  ref _ptr.CellWidth
                  ) ;
       _input.ReadDouble (
                  ref _ptr.CellHeight
                  ) ;
       _input.ReadInteger (
                  ref _ptr.ColumnCount
                  ) ;
       _input.ReadInteger (
               ref  _ptr.RowCount
                  ) ;
       // Same size checks as the NTv2 reader, with the product taken in long to avoid overflow.
       if ( ( _ptr.ColumnCount < 1 ) || ( _ptr.RowCount < 1 ) ||
            ( (long)_ptr.ColumnCount * _ptr.RowCount > int.MaxValue ) )
       {
         Abort ( ) ;
       }
       _ii = _ptr.ColumnCount * _ptr.RowCount;
       _pts = new System.Collections.Generic.List<DRAROVEL_Point>() ;
       for ( _i = 0; _i <= ( _ptr.RowCount ) - 1; _i ++ )
       {
         for ( _j = 0; _j <= ( _ptr.ColumnCount ) - 1; _j ++ )
         {
           // Points are stored row by row in the same row-major order Shifts uses, so no
           // reordering is needed.
           if ( _input.Eof() )
             Abort ( ) ;
           _input.ReadSingle (
                      ref _dLat
                      ) ;
           _input.ReadSingle (
                   ref   _dLon
                      ) ;
           // Values are treated as arc-seconds: divided by 3600 to get degrees, then multiplied by
           // pi/180 to get radians. The first value read becomes the point's X.
           _pts.Add( GisPoint (
                            _dLat / 3600 * Math.PI / 180.0,
                            _dLon / 3600 * Math.PI / 180.0
                            ) ) ;
         }
       }
       _ptr.Shifts = _pts.ToArray() ;
       // A byte follows each grid. Either 0 or end of file stops reading; any other value means
       // another sub-grid follows immediately.
       _input.ReadShortInt (
                  ref _col_columns
                  ) ;
       if ( _col_columns == 0 )
         break;
       if ( _input.Eof() )
         break;

       _ptr.Next = new TtkGridShift(null);
       _ptr = _ptr.Next;
     }

    } catch (Exception) {
      throw new EGIS_Exception( _rsrc(GIS_RS_ERR_FILEBADFORMAT), "ttkgs", 0 ) ;
    }
   }
   public static new bool IsSupported( System.IO.Stream _strm )
   {
     return Recognize( MetaClass.Instance, _strm ) ;
   }
   public override GridShiftFormat.MetaClass GetMetaClass(){ return MetaClass.Instance ; }
   public TtkGridShift( System.IO.Stream _strm ):base( _strm )
   {
   }
   /// <summary>
   /// Moves the wrapper to byte 4 and compares the next 12 characters with ttkgridshift. The
   /// caller's position is restored in finally.
   /// </summary>
   public static bool Recognize( GridShiftFormat.MetaClass _cls, System.IO.Stream _strm)
   {
     long pos ;
     string buf = null ;

     pos = _strm.Position ;
     try
     {
       DRAROVEL_BufferedStream bs = new DRAROVEL_BufferedStream(_strm) ;
       try
       {
          bs.Position = 4 ;
          bs.ReadString( ref buf, 12 ) ;
          return Trim(buf) == "ttkgridshift";
       }
       finally
       {
         object obj = bs ;
         FreeObject( ref obj ) ;
       }
     }
     finally
     {
       _strm.Position = pos ;
     }
   }

   public new class MetaClass : GridShiftFormat.MetaClass
   {
     public static new readonly MetaClass Instance = new MetaClass();

     protected internal  MetaClass (
     )
     :base()
     {
     }

     public override Type ActualType() { return typeof(TtkGridShift) ; }

     public override bool Prerecognize( System.IO.Stream _strm )
     {
       return Recognize(this, _strm)  ;
     }

     public override object  @new( System.IO.Stream _strm )
     {
       return new TtkGridShift( _strm) ;
     }
   }
  }
}
