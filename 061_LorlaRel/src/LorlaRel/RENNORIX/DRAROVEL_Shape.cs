/*
 * Holds a vector shape's geometry in byte buffers and serves reads, edits and copies over them.
 * The parts buffer begins with the extent as four doubles (XMin, YMin, XMax, YMax at offsets 0 to
 * 24), then the part count at 32, the point count at 36 and one int32 start index per part from
 * 40. Points are 16-byte X/Y pairs, with 8-byte Z and M arrays and one int32 type code per part.
 * The point readers project each point through the layer unless the lock is at Projection or
 * above, so SetPosition and Unlock raise the lock to work in stored coordinates. Changes need an
 * editable shape and end with Unlock, which refreshes the extent, the layer extent and the index;
 * constructors, Recreate and CreateCopy build a shape from another shape's buffers.
 */
namespace LorlaRel.RENNORIX
{
	public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract
	{
		/// <summary>
		/// Set when the geometry changed while the shape was locked; Unlock then recalculates the
		/// extent. Lock clears it.
		/// </summary>
		internal bool FLockChanged ;

		/// <summary>
		/// Bearing of the vector (_dx, _dy), clockwise from the Y axis: sin of it goes to X and cos to Y,
		/// as the point is placed from it.
		/// </summary>
		private static double calcBearing ( double _dx , double _dy )
		{
			return System . Math . Atan2 ( _dx , _dy ) ;
		}

		/// <summary>
		/// Returns a computed attribute selected by a numeric id from 100000 to 100029; _cs picks
		/// the coordinate-system variants of area and length. Values that need geometry fall back
		/// to 0 on an empty shape, aggregation values fall back to -1 or a null variant, and an id
		/// outside the range returns the unassigned variant.
		/// </summary>
		internal object GetVirtualField ( int _id , bool _cs )
		{
			DRAROVEL_Shape self = this ;
			int idx ;
			System . Text . StringBuilder sb ;
			object res = LorlaRel . RTL . __Global . Unassigned (  ) ;
			DRAROVEL_Point3D pt3D ;
			DRAROVEL_Extent ext1 , ext2 ;
			DRAROVEL_Point pt ;
			int num = _id ;
			switch ( num ) {
				case 100000 : res = self . Uid ; break;
				case 100001 : res = self . IsSelected ; break;
				case 100002 : res = self . IsHidden ; break;
				case 100003 : if ( _cs ) res = __Global . GisNumericValue ( AreaCS (  ) ) ; else res = __Global . GisNumericValue ( Area (  ) ) ;
					break ;
				case 100004 : if ( _cs ) res = __Global . GisNumericValue ( LengthCS (  ) ) ; else res = __Global . GisNumericValue ( Length (  ) ) ;
					break ;
				// Z and M come from the first point of the first part as GetPoint3D returns it.
				case 100005 : if ( !self . IsEmpty ) { pt3D = GetPoint3D ( 0 , 0 ) ; res = pt3D . Z ; }
				else res = 0 ; break;
				case 100006 : if ( !self . IsEmpty ) { pt3D = GetPoint3D ( 0 , 0 ) ; res = pt3D . M ; }
				else res = 0 ; break;
				// This is the current time, not a property of the shape.
				case 100007 : res = LorlaRel . RTL . __Global . Now (  ) ; break;
				case 100008 : if ( !self . IsEmpty ) { ext1 = self . Extent ; res = ext1 . XMin ; }
				else res = 0 ; break;
				case 100009 : if ( !self . IsEmpty ) { ext1 = self . Extent ; res = ext1 . YMin ; }
				else res = 0 ; break;
				// These read the Z and M ranges, not the XY extent.
				case 100010 : if ( !self . IsEmpty ) res = self . PointsZMin ; else res = 0 ; break;
				case 100011 : if ( !self . IsEmpty ) res = self . PointsMMin ; else res = 0 ; break;
				case 100012 : if ( !self . IsEmpty ) { ext1 = self . Extent ; res = ext1 . XMax ; }
				else res = 0 ; break;
				case 100013 : if ( !self . IsEmpty ) { ext1 = self . Extent ; res = ext1 . YMax ; }
				else res = 0 ; break;
				case 100014 : if ( !self . IsEmpty ) res = self . PointsZMax ; else res = 0 ; break;
				case 100015 : if ( !self . IsEmpty ) res = self . PointsMMax ; else res = 0 ; break;
				// Midpoint of the extent's X range: XMin 2 and XMax 10 give 6.
				case 100016 : if ( !self . IsEmpty ) { ext1 = self . Extent ; ext2 = self . Extent ; res = ( ext1 . XMin + ext2 . XMax ) / 2 ; }
				else res = 0 ; break;
				case 100017 : if ( !self . IsEmpty ) { ext1 = self . Extent ; ext2 = self . Extent ; res = ( ext1 . YMin + ext2 . YMax ) / 2 ; }
				else res = 0 ; break;
				case 100018 : if ( !self . IsEmpty ) res = ( self . PointsZMin + self . PointsZMax ) / 2 ; else res = 0 ; break;
				case 100019 : if ( !self . IsEmpty ) res = ( self . PointsMMin + self . PointsMMax ) / 2 ; else res = 0 ; break;
				case 100020 : if ( !self . IsEmpty ) { pt = Centroid (  ) ; res = pt . X ; }
				else res = 0 ; break;
				case 100021 : if ( !self . IsEmpty ) { pt = Centroid (  ) ; res = pt . Y ; }
				else res = 0 ; break;
				case 100022 : res = GetNumParts (  ) ; break;
				case 100023 : res = GetNumPoints (  ) ; break;
				// Aggregation data is read only when Tag holds this marker and TagPointer is a
				// DRAROVEL_DynamicAggregatorValue. Otherwise the count is -1 and the value and uid
				// list are null.
				case 100024 : if ( ( self . TagPointer != null ) && ( self . Tag == ( System . IntPtr ) 32916184 ) && ( self . TagPointer is DRAROVEL_DynamicAggregatorValue ) ) {
						// The count is the length of Uids, or 0 when the array is null.
						long [ ] uids = ( self . TagPointer as DRAROVEL_DynamicAggregatorValue ) . Uids ;
						int len ;
						if ( uids != null ) len = ( (System.Array) uids ) . Length ;
						else len = 0 ;
						res = len - 1 + 1 ;
					}
				else res = - 1 ; break;
				case 100025 : if ( ( self . TagPointer != null ) && ( self . Tag == ( System . IntPtr ) 32916184 ) && ( self . TagPointer is DRAROVEL_DynamicAggregatorValue ) ) res = ( self . TagPointer as DRAROVEL_DynamicAggregatorValue ) . Value ;
				else res = LorlaRel . RTL . __Global . NullVar (  ) ; break;
				case 100026 : if ( ( self . TagPointer != null ) && ( self . Tag == ( System . IntPtr ) 32916184 ) && ( self . TagPointer is DRAROVEL_DynamicAggregatorValue ) ) {
					sb = new System . Text . StringBuilder (  ) ;
					// The finally block always turns the builder into the result and frees it,
					// even if reading Uids throws.
					try {
						long [ ] uids = ( self . TagPointer as DRAROVEL_DynamicAggregatorValue ) . Uids ;
						int len ;
						if ( uids != null ) len = ( (System.Array) uids ) . Length ;
						else len = 0 ;
						// The loop runs idx from 0 to len - 1 and is skipped for an empty array;
						// uids 5 and 12 give the text "5;12".
						num = len - 1 ;
						idx = 0 ;
						if ( idx <= num ) {
							num ++ ;
							do {
								    if ( idx > 0 ) sb . Append ( ';' ) ;
								    sb . Append ( LorlaRel . RTL . __Global . IntToStr ( ( self . TagPointer as DRAROVEL_DynamicAggregatorValue ) . Uids [ idx ] ) ) ;
								    idx ++ ;
							    }
							while ( idx != num ) ;
						}
					}
					finally { res = sb.ToString() ; object obj = sb ; LorlaRel . RTL . __Global . FreeObject ( ref obj ) ; sb = (System.Text.StringBuilder) obj ; }
				}
				else res = LorlaRel . RTL . __Global . NullVar (  ) ; break;
				// Arc shapes are reported as "LineString"; any type not listed, Unknown included,
				// gives "Unknown".
				case 100027 : switch ( FShapeType ) {
					case DRAROVEL_ShapeType . Point : res = "Point" ; break;
					case DRAROVEL_ShapeType . MultiPoint : res = "MultiPoint" ; break;
					case DRAROVEL_ShapeType . Arc : res = "LineString" ; break;
					case DRAROVEL_ShapeType . Polygon : res = "Polygon" ; break;
					case DRAROVEL_ShapeType . Complex : res = "Complex" ; break;
					case DRAROVEL_ShapeType . MultiPatch : res = "MultiPatch" ; break;
					default : res = "Unknown" ; break;
				}
				break ;
				// Without a viewer the scale is 1 and the level is 0.
				case 100028 : if ( self . Viewer != null ) res = self . Viewer . Ref . ScaleAsFloat ;
				else res = 1 ; break;
				case 100029 : if ( self . Viewer != null ) res = self . Viewer . Ref . Level ;
				else res = 0 ; break;
			}
			return res ;
		}
		/// <summary>
		/// Empty shape: no source or buffer, uid -1, no layer and an unknown dimension.
		/// </summary>
		public DRAROVEL_Shape (  ) : this ( (DRAROVEL_Shape) null , (DRAROVEL_Bytes) null , false , - 1 , (DRAROVEL_LayerVector) null , DRAROVEL_DimensionType . Unknown ) { }
		public DRAROVEL_Shape ( DRAROVEL_Shape _source , DRAROVEL_Bytes _ptr , bool _mapped , long _uid , DRAROVEL_LayerVector _layer ) : this ( _source , _ptr , _mapped , _uid , _layer , DRAROVEL_DimensionType . Unknown ) { }
		public DRAROVEL_Shape ( DRAROVEL_Shape _source , DRAROVEL_Bytes _ptr , bool _mapped , long _uid , DRAROVEL_LayerVector _layer , DRAROVEL_DimensionType _dim )
		{
			// Every field starts cleared before Recreate, which frees any buffers it finds and
			// then copies or maps the new geometry.
			FLock = DRAROVEL_Lock . None ;
			indexDist2PartCS = - 1 ;
			FIsMapped = false ;
			FIsEditable = false ;
			FIsNewShape = false ;
			FIsModified = false ;
			FShape3D = false ;
			FGeometryChanged = false ;
			FParent = null ;
			FParts = null ;
			FPartTypes = null ;
			FPoints = null ;
			FPointsZ = null ;
			FPointsM = null ;
			FPointsZMin = 0 ;
			FPointsZMax = 0 ;
			FPointsMMin = 0 ;
			FPointsMMax = 0 ;
			FShapeType = DRAROVEL_ShapeType . Unknown ;
			FDimension = _dim ;
			Recreate ( _source , _ptr , _mapped , _uid , _layer , _dim ) ;
		}
		public DRAROVEL_Shape ( DRAROVEL_DimensionType _dim ) : this ( (DRAROVEL_Shape) null , (DRAROVEL_Bytes) null , false , - 1 , (DRAROVEL_LayerVector) null , _dim ) { }
		public virtual DRAROVEL_Shape CreateCopy (  )
		{
			// Builds an instance of this shape's own class with this as the source; uid 0 and a
			// null layer make Recreate keep the source's uid and layer, and makeEditable lets the
			// copy take edits at once.
			DRAROVEL_Shape result = (DRAROVEL_Shape) GetMetaClass ( ) . @new ( this , (DRAROVEL_Bytes) null , false , 0 , (DRAROVEL_LayerVector) null , FDimension ) ;
			result . makeEditable (  ) ;
			return result ;
		}
		public DRAROVEL_Shape CreateCopyCS ( DRAROVEL_CSCoordinateSystem _cs )
		{
			DRAROVEL_Shape self = this ;
			DRAROVEL_Shape result ;
			// Without a layer there is no source coordinate system, so the copy is not
			// reprojected.
			if ( self . Layer == null ) result = CreateCopy (  ) ;
			else result = DRAROVEL_GeometryFactory . GisCreateReprojectedShape ( this , self . Layer . CS , _cs ) ;
			return result ;
		}
		public virtual void Recreate ( DRAROVEL_Shape _source , DRAROVEL_Bytes _ptr , bool _mapped , long _uid , DRAROVEL_LayerVector _layer )
		{
			Recreate ( _source , _ptr , _mapped , _uid , _layer , DRAROVEL_DimensionType . Unknown ) ;
		}
		public virtual void Recreate ( DRAROVEL_Shape _source , DRAROVEL_Bytes _ptr , bool _mapped , long _uid , DRAROVEL_LayerVector _layer , DRAROVEL_DimensionType _dim )
		{
			DRAROVEL_Shape self = this ;
			FManageRTree = false ;
			bool mapped ;
			long uid ;
			DRAROVEL_LayerVector layer ;
			object obj ;
			// Only an unmapped shape resets a buffer before it is freed and cleared.
			if ( FParts != null ) {
				    if ( ! self . IsMapped ) FParts . Reset (  ) ;
				    obj = FParts ;
				    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
				    FParts = null ;
			    }
			if ( FPartTypes != null ) {
				    if ( ! self . IsMapped ) FPartTypes . Reset (  ) ;
				    obj = FPartTypes ;
				    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
				    FPartTypes = null ;
			    }
			if ( FPoints != null ) {
				    if ( ! self . IsMapped ) FPoints . Reset (  ) ;
				    obj = FPoints ;
				    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
				    FPoints = null ;
			    }
			if ( FPointsZ != null ) {
				    if ( ! self . IsMapped ) FPointsZ . Reset (  ) ;
				    obj = FPointsZ ;
				    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
				    FPointsZ = null ;
			    }
			if ( FPointsM != null ) {
				    if ( ! self . IsMapped ) FPointsM . Reset (  ) ;
				    obj = FPointsM ;
				    LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
				    FPointsM = null ;
			    }
			obj = FParams ;
			LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
			FParams = (DRAROVEL_ParamsSectionVector) obj ;
			obj = mappedFields ;
			LorlaRel . RTL . __Global . FreeObject ( ref obj ) ;
			mappedFields = (DRAROVEL_FieldList) obj ;
			// A non-empty source lends its buffers: each new DRAROVEL_Bytes views the source's
			// memory at the source's position, and the statistics, flags and tags are copied; a
			// zero _uid or a null _layer falls back to the source's values.
			if ( ( _source != null ) && ( ! _source . IsEmpty ) ) {
				mapped = _source . IsMapped ;
				if ( _source . FParts != null ) FParts = new DRAROVEL_Bytes ( _source . FParts . Memory , _source . FParts . Position ) ;
				if ( _source . FPartTypes != null ) FPartTypes = new DRAROVEL_Bytes ( _source . FPartTypes . Memory , _source . FPartTypes . Position ) ;
				if ( _source . FPoints != null ) FPoints = new DRAROVEL_Bytes ( _source . FPoints . Memory , _source . FPoints . Position ) ;
				if ( _source . FPointsZ != null ) FPointsZ = new DRAROVEL_Bytes ( _source . FPointsZ . Memory , _source . FPointsZ . Position ) ;
				if ( _source . FPointsM != null ) FPointsM = new DRAROVEL_Bytes ( _source . FPointsM . Memory , _source . FPointsM . Position ) ;
				FPointsZMin = _source . FPointsZMin ;
				FPointsZMax = _source . FPointsZMax ;
				FPointsMMin = _source . FPointsMMin ;
				FPointsMMax = _source . FPointsMMax ;
				FShapeType = _source . ShapeType ;
				FDimension = _source . Dimension ;
				FIsReverted = _source . FIsReverted ;
				FIsDeleted = _source . FIsDeleted ;
				FIsFixed = _source . FIsFixed ;
				FIsHidden = _source . FIsHidden ;
				FParent = _source . FParent ;
				self . Tag = _source . Tag ;
				self . TagPointer = _source . TagPointer ;
				if ( _uid == 0 ) uid = _source . FUid ;
				else uid = _uid ;
				if ( _layer == null ) layer = _source . FLayer ;
				else layer = _layer ;
			}
			else {
				// Without usable source geometry the arguments are taken as they are, and the
				// flags and Tag start cleared.
				mapped = _mapped ;
				uid = _uid ;
				layer = _layer ;
				FDimension = _dim ;
				FIsReverted = false ;
				FIsDeleted = false ;
				FIsFixed = false ;
				FIsHidden = false ;
				self . Tag = System . IntPtr . Zero ;
			}
			DRAROVEL_Shape shp ;
			DRAROVEL_DimensionType dim = FDimension ;
			shp = this ;
			// Dimension values from XYZ through XYZM, in enum order, set FShape3D, which picks the
			// reading path in GetPoint, GetPointEx and GetPoint3D.
			shp . FShape3D = ( ( dim >= DRAROVEL_DimensionType . XYZ ) && ( dim <= DRAROVEL_DimensionType . XYZM ) ? true : false ) ;
			if ( _uid != 0 ) uid = _uid ;
			if ( _layer != null ) layer = _layer ;
			// Mapping happens before FIsEmpty is computed.
			if ( _ptr != null ) self . mapToBuffer ( _ptr ) ;
			FIsMapped = mapped ;
			FUid = uid ;
			FLayer = layer ;
			FIsEmpty = checkIsEmpty (  ) ;
			// Buffers taken from _source are views of its memory; a non-empty shape that is not mapped
			// takes private copies of them.
			if ( ( self . IsEmpty == false ) && ( self . IsMapped == false ) ) self . copyMappedBuffers (  ) ;
			// Params and field lists go into new objects rather than being shared, since the next
			// Recreate frees this shape's own FParams and mappedFields.
			if ( ( ( _source != null ) && ( _source . FParams != null ) ) ) {
				FParams = new DRAROVEL_ParamsSectionVector (  ) ;
				FParams . Assign ( _source . FParams ) ;
			}
			if ( ( ( _source != null ) && ( _source . mappedFields != null ) ) ) {
				mappedFields = new DRAROVEL_FieldList (  ) ;
				_source . mappedFields . CopyTo ( mappedFields ) ;
			}
			// TagInternal is cleared on every Recreate, whether or not there is a source.
			self . TagInternal = System . IntPtr . Zero ;
		}
		public DRAROVEL_Shape PrepareExportShape ( DRAROVEL_CSCoordinateSystem _cs , DRAROVEL_Extent _extent , bool _truncate , bool _copyfield )
		{
			DRAROVEL_Shape self = this ;
			DRAROVEL_Shape shp ;
			// With _truncate the shape is first clipped to _extent; a null clip result skips
			// reprojection and the copying of fields.
			if ( _truncate ) shp = GetIntersection ( _extent ) ;
			else shp = this ;
			DRAROVEL_Shape res ;
			// Reprojection happens when the layer's system converts to _cs or the layer has an
			// active transform; the clipped intermediate is then freed, since the reprojected copy
			// replaces it.
			if ( ( ( self . Layer != null ) && ( shp != null ) ) && ( self . Layer . CS . CanConvert ( _cs ) || ( self . Layer . Transform != null ) && ( self . Layer . Transform . Active == true ) ) ) {
				res = shp . CreateCopyCS ( _cs ) ;
				if ( shp != this ) {
					    object obj = shp;
					    LorlaRel.RTL.__Global.FreeObject (ref obj);
					    shp = (DRAROVEL_Shape) obj;
				}
			}
			else res = shp ;
			// Fields are copied only onto a new shape; the result may be this very shape, so a
			// caller must compare the two before freeing the result.
			if ( ( _copyfield && ( res != null ) ) && ( res != this ) ) {
				res . Layer = self . Layer ;
				res . CopyFields ( this ) ;
			}
			return res ;
		}
		public void SetParamsInternal ( DRAROVEL_ParamsSectionVector _value )
		{
			// The shape keeps the given object without copying it, and Recreate later frees it.
			FParams = _value ;
		}
		public void Flash (  )
		{
			// Flashes 4 times with a delay of 100.
			Flash ( 4 , 100 ) ;
		}
		public virtual void Flash ( int _times , int _delay )
		{
			// Delegates to the layer by uid, so the shape needs a layer.
			FLayer . FlashShape ( FUid , _times , _delay ) ;
		}
		public void SetPosition ( DRAROVEL_Point _ptg , DRAROVEL_LayerVector _layer , double _prec )
		{
			DRAROVEL_Shape self = this ;
			DRAROVEL_Point ptg ;
			int part , pos ;
			double dist = 0 ;
			int partIdx = 0 ;
			DRAROVEL_Point ptSnap ;
			DRAROVEL_Shape found , copy ;
			// ptg is unprojected into the layer's stored coordinates when the lock is below
			// Projection.
			if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) ptg = self . Layer . Unproject ( _ptg ) ;
			else ptg = _ptg ;
			if ( _layer != null ) {
				    if ( ( __Global . GisLockGreaterThanEqual ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) ptSnap = self . Layer . Project ( _ptg ) ;
				    else ptSnap = _ptg ;
				    // With a snapping layer, the point of the nearest shape within _prec replaces
				    // the target; when no shape is found the target stays as given.
				    found = _layer . LocateEx ( ptSnap , _prec , - 1 , ref dist , ref partIdx , ref ptSnap ) ;
				    if ( found != null ) {
					    if ( self . Layer != null ) ptg = self . Layer . Unproject ( ptSnap ) ;
					    else ptg = ptSnap ;
				    }
			    }
			DRAROVEL_Lock oldLock = FLock ;
			// At Projection or above, GetPoint3D and AddPoint3D work in stored coordinates; the
			// outer finally restores the caller's lock after the early returns and after Unlock
			// has set it to None.
			if ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) FLock = DRAROVEL_Lock . Projection ;
			try {
				    if ( ! self . IsEmpty ) {
					    // Nothing moves when the centroid already sits on the target.
					    if ( __Global . GisIsSamePoint ( Centroid (  ) , ptg ) ) return ;
				    }
				    else {
					    // An empty shape gets a single point at the target; Unlock runs only if
					    // the caller held no lock, so an outer Lock still brackets the change.
					    Reset (  ) ;
					    AddPart (  ) ;
					    AddPoint ( ptg ) ;
					    if ( oldLock == DRAROVEL_Lock . None ) Unlock (  ) ;
					    if ( self . Layer != null ) Invalidate (  ) ;
					    return ;
				    }
				    // The shape is reset and rebuilt from a copy, with every point moved by the
				    // delta computed from the target and the centroid.
				    DRAROVEL_Point delta = __Global . GisPointsDelta ( ptg , Centroid (  ) ) ;
				    copy = CreateCopy (  ) ;
				    try {
					    copy . Lock ( DRAROVEL_Lock . Projection ) ;
					    try {
						Reset (  ) ;
						Lock ( DRAROVEL_Lock . Projection ) ;
						try {
							// Each part and each point is copied in order; the guards skip a part
							// count or part size of zero.
							int partCnt = copy . GetNumParts (  ) - 1 ;
							part = 0 ;
							if ( part <= partCnt ) {
								partCnt ++ ;
								do {
									AddPart (  ) ;
									int partSize = copy . GetPartSize ( part ) - 1 ;
									pos = 0 ;
									if ( pos <= partSize ) {
										partSize ++ ;
										do {
											AddPoint3D ( __Global . GisMovePoint3D ( copy . GetPoint3D ( part , pos ) , __Global . GisPoint3DFrom2D ( delta ) ) ) ;
											pos ++ ;
										}
										while ( pos != partSize ) ;
									}
									part ++ ;
								}
								while ( part != partCnt ) ;
							}
						}
						finally {Unlock (  ) ;}
						// The hidden copy still holds the old geometry when it is invalidated
						// together with the moved shape.
						copy . IsHidden = true ;
						if ( self . Layer != null ) {
							copy . Invalidate (  ) ;
							Invalidate (  ) ;
						}
					    }
					    finally {copy . Unlock (  ) ;}
				    }
				    finally { object obj = copy ; LorlaRel . RTL . __Global . FreeObject ( ref obj ) ; copy = (DRAROVEL_Shape) obj ; }
			    }
			finally { FLock = oldLock ; }
		}
		/// <summary>
		/// Raises GIS_RS_ERR_NOEDITABLE for a shape that may not be changed (see IsEditable; a shape
		/// read from a layer is made editable through MakeEditable).
		/// </summary>
		internal void checkEditable (  )
		{
			if ( ! IsEditable ) throw new EGIS_Exception ( __Global . _rsrc ( __Global . GIS_RS_ERR_NOEDITABLE ) , "" , 0 ) ;
		}
		/// <summary>
		/// Returns the form of this shape that may be changed: an editable shape is returned as is.
		/// For a shape read from a layer it is the layer's edited copy, made on the first call
		/// with the same uid and layer and kept in the layer's edited list, ordered by uid, where
		/// the layer's enumeration and getEdited find it.
		/// </summary>
		public DRAROVEL_Shape MakeEditable (  )
		{
			if ( IsEditable ) return this ;
			DRAROVEL_LayerVector layer = Layer ;
			int pos = 0 ;
			// getEditedPos finds an existing edited copy by uid; when there is none, pos is the
			// place where the new copy is inserted to keep the list ordered.
			if ( layer . getEditedPos ( Uid , ref pos ) ) return layer . FEditedItems [ pos ] ;
			// The copy keeps this shape's uid and layer.
			DRAROVEL_Shape result = (DRAROVEL_Shape) GetMetaClass ( ) . @new ( this , (DRAROVEL_Bytes) null , false , Uid , layer , FDimension ) ;
			result . makeEditable (  ) ;
			result . FIsEditable = true ;
			layer . FEditedItems . Insert ( pos , result ) ;
			return result ;
		}
		/// <summary>
		/// Before a change: a mapped shape takes private copies of its buffers, and every buffer
		/// gets room for one more element.
		/// </summary>
		internal void makeEditable (  )
		{
			makeUnmapped (  ) ;
			ensureCapacity (  ) ;
		}
		public virtual void Lock ( DRAROVEL_Lock _lock )
		{
			// The lock only rises: a level below the current one is ignored, and each accepted
			// call clears FLockChanged.
			if ( __Global . GisLockGreaterThanEqual ( _lock , FLock ) ) {
				FLock = _lock ;
				FLockChanged = false ;
			}
		}
		public virtual void Unlock (  )
		{
			DRAROVEL_Shape self = this ;
			DRAROVEL_Shape . ExtentContext rec ;
			DRAROVEL_Lock oldLock ;
			DRAROVEL_Extent oldExt ;
			DRAROVEL_Extent3D ext3D ;
			rec = new DRAROVEL_Shape . ExtentContext (  ) ;
			rec . shape = this ;
			// At None nothing happens; at any other level a shape that is not editable throws
			// here.
			if ( FLock == DRAROVEL_Lock . None ) return ;
			self . checkEditable (  ) ;
			// At Internal2 only the extent is refreshed, and the lock level stays as it is.
			if ( FLock == DRAROVEL_Lock . Internal2 ) {
				if ( FLockChanged ) recalculateExtent3D ( ref rec ) ;
				FLockChanged = false ;
				return ;
			}
			// The finally block always returns the lock to None and clears FLockChanged, even if
			// recalculation throws.
			try {
				oldLock = FLock ;
				if ( FLockChanged ) {
					// Only an unmapped, non-empty shape whose geometry changed under the lock has
					// its extent recalculated.
					if ( ! self . IsMapped ) {
						if ( ! self . IsEmpty ) {
							FLock = DRAROVEL_Lock . Projection ;
							// The old extent must be read from the parts header before
							// recalculateExtent3D overwrites it.
							oldExt . XMin = FParts . ReadDouble ( 0 ) ;
							oldExt . YMin = FParts . ReadDouble ( 8 ) ;
							oldExt . XMax = FParts . ReadDouble ( 16 ) ;
							oldExt . YMax = FParts . ReadDouble ( 24 ) ;
							recalculateExtent3D ( ref rec ) ;
							if ( self . Layer != null ) {
								ext3D = __Global . GisExtent3D ( rec . ext . XMin , rec . ext . YMin , FPointsZMin , FPointsMMin , rec . ext . XMax , rec . ext . YMax , FPointsZMax , FPointsMMax ) ;
								// When the extent has moved and the uid is positive, the layer
								// extent grows to include the new one (only if the lock was below
								// Internal), and the index is updated.
								if ( ( __Global . GisIsSameExtent ( rec . ext , oldExt ) == false ) && ( self . Uid > 0 ) ) {
									if ( __Global . GisLockLessThan ( oldLock , DRAROVEL_Lock . Internal ) ) self . Layer . Extent3D = __Global . GisMaxExtent3D ( self . Layer . Extent3D , ext3D ) ;
									self . UpdateIndex (  ) ;
								}
							}
						}
					}
				}
			}
			finally { FLock = DRAROVEL_Lock . None ; FLockChanged = false ; }
		}
		public virtual bool AddPointBearing ( double _bearing , double _distance )
		{
			// Defaults to a bearing taken relative to the last segment.
			bool result = AddPointBearing ( _bearing , _distance , false ) ;
			return result ;
		}
		public virtual bool AddPointBearing ( double _bearing , double _distance , bool _compass )
		{
			double angle ;
			DRAROVEL_Point prev , last , ptg ;
			int size , parts ;
			double sinA = 0 ;
			double cosA = 0 ;
			bool res = false ;
			// Returns false without adding a point when there is no part; compass mode needs one
			// point in the last part, relative mode needs two.
			parts = GetNumParts (  ) ;
			if ( parts < 1 ) return res ;
			size = GetPartSize ( parts - 1 ) ;
			if ( _compass ) {
				if ( size < 1 ) return res ;
				// A closed polygon ends on a copy of its first point, so the point before that one
				// is used as the last point.
				if ( ( ( ( FShapeType == DRAROVEL_ShapeType . Polygon ) && ( size > 1 ) ) && ( __Global . GisIsSamePoint ( GetPoint ( parts - 1 , size - 1 ) , GetPoint ( parts - 1 , 0 ) ) ) ) ) last = GetPoint ( parts - 1 , size - 2 ) ;
				else last = GetPoint ( parts - 1 , size - 1 ) ;
				// In compass mode _bearing is absolute, in radians, clockwise from the Y axis:
				// bearing π/2 and distance 10 from (1,1) give (11,1).
				angle = _bearing ;
			}
			else {
				if ( size < 2 ) return res ;
				if ( ( ( ( FShapeType == DRAROVEL_ShapeType . Polygon ) && ( size > 2 ) ) && ( __Global . GisIsSamePoint ( GetPoint ( parts - 1 , size - 1 ) , GetPoint ( parts - 1 , 0 ) ) ) ) ) {
					prev = GetPoint ( parts - 1 , size - 3 ) ;
					last = GetPoint ( parts - 1 , size - 2 ) ;
				}
				else {
					prev = GetPoint ( parts - 1 , size - 2 ) ;
					last = GetPoint ( parts - 1 , size - 1 ) ;
				}
				// Otherwise _bearing turns from the direction of the last segment: prev (0,0) and
				// last (0,5) give angle 0, so bearing π/2 and distance 10 give (10,5).
				angle = calcBearing ( last . X - prev . X , last . Y - prev . Y ) ;
				angle += _bearing ;
			}
			LorlaRel . RTL . __Global . SinCos ( angle , ref sinA , ref cosA ) ;
			ptg . X = last . X + sinA * _distance ;
			ptg . Y = last . Y + cosA * _distance ;
			AddPoint ( ptg ) ;
			res = true ;
			return res ;
		}
		public virtual void AddPart (  )
		{
			DRAROVEL_Shape self = this ;
			// Throws for a shape that is not editable; the buffers are then made private and given
			// room.
			self . checkEditable (  ) ;
			self . makeEditable (  ) ;
			FIsFixed = false ;
			// On an empty shape the header is written from scratch: no points, one part starting
			// at 0, a zero extent and type code 5 (Ring in GetPartType).
			if ( self . IsEmpty ) {
				self . ensureCapacity (  ) ;
				FParts . WriteInt32 ( 36 , 0 ) ;
				FParts . WriteInt32 ( 32 , 1 ) ;
				FParts . WriteInt32 ( 40 , 0 ) ;
				DRAROVEL_Extent ext ;
				ext . XMin = 0 ;
				ext . XMax = 0 ;
				ext . YMin = 0 ;
				ext . YMax = 0 ;
				FParts . WriteDouble ( 0 , ext . XMin ) ;
				FParts . WriteDouble ( 8 , ext . YMin ) ;
				FParts . WriteDouble ( 16 , ext . XMax ) ;
				FParts . WriteDouble ( 24 , ext . YMax ) ;
				if ( FPartTypes != null ) FPartTypes . WriteInt32 ( 0 , 5 ) ;
			}
			else if ( GetPartSize ( GetNumParts (  ) - 1 ) > 0 ) {
				// A part is added only when the last part has points, so repeated calls never
				// leave empty parts; with one part of 4 points the count becomes 2, and the start
				// written at offset 44 is 4.
				self . ensureCapacity (  ) ;
				FParts . Inc ( 32 ) ;
				FParts . WriteInt32 ( 40 + ( GetNumParts (  ) - 1 ) * 4 , GetNumPoints (  ) ) ;
				if ( FPartTypes != null ) FPartTypes . WriteInt32 ( ( GetNumParts (  ) - 1 ) * 4 , 5 ) ;
			}
			// The shape is marked modified even when no part was added.
			self . setModified ( true ) ;
		}
		public virtual DRAROVEL_Point GetPoint ( int _part , int _pos )
		{
			DRAROVEL_Shape self = this ;
			int offset ;
			DRAROVEL_Point res ;
			// A 3D shape reads through GetPoint3D and drops Z and M.
			if ( FShape3D ) res = __Global . GisPoint2DFrom3D ( GetPoint3D ( _part , _pos ) ) ;
			else {
				// Each point is 16 bytes: in a part starting at point 3, position 2 gives offset
				// (3+2)*16 = 80, with X at 80 and Y at 88.
				offset = ( FParts . ReadInt32 ( 40 + _part * 4 ) + _pos ) * 16 ;
				res . X = FPoints . ReadDouble ( offset + 0 ) ;
				res . Y = FPoints . ReadDouble ( offset + 8 ) ;
				// Below the Projection lock a shape with a layer returns projected coordinates.
				if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) self . Layer . Project_Ref ( ref res ) ;
			}
			return res ;
		}
		public virtual void GetPointEx ( int _part , int _pos , ref double _x , ref double _y )
		{
			DRAROVEL_Shape self = this ;
			DRAROVEL_Point pt ;
			DRAROVEL_Point3D pt3D ;
			int offset ;
			if ( FShape3D ) {
				// Z and M use 8-byte slots indexed by the same point number; a dimension without
				// them reads 0.
				offset = FParts . ReadInt32 ( 40 + _part * 4 ) + _pos ;
				pt3D . X = FPoints . ReadDouble ( offset * 16 + 0 ) ;
				pt3D . Y = FPoints . ReadDouble ( offset * 16 + 8 ) ;
				if ( ( ( FDimension == DRAROVEL_DimensionType . XYZ ) || ( FDimension == DRAROVEL_DimensionType . XYZM ) ) ) pt3D . Z = FPointsZ . ReadDouble ( offset * 8 ) ;
				else pt3D . Z = 0 ;
				if ( ( ( FDimension == DRAROVEL_DimensionType . XYM ) || ( FDimension == DRAROVEL_DimensionType . XYZM ) ) ) pt3D . M = FPointsM . ReadDouble ( offset * 8 ) ;
				else pt3D . M = 0 ;
				if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) self . Layer . Project3D_Ref ( ref pt3D ) ;
				_x = pt3D . X ;
				_y = pt3D . Y ;
			}
			else {
				offset = ( FParts . ReadInt32 ( 40 + _part * 4 ) + _pos ) * 16 ;
				pt . X = FPoints . ReadDouble ( offset + 0 ) ;
				pt . Y = FPoints . ReadDouble ( offset + 8 ) ;
				if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) self . Layer . Project_Ref ( ref pt ) ;
				_x = pt . X ;
				_y = pt . Y ;
			}
		}
		public virtual DRAROVEL_Point3D GetPoint3D ( int _part , int _pos )
		{
			DRAROVEL_Shape self = this ;
			int offset ;
			DRAROVEL_Lock oldLock ;
			DRAROVEL_Point3D res ;
			if ( FShape3D ) {
				offset = FParts . ReadInt32 ( 40 + _part * 4 ) + _pos ;
				res . X = FPoints . ReadDouble ( offset * 16 + 0 ) ;
				res . Y = FPoints . ReadDouble ( offset * 16 + 8 ) ;
				if ( ( ( FDimension == DRAROVEL_DimensionType . XYZ ) || ( FDimension == DRAROVEL_DimensionType . XYZM ) ) ) res . Z = FPointsZ . ReadDouble ( offset * 8 ) ;
				else res . Z = 0 ;
				if ( ( ( FDimension == DRAROVEL_DimensionType . XYM ) || ( FDimension == DRAROVEL_DimensionType . XYZM ) ) ) res . M = FPointsM . ReadDouble ( offset * 8 ) ;
				else res . M = 0 ;
				if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) self . Layer . Project3D_Ref ( ref res ) ;
			}
			else {
				// A 2D point is read at Projection level so it comes back unprojected, and the 3D
				// projection is then applied once.
				oldLock = FLock ;
				FLock = DRAROVEL_Lock . Projection ;
				res = __Global . GisPoint3DFrom2D ( GetPoint ( _part , _pos ) ) ;
				FLock = oldLock ;
				if ( ( __Global . GisLockLessThan ( FLock , DRAROVEL_Lock . Projection ) ) && ( self . Layer != null ) ) self . Layer . Project3D_Ref ( ref res ) ;
			}
			return res ;
		}
		public virtual void GetPoint3DEx ( int _part , int _pos , ref double _x , ref double _y , ref double _z , ref double _m )
		{
			// For a 2D shape _z and _m are not written, so they keep the caller's values.
			if ( FShape3D ) {
				DRAROVEL_Point3D pt3D = GetPoint3D ( _part , _pos ) ;
				_x = pt3D . X ;
				_y = pt3D . Y ;
				_z = pt3D . Z ;
				_m = pt3D . M ;
			}
			else GetPointEx ( _part , _pos , ref _x , ref _y ) ;
		}
		public virtual DRAROVEL_Point GetFirstPoint (  )
		{
			// Expects a shape with at least one point.
			DRAROVEL_Point result = GetPoint ( 0 , 0 ) ;
			return result ;
		}
		public virtual DRAROVEL_Point3D GetFirstPoint3D (  )
		{
			DRAROVEL_Point3D result = GetPoint3D ( 0 , 0 ) ;
			return result ;
		}
		public virtual DRAROVEL_Point GetLastPoint (  )
		{
			// Reads the last point of the last part, so that part must hold at least one point.
			DRAROVEL_Point result = GetPoint ( GetNumParts (  ) - 1 , GetPartSize ( GetNumParts (  ) - 1 ) - 1 ) ;
			return result ;
		}
		public virtual DRAROVEL_Point3D GetLastPoint3D (  )
		{
			DRAROVEL_Point3D result = GetPoint3D ( GetNumParts (  ) - 1 , GetPartSize ( GetNumParts (  ) - 1 ) - 1 ) ;
			return result ;
		}
		public virtual int GetNumPoints (  )
		{
			int result ;
			// The count at offset 36 is read only when both the parts buffer and the points buffer
			// exist; otherwise it is 0.
			if ( ( ( FParts != null ) && ( FPoints != null ) ) ) result = FParts . ReadInt32 ( 36 ) ;
			else result = 0 ;
			return result ;
		}
		public virtual int GetNumParts (  )
		{
			int result ;
			if ( FParts != null ) result = FParts . ReadInt32 ( 32 ) ;
			else result = 0 ;
			return result ;
		}
		public virtual int GetPartSize ( int _part )
		{
			DRAROVEL_Shape self = this ;
			int parts , res ;
			if ( self . IsEmpty ) {
				res = 0 ;
				return res ;
			}
			if ( FParts != null ) parts = FParts . ReadInt32 ( 32 ) ;
			else parts = 0 ;
			if ( parts == 0 ) {
				res = 0 ;
				return res ;
			}
			// With one part, its size is the whole point count.
			if ( parts == 1 ) {
				res = FParts . ReadInt32 ( 36 ) ;
				return res ;
			}
			// Sizes are differences of consecutive part starts, and the last part runs to the
			// point count: starts 0 and 3 with 7 points give sizes 3 and 4.
			if ( _part < parts - 1 ) res = FParts . ReadInt32 ( 40 + ( _part + 1 ) * 4 ) - FParts . ReadInt32 ( 40 + _part * 4 ) ;
			else res = FParts . ReadInt32 ( 36 ) - FParts . ReadInt32 ( 40 + _part * 4 ) ;
			return res ;
		}
		public virtual DRAROVEL_PartType GetPartType ( int _part )
		{
			DRAROVEL_Shape self = this ;
			int parts , code ;
			DRAROVEL_PartType res = DRAROVEL_PartType . Ring ;
			if ( self . IsEmpty ) return res ;
			if ( FParts != null ) parts = FParts . ReadInt32 ( 32 ) ;
			else parts = 0 ;
			if ( parts == 0 ) return res ;
			// A missing type buffer, a part past the end and any unknown code all give Ring.
			code = 5 ;
			if ( ( FPartTypes != null ) && ( _part < parts ) ) code = FPartTypes . ReadInt32 ( _part * 4 ) ;
			switch ( code ) {
				case 0 : res = DRAROVEL_PartType . TriangleStrip ; break;
				case 1 : res = DRAROVEL_PartType . TriangleFan ; break;
				case 2 : res = DRAROVEL_PartType . OuterRing ; break;
				case 3 : res = DRAROVEL_PartType . InnerRing ; break;
				case 4 : res = DRAROVEL_PartType . FirstRing ; break;
				case 5 : res = DRAROVEL_PartType . Ring ; break;
				case 6 : res = DRAROVEL_PartType . Triangle ; break;
				default : res = DRAROVEL_PartType . Ring ; break;
			}
			return res ;
		}
		public virtual void SetPartType ( int _part , DRAROVEL_PartType _type )
		{
			DRAROVEL_Shape self = this ;
			int parts ;
			if ( FParts != null ) parts = FParts . ReadInt32 ( 32 ) ;
			else parts = 0 ;
			if ( parts == 0 ) return ;
			int code ;
			switch ( _type ) {
				case DRAROVEL_PartType . TriangleStrip : code = 0 ; break;
				case DRAROVEL_PartType . TriangleFan : code = 1 ; break;
				case DRAROVEL_PartType . OuterRing : code = 2 ; break;
				case DRAROVEL_PartType . InnerRing : code = 3 ; break;
				case DRAROVEL_PartType . FirstRing : code = 4 ; break;
				case DRAROVEL_PartType . Ring : code = 5 ; break;
				case DRAROVEL_PartType . Triangle : code = 6 ; break;
				default : code = 5 ; break;
			}
			// No type is stored without a type buffer or for a part past the end, yet the shape is
			// still marked modified.
			if ( ( FPartTypes != null ) && ( _part < parts ) ) FPartTypes . WriteInt32 ( _part * 4 , code ) ;
			self . setModified ( true ) ;
		}
	}
}
