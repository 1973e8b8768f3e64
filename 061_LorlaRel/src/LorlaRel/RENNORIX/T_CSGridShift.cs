namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using LorlaRel.RTL;

/// <summary>
/// Grid shift datum support.
/// </summary>
internal abstract class T_CSGridShift
{
	   #region Constants

   #endregion

   #region Globals
   #endregion

   #region Fields
   /// <summary>
   /// Transformation parameters extent.
   /// </summary>
   public DRAROVEL_Extent Extent;
   /// <summary>
   /// Next grid.
   /// </summary>
   public T_CSGridShift Chain;

   /// <summary>
   /// Number of columns.
   /// </summary>
   protected internal int    iCols;
   /// <summary>
   /// Number of rows.
   /// </summary>
   protected internal int    iRows;

   /// <summary>
   /// Grid with shift parameters.
   /// </summary>
   protected internal DRAROVEL_Point[] arGrid;

   /// <summary>
   /// X Resolution.
   /// </summary>
   protected internal  double     dXResolution ;

   /// <summary>
   /// Y Resolution.
   /// </summary>
   protected internal  double     dYResolution ;
 #endregion
   #region Virtual functions

   /// <summary>
   /// Argument validation.
   /// </summary>
   /// <param name="_strm">
   /// Stream object
   /// </param>
   /// <returns>
   /// True if stream holds valid format.
   /// </returns>
	public static bool Prerecognize(
		 System.IO.Stream _strm 
	) {      
		throw new System.Exception("abstract method") ;
 	} // Prerecognize


   /// <summary>
   /// Load from a Stream.
   /// </summary>
   /// <param name="_strm">
   /// Stream.
   /// If stream is null, then do not load.
   /// </param>
   protected internal abstract void doLoad (      DRAROVEL_BufferedStream _strm) ;

   /// <summary>
   /// Do transformation.
   /// </summary>
   /// <param name="_ptg">
   /// Point geodetic
   /// </param>
   /// <param name="_forward">
   /// Forward transformation (flag)
   /// </param>
   protected internal virtual  void doTransform (
    ref DRAROVEL_Point3D     _ptg        ,
		      bool        _forward       
   ) {
    double      d1, d2;
    int         iIdx11, iIdx12, iIdx21, iIdx22 ;
    double      dEpsilon11, dEpsilon12;
    double      dEpsilon21, dEpsilon22;
    double      dEpsilon1, dEpsilon2;
    double      dXShift, dYShift;

    iIdx22 = 0 ;
    d1 = ( _ptg.X - Extent.XMin  ) / dXResolution ;
    iIdx11 = (int)LorlaRel.RTL.__Global.TruncS( d1 ) ;
    d1 = d1 - iIdx11   ;
    if      ( iIdx11 <  0      ) {
           iIdx11 = 0      ;
           iIdx12 = iIdx22 ;
           d1 = 0          ;
     }
    else if ( iIdx11 <  iCols-1) {
           iIdx12 = iIdx11 + 1 ;
    }
    else   {
           iIdx12 = iIdx11 ;
           d1 = 0          ;
    }

    d2 = ( _ptg.Y - Extent.YMin ) / dYResolution ;
    iIdx22 = (int)LorlaRel.RTL.__Global.TruncS( d2 ) ;
    d2 = d2 - iIdx22 ;
    if      ( iIdx22 <  0      ) {
           iIdx22 = 0      ;
           iIdx21 = iIdx22 ;
           d2 = 0          ;
    }
    else if ( iIdx22 <  iRows-1) {
           iIdx21 = iIdx22 + 1 ;
    }
    else   {
           iIdx21 = iIdx22 ;
           d2 = 0          ;
    }

    dEpsilon11 = arGrid[ iIdx22*iCols + iIdx11 ].X ;
    dEpsilon12 = arGrid[ iIdx22*iCols + iIdx12 ].X ;
    dEpsilon21 = arGrid[ iIdx21*iCols + iIdx11 ].X ;
    dEpsilon22 = arGrid[ iIdx21*iCols + iIdx12 ].X ;

    dEpsilon1 = ( 1.0 - d1 ) * dEpsilon11 + d1 * dEpsilon12 ;
    dEpsilon2 = ( 1.0 - d1 ) * dEpsilon21 + d1 * dEpsilon22 ;

    dXShift = ( 1.0 - d2 ) * dEpsilon1 + d2 * dEpsilon2 ;

    dEpsilon11 = arGrid[ iIdx22*iCols + iIdx11 ].Y ;
    dEpsilon12 = arGrid[ iIdx22*iCols + iIdx12 ].Y ;
    dEpsilon21 = arGrid[ iIdx21*iCols + iIdx11 ].Y ;
    dEpsilon22 = arGrid[ iIdx21*iCols + iIdx12 ].Y ;

    dEpsilon1 = ( 1.0 - d1 ) * dEpsilon11 + d1 * dEpsilon12 ;
    dEpsilon2 = ( 1.0 - d1 ) * dEpsilon21 + d1 * dEpsilon22 ;

    dYShift = ( 1.0 - d2 ) * dEpsilon1 + d2 * dEpsilon2 ;

    if ( _forward ) {
         _ptg.X = _ptg.X + dXShift ;
         _ptg.Y = _ptg.Y + dYShift ;
    }
    else        {
         _ptg.X = _ptg.X - dXShift ;
         _ptg.Y = _ptg.Y - dYShift ;
    }
   }
   #endregion
	#region init/destroy

   /// <summary>
   /// Constructor.
   /// </summary>
   /// <param name="_strm">
   /// Stream.
   /// If stream is null, then do not load.
   /// </param>
   public T_CSGridShift (
                    System.IO.Stream _strm
                   )
     : base()
   {
     Chain = null ;
     Extent = __Global.GisExtent( 0, 0, 0, 0 ) ;

     if (_strm == null)
       return ;

     DRAROVEL_BufferedStream bstrm = new DRAROVEL_BufferedStream(_strm);
     try {
       doLoad( bstrm );
     }
     finally {
       object obj = bstrm ;
       LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
     }
   }

   #endregion
	#region public

   /// <summary>
   /// Do direct transformation.
   /// </summary>
   /// <param name="_ptg">
   /// Point geodetic
   /// </param>
   public void To_Ref (
       ref DRAROVEL_Point3D     _ptg
   ) {
       doTransform( ref _ptg, true ) ;
   }


   /// <summary>
   /// Do inverse transformation.
   /// </summary>
   /// <param name="_ptg">
   /// Point geodetic
   /// </param>
   public void From_Ref (
       ref DRAROVEL_Point3D     _ptg
   ) {
       doTransform( ref _ptg, false ) ;
   }


   /// <summary>
   /// Create an instance of grid class on a basis of file signature.
   /// </summary>
   /// <param name="_strm">
   /// Stream
   /// </param>
   /// <returns>
   /// Correct instance or null.
   /// </returns>
   public static T_CSGridShift Factory (
                               System.IO.Stream _strm
                               )
   { return factory( MetaClass.Instance, _strm ) ; }

   /// <summary>
   /// Create an instance of grid class on a basis of file signature.
   /// </summary>
   /// <param name="_name">
   /// Stream or its descriptor
   /// </param>
   /// <returns>
   /// Correct instance or null.
   /// </returns>
   public static T_CSGridShift Factory (
                               String _name
                               )
   { return factory( MetaClass.Instance, _name ) ; }

   /// <summary>
   /// return metaobject associated with this element.
   /// </summary>
   /// <returns>
   /// MetaObject.
   /// </returns>
   public virtual MetaClass  GetMetaClass() { return MetaClass.Instance; }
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
		bool __result = default(bool);

 		return __result ;
 	} // prerecognize

  /// <summary>
  /// Create an instance on a basis of file signature.
  /// </summary>
  /// <param name="_meta">
  /// Metaclass object
  /// </param>
  /// <param name="_strm">
  /// Stream
  /// </param>
  /// <returns>
  /// Correct instance or null.
  /// </returns>
   public static T_CSGridShift factory(
        T_CSGridShift.MetaClass _meta,
		System.IO.Stream _strm 
	) {      
      T_CSGridShift result = null ;

      if     ( T_CSGridShiftNTV2.MetaClass.Instance.Prerecognize( _strm ) ) {
         result = new T_CSGridShiftNTV2( _strm ) ;
      }
      else if ( T_CSGridShiftTTKGS.MetaClass.Instance.Prerecognize ( _strm ) ) {
         result = new T_CSGridShiftTTKGS( _strm ) ;
      }
      return result ;
 	} // factory

  /// <summary>
  /// Create an instance on a basis of file signature.
  /// </summary>
  /// <param name="_meta">
  /// Metaclass object
  /// </param>
  /// <param name="_name">
  /// Stream or its descriptor
  /// </param>
  /// <returns>
  /// Correct instance or null.
  /// </returns>
   public static T_CSGridShift factory(
        T_CSGridShift.MetaClass _meta,
		String _name 
	) {      
      DRAROVEL_BufferedFileStream strm ;
      T_CSGridShift result ;
      try {
        result = null  ;
        strm   = null  ;
        try {
          if( strm == null )
           strm = factory_folder( _name, "" )  ;
          if( strm == null )
           strm = factory_folder( _name, "" ) ;
          if( strm == null )
           strm = factory_folder( _name, "" ) ;

          if (strm != null)
            result = _meta.Factory( strm ) ;
          else
            result = null ;
        }
        finally {
          object obj = strm ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }
      }
      catch( Exception ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), _name, 0 ) ;
      }

      return result ;
 	} // factory

   internal static DRAROVEL_BufferedFileStream factory_folder(
                                  string _sname,
                                  string _sext
                                  ) {
      // local Datums in core folder
      string sPath, sFile ;
      DRAROVEL_BufferedFileStream strm = null ;
      sPath = DRAROVEL_Utils.ExecutingFolder() ;

      sFile = sPath + _sname + _sext ;
      if( LorlaRel.RTL.__Global.FileExists( sFile ) ) {
        strm = new DRAROVEL_BufferedFileStream( sFile, DRAROVEL_StreamMode.Read );
        return strm;
      }

      // local Datums in Datums subfolder
      sFile = sPath + "Datums" + __Global.GisEnvironmentInfo().DirSep + _sname + _sext ;
      if( LorlaRel.RTL.__Global.FileExists( sFile ) ) {
        strm = new DRAROVEL_BufferedFileStream( sFile, DRAROVEL_StreamMode.Read );
        return strm;
      }

      // custom folder in configuration
      sPath = __Global.GetPathDirSep( __Global.GisMetadata().get_Values( "DRAROVEL_CSTransformGridShift.Folder" ) ) ;

      if( sPath != "" ) {
        sFile = sPath + __Global.GisEnvironmentInfo().DirSep + _sname + _sext ;
        if( LorlaRel.RTL.__Global.FileExists( sFile ) ) {
         strm = new DRAROVEL_BufferedFileStream( sFile, DRAROVEL_StreamMode.Read );
         return strm;
        }
      }
      return strm ;
   }

   #endregion
#region T_CSGridShift_MetaClass

   /// <summary>
   /// Metaclass of the grid shift.
   /// </summary>
   public class MetaClass
   {
     /// <summary>
     /// Shared instance.
     /// </summary>
     public static readonly T_CSGridShift.MetaClass Instance;

     /// <summary>
     /// Constructor.
     /// </summary>
     protected internal MetaClass()
     {
     }

     static MetaClass()
     {
       Instance = new T_CSGridShift.MetaClass() ;
     }

     /// <summary>
     /// Type described by this metaclass.
     /// </summary>
     /// <returns>
     /// Type.
     /// </returns>
     public virtual System.Type ActualType()
     {
       return typeof(T_CSGridShift) ;
     }

     public virtual System.Object @new(
		 System.IO.Stream _strm 
	) {      
		throw new System.Exception("abstract method") ;
 	} // new

   /// <summary>
   /// Argument validation.
   /// </summary>
   /// <param name="_strm">
   /// Stream object
   /// </param>
   /// <returns>
   /// True if stream holds valid format.
   /// </returns>
   public virtual      bool      Prerecognize (
                                     System.IO.Stream _strm
                                   )
   {
    throw new System.Exception( "abstract method" ) ;
   }

   /// <summary>
   /// Create an instance of grid class on a basis of file signature.
   /// </summary>
   /// <param name="_strm">
   /// Stream
   /// </param>
   /// <returns>
   /// Correct instance or null.
   /// </returns>
   public virtual T_CSGridShift Factory (
                                System.IO.Stream _strm
                                )
   { return T_CSGridShift.factory( this, _strm ) ; }

   /// <summary>
   /// Create an instance of grid class on a basis of file signature.
   /// </summary>
   /// <param name="_name">
   /// Stream or its descriptor
   /// </param>
   /// <returns>
   /// Correct instance or null.
   /// </returns>
   public virtual T_CSGridShift Factory (
                                String _name
                                )
   { return T_CSGridShift.factory( this, _name ) ; }
   }
#endregion

}

}// namespace LorlaRel.RENNORIX
