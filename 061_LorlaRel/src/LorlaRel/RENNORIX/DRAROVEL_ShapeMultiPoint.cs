/*
 * Stores a multipoint shape as a single sequence of points. X/Y pairs sit in FPoints at 16 bytes
 * per point, and optional Z and M values sit in FPointsZ and FPointsM at 8 bytes per point. The
 * point count is an Int32 at offset 32 of FParts, after four extent doubles. The part argument is
 * accepted everywhere but ignored; only the position indexes storage. Points are stored
 * unprojected: writes unproject and reads project through the owner layer whenever the lock is
 * below Projection. FShape3D routes 2D calls to their 3D counterparts and back, so each write
 * reaches one storage path.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class which defines a MultiPoint shape.
    /// </summary>
    public class DRAROVEL_ShapeMultiPoint : DRAROVEL_Shape
    {
        /// <summary>
        /// Takes the smart-size value from the marker parameters, as a point-based shape would.
        /// </summary>
        protected internal override int fget_SmartSize ()
        {
          return Params.Marker.SmartSize;
        }

        /// <summary>
        /// Every point lives in one run starting at offset zero, so any part index maps to offset
        /// 0.
        /// </summary>
        protected internal override int getPartOffset(
          int _part
        )
        {
          return 0;
        }

        /// <summary>
        /// Left empty: points are written through AddPoint, AddPoint3D, UpdatePoint and
        /// UpdatePoint3D.
        /// </summary>
        internal override void setPoint( int _part, int _pos, DRAROVEL_Point _ptg )
        {
        }

        internal override void setPoint3D( int _part, int _pos, DRAROVEL_Point3D _ptg )
        {
        }

        /// <summary>
        /// Builds a new multipoint holding the points of this shape that fall inside the extent,
        /// keeping Uid, Layer, mapped fields and params. It returns null when the shape is neither
        /// fully nor partially inside the extent.
        /// </summary>
        internal override DRAROVEL_Shape getIntersectInternal(
          DRAROVEL_Extent _extent, bool _lockInternal2
        )
        {
          DRAROVEL_ShapeMultiPoint result = null    ;
          DRAROVEL_Point           ptg    = default ( DRAROVEL_Point ) ;
          int i                       = default ( int );

          // When the whole shape is inside, every point is copied without a per-point test.
          if( IsInsideExtent( _extent, DRAROVEL_InsideType.Full ) )
          {
            result = new DRAROVEL_ShapeMultiPoint( null, null, false, Uid, Layer );
            copyMappedFields( this, result )   ;

            copyParams( this, result )   ;

            // The copy stays locked while points are added, so AddPoint sees a lock other than
            // None and skips setExtentByPoint for each point. Unlock then finishes the shape.
            if ( _lockInternal2 )
              result.Lock(DRAROVEL_Lock.Internal2);
            else
              result.Lock(DRAROVEL_Lock.Internal);

            // AddPart on the fresh, empty copy zeroes its point count and extent before the first
            // point is appended.
            result.AddPart()                   ;

            for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
              result.AddPoint(GetPoint(0, i));

            result.Unlock();
            return result;

          }

          // Partial overlap means some points may lie outside, so each point is tested against the
          // extent bounds.
          if( IsInsideExtent( _extent, DRAROVEL_InsideType.Partial ) )
          {
            result = new DRAROVEL_ShapeMultiPoint( null, null, false, Uid, Layer ) ;
            copyMappedFields( this, result )   ;

            copyParams( this, result )   ;

            if ( _lockInternal2 )
              result.Lock(DRAROVEL_Lock.Internal2);
            else
              result.Lock(DRAROVEL_Lock.Internal);

            result.AddPart()                  ;

            for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
            {
              ptg = GetPoint( 0, i );
              // Bounds are inclusive on all four sides. With extent X 0..10 and Y 0..10, the point
              // (10,5) is kept and (10.1,5) is dropped.
              if( ( ptg.X <= _extent.XMax ) && ( ptg.X >= _extent.XMin ) && ( ptg.Y <= _extent.YMax ) && ( ptg.Y >= _extent.YMin ) )
                result.AddPoint(ptg);
            }

            // A partial extent test can still leave no point inside. In that case the empty copy
            // is not returned as a shape.
            if( !result.IsEmpty )
            {
              result.Unlock();
              return result;
            }

            // The empty copy is passed through FreeObject by reference, and whatever the reference
            // then holds is what the method returns.
            object obj = result ;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            result = obj as DRAROVEL_ShapeMultiPoint ;
          }

          return result;
        }

        /// <summary>
        /// Same flow as getIntersectInternal, but it reads and writes 3D points so Z and M values
        /// carry over. The filter still tests only X and Y, so Z never excludes a point.
        /// </summary>
        internal override DRAROVEL_Shape getIntersectInternal3D(
          DRAROVEL_Extent _extent, bool _lockInternal2
        )
        {
          DRAROVEL_ShapeMultiPoint  result  = null    ;
          DRAROVEL_Point3D          ptg     = default ( DRAROVEL_Point3D ) ;
          int i                         = default ( int );

          if ( IsInsideExtent( _extent, DRAROVEL_InsideType.Full ) )
          {
            // Passing Dimension makes the copy allocate the same Z/M layout as this shape, so
            // AddPoint3D writes the same components.
            result = new DRAROVEL_ShapeMultiPoint( null, null, false, Uid, Layer, Dimension ) ;
            copyMappedFields( this, result )   ;

            copyParams( this, result )   ;

            if ( _lockInternal2 )
              result.Lock(DRAROVEL_Lock.Internal2);
            else
              result.Lock(DRAROVEL_Lock.Internal);

            result.AddPart()                  ;

            for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
              result.AddPoint3D(GetPoint3D(0, i));

            result.Unlock();
            return result;

          }

          if( IsInsideExtent( _extent, DRAROVEL_InsideType.Partial ) )
          {
            result = new DRAROVEL_ShapeMultiPoint( null, null, false, Uid, Layer, Dimension ) ;
            copyMappedFields( this, result )   ;

            copyParams( this, result )   ;

            if ( _lockInternal2 )
              result.Lock(DRAROVEL_Lock.Internal2);
            else
              result.Lock(DRAROVEL_Lock.Internal);

            result.AddPart()                  ;

            for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
            {
              ptg = GetPoint3D( 0, i );
              // The same inclusive X/Y bounds test as the 2D version; Z and M are ignored.
              if( ( ptg.X <= _extent.XMax ) && ( ptg.X >= _extent.XMin ) && ( ptg.Y <= _extent.YMax ) && ( ptg.Y >= _extent.YMin ) )
                result.AddPoint3D(ptg);
            }

            if( !result.IsEmpty )
            {
              result.Unlock();
              return result;
            }

            object obj = result ;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            result = obj as DRAROVEL_ShapeMultiPoint ;
          }

          return result;
        }

        #region jniExtension
        /// <summary>
        /// MetaClass for non-generic object creation.
        /// </summary>
        public new class
        MetaClass
        : DRAROVEL_Shape.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass Instance ;

            /// <summary>
            /// Object constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The static constructor creates the single MetaClass instance before Instance is
            /// first used, so GetMetaClass never returns null.
            /// </summary>
            static MetaClass()
            {
              Instance = new MetaClass() ;
            }

            /// <inheritdoc/>
            public override System.Type ActualType() { return typeof( DRAROVEL_ShapeMultiPoint ) ; }

            /// <inheritdoc/>
            public  object      @new() { return new DRAROVEL_ShapeMultiPoint () ; }

            /// <inheritdoc/>
            public  object      @new(
              DRAROVEL_Shape      _source       ,
              DRAROVEL_Bytes      _ptr          ,
              bool            _mapped       ,
              long            _uid          ,
              DRAROVEL_LayerVector  _layer
            ) { return new DRAROVEL_ShapeMultiPoint ( _source , _ptr , _mapped , _uid , _layer ) ; }

            /// <inheritdoc/>
            public override
            object              @new(
              DRAROVEL_Shape      _source       ,
              DRAROVEL_Bytes      _ptr          ,
              bool            _mapped       ,
              long            _uid          ,
              DRAROVEL_LayerVector  _layer      ,
              DRAROVEL_DimensionType _dim
            ) { return new DRAROVEL_ShapeMultiPoint ( _source , _ptr , _mapped , _uid , _layer , _dim ) ; }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_DimensionType _dim) { return new DRAROVEL_ShapeMultiPoint ( _dim ) ; }

        } // End of class MetaClass

        /// <summary>
        /// Object constructor.
        /// </summary>
        public DRAROVEL_ShapeMultiPoint()
          : this( null, null, false, -1, null, DRAROVEL_DimensionType.Unknown )
        {
        }

        /// <summary>
        ///   JNI. Object constructor.
        /// </summary>
        /// <param name="_source">
        ///   source shape for copy constractor; NIL for standard constructor
        /// </param>
        /// <param name="_ptr">
        ///   external data with path only
        /// </param>
        /// <param name="_mapped">
        ///   if true then external data managed by Mapped File
        /// </param>
        /// <param name="_uid">
        ///   Unique ID
        /// </param>
        /// <param name="_layer">
        ///   owner layer
        /// </param>
        public DRAROVEL_ShapeMultiPoint(
          DRAROVEL_Shape      _source       ,
          DRAROVEL_Bytes      _ptr          ,
          bool            _mapped       ,
          long            _uid          ,
          DRAROVEL_LayerVector  _layer
        )
          : this( _source, _ptr,  _mapped,  _uid,  _layer, DRAROVEL_DimensionType.Unknown )
        {
        }

        /// <summary>
        ///   JNI. Object constructor.
        /// </summary>
        /// <param name="_source">
        ///   source shape for copy constractor; NIL for standard constructor
        /// </param>
        /// <param name="_ptr">
        ///   external data with path only
        /// </param>
        /// <param name="_mapped">
        ///   if true then external data managed by Mapped File
        /// </param>
        /// <param name="_uid">
        ///   Unique ID
        /// </param>
        /// <param name="_layer">
        ///   owner layer
        /// </param>
        /// <param name="_dim">
        ///   shape dimension
        /// </param>
        public DRAROVEL_ShapeMultiPoint(
          DRAROVEL_Shape      _source       ,
          DRAROVEL_Bytes      _ptr          ,
          bool            _mapped       ,
          long            _uid          ,
          DRAROVEL_LayerVector  _layer      ,
          DRAROVEL_DimensionType _dim
        )
          : base( _source, _ptr,  _mapped,  _uid,  _layer, _dim )
        {

          // Set after the base constructor runs, so the type is MultiPoint whichever constructor
          // overload was called.
          FShapeType = DRAROVEL_ShapeType.MultiPoint ;
        }


        /// <summary>
        /// Object constructor.
        /// </summary>
        /// <param name="_dim">
        /// shape dimension
        /// </param>
        public DRAROVEL_ShapeMultiPoint( DRAROVEL_DimensionType _dim )
          : this( null, null, false, -1, null, _dim )
        {
        }

        #endregion

        /// <inheritdoc/>
        public override void AddPoint ( DRAROVEL_Point _ptg )
        {

          // A 3D shape keeps Z/M storage in step with the points, so a 2D point is converted to 3D
          // and appended through AddPoint3D.
          if( FShape3D )
          {
            AddPoint3D( __Global.GisPoint3DFrom2D( _ptg ) ) ;
          }
          else
          {
            // makeEditable and ensureCapacity must both run before the writes below, which write
            // at the current count's offset and need room for one more point.
            makeEditable() ;
            ensureCapacity()   ;
            FIsFixed = false   ;

            var ptg_ = _ptg ;
            // Callers pass projected coordinates. They are unprojected into storage coordinates
            // whenever the lock is below Projection and a layer exists.
            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
              Layer.Unproject_Ref(ref ptg_);

            // The extent is updated only when the shape is unlocked. Locked builders, such as
            // getIntersectInternal, skip this step for each point.
            if ( FLock == DRAROVEL_Lock.None )
              setExtentByPoint(ptg_);

            // get the access to points

            FPoints.WriteDouble( this.GetNumPoints() * 16  , ptg_.X ) ;
            // The slot index is the count before this point is added. With 3 points stored, X goes
            // to byte 48 and Y to byte 56, and only then does the count become 4. Moving the
            // increment earlier would leave an unwritten slot.
            FPoints.WriteDouble( this.GetNumPoints() * 16 + 8 , ptg_.Y ) ;
            // The increment must follow both writes, because GetNumPoints supplies the offsets
            // above.
            FParts.Inc( 32 ) ; // increase the number of points

            FIsEmpty = false   ;
            setModified( true ) ;

          }
        }

        /// <inheritdoc/>
        public override void AddPoint3D( DRAROVEL_Point3D _ptg )
        {
          // Mirrors AddPoint for 3D shapes. A 2D shape drops Z and M and appends through AddPoint
          // instead.
          if( FShape3D )
          {
            makeEditable()   ;
            ensureCapacity()     ;
            FIsFixed = false   ;

            var ptg_ = _ptg ;
            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
              Layer.Unproject3D_Ref(ref ptg_);

            if ( FLock == DRAROVEL_Lock.None )
              setExtentByPoint3D(ptg_);

            // get the access to points

            FPoints.WriteDouble( this.GetNumPoints() * 16  , ptg_.X ) ;
            FPoints.WriteDouble( this.GetNumPoints() * 16 + 8 , ptg_.Y ) ;
            // Z is written only for XYZ and XYZM, and M only for XYM and XYZM. Each uses an 8-byte
            // slot at index n, so with 3 points stored, Z goes to byte 24.
            switch ( FDimension )
            {
              case DRAROVEL_DimensionType.XYZ  :
              case DRAROVEL_DimensionType.XYZM :
                // The count is read before FParts.Inc, so Z and M land in the same slot index as X
                // and Y.
                FPointsZ.WriteDouble( this.GetNumPoints() * 8   , ptg_.Z ) ;
                break;
            }
            switch ( FDimension )
            {
              case DRAROVEL_DimensionType.XYM  :
              case DRAROVEL_DimensionType.XYZM :
                FPointsM.WriteDouble( this.GetNumPoints() * 8   , ptg_.M ) ;
                break;
            }

            FParts.Inc( 32 ) ; // increase the number of points
            FIsEmpty = false    ;
            setModified( true ) ;
          }
          else
          {
            AddPoint( __Global.GisPoint2DFrom3D( _ptg ) ) ;
          }
        }

        /// <inheritdoc/>
        public override void AddPart ()
        {
          // A multipoint has no table of parts. AddPart only prepares storage, and on a non-empty
          // shape it adds nothing, so later points keep appending to the same sequence.
          makeEditable() ;
          FIsFixed = false   ;

          // Resetting happens only when empty, so calling AddPart on a shape that already has
          // points never clears them.
          if ( IsEmpty )
          {
            ensureCapacity()   ;

            // reset
            FParts.WriteInt32( 32, 0 ) ; // number of points
            FParts.WriteDouble( 0, 0 ) ; // extent lo x
            FParts.WriteDouble( 8, 0 ) ; // extent lo y
            FParts.WriteDouble( 16, 0 ) ; // extent hi x
            FParts.WriteDouble( 24, 0 ) ; // extent hi y
          }

          setModified( true ) ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point GetPoint ( int _part, int _pos )
        {

          DRAROVEL_Point  ptg   = default ( DRAROVEL_Point ) ;

          if( FShape3D )
          {
            ptg = __Global.GisPoint2DFrom3D( GetPoint3D(_part, _pos) );
          }
          else
          {
            // The position alone selects the pair at _pos*16; the part argument is not consulted
            // on this path.
            ptg.X = FPoints.ReadDouble( _pos * 16  ) ;
            ptg.Y = FPoints.ReadDouble( _pos * 16 + 8 ) ;

            // Stored coordinates are projected for the caller, the inverse of the unprojection in
            // AddPoint. Locked at Projection or higher, the raw stored values come back.
            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
              Layer.Project_Ref(ref ptg);
          }

          return ptg ;
        }

        /// <inheritdoc/>
        public override void GetPointEx(
          int _part, int _pos,
          ref double _x, ref double _y
        )
        {

          DRAROVEL_Point ptg = default( DRAROVEL_Point ) ;
          double z = default( double ) ;
          double m = default( double ) ;

          // Gives the same result as GetPoint without building a point value for the 3D case; it
          // reads through GetPoint3DEx and discards Z and M.
          if( FShape3D )
          {
            GetPoint3DEx( _part, _pos, ref _x, ref _y, ref z, ref m );
          }
          else
          {
            ptg.X = FPoints.ReadDouble( _pos * 16  ) ;
            ptg.Y = FPoints.ReadDouble( _pos * 16 + 8 ) ;

            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
              Layer.Project_Ref(ref ptg);

            _x = ptg.X ;
            _y = ptg.Y ;
          }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point3D GetPoint3D( int _part, int _pos )
        {

          DRAROVEL_Lock   lckMode ;
          DRAROVEL_Point3D ptg    = default ( DRAROVEL_Point3D ) ;

          // Reads X/Y from the 16-byte slot and Z/M from 8-byte slots. A component the dimension
          // lacks comes back as 0; for example, an XYM shape returns Z = 0.
          if( FShape3D )
          {
            ptg.X = FPoints.ReadDouble( _pos * 16 ) ;
            ptg.Y = FPoints.ReadDouble( _pos * 16 + 8 ) ;

            switch ( FDimension )
            {
              case DRAROVEL_DimensionType.XYZ  :
              case DRAROVEL_DimensionType.XYZM :
                ptg.Z = FPointsZ.ReadDouble( _pos * 8 ) ;
                break;
              default :
                ptg.Z = 0;
                break;
            }
            switch ( FDimension )
            {
              case DRAROVEL_DimensionType.XYM  :
              case DRAROVEL_DimensionType.XYZM :
                ptg.M = FPointsM.ReadDouble( _pos * 8 ) ;
                break;
              default :
                ptg.M = 0;
                break;
            }

            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
                Layer.Project3D_Ref( ref ptg ) ;
          }
          else
          {
            // FLock is set to Projection while GetPoint runs and then restored. The 2D read
            // therefore runs under the Projection lock, and the 3D projection check below uses the
            // caller's original lock.
            lckMode = FLock ;
            FLock = DRAROVEL_Lock.Projection ;
            ptg = __Global.GisPoint3DFrom2D ( GetPoint( _part, _pos) );
            FLock = lckMode ;

            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && (Layer != null ) )
                Layer.Project3D_Ref( ref ptg );
          }

          return ptg ;
        }

        /// <inheritdoc/>
        public override int GetNumPoints()
        {
            int result;

            // The count lives at byte 32 of FParts, after the extent doubles. With no FParts
            // buffer, the shape counts as having 0 points.
            if (FParts != null) result = FParts.ReadInt32(32 );
            else result = 0;

            return result ;
        }

        /// <inheritdoc/>
        public override int GetNumParts()
        {
            int result;

            // One part exists as soon as point storage is allocated, even if no point has been
            // added yet.
            if (FPoints != null) result = 1;
            else result = 0;

            return result ;
        }

        /// <inheritdoc/>
        public override int GetPartSize( int _part )
        {

          // Because there is only one part, every part index reports the total point count.
          return GetNumPoints() ;
        }

        /// <inheritdoc/>
        public override double Distance2Part( DRAROVEL_Point _ptg, double _prec,
                                              int _part,
                                              ref DRAROVEL_Point _proj
        )
        {
          int i    = default( int ) ;
          double r = default( double ) ;
          // Starts near the largest double, so the first point always becomes the nearest. With no
          // points, that value is returned and _proj stays equal to _ptg.
          double mindist = 1.7e+308 ;

          _proj = _ptg ;

          // A linear scan, so cost grows with the number of points. On equal distances the earlier
          // point is kept because the test is strictly less.
          for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
          {
            r = __Global.GisPoint2Point( _ptg, GetPoint( 0, i ) ) ;
            if( r < mindist )
            {
              mindist = r ;
              _proj = GetPoint( 0, i ) ;
            }
          }

          return mindist ;
        }

        public override double Distance2PartCS( DRAROVEL_Point _ptg, double _prec,
                                                int _part,
                                                ref DRAROVEL_Point _proj
        )
        {

          // Distances on this path are computed in WGS coordinates, so the query point and each
          // candidate are converted first.
          var pt = convertToWGS( _ptg );
          double d = 1.7e+308, r   = default( double ) ;  int mini=0;
          // A non-negative indexDist2PartCS fixes which point is measured and skips the search.
          // Otherwise the nearest point is chosen by spherical distance, a cheaper measure used
          // only for ranking.
          if (indexDist2PartCS < 0)
          {
            for (int i = 0; i <= GetPartSize(0) - 1; i++)
            {
                r = sphericalDistance(pt, convertToWGS( GetPoint(0, i )));
                if (r < d)
                {
                    d = r;
                    mini = i;
                }
            }
          }
          else
              mini = indexDist2PartCS;

          // _proj gets the point in the shape's own coordinates, while the distance below uses the
          // WGS form.
          var ptg = convertToWGS( GetPoint(0, mini) ) ;
          _proj = GetPoint( 0, mini ) ;

          // The returned value is the geodesic distance to the chosen point, not the spherical
          // distance used to pick it.
          double result = geodesicDistance(pt, ptg);

          return result ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point Centroid ()
        {
          // The centroid is the center of the projected extent, not the mean of the points. Points
          // (0,0), (1,0) and (10,0) give (5,0), not (3.67,0).
          return __Global.GisCenterPoint( ProjectedExtent ) ;
        }

        /// <inheritdoc/>
        public override bool IsInsideCircle ( DRAROVEL_Point _center , double _range ,
                                              DRAROVEL_InsideType _itype
        )
        {
          var result = default( bool ) ;
          int i      = default( int )  ;
          DRAROVEL_Point ptg ;

          // An empty shape is never inside a circle, whichever test type is asked for.
          if( IsEmpty )
          {
            result = false ;
            return result ;
          }

          result = true ;
          switch ( _itype )
          {
            case DRAROVEL_InsideType.Full    :
                {
                  for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
                  {
                    ptg = GetPoint( 0, i ) ;
                    // Full requires every point within range, and the bound is inclusive. With
                    // center (0,0) and range 5, point (3,4) at distance 5 passes.
                    if( __Global.GisPoint2Point( _center, ptg ) > _range )
                    {
                      result = false ;
                      break ;
                    }
                  }
                  break;
                }
            case DRAROVEL_InsideType.Partial :
                {
                  // Partial starts false and turns true at the first point within range, so the
                  // loop stops early.
                  result = false ;
                  for( i = 0 ; i <= GetPartSize( 0 ) - 1 ; i++ )
                  {
                    ptg = GetPoint( 0, i ) ;
                    if( __Global.GisPoint2Point( _center, ptg ) <= _range )
                    {
                      result = true ;
                      break ;
                    }
                  }
                  break;
                }
            case DRAROVEL_InsideType.Centroid:
                {
                  // The Centroid test checks only the extent center, so it can pass even when no
                  // actual point is within range.
                  if ( __Global.GisPoint2Point( _center, Centroid() ) <= _range )
                      result = true ;
                  else result = false ;
                  break;
                }
            default                      :
                {
                  result = false ;
                  break;
                }
          }

          return result ;
        }

        /// <inheritdoc/>
        public override bool IsInsidePolygon(
          DRAROVEL_ShapePolygon _shape, DRAROVEL_InsideType _itype
        )
        {
          var result   = default( bool )    ;
          DRAROVEL_Shape shp      = null    ;
          DRAROVEL_Topology top   = null    ;
          object obj ;

          // A null polygon or an empty operand on either side gives false before any topology
          // object is created.
          if( ( _shape == null ) || IsEmpty || _shape.IsEmpty )
          {
              result = false ;
              return result ;
          }

          // The topology object is released in the finally block, so it is freed even if Relate
          // throws.
          top = new DRAROVEL_Topology()         ;
          try {
            switch ( _itype )
            {
              case DRAROVEL_InsideType.Full    :
                  result = top.Relate( this, _shape, "**F" )  ;

                  break;
              case DRAROVEL_InsideType.Partial :
                  result = top.Relate( this, _shape,  new string( 'T', 1 ) ) ;

                  break;
              case DRAROVEL_InsideType.Centroid:
                  {
                  // The centroid is wrapped in a temporary point shape in the polygon's layer so
                  // it can go through Relate with the same pattern as the Full case. That shape is
                  // freed right after use.
                  shp = new DRAROVEL_ShapePoint( null, null, false, -1, _shape.Layer ) ;

                  shp.AddPart()    ;
                  shp.AddPoint( Centroid() ) ;

                  result = top.Relate( shp, _shape, "**F" )  ;
                  obj = shp ;
                  LorlaRel.RTL.__Global.FreeObject(ref obj);
                  shp = obj as DRAROVEL_Shape ;
                  }
                  break;
              default                      :
                  result = false ;

                  break;
            }

          }
          finally {
            obj = top ;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            top = obj as DRAROVEL_Topology ;
          }

          return result ;
        }

        /// <inheritdoc/>
        public override bool IsCommonPoint( DRAROVEL_Shape _shape )
        {
          int i ;
          int j ;
          int npts ;
          int sub  ;
          var result = default( bool ) ;

          if( ( _shape == null ) || IsEmpty || _shape.IsEmpty )
          {
            result = false ;
            return result ;
          }

          result = false ;

          switch ( _shape.ShapeType )
          {
            case DRAROVEL_ShapeType.Polygon    :
                // optimized for speed
                npts = GetPartSize(0) ;
                for( i = 0 ; i <= npts - 1 ; i++ )
                {
                  // Any single point inside the polygon settles the result, so the loop stops at
                  // the first hit.
                  if( __Global.GisIsPointInsidePolygon( GetPoint( 0, i ), _shape as DRAROVEL_ShapePolygon ) )
                  {
                    result = true ;
                    break;
                  }
                }
                break;
            case DRAROVEL_ShapeType.Arc        :
                npts = GetPartSize(0) ;
                for( i = 0 ; i <= npts - 1 ; i++ )
                {
                  // Only an exact distance of 0 counts as touching the arc; no tolerance is
                  // applied here.
                  if( _shape.Distance( GetPoint(0, i) , 0 ) == 0 )
                  {
                    result = true ;
                    break;
                  }
                }
                break;
            case DRAROVEL_ShapeType.Point      :
                // Delegates to the point shape with the arguments reversed, so the point type's
                // own logic decides.
                result = _shape.IsCommonPoint(this) ;
                break;
            case DRAROVEL_ShapeType.MultiPoint :
              {
                // Compares every pair of points in the two shapes, costing sub × npts
                // GisIsSamePoint calls, and returns at the first match.
                sub = _shape.GetPartSize(0) ;
                npts = GetPartSize(0);

                for (i = 0; i <= sub - 1; i++)
                {
                  for (j = 0; j <= npts - 1; j++)
                  {
                    if (__Global.GisIsSamePoint(_shape.GetPoint(0, i),
                                              GetPoint(0, j)))
                    {
                      result = true;
                      return result;
                    }
                  }
                }
                break;
              }
            default:
                result = false ;
                break;
          }

          return result ;
        }

        /// <inheritdoc/>
        public override string ExportToGML()
        {
          // Each export hands the whole shape to the multipoint-specific routine of
          // DRAROVEL_GeometryFactory.
          return DRAROVEL_GeometryFactory.GisExportMultiPointToGML(this) ;
        }

        /// <inheritdoc/>
        public override string ExportToEWKT()
        {
          return DRAROVEL_GeometryFactory.GisExportMultiPointToEWKT(this);
        }

        /// <inheritdoc/>
        public override void ExportToEWKB( ref object _ewkb)
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToEWKB(this, ref _ewkb);
        }

        /// <inheritdoc/>
        public override string ExportToWKT()
        {
            return DRAROVEL_GeometryFactory.GisExportMultiPointToWKT(this);
        }

        /// <inheritdoc/>
        public override void ExportToWKB( ref object _wkb)
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToWKB(this, ref _wkb);
        }

        /// <inheritdoc/>
        public override void ExportToGDO(
            ref object _gdo
          )
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToGDO(this, ref _gdo);
        }

        /// <inheritdoc/>
        public override void ExportToVAR(
            ref object _var
          )
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToVAR(this, ref _var);
        }

        /// <inheritdoc/>
        public override string ExportToJSON()
        {
          return DRAROVEL_GeometryFactory.GisExportMultiPointToJSON(this);
        }

        /// <inheritdoc/>
        public override void UpdatePoint(
          int _part, int _pos, DRAROVEL_Point _ptg
        )
        {

          // Overwrites the point at _pos in place, with no ensureCapacity call and no change to
          // the count, so _pos should refer to an existing slot. A 3D shape goes through
          // UpdatePoint3D so its Z/M storage stays consistent.
          if ( FShape3D)
          {
            UpdatePoint3D(_part, _pos, __Global.GisPoint3DFrom2D(_ptg));
          }
          else
          {
            // makeEditable runs before the slot is overwritten, as in AddPoint.
            makeEditable() ;
            FIsFixed = false;
            var ptgUpdate_ = _ptg ;
            if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
               Layer.Unproject_Ref( ref ptgUpdate_ );
            if ( FLock == DRAROVEL_Lock.None ) 
              setExtentByPoint(ptgUpdate_);
            // The offset uses the same 16-byte stride as AddPoint: position 2 writes X at byte 32
            // and Y at byte 40.
            int numPt0 = _pos*16;
            FPoints.WriteDouble( numPt0  , ptgUpdate_.X ) ;
            FPoints.WriteDouble( numPt0 + 8 , ptgUpdate_.Y ) ;

            FIsEmpty = false   ;

            setModified( true ) ;
          }
        }

        /// <inheritdoc/>
        public override void UpdatePoint3D(
          int _part, int _pos, DRAROVEL_Point3D _ptg
        )
        {
          // The 3D counterpart of UpdatePoint: it unprojects while the lock is below Projection,
          // updates the extent only when unlocked, then overwrites X/Y and whichever of Z/M the
          // dimension holds.
          if(FShape3D)
          {
              makeEditable()   ;
              FIsFixed = false   ;
              var ptgUpdate3D_ = _ptg ;

              if( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
                Layer.Unproject3D_Ref( ref ptgUpdate3D_ );

              if ( FLock == DRAROVEL_Lock.None )
                setExtentByPoint3D(ptgUpdate3D_);

              // X/Y use the 16-byte stride and Z/M the 8-byte stride. Position 2 writes X/Y at
              // bytes 32 and 40, and Z/M at byte 16 of their buffers.
              int numPt0 = _pos*16;
              int numPt1 = _pos*8;
              FPoints.WriteDouble( numPt0  , ptgUpdate3D_.X ) ;
              FPoints.WriteDouble( numPt0 + 8 , ptgUpdate3D_.Y ) ;
              switch ( FDimension )
              {
                case DRAROVEL_DimensionType.XYZ  :
                case DRAROVEL_DimensionType.XYZM :
                  FPointsZ.WriteDouble( numPt1   , ptgUpdate3D_.Z ) ;
                  break;
              }
              switch ( FDimension )
              {
                case DRAROVEL_DimensionType.XYM  :
                case DRAROVEL_DimensionType.XYZM :
                  FPointsM.WriteDouble( numPt1   , ptgUpdate3D_.M ) ;
                  break;
              }

              FIsEmpty = false    ;
              setModified( true ) ;
          }
          else
          {
              UpdatePoint(_part, _pos, __Global.GisPoint2DFrom3D(_ptg));
          }
        }

        /// <inheritdoc/>
	public override DRAROVEL_Shape.MetaClass GetMetaClass () { return MetaClass.Instance; }

    }
}
