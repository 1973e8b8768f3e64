namespace LorlaRel.RENNORIX
{
	using System;
	using System.Data.Common;
	using System.Security.Cryptography;

	using LorlaRel.RTL;

	using ADODB;

		/// <summary>
		///   SQL PgDb layer using ADO.
		/// </summary>
		public class DRAROVEL_LayerSqlPgdbAdo : DRAROVEL_LayerSqlPgdbAbstract
		{
			/// <summary>
			/// Reused decompression output for compressed geometry blobs; it is grown as needed and
			/// shared by all reads on this layer.
			/// </summary>
			internal byte[] decompressBuffer;

            /// <summary>
            ///   Meta class.
            /// </summary>
            public new class MetaClass : DRAROVEL_LayerSqlPgdbAbstract.MetaClass
            {
                /// <summary>
                /// Single shared meta instance returned by GetMetaClass and used to create this
                /// layer type.
                /// </summary>
                public static readonly MetaClass Instance = new MetaClass();
                protected internal MetaClass()
                {
                }
                public override Type ActualType()
                {
                    return typeof(DRAROVEL_LayerSqlPgdbAdo);
                }
                public override Object @new()
                {
                    return new DRAROVEL_LayerSqlPgdbAdo();
                }
            }

			///<summary>
			///	Constructor.
			///</summary>
			public DRAROVEL_LayerSqlPgdbAdo() :
				base()
			{
				 oGisDb = new DRAROVEL_DbAdo() ;
			}

			///<inheritdoc/>
			protected internal override void doDestroy()
			{
				// The database wrapper is freed through an object reference because FreeObject
				// takes ref object; the field receives whatever FreeObject leaves in it before the
				// base class tears down.
				Object dbObj = oGisDb as DRAROVEL_DbAbstract;
				LorlaRel.RTL.__Global.FreeObject( ref dbObj );
				oGisDb = (DRAROVEL_DbAbstract)dbObj;
				base.doDestroy();
			}

			///<summary>
			///	Set or get shared connection.
			///</summary>
			protected internal void fset_SharedConnection( _Connection _obj )
			{
				(oGisDb as DRAROVEL_DbAdo).SharedConnection = _obj ;
			}
			protected internal _Connection fget_SharedConnection()
			{
				return (oGisDb as DRAROVEL_DbAdo).SharedConnection ;
			}

			///	<summary>
			///		Reset of the reading procedure.
			///	</summary>
			///	<param name="_uid">
			///		uid of a shape to be focused
			///	</param>
			///	<param name="_type">
			///		expected shapetype
			///	</param>
			///	<param name="_cursor">
			///		cursor id
			///	</param>
			protected internal override void sqlQueryGetGeometry(
												 Int64  _uid       ,
												 DRAROVEL_ShapeType _type      ,
												 int    _cursor
											  )
			{
				int decompressedSize = 0 ;
				int geomSize = 0 ;
				object obj ;

				// Clearing the current shape first ensures an empty geometry, a parse failure or
				// an unsupported type all leave the cursor without a shape, never holding the
				// previous record.
				cursorSql[ _cursor ].currShape = null ;
				DRAROVEL_Bytes datWkbGeom = oGisDb.sqlQueryGetGeomPtr(
											   getCmdGEOMETRY(), "", _cursor, ref geomSize
										    ) ;
				DRAROVEL_Bytes datWkbGeomMem ;
				try
				{
				// A null pointer means the record has no geometry; the finally below still
				// unprepares the query.
				if ( datWkbGeom == null )
				{
					cursorSql[ _cursor ].currShape = null ;
					return ;
				}

					// Compressed geometry is recognised by bytes 120 and 218 at offset 12, the
					// two-byte zlib header that follows a 12-byte prefix; blobs shorter than 14
					// bytes cannot hold both and are taken as they are.
					if ( ( geomSize >= 14 ) &&
						 ( datWkbGeom.Memory[12] == 120 ) &&
						 ( datWkbGeom.Memory[13] == 218 )
					   )
					{
						// Decompression happens only when the UInt32 at offset 8 equals the
						// payload length after the prefix and the UInt32 at offset 4 is non-zero.
						// For a 112-byte blob, offset 8 must read 100. Otherwise the header bytes
						// are taken as a coincidence and the blob is parsed raw.
						if ( ( ((int)datWkbGeom.ReadUInt32( 8 )) == geomSize - 12) &&
							 ( datWkbGeom.ReadUInt32( 4 ) != 0   )
						   )
						{
							// decompressBuffer is a field reused across calls and may be grown by
							// the call through its ref parameter, so it can be longer than
							// decompressedSize. The parser below relies on the shape data itself,
							// not on the buffer length.
							__Global.DecompressDeflateBuffer(
								datWkbGeom.Memory, 12, geomSize - 12, ref decompressBuffer, ref decompressedSize
							);
							// The wrapper reads the shared decompressBuffer, so the shape has to
							// be fully built from it before the next geometry read on this layer
							// overwrites it.
							datWkbGeomMem = new DRAROVEL_Bytes( decompressBuffer, 0 ) ;
						}
						else
						{
							datWkbGeomMem = new DRAROVEL_Bytes( datWkbGeom.Memory, 0 );
						}
                    }
					else
					{
						datWkbGeomMem = new DRAROVEL_Bytes( datWkbGeom.Memory, 0 );
					}

					try
					{
                       // A blob that cannot be parsed is swallowed here and yields no shape, so
                       // one bad record does not stop reading.
                       cursorSql[ _cursor ].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromShapeEx( datWkbGeomMem ) ;
                    }
					catch ( Exception )
					{
						cursorSql[ _cursor ].currShape = null ;
					}
					finally
					{
						// The temporary byte wrapper is released whether parsing succeeded or not;
						// the created shape must not depend on it after this point.
						obj = datWkbGeomMem ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						datWkbGeomMem = (DRAROVEL_Bytes)obj ;
					}

					if ( cursorSql[ _cursor ].currShape == null ) return ;
					// The parsed shape is copied into the cursor's reusable per-type shape, then
					// freed, and the reusable one becomes current. Reading more records therefore
					// does not allocate a new shape of the same kind each time. Any other type
					// leaves no current shape.
					switch( cursorSql[ _cursor ].currShape.ShapeType )
					{
						case DRAROVEL_ShapeType.Point :
							cursorSql[ _cursor ].currPoint.Recreate(
								cursorSql[ _cursor ].currShape,
								null, false, _uid, this, DefaultDimension
                            ) ;
							// The temporary shape is freed only after Recreate has copied from it;
							// reordering these steps would copy from a released object.
							obj = cursorSql[ _cursor ].currShape ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							cursorSql[ _cursor ].currShape = (DRAROVEL_Shape)obj ;
							cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPoint ;
							break ;
						case DRAROVEL_ShapeType.MultiPoint :
							cursorSql[ _cursor ].currMultipoint.Recreate(
								cursorSql[ _cursor ].currShape,
								null, false, _uid, this, DefaultDimension
							) ;
							obj = cursorSql[ _cursor ].currShape ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							cursorSql[ _cursor ].currShape = (DRAROVEL_Shape)obj ;
							cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultipoint ;

							break ;
						case DRAROVEL_ShapeType.Arc :
							cursorSql[ _cursor ].currArc.Recreate(
								cursorSql[ _cursor ].currShape,
								null, false, _uid, this, DefaultDimension
							) ;
							obj = cursorSql[ _cursor ].currShape ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							cursorSql[ _cursor ].currShape = (DRAROVEL_Shape)obj ;
							cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currArc ;
							break ;
						case DRAROVEL_ShapeType.Polygon :
							cursorSql[ _cursor ].currPolygon.Recreate(
								cursorSql[ _cursor ].currShape,
								null, false, _uid, this, DefaultDimension
							) ;
							obj = cursorSql[ _cursor ].currShape ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							cursorSql[ _cursor ].currShape = (DRAROVEL_Shape)obj ;
							cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPolygon ;
							break ;
						case DRAROVEL_ShapeType.MultiPatch :
							cursorSql[ _cursor ].currMultiPatch.Recreate(
								cursorSql[ _cursor ].currShape,
								null, false, _uid, this, DefaultDimension
							) ;
							obj = cursorSql[ _cursor ].currShape ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							cursorSql[ _cursor ].currShape = (DRAROVEL_Shape)obj ;
							cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultiPatch ;
							break ;
                        default:
							cursorSql[ _cursor ].currShape = null ;
							break ;
					}
				}
				finally
				{
					// The geometry query is unprepared in every path, including the early return
					// for a null blob inside this try and a parse exception, so the cursor is left
					// ready for the next read.
					oGisDb.sqlQueryUnPrepareGetGeom( _cursor ) ;
				}
			}

			///	<summary>
			///		Table append procedure.
			///	</summary>
			///	<param name="_id">
			///		tables id
			///	</param>
			///	<param name="_table">
			///		table name
			///	</param>
			///	<param name="_type">
			///		shape type
			///	</param>
			protected internal override void sqlTableAppend(
				int            _id    ,
				string         _table ,
				DRAROVEL_ShapeType _type
			)
			{
				// A uid filter of -1 builds a select meant to return no existing rows, giving the
				// ADO layer an empty recordset to append into.
				oGisDb.sqlTableAppend(
				    _id,
					prepareSelectCommand(
						_table,
						prepareFilterUid( _table, -1 )
					)
				) ;
			}

			///	<summary>
			///		Table open write procedure.
			///	</summary>
			///	<param name="_id">
			///		tables id
			///	</param>
			///	<param name="_table">
			///		table name
			///	</param>
			///	<param name="_uidCol">
			///		uid col name
			///	</param>
			///	<param name="_uidVal">
			///		uid col value
			///	</param> 
			protected internal override void sqlTableOpenWrite(
				 int  _id      ,
				 string _table ,
				 string _uidCol,
				 Int64 _uidVal
			)
			{
				string query = prepareSelectCommand(
					_table,
					prepareFilterUid( _table, _uidVal )
				);
				oGisDb.sqlTableOpenWrite( _id, query );
			}

			///	<summary>
			///     Set the geometry.
			///	</summary>
			///	<param name="_id">
			///	  cursor id
			///	</param>
			///	<param name="_name">
			///	  column name
			///	</param>
			///	<param name="_shp">
			///	  shape from which get a geometry (if null the
			///   geometry will be set to null)
			/// </param>
			protected internal override void sqlTableSetGeometry(
				int      _id     ,
				string   _name   ,
				DRAROVEL_Shape _shp
			)
			{
				object geom = null ;
				DRAROVEL_GeometryFactory.GisExportGeometryToShapeEx( _shp, ref geom) ;

				oGisDb.sqlTableSetGeometry( _id, _name, geom, null ) ;
				geom = LorlaRel.RTL.__Global.Unassigned() ;
			}

			///	<summary>
			///		Return a query for geometry column.
			///	</summary>
			///	<param name="_cursor">
			///		cursor id
			///	</param>
			///	<returns>
			///		string with a valid query
			///	</returns>
			protected internal override string sqlQueryNameGEOUID(
				int _cursor
			)
			{
				// The GEOUID column name variant is resolved once per layer by asking the database
				// which of the two candidate commands works. A negative fixGEOUID means not yet
				// resolved; afterwards the cached index is reused for every cursor.
				if ( fixGEOUID < 0 )
				{
					fixGEOUID = oGisDb.sqlQueryNameGEOUID(
						getCmdGEOUID(0), getCmdGEOUID(1), _cursor
					);
				}
				string result = getCmdGEOUID( fixGEOUID );
				return result;
			}

			///	<summary>
			///		Return a value of current UID.
			///	</summary>
			///	<param name="_cursor">
			///		cursor id
			///	</param>
			///	<returns>
			///		active UID
			///	</returns>
			protected internal override object sqlQueryGetGEOUID(
						   int _cursor
							 )
			{
				object result = oGisDb.sqlQueryGetGEOUID(
					sqlQueryNameGEOUID( _cursor ),
					_cursor
				) ;
				return result;
			}

			///	<summary>
			///		Prepare Sql to bind the Field.
			///	</summary>
			///	<param name="_name">
			///		name of the field
			///	</param>
			///	<param name="_cursor">
			///		cursor id
			///	</param>
			/// <returns>
			///		field location
			/// </returns>
			protected internal override int bindFieldInternal(
				string _name,
				int _cursor
			)
            {
                int field = oGisDb.sqlBindField(_name, _cursor);
				return field;
			}

			///	<summary>
			///		Get value of the field.
			///	</summary>
			///	<param name="_shape">
			///		shape from which take the value
			///	</param>
			///	<param name="_field">
			///		field location
			///	</param>
			///	<param name="_cursor">
			///		cursor id
			///	</param>
			///	<returns>
			///		value of the field
			/// </returns>
			protected internal override object getBindedFieldInternal(
				 object _shape,
				 int    _field,
				 int    _cursor
			)
			{
				Object value = LorlaRel.RTL.__Global.Unassigned();

				var shp = _shape as DRAROVEL_Shape;

				if ( shp == null )
					return value ;

				// A uid of -1 marks a shape with no stored record, so there is no attribute row to
				// read and the unassigned value is returned.
				if ( shp.Uid == -1 )
					return value ;

				if ( shp.IsEditable )
				{
					// Editable shapes may have a record fetched into the cursor by
					// macroFetchRecord; field -1 with reload set refreshes the bound row for it
					// before the requested field is read.
					if ( macroFetchRecord( shp.Uid, _cursor ) )
						oGisDb.sqlGetBindedField( -1, true, _cursor );
				}

				// The shape row is reloaded only when the cursor has no current shape or holds a
				// different uid. The reload flag is also passed on so the database refreshes its
				// bound values from the new row.
				bool reload = cursorSql[ _cursor ].currShape != null ?
					cursorSql[ _cursor ].currShape.Uid != shp.Uid : true  ;

				if ( reload )
					cursorSql[ _cursor ].currShape = GetShape( shp.Uid, _cursor ) ;

				value = oGisDb.sqlGetBindedField( _field, reload, _cursor ) ;
				return value ;
			}

			///<inheritdoc/>
			public override void Build(
				 string _path,
				 DRAROVEL_Extent _extent,
				 DRAROVEL_ShapeType _type,
				 DRAROVEL_DimensionType _dim
			   )
			{
				try
				{
					// base.Build runs in finally so the layer-side setup is done even if creating
					// the database structure throws; the exception still propagates afterwards.
					oGisDb.sqlBuild( _path, _extent, _type, "PersonalGdb", this.Name ) ;
				}
				finally
				{
					base.Build( _path, _extent, _type, _dim ) ;
				}
			}

			/// <summary>
			/// Search for particular a file.
			/// </summary>
			/// <param name="_path">
			/// 	path to be checked
			/// </param>
			/// <param name="_new_path">
			///		if exist set new path to it
			/// </param>
			/// <returns>
			///		<b>true</b> if the path is recognized
			/// </returns>
			public override bool PreRecognize(
				string _path ,
				ref string _new_path
			)
			{
				bool result = oGisDb.PreRecognize( _path, "PersonalGdb", 1 ) ;
				return result ;
			}

			///	<summary>
			///		Set or get shared connection.
			///	</summary>
			public _Connection SharedConnection
			{
				set {
					this.fset_SharedConnection( value )  ;
				}
				get {
					return this.fget_SharedConnection();
				}
			} // SharedConnection

			///<inheritdoc/>
			public override DRAROVEL_Layer.MetaClass GetMetaClass()
			{
				return MetaClass.Instance;
			}
		}

		///<summary>
		/// Initialization unit for GisLayerSqlSQLiteADO module.
		///</summary>
		public class Unit_GisLayerSqlSqlite
		{
			///<summary>
			/// Initialize unit.
			///</summary>
			public static void SelfRegisterLayer()
			{
				// Registers the SQLite connector for the .ttkls and .ttklayer extensions as a
				// vector server format.
				__Global.RegisterLayer(
					"DK-TTKLS"                     ,
					"SQL Layer Connector" ,
					DRAROVEL_LayerSqlSqlite.MetaClass.Instance ,
					".ttkls;.ttklayer"      ,
					DRAROVEL_RegisteredLayerType.Vector,
					DRAROVEL_RegisteredFormatType.Server,
					15 ,
					true
				);
			}
		}

		///<summary>
		/// SQL Sqlite layer using direct SQLite in Read/Write mode.
		///</summary>
		public class DRAROVEL_LayerSqlSqlite : DRAROVEL_LayerSqlAbstract
		{
			///<summary>
			///   Meta class for GetMetaClass.
			///</summary>
			public class MetaClass : DRAROVEL_LayerSqlAbstract.MetaClass
			{
				///<summary>
				/// Hidden object for singleton handling.
				/// It is kept locally for speed reason.
				///</summary>
				new public static readonly MetaClass Instance = new MetaClass();

				///<summary>
				/// Prevents a default instance of the
				/// MetaClass class from being created.
				///</summary>
				protected internal MetaClass()
				{
				}

				///<inheritdoc/>
				public override  Type ActualType()
				{
					return typeof(DRAROVEL_LayerSqlSqlite);
				}

				///<inheritdoc/>
				public override  Object @new()
				{
					return new DRAROVEL_LayerSqlSqlite() ;
				}
			}

			///<summary>
			///	Constructor.
			///</summary>
			public DRAROVEL_LayerSqlSqlite() :
				base()
			{
				 oGisDb = new DRAROVEL_DbSqlite() ;
			}

            ///<inheritdoc/>
            protected internal override void doDestroy()
            {
                Object dbObj = oGisDb as DRAROVEL_DbAbstract;
                LorlaRel.RTL.__Global.FreeObject(ref dbObj);
                oGisDb = (DRAROVEL_DbAbstract)dbObj;
                base.doDestroy();
            }

            /// <summary>
            /// 	Set current values to the table.
            /// </summary>
            /// <param name="_id">
            ///		cursor id
            /// </param>
            protected internal override void sqlTablePost(
                int _id       // cursorID
            )
            {
                oGisDb.sqlTablePost( _id );
            }

            ///	<summary>
            ///		Table append procedure.
            ///	</summary>
            ///	<param name="_id">
            ///		tables id
            ///	</param>
            ///	<param name="_table">
            ///		table name
            ///	</param>
            protected internal override void sqlTableAppend(
                   int     _id,
                   string _table
            )
            {
                // The append command is built only the first time for a cursor id. Once the
                // statement is prepared, an empty string tells the database wrapper to reuse it.
                if ( !oGisDb.sqlTablePrepared( _id ) )
                {
                    oGisDb.sqlTableAppend(
                        _id,
                        prepareAppendCommand( _table )
                    ) ;
                }
                else
                {
                    oGisDb.sqlTableAppend( _id, "" );
                }
            } // sqlTableAppend

            ///	<summary>
            ///		Table open write procedure.
            ///	</summary>
            ///	<param name="_id">
            ///		tables id
            ///	</param>
            ///	<param name="_table">
            ///		table name
            ///	</param>
            ///	<param name="_uidCol">
            ///		uid col name
            ///	</param>
            ///	<param name="_uidVal">
            ///		uid col value
            ///	</param> 
            protected internal override void sqlTableOpenWrite(
                     int  _id      ,
                     string _table ,
                     string _uidCol,
                     Int64 _uidVal
            )
            {
                // As with append, the update statement is prepared once per cursor id and then
                // reused by passing an empty command.
                if ( !oGisDb.sqlTablePrepared( _id ) )
                {
                    oGisDb.sqlTableOpenWrite(
                        _id,
                        prepareUpdateCommand( _table, _uidCol )
                    ) ;
                }
                else
                {
                    oGisDb.sqlTableOpenWrite( _id, "" );
                }
                // The uid is bound after the statement is ready on both paths, so every reuse of
                // the prepared update targets the record given by _uidVal.
                oGisDb.sqlTableSetField( _id, _uidCol, _uidVal, 1 ) ;
            }

            // internal use
            ///	<summary>
            ///     Set the geometry.
            ///	</summary>
            ///	<param name="_id">
            ///	  cursor id
            ///	</param>
            ///	<param name="_name">
            ///	  column name
            ///	</param>
            ///	<param name="_shp">
            ///	  shape from which get a geometry (if null the
            ///   geometry will be set to null)
            /// </param>
            protected internal override void sqlTableSetGeometry(
                int      _id,
                string   _name,
                DRAROVEL_Shape _shp
            )
            {
                Object geomVar ;
                object geom = null ;
                // The SQLite store keeps geometry in the shape's own exported form, unlike the
                // Personal Geodatabase path, which goes through the geometry factory.
                if ( _shp != null )
                    _shp.ExportToVAR( ref geom ) ;
				
				geomVar = geom;
					
                oGisDb.sqlTableSetGeometry( _id, _name, geomVar, null ) ;
                geomVar = LorlaRel.RTL.__Global.Unassigned();
            }

            ///	<summary>
            ///		Reset of the reading procedure.
            ///	</summary>
            ///	<param name="_uid">
            ///		uid of a shape to be focused
            ///	</param>
            ///	<param name="_shapetype">
            ///		expected shapetype
            ///	</param>
            ///	<param name="_cursor">
            ///		cursor id
            ///	</param>
            ///	<param name="_dim">
            ///		dimension to be read
            ///	</param>
            protected internal override void sqlQueryGetGeometry(
                                                 Int64  _uid      ,
                                                 DRAROVEL_ShapeType _shapetype,
                                                 int    _cursor   ,
												 DRAROVEL_DimensionType _dim
                                              )
            {
                int geomSize = 0 ;
                DRAROVEL_Bytes shpBufferPtr = oGisDb.sqlQueryGetGeomPtr(
                    getCmdGEOMETRY(), "", _cursor, ref geomSize
                ) ;

                try
                {
                    // The shape is built only if the cursor has no current shape yet; an existing
                    // one is left untouched. The stored type is not read from the blob. The
                    // expected _shapetype picks the reusable shape, and the raw buffer is handed
                    // to Recreate with the requested dimension.
                    if ( ( shpBufferPtr != null ) &&
                         ( cursorSql[ _cursor ].currShape == null )
                       )
                    {
                        switch ( _shapetype )
                        {
                            case DRAROVEL_ShapeType.Point :
                                cursorSql[ _cursor ].currPoint.Recreate(
                                    null, shpBufferPtr, true, _uid, this, _dim
                                );
                                cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPoint ;
                                break ;
                            case DRAROVEL_ShapeType.MultiPoint :
                                cursorSql[ _cursor ].currMultipoint.Recreate(
                                    null, shpBufferPtr, true, _uid, this, _dim
                                );
                                cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultipoint ;
                                break ;
                            case DRAROVEL_ShapeType.Arc :
                                cursorSql[ _cursor ].currArc.Recreate(
                                    null, shpBufferPtr, true, _uid, this, _dim
                                );
                                cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currArc ;
                                break ;
                            case DRAROVEL_ShapeType.Polygon :
                                cursorSql[ _cursor ].currPolygon.Recreate(
                                    null, shpBufferPtr, true, _uid, this, _dim
                                );
                                cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currPolygon ;
                                break ;
                            case DRAROVEL_ShapeType.MultiPatch :
                                cursorSql[ _cursor ].currMultiPatch.Recreate(
                                    null, shpBufferPtr, true, _uid, this, _dim
                                ) ;
                                cursorSql[ _cursor ].currShape = cursorSql[ _cursor ].currMultiPatch ;
                                break ;
                            default :
                                cursorSql[ _cursor ].currShape = null ;
                                break ;
                        }
                    }
                }
                finally
                {
                    // The geometry statement is unprepared even when the blob was null or Recreate
                    // threw.
                    oGisDb.sqlQueryUnPrepareGetGeom( _cursor ) ;
                }
            }  // sqlQueryGetGeometry

            // internal use
            ///	<summary>
            ///		Return a value of current UID.
            ///	</summary>
            ///	<param name="_cursor">
            ///		cursor id
            ///	</param>
            ///	<returns>
            ///		active UID
            ///	</returns>
            protected internal override object sqlQueryGetGEOUID(
                           int _cursor
                              )
            {
                object result = oGisDb.sqlQueryGetGEOUID( 
                    sqlQueryNameGEOUID( _cursor ), 
                    _cursor
                ) ;
                return result;
            }  // sqlQueryGetGEOUID

            // internal use
            ///	<summary>
            ///		Return a query for geometry column.
            ///	</summary>
            ///	<param name="_cursor">
            ///		cursor id
            ///	</param>
            ///	<returns>
            ///		string with a valid query
            ///	</returns>
            protected internal override string sqlQueryNameGEOUID(
                int _cursor
            )
            {
                if ( fixGEOUID < 0 )
                {
                    fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                        getCmdGEOUID(0), getCmdGEOUID(1), _cursor
                    ) ;
                }
                string result = getCmdGEOUID( fixGEOUID );
                return result;
            }

            // internal use
            ///	<summary>
            ///		Prepare Sql to bind the Field.
            ///	</summary>
            ///	<param name="_name">
            ///		name of the field
            ///	</param>
            ///	<param name="_cursor">
            ///		cursor id
            ///	</param>
            /// <returns>
            ///		field location
            /// </returns>
            protected internal override int bindFieldInternal(
                string _name     ,
                int    _cursor
                )
            {
                int field = oGisDb.sqlBindField( _name, _cursor ) ;
                return field ;
            }  // bindFieldInternal

            // internal use
            ///	<summary>
            ///		Get value of the field.
            ///	</summary>
            ///	<param name="_shape">
            ///		shape from which take the value
            ///	</param>
            ///	<param name="_field">
            ///		field location
            ///	</param>
            ///	<param name="_cursor">
            ///		cursor id
            ///	</param>
            ///	<returns>
            ///		value of the field
            /// </returns>
            protected internal override object getBindedFieldInternal(
                object _shape ,
                int    _field   ,
                int    _cursor
                )
            {
                Object value = LorlaRel.RTL.__Global.Unassigned();

                var shp = _shape as DRAROVEL_Shape;

                if ( shp   == null )  return value ;
                if ( shp.Uid == -1 ) return value ;

                if ( shp.IsEditable )
                {
                    if ( macroFetchRecord( shp.Uid, _cursor ) )
                        oGisDb.sqlGetBindedField( -1, true, _cursor ) ;
                }

                bool reload = cursorSql[ _cursor ].currShape != null ?
                    cursorSql[ _cursor ].currShape.Uid != shp.Uid : true ;

                if ( reload )
                    cursorSql[ _cursor ].currShape = GetShape( shp.Uid, _cursor ) ;

                value = oGisDb.sqlGetBindedField( _field, reload, _cursor ) ;
                return value ;
            } // getBindedFieldInternal

			///<inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_LayerSqlAbstract"/>
			public override void Build(
				 string _path,
				DRAROVEL_Extent _extent,
				DRAROVEL_ShapeType _type,
				DRAROVEL_DimensionType _dim
			)
			{
				try
				{
					// "Native" selects the SQLite storage layout, and "PersonalGdb" above selects
					// the ADO one; the same strings are passed to PreRecognize so a path is
					// recognised by the layer type that builds it.
					oGisDb.sqlBuild( _path, _extent, _type, "Native", this.Name ) ;
				}
				finally
				{
					base.Build( _path, _extent, _type, _dim ) ;
				}
			}

			///<inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_LayerSqlAbstract"/>
			public override bool PreRecognize(
				string _path ,
				ref string _new_path
			)
			{

				// The third argument differs from the Personal Geodatabase layer, which passes 1;
				// it is handed to the database wrapper's PreRecognize together with the storage
				// kind.
				bool result = oGisDb.PreRecognize( _path, "Native", 3 ) ;
				return result ;
			}

			///<inheritdoc/>
			public override DRAROVEL_Layer.MetaClass GetMetaClass()
			{
				return MetaClass.Instance;
			}
		}
}
