namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using LorlaRel.RTL;

/// <summary>
/// Datum grid for TTK GS format.
/// </summary>
 internal class T_CSGridShiftTTKGS : T_CSGridShift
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
    sbyte           cntChain   = 0 ;
    int             idxGrd     ;
    float           fB         = 0 ;
    float           fL         = 0 ;
    T_CSGridShift   pGrid      = this ;

    try      {
     _strm.Position  = 25 ;

     while(true) {
       _strm.ReadDouble( ref pGrid.Extent.XMin ) ;
       _strm.ReadDouble( ref pGrid.Extent.YMin ) ;
       _strm.ReadDouble( ref pGrid.Extent.XMax ) ;
       _strm.ReadDouble( ref pGrid.Extent.YMax ) ;
       _strm.ReadDouble( ref pGrid.dXResolution ) ;
       _strm.ReadDouble( ref pGrid.dYResolution ) ;
       _strm.ReadInteger( ref pGrid.iCols ) ;
       _strm.ReadInteger( ref pGrid.iRows ) ;

       if ( ( pGrid.iCols <= 0 ) || ( pGrid.iRows <= 0 ) ||
            ( (long)pGrid.iCols * (long)pGrid.iRows > int.MaxValue )
          )
         LorlaRel.RTL.__Global.Abort() ;

       idxGrd = pGrid.iCols * pGrid.iRows ;
       System.Array.Resize<DRAROVEL_Point>( ref pGrid.arGrid, idxGrd );

       for (int ir = 0 ; ir <= pGrid.iRows-1 ; ir++  ) {
          idxGrd = ir * pGrid.iCols ;
          for (int ic = 0 ; ic <= pGrid.iCols-1 ; ic++  ) {
             _strm.ReadSingle(ref fB) ;
             _strm.ReadSingle(ref fL) ;
             pGrid.arGrid[idxGrd].X = fB / 3600 * Math.PI / 180 ;
             pGrid.arGrid[idxGrd].Y = fL / 3600 * Math.PI / 180 ;
             ++idxGrd ;
          }
       }
       _strm.ReadShortInt( ref cntChain ) ;

       if( cntChain == 0 ) break ;
       if( _strm.Eof() ) break ;
       pGrid.Chain = new T_CSGridShiftTTKGS( null );
       pGrid = pGrid.Chain ;
     } // endo while
    }
    catch( Exception ) {
      throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), "ttkgs", 0 ) ;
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
   public override T_CSGridShift.MetaClass  GetMetaClass() { return T_CSGridShiftTTKGS.MetaClass.Instance; }

/// <summary>
/// Constructor.
/// </summary>
/// <param name="_strm">
/// Stream.
/// If stream is null, then do not load.
/// </param>
   public T_CSGridShiftTTKGS (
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
     string   s = null ;

     currentpos = _strm.Position ;
      try {
        DRAROVEL_BufferedStream strm = new DRAROVEL_BufferedStream( _strm ) ;
        try {
          strm.Position = 4 ;
          strm.ReadString( ref s, 12 ) ;
          return LorlaRel.RTL.__Global.Trim( s ) == "ttkgridshift" ;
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
   #endregion
#region T_CSGridShiftTTKGS_MetaClass

   /// <summary>
   /// Metaclass of the TTK GS grid shift.
   /// </summary>
   public class MetaClass : T_CSGridShift.MetaClass
   {
      /// <summary>
      /// Shared instance.
      /// </summary>
      public static readonly T_CSGridShiftTTKGS.MetaClass Instance;

      /// <summary>
      /// Constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      static MetaClass()
      {
        Instance = new T_CSGridShiftTTKGS.MetaClass() ;
      }

      /// <summary>
      /// Type described by this metaclass.
      /// </summary>
      /// <returns>
      /// Type.
      /// </returns>
      public override System.Type ActualType()
      {
        return typeof(T_CSGridShiftTTKGS) ;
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
        return T_CSGridShiftTTKGS.prerecognize( this, _strm ) ;
      }

      public override System.Object @new( System.IO.Stream _strm )
      {
        return new T_CSGridShiftTTKGS( _strm ) ;
      }
   }
#endregion

}

}// namespace LorlaRel.RENNORIX
