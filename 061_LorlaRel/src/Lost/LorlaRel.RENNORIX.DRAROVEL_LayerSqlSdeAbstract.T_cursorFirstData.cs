using System;
using System.Text;

using Rtl = LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Parameter block of cursorFirst and its Oracle SDO_GEOMETRY helpers, written from their
  ///   caller cursorFirst (DRAROVEL_LayerSqlSdeAbstract.Cursors.cs): the window extent and the relation
  ///   shape are given to the server as MDSYS.SDO_GEOMETRY parts, built as the GeoMedia SDO
  ///   layer builds them (macroPrepareRelate, macroPrepareQWindow); a layer with elevation or
  ///   measure gets one more ordinate per point for each, set to 0.
  /// </summary>
  public abstract partial class DRAROVEL_LayerSqlSdeAbstract
  {
    /// <summary>
    ///   Data shared by cursorFirst and its helpers.
    /// </summary>
    protected internal struct T_cursorFirstData
    {
      /// <summary>
      ///   Shape that the objects must relate to; null for none.
      /// </summary>
      public DRAROVEL_Shape _shape ;

      /// <summary>
      ///   Layer that runs the query.
      /// </summary>
      public DRAROVEL_LayerSqlSdeAbstract ox ;

      /// <summary>
      ///   Query window.
      /// </summary>
      public DRAROVEL_Extent ex ;
    }

    /// <summary>
    ///   Number of ordinates per point in the SDO geometries of the layer.
    /// </summary>
    private int sdoDimension(
      ref T_cursorFirstData _params
    )
    {
      int dim = 2 ;
      if ( _params.ox.hasElevation )
        dim++ ;
      if ( _params.ox.hasMeasure )
        dim++ ;
      return dim ;
    }

    /// <summary>
    ///   Ordinates of one point: X, Y and a 0 for each further dimension.
    /// </summary>
    private string sdoOrdinates(
      ref T_cursorFirstData _params,
      double _x,
      double _y
    )
    {
      StringBuilder sb = new StringBuilder() ;
      sb.Append( Rtl.__Global.DotFloatToStr( _x ) ) ;
      sb.Append( ',' ) ;
      sb.Append( Rtl.__Global.DotFloatToStr( _y ) ) ;
      for ( int d = 2 ; d < sdoDimension( ref _params ) ; d++ )
        sb.Append( ",0" ) ;
      return sb.ToString() ;
    }

    /// <summary>
    ///   Dimension digit of the window geometry; getCmd(55) and (56) append "003" (a polygon).
    /// </summary>
    private int sdoExtentGType(
      ref T_cursorFirstData _params
    )
    {
      return sdoDimension( ref _params ) ;
    }

    /// <summary>
    ///   Ordinates of the window rectangle: the lower-left and the upper-right corner.
    /// </summary>
    private string sdoExtentGeometry(
      ref T_cursorFirstData _params,
      DRAROVEL_Extent _ex
    )
    {
      return sdoOrdinates( ref _params, _ex.XMin, _ex.YMin ) + "," +
             sdoOrdinates( ref _params, _ex.XMax, _ex.YMax ) ;
    }

    /// <summary>
    ///   SDO_GTYPE of the relation shape: the dimension in thousands plus 1 point, 2 line,
    ///   3 polygon, 5 multipoint, 6 multiline; 0 for other shapes.
    /// </summary>
    private int sdoShapeGType(
      ref T_cursorFirstData _params
    )
    {
      DRAROVEL_Shape shp = _params._shape ;
      int ftype ;
      switch ( shp.ShapeType )
      {
        case DRAROVEL_ShapeType.Point      : ftype = 1 ; break ;
        case DRAROVEL_ShapeType.Arc        : ftype = ( shp.GetNumParts() > 1 ) ? 6 : 2 ; break ;
        case DRAROVEL_ShapeType.Polygon    : ftype = 3 ; break ;
        case DRAROVEL_ShapeType.MultiPoint : ftype = 5 ; break ;
        default                            : ftype = 0 ; break ;
      }
      return sdoDimension( ref _params ) * 1000 + ftype ;
    }

    /// <summary>
    ///   SDO_POINT of the relation shape: set for a point, else NULL.
    /// </summary>
    private string sdoShapePoint(
      ref T_cursorFirstData _params
    )
    {
      DRAROVEL_Shape shp = _params._shape ;
      if ( shp.ShapeType != DRAROVEL_ShapeType.Point )
        return "NULL" ;

      DRAROVEL_Point ptg = shp.GetPoint( 0, 0 ) ;
      return "MDSYS.SDO_POINT_TYPE(" + Rtl.__Global.DotFloatToStr( ptg.X ) + "," +
             Rtl.__Global.DotFloatToStr( ptg.Y ) + ",NULL)" ;
    }

    /// <summary>
    ///   SDO_ELEM_INFO of the relation shape: NULL for a point; one triplet per part (offset of
    ///   its first ordinate, counting from 1): 2,1 for lines, 1003,1 for the first ring and 2003,1
    ///   for the next ones; 1,n for a multipoint.
    /// </summary>
    private string sdoShapeElemInfo(
      ref T_cursorFirstData _params
    )
    {
      DRAROVEL_Shape shp = _params._shape ;
      if ( shp.ShapeType == DRAROVEL_ShapeType.Point )
        return "NULL" ;

      int dim = sdoDimension( ref _params ) ;
      StringBuilder sb = new StringBuilder( "MDSYS.SDO_ELEM_INFO_ARRAY(" ) ;
      if ( shp.ShapeType == DRAROVEL_ShapeType.MultiPoint )
      {
        sb.Append( "1,1," ) ;
        sb.Append( Rtl.__Global.IntToStr( shp.GetNumPoints() ) ) ;
      }
      else
      {
        int offset = 1 ;
        for ( int i = 0 ; i < shp.GetNumParts() ; i++ )
        {
          if ( i > 0 )
            sb.Append( ',' ) ;
          sb.Append( Rtl.__Global.IntToStr( offset ) ) ;
          if ( shp.ShapeType == DRAROVEL_ShapeType.Arc )
            sb.Append( ",2,1" ) ;
          else if ( i == 0 )
            sb.Append( ",1003,1" ) ;
          else
            sb.Append( ",2003,1" ) ;
          offset += shp.GetPartSize( i ) * dim ;
        }
      }
      sb.Append( ')' ) ;
      return sb.ToString() ;
    }

    /// <summary>
    ///   SDO_ORDINATES of the relation shape: NULL for a point, else all its points part by part.
    /// </summary>
    private string sdoShapeOrdinates(
      ref T_cursorFirstData _params
    )
    {
      DRAROVEL_Shape shp = _params._shape ;
      if ( shp.ShapeType == DRAROVEL_ShapeType.Point )
        return "NULL" ;

      StringBuilder sb = new StringBuilder( "MDSYS.SDO_ORDINATE_ARRAY(" ) ;
      bool first = true ;
      for ( int i = 0 ; i < shp.GetNumParts() ; i++ )
      {
        for ( int j = 0 ; j < shp.GetPartSize( i ) ; j++ )
        {
          if ( !first )
            sb.Append( ',' ) ;
          first = false ;
          DRAROVEL_Point ptg = shp.GetPoint( i, j ) ;
          sb.Append( sdoOrdinates( ref _params, ptg.X, ptg.Y ) ) ;
        }
      }
      sb.Append( ')' ) ;
      return sb.ToString() ;
    }
  }
}
