/*
 * Registers and implements an Oracle OCI-backed layer whose database object, created in the
 * constructor, is a DRAROVEL_DbOci. Unit_GisLayerSqlOci.SelfRegisterLayer publishes the metaclass
 * singleton so the layer can be created for the listed extensions. Writes prepare the append or
 * update statement once per _id; an update then sets the row's uid value each call, and geometry
 * goes over as the shape's ExportToVAR form. Reads fetch raw geometry bytes into the cursor's
 * reusable shape of the requested type and always unprepare the geometry fetch afterward.
 * doDestroy frees oGisDb before the base teardown.
 */
using System;

namespace LorlaRel.RENNORIX
{
	#region Unit_GisLayerSqlOci

	/// <summary>
	/// Automatic registration of the Layer
	/// </summary>
	public class Unit_GisLayerSqlOci
	{
		/// <summary>
		/// Registers the layer.
		/// </summary>
		public static void SelfRegisterLayer()
		{
			// Registers the singleton metaclass under the ".ttkls;.ttklayer" extensions as a
			// vector, server-format layer.
			LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-TTKLS", "SQL Layer Connector"	, DRAROVEL_LayerSqlOci.MetaClass.Instance, ".ttkls;.ttklayer" , DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true );
		}
	}

	#endregion

	#region DRAROVEL_LayerSqlOci

	/// <summary>
	/// Extended LayerSql for Oracle Spatial objects via OCI.
	/// </summary>
	public class DRAROVEL_LayerSqlOci : DRAROVEL_LayerSqlAbstract
	{
		#region protected

			/// <inheritdoc/>
		protected internal override void sqlTablePost(int _id)
		{
			oGisDb.sqlTablePost(_id);
		}

		/// <inheritdoc/>
		protected internal override void sqlTableAppend(int _id,
			string _table)
		{

			// Once _id is prepared, the statement and parameters are reused and nothing more
			// happens here.
			if (oGisDb.sqlTablePrepared(_id))
				return;

			oGisDb.sqlTableAppend(
				_id,
				this.prepareAppendParams(_table)
				);
			this.macroAppendParams(_table);
		}

		/// <inheritdoc/>
		protected internal override void sqlTableOpenWrite(int _id,
			  string _table,
			  string _uidCol,
			  long _uidVal)
		{
			if (!oGisDb.sqlTablePrepared(_id))
			{
				// The update statement and its parameters are prepared only on the first call for
				// _id.
				oGisDb.sqlTableOpenWrite(
					_id,
					this.prepareUpdateParams(_table, _uidCol)
				);
				this.macroAppendParams(_table);
			}

			// Runs on every call, prepared or not, so each write is aimed at the row whose _uidCol
			// equals _uidVal.
			oGisDb.sqlTableSetField(_id,
										_uidCol,
										_uidVal,
										1);
		}

		/// <inheritdoc/>
		protected internal override void sqlTableSetGeometry(int _id, string _name, DRAROVEL_Shape _shp)
		{
			object vsh;

			object sh = null;
			// ExportToVAR fills sh with the variant form that oGisDb takes as geometry.
			_shp.ExportToVAR( ref sh );
			vsh = (object)sh;
			oGisDb.sqlTableSetGeometry(_id, _name, vsh, null);
			// The local reference to the exported value is dropped once the database object has
			// it.
			vsh = LorlaRel.RTL.__Global.Unassigned();
		}

		/// <inheritdoc/>
		protected internal override void sqlQueryGetGeometry(long _uid,
			 DRAROVEL_ShapeType _shapetype,
			 int _cursor,
			 DRAROVEL_DimensionType _dim)
		{
			
			DRAROVEL_Bytes shapebin;
			int szSRID = 0;

			// The geometry column name comes from getCmdGEOMETRY, and szSRID is filled through
			// ref.
			shapebin = (DRAROVEL_Bytes)oGisDb.
					   sqlQueryGetGeomPtr(this.
									  getCmdGEOMETRY(),
									  "",
									  _cursor, ref szSRID);
			try
			{
				// A shape is built only when the cursor holds none, so bytes fetched while
				// currShape is set are not applied. Each case rebuilds the reusable shape of
				// _shapetype from the bytes with _dim. Types without a case, Complex among them,
				// leave currShape null.
				if (cursorSql[_cursor].currShape == null)
				{
					switch (_shapetype)
					{
						case DRAROVEL_ShapeType.Point:
							cursorSql[_cursor].currPoint.Recreate( null,
									shapebin,
									true,
									_uid, this, _dim );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
							break;
						case DRAROVEL_ShapeType.MultiPoint:
							cursorSql[_cursor].currMultipoint.Recreate( null,
									shapebin,
									true,
									_uid, this, _dim );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
							break;
						case DRAROVEL_ShapeType.Arc:
							cursorSql[_cursor].currArc.Recreate( null,
									shapebin,
									true,
									_uid, this, _dim );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
							break;
						case DRAROVEL_ShapeType.Polygon:
							cursorSql[_cursor].currPolygon.Recreate( null,
									shapebin,
									true,
									_uid, this, _dim );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
							break;
						case DRAROVEL_ShapeType.MultiPatch:
							cursorSql[_cursor].currMultiPatch.Recreate( null,
									shapebin,
									true,
									_uid, this, _dim );
							cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPatch;
							break;
						default:
							cursorSql[_cursor].currShape = null;
							break;
					} //end switch
				}
			}
			finally
			{
				// In finally so the geometry fetch is unprepared even when Recreate throws.
				oGisDb.sqlQueryUnPrepareGetGeom(_cursor);
			}
		}

		/// <inheritdoc/>
		protected internal override object sqlQueryGetGEOUID(int _cursor)
		{
			// The GEOUID is read by column name each time, with no cached field index.
			object retV = oGisDb.sqlQueryGetGEOUID(this.sqlQueryNameGEOUID(_cursor), _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override string sqlQueryNameGEOUID(int _cursor)
		{
			// The choice between the two candidate GEOUID names is made once and cached in
			// fixGEOUID.
			if (fixGEOUID < 0)
				fixGEOUID = oGisDb.sqlQueryNameGEOUID(this.getCmdGEOUID(0), this.getCmdGEOUID(1), _cursor);
			return this.getCmdGEOUID(fixGEOUID);
		}

		/// <inheritdoc/>
		protected internal override int bindFieldInternal(string _name, int _cursor)
		{
			int retV = oGisDb.sqlBindField(_name, _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override object getBindedFieldInternal(object _shape, int _field, int _cursor)
		{
			object retV;
		    DRAROVEL_Shape shp;
			bool fetchShape;

			// Unassigned is returned for a non-shape or Uid -1.
			retV = LorlaRel.RTL.__Global.Unassigned();
			shp = _shape as DRAROVEL_Shape;
			if (shp == null)
				return retV;

			if (shp.Uid == -1)
				return retV;

			if (shp.IsEditable)
			{
				if (macroFetchRecord(shp.Uid, _cursor))
					oGisDb.sqlGetBindedField(-1, true, _cursor);
			}

			// The shape is reloaded when the cursor has none or has another Uid, and the reload
			// flag reaches sqlGetBindedField.
			fetchShape = cursorSql[_cursor].currShape == null ? true : 
				(cursorSql[_cursor].currShape.Uid != shp.Uid);
			if (fetchShape)
				cursorSql[_cursor].currShape = GetShape(shp.Uid, _cursor);
			retV = oGisDb.sqlGetBindedField(_field, fetchShape, _cursor);
			return retV;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			
			object o;
			// The field gets back whatever FreeObject leaves in o through ref.
			o = (object)oGisDb;
			LorlaRel.RTL.__Global.FreeObject( ref o );
			oGisDb = (DRAROVEL_DbAbstract)o;
			base.doDestroy();
		}
		#endregion

		#region public
		/// <summary>
		/// Class constructor.
		/// </summary>
		public DRAROVEL_LayerSqlOci()
		{
			
			oGisDb = new DRAROVEL_DbOci();
		}

		/// <inheritdoc/>
		override public void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
		{
			try
			{
				// The literal "Native" is passed as the storage kind together with the layer name,
				// and base.Build still runs if sqlBuild throws.
				oGisDb.sqlBuild(_path, _extent, _type, "Native", this.Name);
			}
			finally
			{
				base.Build(_path, _extent, _type, _dim);
			}
		}

		/// <inheritdoc/>
		override public bool PreRecognize(string _path, ref string _new_path)
		{
			// Recognized only for the literal "Native" with 5, and _new_path is left untouched.
			return oGisDb.PreRecognize(_path, "Native", 5);
		}


		/// <inheritdoc/>
		override public DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlOci.MetaClass.Instance;
		}

	#endregion

	#region MetaClass

		/// <summary>
		/// MetaClass object of the layer.
		/// See: GetMetaClass()
		/// </summary>
			public class MetaClass : DRAROVEL_LayerSqlAbstract.MetaClass
		{
			/// <summary>
			/// Single instance built by the static constructor and returned by GetMetaClass.
			/// </summary>
			public static readonly MetaClass Instance;
			/// <summary>
			/// MetaClass constructor.
			/// </summary>
			protected internal MetaClass() : base() {}
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerSqlOci.MetaClass();
			}

			/// <inheritdoc/>
			override public Type    ActualType()
			{
				return typeof( DRAROVEL_LayerSqlOci ) ;
			}

			/// <inheritdoc/>
			override public Object  @new()
			{
				return new DRAROVEL_LayerSqlOci() ;
			}
		}
		#endregion
	}
	#endregion
}
