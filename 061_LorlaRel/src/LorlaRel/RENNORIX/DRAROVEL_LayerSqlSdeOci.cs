/*
 * Reads and writes layer geometry through an Oracle OCI database object, picking an encoding from
 * the layer's storage type. On read, sqlQueryGetGeometry takes either an SDO_GEOMETRY object or an
 * encoded value from the cursor, decodes it, and leaves the result in the cursor's reusable
 * per-type shape. On write, sqlTableSetGeometry encodes the shape as SCB, WKB, WKT or an SDO
 * object; the static helpers build the SDO object by appending element-info triplets and ordinates
 * through SdoBuildContext. currSdo is shared between these paths: getSDOFromShape fills whatever
 * object currSdo holds, so it needs one there first, and sqlTableSetGeometry creates and frees it
 * around the call.
 */
#pragma warning disable 1591, 1573

using System;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Access layers via ArcSDE SQL Server engine interface (Using OCI engine).
	/// </summary>
	public class DRAROVEL_LayerSqlSdeOci : DRAROVEL_LayerSqlSdeAbstract {

		/// <summary>
		/// Holds the SDO object last read by sqlQueryGetGeometry, or the one being filled for a
		/// write; getSDOFromShape writes into it and returns it.
		/// </summary>
		internal object currSdo;

		/// <summary>
		/// FreeObject takes an object by ref, so the shape goes through a local and whatever
		/// FreeObject leaves is cast back into the cursor slot.
		/// </summary>
		private void freeCurrShape( int _cursor ) {
			object obj = cursorSql[_cursor].currShape;
			FreeObject( ref obj );
			cursorSql[_cursor].currShape = (DRAROVEL_Shape)obj;
		}

		/// <inheritdoc/>
		protected internal override void sqlQueryGetGeometry( long _uid, DRAROVEL_ShapeType _shapetype, int _points, int _cursor ) {
			try {
				if ( storTypeIsSdoGeometry() ) {
					// SDO storage: the reusable shape is reset for this uid first, then
					// GisBuildShapeFromSdo fills it in place from the object.
					currSdo = oGisDb.sqlQueryGetGeomObj( getCmdGEOMETRY(), _cursor );
					var sdo = (DRAROVEL_SdoGeometry)currSdo;
					if ( sdo == null )
						return;

					// Every case passes null as the source shape, so each shape is built only
					// from the object read for this record.
					switch ( getShapeTypeFromSDO( sdo.GType ) ) {
						case DRAROVEL_ShapeType.Point:
							cursorSql[_cursor].currPoint.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
							break;
						case DRAROVEL_ShapeType.MultiPoint:
							cursorSql[_cursor].currMultipoint.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
							break;
						case DRAROVEL_ShapeType.Arc:
							cursorSql[_cursor].currArc.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
							break;
						case DRAROVEL_ShapeType.Polygon:
							cursorSql[_cursor].currPolygon.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
							break;
						case DRAROVEL_ShapeType.Complex:
							cursorSql[_cursor].currComplex.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
							break;
						case DRAROVEL_ShapeType.MultiPatch:
							cursorSql[_cursor].currMultiPatch.Recreate( null, null, false, _uid, this, DefaultDimension ); // default shape
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPatch;
							break;
						default:
							cursorSql[_cursor].currShape = null;
							break;
					}

					// The reset above must come first, because it sets the uid and layer that the
					// filled shape keeps.
					DRAROVEL_GeometryFactoryEnt.GisBuildShapeFromSdo( cursorSql[_cursor].currShape, sdo );
				}
				else {
					// Other storages: the encoded value is read before the previous row's shape is
					// freed, then decoded into a new temporary shape.
					var geo = oGisDb.sqlQueryGetGeomVAR( getCmdGEOMETRY(), "", _cursor, false );
					freeCurrShape( _cursor );
					try {
						// SDE binary, LOB and ST_Geometry values go through the SCB decoder with
						// the expected type and point count; any other storage is treated as WKB.
						if ( storTypeIsBinary() || storTypeIsLob() || storTypeIsStGeometry() ) {
							cursorSql[_cursor].currShape = createFromSCB( geo, _shapetype, _points, _uid );
						}
						else {
							cursorSql[_cursor].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( geo );
						}
					}
					catch ( Exception ) {
						// A decode failure frees any partial shape, so the null test below ends
						// the read with no shape.
						freeCurrShape( _cursor );
					}
					if ( cursorSql[_cursor].currShape == null )
						return;

					// The decoded shape is temporary: its contents are copied into the cursor's
					// reusable shape of the same type, then it is freed. Recreate must read
					// currShape before freeCurrShape releases it, and only then is the slot
					// pointed at the reusable instance.
					switch ( cursorSql[_cursor].currShape.ShapeType ) {
						case DRAROVEL_ShapeType.Point:
							cursorSql[_cursor].currPoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
							break;
						case DRAROVEL_ShapeType.MultiPoint:
							cursorSql[_cursor].currMultipoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
							break;
						case DRAROVEL_ShapeType.Arc:
							cursorSql[_cursor].currArc.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
							break;
						case DRAROVEL_ShapeType.Polygon:
							cursorSql[_cursor].currPolygon.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
							break;
						case DRAROVEL_ShapeType.Complex:
							cursorSql[_cursor].currComplex.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
							break;
						case DRAROVEL_ShapeType.MultiPatch:
							cursorSql[_cursor].currMultiPatch.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
							freeCurrShape( _cursor );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPatch;
							break;
						default:
							cursorSql[_cursor].currShape = null;
							break;
					}
				}
			}
			catch ( Exception ) {
				// Any failure in either branch leaves the cursor with no current shape instead of
				// passing the exception on.
				cursorSql[_cursor].currShape = null;
			}
		}

		/// <inheritdoc/>
		protected internal override void sqlTableAppend( int _id, string _table ) {
			macroTableAppend( _id, _table );
		}

		/// <inheritdoc/>
		protected internal override void sqlTableOpenWrite( int _id, string _table, string _uidCol, long _uidVal ) {
			// The update command is built from the table and uid column; setting the uid field
			// then selects the row the update targets.
			oGisDb.sqlTableOpenWrite( _id, prepareUpdateCommand( _table, _uidCol ) );
			oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 );
		}

		/// <inheritdoc/>
		protected internal override void sqlTableSetGeometry( int _id, string _name, DRAROVEL_Shape _shp ) {
			object geo = null;
			// storageName is compared with upper-cased names, so these branches match only an
			// upper-case storageName.
			if ( storageName == UpperCase( "SdeBinary" ) || storageName == UpperCase( "SdeLob" ) ) {
				exportToSCB( _shp, ref geo );
				oGisDb.sqlTableSetGeometry( _id, _name, geo, null );
			}
			else if ( storageName == UpperCase( "SdeOgcWkb" ) ) {
				_shp.ExportToWKB( ref geo );
				oGisDb.sqlTableSetGeometry( _id, _name, geo, null );
			}
			else if ( storageName == UpperCase( "SdeStGeometry" ) ) {
				// ST_Geometry is written as WKT text through the ordinary field setter, not as a
				// geometry value.
				geo = _shp.ExportToWKT();
				macroTableSetField( _id, _name, geo );
			}
			else if ( storageName == UpperCase( "SdeSdoGeometry" ) ) {
				// getSDOFromShape fills the object in currSdo, so it must exist first; the finally
				// frees it even when the write throws.
				try {
					currSdo = new DRAROVEL_SdoGeometry();
					oGisDb.sqlTableSetGeometry( _id, _name, getSDOFromShape( _shp ) );
				}
				finally {
					FreeObject( ref currSdo );
				}
			}
			geo = Unassigned();
		}

		/// <inheritdoc/>
		protected internal override string sqlQueryNameGEOUID( int _cursor ) {
			// fixGEOUID caches which of the two candidate column names the database reports; a
			// negative value means not yet resolved, so the lookup runs once and later calls reuse
			// the stored index.
			if ( fixGEOUID < 0 )
				fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID( 0 ), getCmdGEOUID( 1 ), _cursor );
			string _str = getCmdGEOUID( fixGEOUID );
			return _str;
		}

		/// <inheritdoc/>
		protected internal override object sqlQueryGetGEOUID( int _cursor ) {
			object _res = oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ), _cursor );
			return _res;
		}

		/// <inheritdoc/>
		protected internal override object sqlQueryGetNUMOFPTS( int _cursor ) {
			object _res = oGisDb.sqlQueryGetField( getCmdNUMOFPTS(), _cursor );
			return _res;
		}

		/// <summary>
		/// Lets the static builders share the target SDO object and the layer, whose FDimension and
		/// SRID they read, passed by ref.
		/// </summary>
		private struct SdoBuildContext {
			public DRAROVEL_SdoGeometry sdo;
			public DRAROVEL_LayerSqlSdeOci layer;
		}

		/// <summary>
		/// Creates SDE Object from Shape.
		/// </summary>
		/// <param name="_shape">input Shape</param>
		protected internal object getSDOFromShape( DRAROVEL_Shape _shape ) {
			var ux = new SdoBuildContext();
			ux.layer = this;

			object _sdo = null;

			if ( _shape == null )
				return _sdo;

			// The lengths restart at zero; Array.Resize in the helpers then sizes each array to
			// exactly what is appended.
			ux.sdo = (DRAROVEL_SdoGeometry)currSdo;
			ux.sdo.ElemInfoLen = 0;
			ux.sdo.CoordsLen = 0;
			ux.sdo.HasPoint = false;
			ux.sdo.Srid = getSrid( ref ux );

			// Unlock sits in the finally, so the lock is released even when a builder throws.
			_shape.Lock( DRAROVEL_Lock.Projection );
			try {
				// GType is dimension × 1000 + type: with FDimension 2, one ring gives 2003 and
				// three rings 2007, and a two-part arc gives 2006. Types with no case, such as
				// MultiPatch, get no GType or elements here.
				switch ( _shape.ShapeType ) {
					case DRAROVEL_ShapeType.Point:
						setPoint( ref ux, _shape );
						break;
					case DRAROVEL_ShapeType.MultiPoint:
						ux.sdo.GType = FDimension * 1000 + 5;
						addMultiPoint( ref ux, _shape );
						break;
					case DRAROVEL_ShapeType.Arc:
						if ( _shape.GetNumParts() == 1 )
							ux.sdo.GType = FDimension * 1000 + 2;
						else
							ux.sdo.GType = FDimension * 1000 + 6;
						addArc( ref ux, _shape );
						break;
					case DRAROVEL_ShapeType.Polygon:
						if ( _shape.GetNumParts() == 1 )
							ux.sdo.GType = FDimension * 1000 + 3;
						else
							ux.sdo.GType = FDimension * 1000 + 7;
						addPolygon( ref ux, _shape );
						break;
					case DRAROVEL_ShapeType.Complex:
						ux.sdo.GType = FDimension * 1000 + 4;
						addComplex( ref ux, _shape );
						break;
				}
			}
			finally {
				_shape.Unlock();
			}

			_sdo = currSdo;
			return _sdo;
		}

		/// <inheritdoc/>
		protected internal override void sqlTablePost( int _id ) {
		}

		/// <inheritdoc/>
		protected internal override int bindFieldInternal( string _name, int _cursor ) {
			int _res = oGisDb.sqlBindField( _name, _cursor );
			return _res;
		}

		/// <inheritdoc/>
		protected internal override object getBindedFieldInternal( object _shape, int _field, int _cursor ) {
			// Returns Unassigned when the argument is not a shape or its uid is -1.
			object _res = Unassigned();

			var shp = _shape as DRAROVEL_Shape;
			if ( shp == null )
				return _res;

			if ( shp.Uid == -1 )
				return _res;

			// For an editable shape whose record macroFetchRecord finds, the database is called
			// with field -1 and step true before the normal read.
			if ( shp.IsEditable && macroFetchRecord( shp.Uid, _cursor ) )
				oGisDb.sqlGetBindedField( -1, true, _cursor );

			// Step is true when the cursor has no shape or a shape with a different uid; then the
			// shape is fetched again, and the flag is passed on to the field read.
			bool _step = ( cursorSql[_cursor].currShape != null ) ? cursorSql[_cursor].currShape.Uid != shp.Uid : true;
			if ( _step )
				cursorSql[_cursor].currShape = GetShape( shp.Uid, _cursor );

			_res = oGisDb.sqlGetBindedField( _field, _step, _cursor );
			return _res;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy() {
			// The OCI database object is freed through a local, as FreeObject takes it by ref,
			// before base cleanup runs.
			object db = oGisDb;
			FreeObject( ref db );
			oGisDb = (DRAROVEL_DbAbstract)db;
			base.doDestroy();
		}

		/// <summary>
		///   Create object.
		/// </summary>
		public DRAROVEL_LayerSqlSdeOci(
		) {
			// Each layer owns its own OCI database object, freed in doDestroy.
			oGisDb = new DRAROVEL_DbOci();
			currSdo = null;
		}

		/// <inheritdoc/>
		public override bool PreRecognize(
			 string _path,
			 ref string _new_path
		) {
			// The path is recognized if the database accepts it under any of the five storage
			// names; evaluation stops at the first match.
			bool _res =
				oGisDb.PreRecognize( _path, "SdeBinary", 5 ) ||
				oGisDb.PreRecognize( _path, "SdeOgcWkb", 5 ) ||
				oGisDb.PreRecognize( _path, "SdeLob", 5 ) ||
				oGisDb.PreRecognize( _path, "SdeStGeometry", 5 ) ||
				oGisDb.PreRecognize( _path, "SdeSdoGeometry", 5 )
				;
			return _res;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass( ) {
			// Always returns the shared singleton, whose @new builds an instance of this layer
			// type.
			return MetaClass.Instance;
		}

		/// <inheritdoc/>
		new public class MetaClass : DRAROVEL_LayerSqlSdeAbstract.MetaClass {

			/// <summary>
			///     <see cref="MetaClass"/> instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			#region Extent internal

			/// <summary>
			///   Create object.
			/// </summary>
			protected internal MetaClass()
				: base() {
			}

			#endregion // Extent internal  

			#region MetaClass

			/// <inheritdoc/>
			public override Type ActualType( ) {
				return typeof( DRAROVEL_LayerSqlSdeOci );
			}

			/// <inheritdoc/>
			public override object @new( ) {
				return new DRAROVEL_LayerSqlSdeOci();
			}

			#endregion // MetaClass
		}

		/// <summary>
		/// Appends one triplet: the start offset, then two codes. The offset is the 1-based
		/// position of the element's first ordinate in Coords, so callers pass CoordsLen + 1; after
		/// two 2D vertices CoordsLen is 4 and the next element starts at 5.
		/// </summary>
		private static void addElemInfo( ref SdoBuildContext a, int b, int c, int d )
		{
			int newLen = a.sdo.ElemInfoLen + 3;
			System.Array.Resize( ref a.sdo.ElemInfo, newLen );
			a.sdo.ElemInfo[a.sdo.ElemInfoLen] = b;
			a.sdo.ElemInfo[a.sdo.ElemInfoLen + 1] = c;
			a.sdo.ElemInfo[a.sdo.ElemInfoLen + 2] = d;
			a.sdo.ElemInfoLen = a.sdo.ElemInfoLen + 3;
		}

		/// <summary>
		/// Appends one vertex as FDimension ordinates: X and Y, then Z if FDimension is above 2 and
		/// M if above 3. With FDimension 3, CoordsLen grows by 3.
		/// </summary>
		private static void addCoord( ref SdoBuildContext a, DRAROVEL_Point3D b )
		{
			int newLen = a.sdo.CoordsLen + a.layer.FDimension;
			System.Array.Resize( ref a.sdo.Coords, newLen );
			a.sdo.Coords[a.sdo.CoordsLen] = b.X;
			a.sdo.Coords[a.sdo.CoordsLen + 1] = b.Y;
			if ( a.layer.FDimension > 2 )
				a.sdo.Coords[a.sdo.CoordsLen + 2] = b.Z;
			if ( a.layer.FDimension > 3 )
				a.sdo.Coords[a.sdo.CoordsLen + 3] = b.M;
			a.sdo.CoordsLen = a.sdo.CoordsLen + a.layer.FDimension;
		}

		/// <summary>
		/// A lone point is stored in the Point field with HasPoint set, using the first vertex, not
		/// in ElemInfo or Coords.
		/// </summary>
		private static void setPoint( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			a.sdo.HasPoint = true;
			a.sdo.GType = a.layer.FDimension * 1000 + 1;
			a.sdo.Point = b.GetPoint3D( 0, 0 );
		}

		/// <summary>
		/// Used only for points inside complex shapes, where the point is an ordinary element with
		/// one vertex.
		/// </summary>
		private static void addPoint( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			addElemInfo( ref a, a.sdo.CoordsLen + 1, 1, 1 );
			addCoord( ref a, b.GetPoint3D( 0, 0 ) );
		}

		/// <summary>
		/// One element covers the whole multipoint, with the vertex count from part 0 as its third
		/// value; later parts are not read.
		/// </summary>
		private static void addMultiPoint( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			addElemInfo( ref a, a.sdo.CoordsLen + 1, 1, b.GetPartSize( 0 ) );
			int size = b.GetPartSize( 0 );
			for ( int i = 0; i < size; i++ )
				addCoord( ref a, b.GetPoint3D( 0, i ) );
		}

		/// <summary>
		/// Every part becomes its own line element with one triplet, so one-part and multi-part
		/// arcs differ only in looping over parts.
		/// </summary>
		private static void addArc( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			if ( b.GetNumParts() == 1 ) {
				addElemInfo( ref a, a.sdo.CoordsLen + 1, 2, 1 );
				int size = b.GetPartSize( 0 );
				for ( int i = 0; i < size; i++ )
					addCoord( ref a, b.GetPoint3D( 0, i ) );
			}
			else {
				int parts = b.GetNumParts();
				for ( int p = 0; p < parts; p++ ) {
					addElemInfo( ref a, a.sdo.CoordsLen + 1, 2, 1 );
					int size = b.GetPartSize( p );
					for ( int i = 0; i < size; i++ )
						addCoord( ref a, b.GetPoint3D( p, i ) );
				}
			}
		}

		/// <summary>
		/// Sums cross products of consecutive vertices of part c, shifted by the extent minimum to
		/// keep values small; a negative sum means clockwise. For (0,0),(0,1),(1,1),(1,0),(0,0) the
		/// terms are 0, -1, -1, 0, so the sum is -2 and it returns true. No term is added from the
		/// last vertex back to the first.
		/// </summary>
		private static bool isClockwise( ref SdoBuildContext a, DRAROVEL_Shape b, int c )
		{
			double _area;
			DRAROVEL_Point pt1;
			DRAROVEL_Point pt2;
			DRAROVEL_Point shft = new DRAROVEL_Point();
			bool _result = false;

			_area = 0;
			var ext = b.ProjectedExtent;
			shft.X = -ext.XMin;
			shft.Y = -ext.YMin;
			int size = b.GetPartSize( c );
			for ( int i = 0; i <= size - 2; i++ ) {
				pt1 = b.GetPoint( c, i );
				pt1.X = pt1.X + shft.X;
				pt1.Y = pt1.Y + shft.Y;
				pt2 = b.GetPoint( c, i + 1 );
				pt2.X = pt2.X + shft.X;
				pt2.Y = pt2.Y + shft.Y;
				_area = _area + ( pt2.Y * pt1.X - pt1.Y * pt2.X );
			}
			if ( _area < 0 )
				_result = true;

			return _result;
		}

		/// <summary>
		/// A single ring is written as exterior ring 1003, its vertices reversed when clockwise so
		/// they end counterclockwise.
		/// </summary>
		private static void addPolygon( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			int _type = 0;
			DRAROVEL_Topology _topology;
			bool _cw;
			if ( b.GetNumParts() == 1 ) {
				addElemInfo( ref a, a.sdo.CoordsLen + 1, 1003, 1 );
				_cw = isClockwise( ref a, b, 0 );
				int size = b.GetPartSize( 0 );
				if ( _cw == true ) {
					for ( int k = size - 1; k >= 0; k-- )
						addCoord( ref a, b.GetPoint3D( 0, k ) );
				}
				else {
					for ( int k = 0; k < size; k++ )
						addCoord( ref a, b.GetPoint3D( 0, k ) );
				}
			}
			else {
				// With several parts, Topology.PartStatus classifies each ring: a status of zero
				// or more gives an exterior ring 1003 written counterclockwise, a negative one an
				// interior ring 2003 written clockwise, reversing vertices where needed.
				_topology = new DRAROVEL_Topology();
				try {
					int parts = b.GetNumParts();
					for ( int p = 0; p < parts; p++ ) {
						int status = _topology.PartStatus( b as DRAROVEL_ShapePolygon, p, ref _type );
						if ( status >= 0 )
							addElemInfo( ref a, a.sdo.CoordsLen + 1, 1003, 1 );
						else
							addElemInfo( ref a, a.sdo.CoordsLen + 1, 2003, 1 );

						_cw = isClockwise( ref a, b, p );
						int size = b.GetPartSize( p );
						if ( ( status >= 0 && _cw == true ) || ( status < 0 && _cw == false ) ) {
							for ( int k = size - 1; k >= 0; k-- )
								addCoord( ref a, b.GetPoint3D( p, k ) );
						}
						else {
							for ( int k = 0; k < size; k++ )
								addCoord( ref a, b.GetPoint3D( p, k ) );
						}
					}
				}
				finally {
					// The topology is freed through an object local, as FreeObject takes an object
					// by ref, and in a finally so it is freed even when a ring throws.
					object topo = _topology;
					FreeObject( ref topo );
					_topology = (DRAROVEL_Topology)topo;
				}
			}
		}

		/// <summary>
		/// Each sub-shape's elements are appended to the same SDO object, nesting by recursion;
		/// null sub-shapes and types with no case add nothing, and GType stays as the caller set
		/// it.
		/// </summary>
		private static void addComplex( ref SdoBuildContext a, DRAROVEL_Shape b )
		{
			DRAROVEL_Shape _shape;

			int count = ( b as DRAROVEL_ShapeComplex ).ShapesCount;
			for ( int i = 0; i < count; i++ ) {
				_shape = ( b as DRAROVEL_ShapeComplex ).GetShape( i );
				if ( _shape == null )
					continue;

				switch ( _shape.ShapeType ) {
					case DRAROVEL_ShapeType.Point: addPoint( ref a, _shape ); break;
					case DRAROVEL_ShapeType.MultiPoint: addMultiPoint( ref a, _shape ); break;
					case DRAROVEL_ShapeType.Arc: addArc( ref a, _shape ); break;
					case DRAROVEL_ShapeType.Polygon: addPolygon( ref a, _shape ); break;
					case DRAROVEL_ShapeType.Complex: addComplex( ref a, _shape ); break;
				}
			}
		}

		/// <summary>
		/// The layer's SRID string is parsed as an integer; if parsing throws, SRID 0 is used.
		/// </summary>
		private static int getSrid( ref SdoBuildContext a )
		{
			try {
				int _result = StrToInt( a.layer.getSRID() );
				return _result;
			}
			catch ( Exception ) {
				return 0;
			}
		}
	}
}
