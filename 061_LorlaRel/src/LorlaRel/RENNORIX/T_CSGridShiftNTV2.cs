/*
 * Loads an NTv2 grid shift stream into the base grid fields, plus a chain of further grids for any
 * extra sub-grids. prerecognize peeks at the first 8-byte label, expecting "NUM_OREC", and then
 * restores the stream position. doLoad then walks the labelled header and converts each sub-grid's
 * bounds and steps from the file's unit to radians. It fills arGrid for the current grid and links
 * each following sub-grid as a new instance through Chain. The nested MetaClass lets the base
 * factory test streams for this format and build the type.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using LorlaRel.RTL;

/// <summary>
/// Datum grid for Canadian NTv2 format.
/// </summary>
internal class T_CSGridShiftNTV2 : T_CSGridShift
{
	   #region Constants

   #endregion

   #region Globals
   #endregion

   #region Fields
 #endregion
   #region Virtual functions

   /// <summary>
   /// Load from a Stream.
   /// </summary>
   /// <param name="_strm">
   /// Stream.
   /// If stream is null, then do not load.
   /// </param>
   protected internal override void doLoad (
              DRAROVEL_BufferedStream _strm
              ) {
      // The reader struct holds the buffered stream so the static read helpers below can share it
      // by ref.
      T_CSGridShiftNTV2.T_Reader rdr = default(T_CSGridShiftNTV2.T_Reader);
      rdr._strm =  _strm ;

    long       nRecords         ;
    long       nSubRecords      ;
    long       nFiles           ;
    String     sBuff            ;
    String     sEncFrom         ;
    String     sEncTo           ;
    String     sSubName         ;
    String     sSubParent       ;
    String     sSubCreated      ;
    String     sSubUpdated      ;
    int        nRow, nCol       ;
    int        nIdx             ;
    float      fB               ;
    float      fL               ;
    double     dSLat            ;
    double     dNLat            ;
    double     dELong           ;
    double     dWLong           ;
    double     dLatInc          ;
    double     dLongInc         ;
    long       nGSCount         ;
    T_CSGridShift  pGrid            = this ;
    double     dScale           = 0 ;
    String     sBreak           ;

    // Every header value is preceded by an 8-character label, and the checking readString
    // overloads call Abort when the label differs, so the fields must be read in exactly this
    // order.
    try      {
      readString( ref rdr, "NUM_OREC" ) ;
      nRecords = readInt64( ref rdr ) ;
      readString( ref rdr, "NUM_SREC" ) ;
      nSubRecords = readInt64( ref rdr ) ;
      readString( ref rdr, "NUM_FILE" ) ;
      nFiles = readInt64( ref rdr ) ;

      readString( ref rdr, "GS_TYPE" ) ;
      sBuff = readString( ref rdr ) ;
      // dScale turns raw file values into degrees before the radian conversion; for example, with
      // SECONDS a value of 3600 gives 1 degree. Any other unit string calls Abort.
      if      ( sBuff == "SECONDS" ) dScale = 3600 ;
      else if ( sBuff == "MINUTES" ) dScale = 60 ;
      else if ( sBuff == "DEGREES" ) dScale = 1 ;
       else   LorlaRel.RTL.__Global.Abort() ;

      readString( ref rdr, "VERSION" ) ;
      sBuff = readString( ref rdr ) ;

      // Either spelling of the source and target labels is accepted.
      readString( ref rdr, "SYSTEM_F", "DATUM_F" ) ;
      sEncFrom = readString( ref rdr ) ;
      readString( ref rdr, "SYSTEM_T", "DATUM_T" ) ;
      sEncTo = readString( ref rdr ) ;

      readString( ref rdr, "MAJOR_F" ) ;
      readDouble( ref rdr ) ;
      readString( ref rdr, "MINOR_F" ) ;
      readDouble( ref rdr ) ;
      readString( ref rdr, "MAJOR_T" ) ;
      readDouble( ref rdr ) ;
      readString( ref rdr, "MINOR_T" ) ;
      readDouble( ref rdr ) ;

      pGrid = this ;
      // The SUB_NAME label is consumed here only for the first sub-grid; for later ones it is
      // consumed as sBreak at the bottom of the loop.
      readString( ref rdr, "SUB_NAME" ) ;
      while ( true ) {
        sSubName    = readString( ref rdr ) ;
        readString( ref rdr, "PARENT" ) ;
        sSubParent  = readString( ref rdr ) ;
        readString( ref rdr, "CREATED" ) ;
        sSubCreated = readString( ref rdr ) ;
        readString( ref rdr, "UPDATED" ) ;
        sSubUpdated = readString( ref rdr ) ;

        readString( ref rdr, "S_LAT" ) ;
        dSLat = readDouble( ref rdr ) ;
        readString( ref rdr, "N_LAT" ) ;
        dNLat = readDouble( ref rdr ) ;
        readString( ref rdr, "E_LONG" ) ;
        dELong = readDouble( ref rdr ) ;
        readString( ref rdr, "W_LONG" ) ;
        dWLong = readDouble( ref rdr ) ;
        readString( ref rdr, "LAT_INC" ) ;
        dLatInc = readDouble( ref rdr ) ;
        readString( ref rdr, "LONG_INC" ) ;
        dLongInc = readDouble( ref rdr ) ;
        readString( ref rdr, "GS_COUNT" ) ;
        nGSCount = readInt64( ref rdr ) ;

        // Counts come from span over step plus one, rounded; for example, W_LONG 3600, E_LONG 0
        // and LONG_INC 360 give 11 columns.
        pGrid.iCols = (int) ( LorlaRel.RTL.__Global.RoundS( ( dWLong - dELong ) / dLongInc ) + 1 ) ;
        pGrid.iRows = (int) ( LorlaRel.RTL.__Global.RoundS( ( dNLat - dSLat  ) / dLatInc  ) + 1 ) ;

        // Both counts must be positive, GS_COUNT must fit an int, and the cells must not exceed
        // GS_COUNT so the fill loop stays inside arGrid.
        if ( ( pGrid.iCols <= 0 ) || ( pGrid.iRows <= 0 ) ||
             ( nGSCount > int.MaxValue ) ||
             ( (long)pGrid.iCols * (long)pGrid.iRows > nGSCount )
           )
          LorlaRel.RTL.__Global.Abort() ;

        // Longitudes are negated because the file counts them positive west, so the western bound
        // becomes XMin; W_LONG 3600 seconds gives -1 degree, about -0.01745 radians.
        pGrid.Extent.XMin = -dWLong / dScale * Math.PI / 180 ;
        pGrid.Extent.XMax = -dELong / dScale * Math.PI / 180 ;
        pGrid.Extent.YMin = dSLat  / dScale * Math.PI / 180 ;
        pGrid.Extent.YMax = dNLat  / dScale * Math.PI / 180 ;

        pGrid.dXResolution = dLongInc / dScale * Math.PI / 180 ;
        pGrid.dYResolution = dLatInc  / dScale * Math.PI / 180 ;

        // The array is sized by GS_COUNT, which the check above guarantees covers iCols*iRows.
        System.Array.Resize<DRAROVEL_Point>( ref pGrid.arGrid, (int)nGSCount );

        nIdx = 0 ;
        // Rows run south to north from YMin. Within a row, nIdx starts one past the row's last
        // cell and counts down, so the first record in a row lands in the eastmost column; for
        // example, with iCols 3, row 1 fills indices 2, 1 and 0.
        for( nRow = 1; nRow <= pGrid.iRows; nRow++ ) {
          nIdx = nRow * pGrid.iCols ;
          for( nCol = 1; nCol <= pGrid.iCols; nCol++ ) {
            --nIdx ;
            // Each record holds four floats; the first goes to Y, the second is negated into X to
            // match the positive-west sign, and the last two are read only to advance the stream.
            fL = readSingle( ref rdr ) ;
            fB = readSingle( ref rdr ) ;
            pGrid.arGrid[nIdx].X = -fB/dScale*Math.PI/180 ;
            pGrid.arGrid[nIdx].Y =  fL/dScale*Math.PI/180 ;

            readSingle( ref rdr ) ;
            readSingle( ref rdr ) ;
          }
        }

        // The label after a sub-grid is END, which stops loading; any other label is taken as the
        // next SUB_NAME without checking.
        sBreak = readString( ref rdr ) ;
        if (sBreak == "END" ) break ;
        // The chained grid is built with a null stream so its constructor loads nothing; the next
        // loop pass fills its fields.
        pGrid.Chain = new T_CSGridShiftNTV2( null ) ;
        pGrid = pGrid.Chain  ;
      }

    }
    catch( Exception ) {
      // Any exception during loading, Abort included, is replaced by a bad-format error tagged
      // "gsb".
      throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), "gsb", 0 ) ;
    }
   }

    /// <summary>
    /// Argument validation.
    /// </summary>
    /// <param name="_strm">
    /// Stream object
    /// </param>
    /// <returns>
    /// True if stream holds valid format.
    /// </returns>
	public new static bool Prerecognize(
		 System.IO.Stream _strm 
	) {      
		return prerecognize( MetaClass.Instance, _strm )  ;
 	} // Prerecognize
 

   /// <summary>
   /// return metaobject associated with this element.
   /// </summary>
   /// <returns>
   /// MetaObject.
   /// </returns>
   public override T_CSGridShift.MetaClass  GetMetaClass() { return T_CSGridShiftNTV2.MetaClass.Instance; }
   #endregion
	#region init/destroy

/// <summary>
/// Constructor.
/// </summary>
/// <param name="_strm">
/// Stream.
/// If stream is null, then do not load.
/// </param>
   public T_CSGridShiftNTV2 (
                          System.IO.Stream _strm
                          )
     : base( _strm )
   {
   }
   #endregion
 #region static

    /// <summary>
    /// Argument validation.
    /// </summary>
    /// <param name="_meta">
    /// Metaclass object
    /// </param>
    /// <param name="_strm">
    /// Stream object
    /// </param>
    /// <returns>
    /// True if stream holds valid format.
    /// </returns>
   public static bool prerecognize(
        T_CSGridShift.MetaClass _meta,
		 System.IO.Stream _strm 
	) {      
      long     currentpos ;
      String   s = null ;

      // The position is saved and restored in the finally block so detection leaves the stream
      // where it was for the constructor that the factory calls next.
      currentpos = _strm.Position ;
      try {
        DRAROVEL_BufferedStream strm = new DRAROVEL_BufferedStream( _strm ) ;
        try {
          strm.ReadString(ref s, 8) ;
          return LorlaRel.RTL.__Global.Trim( s ) == "NUM_OREC" ;
        }
        finally {
          object obj = strm ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      finally {
        _strm.Position = currentpos ;
      }
 	} // prerecognize

   /// <summary>
   /// Strings are fixed 8-byte fields, and the trimmed text is returned so padded labels compare
   /// equal to the checked names.
   /// </summary>
   public static String readString(ref T_CSGridShiftNTV2.T_Reader _rdr) {
      String s = null ;
      _rdr._strm.ReadString(ref s, 8) ;
      String result = LorlaRel.RTL.__Global.Trim( s ) ;
      return result ;
   }
   public static String readString(ref T_CSGridShiftNTV2.T_Reader _rdr, string _check) {
      String s = readString( ref _rdr ) ;
      if( s != _check ) LorlaRel.RTL.__Global.Abort() ;
      return s ;
   }
   public static String readString(ref T_CSGridShiftNTV2.T_Reader _rdr, string _check, string _check2) {
      String s = readString( ref _rdr ) ;
      if( ( s != _check ) && ( s != _check2 ) ) LorlaRel.RTL.__Global.Abort() ;
      return s ;
   }
   public static bool isEnd(ref T_CSGridShiftNTV2.T_Reader _rdr) {
      bool result = LorlaRel.RTL.__Global.Copy( readString( ref _rdr ), 1, 4 ) == "END " ;
      return result ;
   }
   /// <summary>
   /// The numeric readers forward to the buffered stream, so byte order and width follow its
   /// ReadInt64, ReadDouble and ReadSingle.
   /// </summary>
   public static long readInt64(ref T_CSGridShiftNTV2.T_Reader _rdr) {
      long l = default(long) ;
      _rdr._strm.ReadInt64( ref l ) ;
      return l ;
   }
   public static double readDouble(ref T_CSGridShiftNTV2.T_Reader _rdr) {
      double d = default(double) ;
      _rdr._strm.ReadDouble( ref d ) ;
      return d ;
   }
   public static float readSingle(ref T_CSGridShiftNTV2.T_Reader _rdr) {
      float f = default(float) ;
      _rdr._strm.ReadSingle( ref f ) ;
      return f ;
   }
   #endregion
#region T_CSGridShiftNTV2_MetaClass

   /// <summary>
   /// Metaclass of the NTv2 grid shift.
   /// </summary>
   public class MetaClass : T_CSGridShift.MetaClass
   {
      /// <summary>
      /// Shared instance.
      /// </summary>
      public static readonly T_CSGridShiftNTV2.MetaClass Instance;

      /// <summary>
      /// Constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      /// <summary>
      /// The shared instance is what the base factory queries through Prerecognize before building
      /// this type.
      /// </summary>
      static MetaClass()
      {
        Instance = new T_CSGridShiftNTV2.MetaClass() ;
      }

      /// <summary>
      /// Type described by this metaclass.
      /// </summary>
      /// <returns>
      /// Type.
      /// </returns>
      public override System.Type ActualType()
      {
        return typeof(T_CSGridShiftNTV2) ;
      }

      /// <summary>
      /// Argument validation.
      /// </summary>
      /// <param name="_strm">
      /// Stream object
      /// </param>
      /// <returns>
      /// True if stream holds valid format.
      /// </returns>
      public override bool Prerecognize( System.IO.Stream _strm )
      {
        // This override is what lets the base factory detect NTv2 streams through the metaclass
        // instance.
        return T_CSGridShiftNTV2.prerecognize( this, _strm ) ;
      }

      /// <summary>
      /// Unlike chained grids, an instance built here loads immediately because the stream is
      /// passed to the base constructor.
      /// </summary>
      public override System.Object @new( System.IO.Stream _strm )
      {
        return new T_CSGridShiftNTV2( _strm ) ;
      }
   }
#endregion

 #region T_CSGridShiftNTV2_Reader

 /// <summary>
 /// This is a plain value type; its methods take it by ref so every helper advances the same
 /// buffered stream.
 /// </summary>
 internal struct T_Reader
 {
      public DRAROVEL_BufferedStream _strm ;
 }

 #endregion

}

}// namespace LorlaRel.RENNORIX
