/*
 * Reads and writes layer geometry stored in SQL Server spatial columns through the ADO.NET
 * database object that the constructor creates in oGisDb. On read, sqlQueryGetGeometry takes the
 * raw bytes and SRID for a cursor and parses them as geometry or geography, depending on
 * oGisDb.GeometryType. It then copies the parsed shape into that cursor's reusable shape of the
 * same type and frees the temporary. On write, sqlTableSetGeometry can first fix polygon topology,
 * then exports the shape to the same SQL type and hands it to oGisDb. GEOUID column name and index
 * are resolved once and cached in fixGEOUID and idxGEOUID, and doDestroy releases oGisDb and
 * oTopology before the base teardown.
 */
using System;

using LorlaRel.RENNORIX;
namespace LorlaRel.RENNORIX
{
	#region DRAROVEL_LayerSqlMsSpatialAdoNet

	/// <summary>
	/// Extended LayerSql for Microsoft SQL Server Spatial objects via ADO.NET connection.
	/// </summary>
	public class DRAROVEL_LayerSqlMsSpatialAdoNet : DRAROVEL_LayerSqlMsSpatialAbstract
	{
		/// <summary>
		/// Used only to repair polygons before they are written while FFixTopology is set; created
		/// in the constructor and freed in doDestroy.
		/// </summary>
		internal DRAROVEL_Topology oTopology;

		#region protected

			/// <inheritdoc/>
		protected internal override void sqlQueryGetGeometry(
			long _uid,
			DRAROVEL_ShapeType _shapetype,
			int _cursor
		)
		{
			
			byte[] shapebin;
			// Filled by sqlQueryGetGeomPtr through ref and passed on to the shape factory as the
			// shape's SRID.
			int szSRID = 0;
			object o;

			// Cleared before the fetch, which sits outside the try, so a throw from
			// sqlQueryGetGeomPtr leaves no shape from the previous row on this cursor.
			cursorSql[_cursor].currShape = null;
			shapebin = (byte[])oGisDb.
					   sqlQueryGetGeomPtr(this.
									  FGeometryColumn,
									  _cursor, ref szSRID);
			try
			{
				if(shapebin != null)
				{
					// Any GeometryType other than SqlGeometry takes the geography parser.
					if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
						cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.
														 GisCreateShapeFromSqlGeometry(
															shapebin,
															szSRID);
					else {
						cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.
														 GisCreateShapeFromSqlGeography(
															shapebin,
															szSRID);
                    }
				}
				else
				{
					cursorSql[_cursor].currShape = null;
				}
			}
			catch (System.Exception)
			{
				// A parse failure is treated like a null column, and callers see currShape as
				// null.
				cursorSql[_cursor].currShape = null;
			}
			if(cursorSql[_cursor].currShape  == null)
				return;
			// Each case copies the parsed shape into the cursor's reusable shape of that type with
			// Recreate, passing _uid and this layer. It frees the temporary and points currShape
			// at the reusable object, so the cursor keeps handing out the same instances row after
			// row. Types without a case, such as MultiPatch, end as null.
			switch (cursorSql[_cursor].currShape.ShapeType)
			{
				case DRAROVEL_ShapeType.Point:
					cursorSql[_cursor].currPoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
					o = cursorSql[_cursor].currShape;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
					break;
				case DRAROVEL_ShapeType.MultiPoint:
					cursorSql[_cursor].currMultipoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
					o = cursorSql[_cursor].currShape;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
					break;
				case DRAROVEL_ShapeType.Arc:
					cursorSql[_cursor].currArc.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
					o = cursorSql[_cursor].currShape;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
					break;
				case DRAROVEL_ShapeType.Polygon:
					cursorSql[_cursor].currPolygon.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this );
					o = cursorSql[_cursor].currShape;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
					break;
				case DRAROVEL_ShapeType.Complex:
					// Complex's Recreate takes an extra dimension argument, given here as Unknown.
					cursorSql[_cursor].currComplex.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this, DRAROVEL_DimensionType.Unknown );
					o = cursorSql[_cursor].currShape;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
					break;
				default:
					cursorSql[_cursor].currShape = null;
					break;
			}
		}

		/// <inheritdoc/>
		protected internal override string sqlQueryNameGEOUID(int _cursor)
		{
			// A negative fixGEOUID means the choice is not yet made. oGisDb picks which of the two
			// candidate names, index 0 or 1, applies, and the pick is cached. If it returns 1,
			// every later call returns getCmdGEOUID(1) without asking the database.
			if (fixGEOUID < 0)
				fixGEOUID = oGisDb.sqlQueryNameGEOUID(this.getCmdGEOUID(0), this.getCmdGEOUID(1), _cursor);
			return this.getCmdGEOUID(fixGEOUID);
		}

		/// <inheritdoc/>
		protected internal override object sqlQueryGetGEOUID(int _cursor)
		{
			// The field index is looked up by name once and cached in idxGEOUID for later rows.
			if (idxGEOUID < 0)
				idxGEOUID = oGisDb.sqlQueryGetFieldIndex(
					this.sqlQueryNameGEOUID(_cursor),
					_cursor
				);
			return oGisDb.sqlQueryGetGEOUID(idxGEOUID, _cursor);
		}

		/// <inheritdoc/>
		protected internal override void sqlTableSetGeometry(
			int     _id,
			string  _name,
			DRAROVEL_Shape _shp
		)
		{
			DRAROVEL_Shape shp;
			bool wasFixed = false;
			Object vsh = null;
			object o;

			// Only polygons go through topology repair, and FixShapeEx may return a different
			// object than _shp.
			if (FFixTopology && _shp.ShapeType == DRAROVEL_ShapeType.Polygon)
				shp = oTopology.FixShapeEx(_shp, true, true, ref wasFixed);
			else
				shp = _shp;
			try
			{
				// The layer SRID is kept as the string FSrid and is converted to an integer for
				// export.
				if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
					DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeometry(
					 shp, LorlaRel.RTL.__Global.StrToInt(FSrid), ref vsh);
				else
					DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeography(
						shp, LorlaRel.RTL.__Global.StrToInt(FSrid), ref vsh);
				oGisDb.sqlTableSetGeometry(_id, _name, vsh, null);
				// The repaired copy is freed only when it is a separate object, so the caller's
				// _shp is never released here.
				if (!Object.ReferenceEquals(_shp, shp))
				{
					o = shp;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					shp = (DRAROVEL_Shape)o;
				}
			}
			catch (System.Exception)
			{
				// On failure the repaired copy is freed the same way, and the exception is not
				// rethrown.
				if (!Object.ReferenceEquals(_shp, shp))
				{
					o = shp;
					LorlaRel.RTL.__Global.FreeObject( ref o );
					shp = (DRAROVEL_Shape)o;
				}
			}
		}

		/// <inheritdoc/>
		protected internal override void macroTableAppend(int _id, string _table)
		{
			// The append statement and its parameters are built once per _id; later calls for a
			// prepared _id return at once.
			if (oGisDb.sqlTablePrepared(_id))
				return;

			oGisDb.sqlTableAppend(
				_id,
				this.macroPrepareAppendCmd(_table)
			);

			this.macroAppendParams(_id, _table);
		}

		/// <inheritdoc/>
		protected internal override void macroTableUpdate(
			int _id,
			DRAROVEL_Shape _shp,
			bool _skipFields,
			bool _skipGeom,
			string _table,
			string _uidCol
		)
		{
			// Opens the write with a freshly prepared update command, then lets the base fill in
			// fields and geometry.
			oGisDb.sqlTableOpenWrite(
				_id,
				this.macroPrepareUpdateCmd(_shp, _skipFields, _skipGeom, _table, _uidCol)
			);

			base.macroTableUpdate(_id,
			                      _shp,
			                      _skipFields,
			                      _skipGeom,
			                      _table,
			                      _uidCol);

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

			// Returned unchanged when _shape is not a shape or has Uid -1.
			retV = LorlaRel.RTL.__Global.Unassigned();
			shp = _shape as DRAROVEL_Shape;
			if (shp == null)
				return retV;

			if (shp.Uid == -1)
				return retV;

			if (shp.IsEditable)
			{
				// For an editable shape, calls sqlGetBindedField with field -1 and the refresh
				// flag set when macroFetchRecord reports true.
				if (macroFetchRecord(shp.Uid, _cursor))
					oGisDb.sqlGetBindedField(-1, true, _cursor);
			}

			// If the cursor holds no shape, or one with another Uid, the shape is reloaded and
			// true is passed on. For example, a cursor holding uid 7 asked about uid 9 reloads via
			// GetShape(9).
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

			// FreeObject works through ref, and whatever it leaves in o is stored back into the
			// field.
			o = (object)oGisDb;
			LorlaRel.RTL.__Global.FreeObject( ref o );
			oGisDb = (DRAROVEL_DbAbstract)o;
			o = oTopology;
			LorlaRel.RTL.__Global.FreeObject( ref o );
			oTopology = (DRAROVEL_Topology)o;
			// The base teardown runs after this class's own objects are released.
			base.doDestroy();
		}
		#endregion

		#region public
			/// <summary>
		/// Class constructor.
		/// </summary>
		public DRAROVEL_LayerSqlMsSpatialAdoNet()
		{
				
			oGisDb = new DRAROVEL_DbAdoNet();
			oTopology = new DRAROVEL_Topology();
		}

		/// <inheritdoc/>
		override public void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
		{
			try
			{
				// The literal "Katmai" is passed as the storage kind together with the layer name.
				oGisDb.sqlBuild(_path, _extent, _type, "Katmai", this.Name);
			}
			finally
			{
				// Runs in finally, so the base build happens even when sqlBuild throws; the
				// exception still propagates afterward.
				base.Build(_path, _extent, _type, _dim);
			}
		}

		/// <inheritdoc/>
		override public bool PreRecognize(string _path, ref string _new_path)
		{
			// Recognition is delegated to oGisDb with the literal "Katmai" and 4, and _new_path is
			// left untouched.
			return oGisDb.PreRecognize(_path, "Katmai", 4);
		}

		/// <inheritdoc/>
		public override void FinalizeRead()
		{
			
			// Open datasets are closed before the base finishes reading.
			this.CloseActiveDatasets();
			base.FinalizeRead();
		}
		/// <inheritdoc/>
		override public DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlMsSpatialAdoNet.MetaClass.Instance;
		}
		#endregion

		#region MetaClass

		/// <summary>
		/// MetaClass object of the layer.
		/// See: GetMetaClass()
		/// </summary>
			public class MetaClass : DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass
		{
			public static readonly MetaClass Instance;
			/// <summary>
			/// MetaClass constructor.
			/// </summary>
			protected internal MetaClass() : base() {}
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerSqlMsSpatialAdoNet.MetaClass();
			}

			/// <inheritdoc/>
			override public Type    ActualType()
			{
				return typeof( DRAROVEL_LayerSqlMsSpatialAdoNet );
			}

			/// <inheritdoc/>
			override public Object  @new()
			{
				return new DRAROVEL_LayerSqlMsSpatialAdoNet() ;
			}
		}
		#endregion
	}

	#endregion
}
