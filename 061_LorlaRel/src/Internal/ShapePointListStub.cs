namespace Internal
{

#region ShapePointListStub (Unit internal4)

using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;
using static LorlaRel.RTL.__Global ;
using static LorlaRel.RENNORIX.__Global ;

/// <summary>
///   Polylist of shapes - internal stub.
/// </summary>
internal class ShapePointListStub : DRAROVEL_ShapeListStub
{
    /// <summary>
    /// Every unique vertex gathered by Populate, in enumeration order. Limit removes entries from
    /// this list in place.
    /// </summary>
    internal TList<ShapeListPoint> allPoints;
    /// <summary>
    /// Filled only by Sort. It holds references to the same ShapeListPoint entries as allPoints, ordered by
    /// squared distance.
    /// </summary>
    internal TList<ShapeListPoint> sortedPoints;

    /// <summary>
    /// Selects which coordinate becomes the priority value. It is read only while useCoordinate is
    /// true.
    /// </summary>
    internal DRAROVEL_VectorToGridCoordinate valueType;
    /// <summary>
    /// True when no value field name was given. Priority then comes from the vertex Z and/or M
    /// instead of an attribute.
    /// </summary>
    internal Boolean                     useCoordinate;
    internal String                      valueField;
    /// <summary>
    /// Upper bound on the number of entries kept after Sort. It is exposed through Threshold.
    /// </summary>
    internal int                         threshold;
    /// <summary>
    /// Once set, Count, Point, Value and Uid read sortedPoints instead of allPoints. Populate
    /// clears it again.
    /// </summary>
    internal Boolean                     sorted;

    /// <summary>
    /// The count follows whichever list is current, so after Sort it reflects the distance filter
    /// and the Threshold cap.
    /// </summary>
    protected internal override int fget_Count(
    )
    {
      if ( IsSorted() )
        return sortedPoints.Count ;
      else
        return allPoints.Count ;
    }

    protected internal override DRAROVEL_Point fget_Point(
      int a
    )
    {
      if ( IsSorted() )
        return sortedPoints[ a ].M1o ;
      else
        return allPoints[ a ].M1o ;
    }

    protected internal override Double fget_Value(
      int a
    )
    {
      // With no value field and no coordinate chosen, every point carries the same weight of 1.
      if (
        useCoordinate &&
        ( valueType == DRAROVEL_VectorToGridCoordinate.None )
      )
        return 1;

      TList<ShapeListPoint> list ;
      if ( IsSorted() )
        list = sortedPoints ;
      else
        list = allPoints ;

      // An index equal to Count returns 0 instead of throwing, so one position past the end is
      // accepted. Any larger index goes to the list indexer.
      if ( a == list.Count )
        return 0 ;
      else
        return list[ a ].v1B ;
    }

    /// <summary>
    /// Returns the Uid of the shape the vertex came from. All vertices of one shape share it.
    /// </summary>
    protected internal Int64 fget_Uid( int a )
    {
      if ( IsSorted() )
        return sortedPoints[a].Y1I;
      else
        return allPoints[a].Y1I;
    }

    protected internal override void doDestroy(
    )
    {
      // FreeObject takes a ref object, so each field goes through a local and is cast back.
      // Afterwards the field holds whatever FreeObject left in the local.
      object obj = allPoints ;
      FreeObject( ref obj ) ;
      allPoints = obj as TList<ShapeListPoint> ;
      obj = sortedPoints ;
      FreeObject( ref obj ) ;
      sortedPoints = obj as TList<ShapeListPoint> ;
      // The base class is destroyed last, after both lists have been released.
      base.doDestroy ()  ;
    }

    /// <summary>
    ///   Constructor.
    /// </summary>
    /// <param name="_value_type">
    ///   value field to use as a priority value
    /// </param>
    /// <param name="_value_field">
    ///   field name containing value if _value_type
    ///   is equal to DRAROVEL_VectorToGridCoordinate.None
    /// </param>
    public ShapePointListStub(
      DRAROVEL_VectorToGridCoordinate _value_type,
      String _value_field
    )
    {
      allPoints = new TList<ShapeListPoint>()  ;
      sortedPoints = new TList<ShapeListPoint>()  ;

      valueType = _value_type ;
      // A null or empty field name switches to coordinate mode. The null test comes first, so
      // Length is never read on null.
      useCoordinate   = ( _value_field  is null ) || ( _value_field.Length == 0 ) ;
      valueField = _value_field ;
      // Default cap for the output list. Sort trims to at most this many entries.
      threshold = 32767 ;
      sorted = false;
    }

    //<summary>
    //  Populate stub with unique point from shapes defined in a layer.
    //</summary>
    //<param name="_vector">
    //  vector layer to be inspected
    //</param>
    //<param name="_pixel">
    //  convert points to that layer coordinates
    //<param>
    //<param name="_extent">
    //  extent from which points should be used
    //</param>
    public void Populate(
       DRAROVEL_LayerVector _vector,
       DRAROVEL_LayerPixel _pixel,
       DRAROVEL_Extent _extent
    )
    {

      // Repopulating discards earlier results. It also drops the sorted state, so readers fall
      // back to allPoints until Sort runs again.
      allPoints.Clear() ;
      sorted = false;
      DRAROVEL_CSCoordinateSystem cs = default ( DRAROVEL_CSCoordinateSystem ) ;

      // The coordinate system of an attached viewer takes precedence over the layer's own when
      // converting points.
      if ( _vector.Viewer is not null )
        cs = _vector.Viewer.Ref.CS ;
      else
        cs = _vector.CS ;

      ShapeListPoint wv = default ( ShapeListPoint ) ;

      // The requested extent is given in pixel layer coordinates and is converted into the vector
      // layer's system before shapes are enumerated.
      DRAROVEL_Extent extent = _vector.CS.ExtentFromCS( _pixel.CS, _extent )  ;

      DRAROVEL_LayerVectorEnumerator shapes = _vector.Loop ( extent ).GetEnumerator() ;
      try
      {
        while ( shapes.MoveNext() )
        {
          DRAROVEL_Shape shp = shapes.GetCurrent() ;
          // Visits every vertex of every part. A part of size 0 is simply skipped by the inner
          // loop.
          for ( int i = 0 ; i <= shp.GetNumParts() - 1 ; i++ )
          {
            for ( int j = 0 ; j <= shp.GetPartSize( i ) - 1  ; j++ )
            {

              DRAROVEL_Point3D pt3d = shp.GetPoint3D( i, j ) ;
              DRAROVEL_Point p  = GisPoint( pt3d.X, pt3d.Y )             ;
              DRAROVEL_Point pp = _pixel.CS.FromCS( cs, p )     ;
              bool duplicate = false ;

              // Linear scan over everything gathered so far, so the cost grows quadratically. For
              // example, 1000 unique vertices take about 500,000 comparisons.
              for ( int k = 0 ; k <= allPoints.Count - 1; k++ )
              {
                duplicate = GisIsSamePoint( allPoints[ k ].M1o, pp )  ;
                if ( duplicate )
                  break ;
              }
              // Only the first occurrence of a position is kept, together with the Uid and value
              // of the shape that produced it.
              if ( duplicate )
                continue ;

              wv = new ShapeListPoint() ;
              wv.Y1I = shp.Uid ;
              // The stored position is in pixel layer coordinates, converted from the chosen cs.
              wv.M1o  = _pixel.CS.FromCS( cs, p )     ;
              // A coordinate type other than Z, M or ZM leaves v1B as the new ShapeListPoint instance sets
              // it.
              if ( useCoordinate )
              {
                switch ( valueType )
                {
                  case DRAROVEL_VectorToGridCoordinate.Z:   wv.v1B  = pt3d.Z; break;
                  case DRAROVEL_VectorToGridCoordinate.M:   wv.v1B  = pt3d.M; break;
                  // Priority is the sum of Z and M. For example, Z = 10 and M = 2 give 12.
                  case DRAROVEL_VectorToGridCoordinate.ZM:  wv.v1B  = pt3d.Z + pt3d.M; break;
                  default : break;
                }
              }
              else
                wv.v1B = VarToDouble( shp.GetField( valueField ) ) ;
              allPoints.Add( wv ) ;
            }
          }
        }
      }
      finally
      {
        // The enumerator is released even when reading a shape throws.
        object obj = shapes ;
        FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    ///   Limit stub points to those laying within tolerance distance from a given point.
    /// </summary>
    /// <param name="_point">point</param>
    /// <param name="_tolerance">tolerance in pixel units</param>
    public void Limit(
      DRAROVEL_Point _point,
      double _tolerance
    )
    {
      // Keeps only points whose squared distance from _point is within the squared tolerance. It
      // works on allPoints only and leaves sortedPoints and the sorted flag unchanged.
      LimitOrigin hm = default ( LimitOrigin ) ;
      hm._point = _point ;
      double tolerance ;
      DRAROVEL_Point wpt = default ( DRAROVEL_Point ) ;
      double dist ;
      // Squaring the tolerance avoids a square root per point. With a tolerance of 3 the limit is
      // 9, so an offset of (3,4), squared distance 25, is removed.
      tolerance = Sqr( _tolerance ) ;
      // Iterating backwards keeps RemoveAt from shifting entries that have not yet been visited.
      for ( int i = allPoints.Count - 1 ; i >= 0 ;  i-- )
      {
        wpt = allPoints[ i ].M1o ;
        dist = limitDistance( ref hm, wpt ) ;
        if ( dist > tolerance )
          allPoints.RemoveAt( i ) ;
      }
    }

    /// <summary>
    ///   Sort stub points for a given point.
    /// </summary>
    /// <param name="_point">point</param>
    /// <param name="_tolerance">tolerance in pixel units</param>
    public void Sort(
      DRAROVEL_Point _point,
      double _tolerance
    )
    {
      // Rebuilds sortedPoints from allPoints. It keeps points within tolerance, orders them by
      // ascending squared distance, then caps the list at Threshold.
      SortOrigin hm = default ( SortOrigin ) ;
      hm._point = _point ;
      DRAROVEL_Point wpt = default ( DRAROVEL_Point ) ;
      int changed ;
      double tolerance, dist ;
      ShapeListPoint wv = default ( ShapeListPoint ) ;
      sortedPoints.Clear() ;
      tolerance = Sqr( _tolerance ) ;

      for ( int i = 0 ; i <= allPoints.Count - 1;  i++ )
      {
        wpt = allPoints[ i ].M1o ;
        dist = sortDistance( ref hm, wpt ) ;
        if ( dist <= tolerance )
        {
          // Writing b1C through the list indexer compiles only because ShapeListPoint is a reference type.
          // The squared distance is therefore stored on the shared entry, visible from allPoints
          // too.
          allPoints[ i ].b1C = dist                  ;
          sortedPoints.Add( allPoints[ i ] )                       ;
        }
      }
      // Bubble sort repeated until a pass makes no swap. Entries are swapped only when strictly
      // greater, so equal distances keep their Populate order.
      while ( true )
      {
        changed = 0 ;
        for ( int i = 0 ; i <= sortedPoints.Count - 2;  i++ )
        {
          if ( sortedPoints[ i ].b1C > sortedPoints[ i + 1 ].b1C )
          {
            wv = sortedPoints[ i ] ;
            sortedPoints.RemoveAt( i ) ;
            sortedPoints.Insert( i + 1, wv ) ;
            ++changed ;
          }
        }
        if ( changed == 0 )
          break  ;
      }
      // The flag must be set before the cap below, so that Count refers to sortedPoints.
      sorted = true ;

      // Trims to the closest Threshold entries. A Threshold of 0 empties the list. A negative
      // Threshold makes RemoveRange throw.
      if ( Count > Threshold )
        sortedPoints.RemoveRange( Threshold, Count - Threshold  ) ;
    }

    internal struct LimitOrigin
    {
      public DRAROVEL_Point _point ;
    }

    /// <summary>
    /// Squared Euclidean distance with no square root. From (0,0) to (3,4) it gives 25.
    /// </summary>
    internal static Double limitDistance(
      ref LimitOrigin a,
      DRAROVEL_Point b
    )
    {
      double result = Sqr( a._point.X - b.X )
                    + Sqr( a._point.Y - b.Y );

      return result;
    }

    internal struct SortOrigin
    {
      public DRAROVEL_Point _point ;
    }

    /// <summary>
    /// Same formula as limitDistance, kept under a separate origin type for Sort.
    /// </summary>
    internal static Double sortDistance(
      ref SortOrigin a,
      DRAROVEL_Point b
    )
    {
      double result = Sqr( a._point.X - b.X )
                    + Sqr( a._point.Y - b.Y );

      return result ;
    }

    /// <summary>
    ///   Compare two instances to see if they can be treated as one.
    /// </summary>
    /// <param name="a">comparing lists</param>
    /// <returns>
    ///   false if lists are different, true if can be used interchangeably
    /// </returns>
    public Boolean IsSameAs(
      ShapePointListStub a
    )
    {
      Boolean result;
      int i;

      result = false;

      // A count mismatch ends the check before any Uid is read, so the indexed loops stay within
      // a.Count.
      if ( Count != a.Count )
        return result;

      if ( IsSorted() != a.IsSorted() )
        return result;

      if ( IsSorted() == true )
      {
        for ( i = 0; i <= Count - 1; i++ )
        {
          if ( sortedPoints[ i ].Y1I != a.GetUid( i ) )
            return result;
        }
      }
      else
      {
        for ( i = 0; i <= Count - 1; i++ )
        {
          if ( allPoints[ i ].Y1I != a.GetUid( i ) )
            return result;
        }
      }
      result = true;
      return result;
    }
    /// <summary>
    ///   Maximum number of entries on output list.
    /// </summary>
    public int Threshold
    {
      get
      {
        return threshold ;
      }
      set
      {
        threshold = value ;
      }
    }
    /// <summary>
    /// True from the end of Sort until the next Populate.
    /// </summary>
    public bool IsSorted()
    {
      return sorted;
    }
    /// <summary>
    /// Reads from the current list, so the same index can give different results before and after
    /// Sort.
    /// </summary>
    public Int64 GetUid(
        int a
    )
    {
      return fget_Uid( a );
    }

}
#endregion ShapePointListStub (Unit internal4)

}
