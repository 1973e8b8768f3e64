/*
 * Registers an Informix spatial layer with the layer factory and implements it by forwarding SQL
 * work to a DRAROVEL_DbAdo that each instance creates in its constructor and frees in doDestroy.
 * Reading a geometry takes several round trips: one read for the character count of a row's
 * geometry text, then one per slice of getBufferSize() characters. The joined WKT is then parsed
 * and moved into the cursor's reusable shape object. On the write side, sqlTablePost chooses
 * between insert and update from the modeAppend flag that sqlTableAppend or sqlTableOpenWrite last
 * set. The nested MetaClass singleton lets the factory identify and create this layer type.
 */
namespace LorlaRel.RENNORIX {
	using System;

	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	using ADODB;
	using _Connection = ADODB._Connection;
	
	/// <summary>
	///	Code for self-registering layer module.
	/// </summary>
	public class Unit_GisLayerSqlIfxAdo
	{
         /// <summary>
         /// Register itself to the Layer Factory.
         /// </summary>
        public static void SelfRegisterLayer()
        {
            // Registration hands over the MetaClass singleton rather than a layer instance; its
            // @new builds new instances of this layer.
            __Global.RegisterLayer( "DK-TTKLS",
                                    "SQL Layer Connector",
                                     DRAROVEL_LayerSqlIfxAdo.MetaClass.Instance,
                                     ".ttkls;.ttklayer",
                                     DRAROVEL_RegisteredLayerType.Vector,
                                     DRAROVEL_RegisteredFormatType.Server,
                                     15,
                                     true
                                   ) ;
        }
	}

	/// <summary>
	///	Informix ADO.NET layer.
	/// </summary>
	public class DRAROVEL_LayerSqlIfxAdo : DRAROVEL_LayerSqlIfxAbstract
	{
		/// <summary>
		/// Set true by sqlTableAppend and false by sqlTableOpenWrite; sqlTablePost reads it to
		/// choose between the append and update commands. It starts false, so a post that follows
		/// neither call takes the update path.
		/// </summary>
		internal bool modeAppend ;

		/// <summary>
		/// Assumes oGisDb is a DRAROVEL_DbAdo, which the constructor sets up; any other database object
		/// makes the cast null.
		/// </summary>
		protected internal void fset_SharedConnection( _Connection _obj )
		{
			( oGisDb as DRAROVEL_DbAdo ).SharedConnection = _obj ;
		}

		/// <summary>
		/// Reads through the same cast as the setter, so oGisDb must still be a DRAROVEL_DbAdo.
		/// </summary>
		protected internal _Connection fget_SharedConnection()
		{
			return ( oGisDb as DRAROVEL_DbAdo ).SharedConnection ;
		}

		/// <summary>
		/// Loads the geometry of row _uid into cursorSql[_cursor].currShape in three stages: read
		/// the total WKT length, read the text slice by slice, then parse it and move the result
		/// into the cursor's reusable shape of the matching type. Errors are swallowed, so callers
		/// see a failure only as currShape left unchanged or set to null, never as an exception.
		/// </summary>
		protected internal override void sqlQueryGetGeometry( long           _uid       ,
		                                                      DRAROVEL_ShapeType _shapetype ,
		                                                      int            _cursor
		                                                    )
		{
			string buf = null ;
			int    s    ;
			int    i    ;
			int    part ;
			object v    ;
			object obj  ;

			try
			{
				try
				{
					// With part 0 the geometry column is read as an integer character count. Table
					// slot 2 is opened and closed around every read so the same slot can be reused
					// for the slices.
					sqlTableOpenReadEx( 2, nameTableGeometry, _uid, 0 ) ;
					s = LorlaRel.RTL.__Global.VarToInt32( oGisDb.sqlTableGetField( 2, nameColumnGeometry ) ) ;
					oGisDb.sqlTableClose( 2 ) ;
				}
				catch ( Exception )
				{
					// Any failure counts as length 0, which makes the method return below without
					// touching the cursor.
					s = 0 ;
					oGisDb.sqlTableClose( 2 ) ;
				}

				if ( s == 0 )
					return ;

				// Fills buf with s spaces so that each slice can overwrite its own offset and buf
				// keeps length s throughout.
				for ( i = 0 ; i < s ; i++ )
					LorlaRel.RTL.__Global.Insert( " ", ref buf, i ) ;

				// Number of slices, rounded up. Example: s = 2500 with a buffer size of 1000 gives
				// 2.5, rounded up to 3. The 1.0 keeps the division in floating point so the last
				// partial slice is not lost.
				part = LorlaRel.RTL.__Global.CeilS( 1.0 * s / getBufferSize() ) ;

				for ( i = 1 ; i <= part ; i++ )
				{
					try
					{
						sqlTableOpenReadEx( 2, nameTableGeometry, _uid, i ) ;
						v = oGisDb.sqlTableGetField( 2, nameColumnGeometry ) ;
						if ( !LorlaRel.RTL.__Global.VarIsEmpty( v ) || !LorlaRel.RTL.__Global.VarIsNull( v ) )
							buf = buf.Remove( getBufferSize() * ( i - 1 ), Convert.ToString( v ).Length ).Insert( getBufferSize() * ( i - 1 ), Convert.ToString( v ) ) ;
						oGisDb.sqlTableClose( 2 ) ;
						v = LorlaRel.RTL.__Global.Unassigned() ;
					}
					catch ( Exception )
					{
						oGisDb.sqlTableClose( 2 ) ;
						v   = LorlaRel.RTL.__Global.Unassigned() ;
						// A failed slice empties buf, and later slices cannot refill it: writing
						// at any offset into an empty string throws and lands here again. A partly
						// filled buffer therefore never reaches the parser.
						buf = "" ;
					}
				}

				obj = cursorSql[_cursor].currShape ;
				// Releases the shape left from the previous read before the parse replaces it.
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
				try
				{
					cursorSql[_cursor].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKT( buf, null, null, false, -1, this ) ;
				}
				catch ( Exception )
				{
					// On a parse failure, whatever currShape holds is released before the null
					// check below.
					obj = cursorSql[_cursor].currShape ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
				}

				if ( cursorSql[_cursor].currShape == null )
					return ;

				// Each of the four handled types is copied with Recreate into the cursor's
				// preallocated object of that type, the parsed temporary is released, and
				// currShape then points at the cursor's own object. Any other shape type leaves
				// currShape null.
				switch ( cursorSql[_cursor].currShape.ShapeType )
				{
					case DRAROVEL_ShapeType.Point :
						cursorSql[_cursor].currPoint.Recreate( cursorSql[_cursor].currShape, null,
						                                       false, _uid, this ) ;
						obj = cursorSql[_cursor].currShape ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
						cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
						break ;
					case DRAROVEL_ShapeType.MultiPoint :
						cursorSql[_cursor].currMultipoint.Recreate( cursorSql[_cursor].currShape, null,
						                                            false, _uid, this ) ;
						obj = cursorSql[_cursor].currShape ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
						cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint ;
						break ;
					case DRAROVEL_ShapeType.Arc :
						cursorSql[_cursor].currArc.Recreate( cursorSql[_cursor].currShape, null,
						                                     false, _uid, this ) ;
						obj = cursorSql[_cursor].currShape ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
						cursorSql[_cursor].currShape = cursorSql[_cursor].currArc ;
						break ;
					case DRAROVEL_ShapeType.Polygon :
						cursorSql[_cursor].currPolygon.Recreate( cursorSql[_cursor].currShape, null,
						                                         false, _uid, this ) ;
						obj = cursorSql[_cursor].currShape ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						cursorSql[_cursor].currShape = obj as DRAROVEL_Shape ;
						cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon ;
						break ;
					default :
						cursorSql[_cursor].currShape = null ;
						break ;
				}
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Asks the database once which of the two candidate GEOUID names (index 0 or 1) it uses
		/// and caches that index in fixGEOUID, which every later call on any cursor reuses.
		/// Example: if oGisDb reports 1 on the first call, getCmdGEOUID(1) is returned from then on
		/// without asking again.
		/// </summary>
		protected internal override string sqlQueryNameGEOUID( int _cursor )
		{
			if ( fixGEOUID < 0 )
				fixGEOUID = oGisDb.sqlQueryNameGEOUID( getCmdGEOUID( 0 ),
				                                       getCmdGEOUID( 1 ),
				                                       _cursor
				                                     ) ;
			return getCmdGEOUID( fixGEOUID ) ;
		}

		/// <summary>
		/// Reads the value of the column named by sqlQueryNameGEOUID through the given cursor.
		/// </summary>
		protected internal override object sqlQueryGetGEOUID( int _cursor )
		{
			return oGisDb.sqlQueryGetGEOUID( sqlQueryNameGEOUID( _cursor ),
			                                 _cursor
			                               ) ;
		}

		/// <summary>
		/// Builds the select for one part of row _uid and opens it on table slot _id.
		/// sqlQueryGetGeometry uses part 0 for the length and parts 1 to n for the text slices.
		/// </summary>
		protected internal void sqlTableOpenReadEx( int    _id    ,
		                                            string _table ,
		                                            long   _uid   ,
		                                            int    _part
		                                          )
		{
			string s ;

			s = prepareSelectCommandEx( _table, _uid, _part ) ;
			oGisDb.sqlTableOpenRead( _id, s ) ;
		}

		/// <summary>
		/// Both open calls only set the mode and prepare the slot's parameters for the table. In
		/// this class, only sqlTablePost calls oGisDb.sqlExec.
		/// </summary>
		protected internal override void sqlTableAppend( int _id, string _table )
		{
			modeAppend = true ;
			prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) ) ;
		}

		protected internal override void sqlTableOpenWrite( int    _id     ,
		                                                    string _table  ,
		                                                    string _uidCol ,
		                                                    long   _uidVal
		                                                  )
		{
			modeAppend = false ;
			prepareParamsCommand( _table, oGisDb.sqlGetParams( _id ) ) ;
		}

		/// <summary>
		/// Builds the insert or update against TableGeometry from the parameters of slot _id and
		/// executes it immediately.
		/// </summary>
		protected internal override void sqlTablePost( int _id )
		{
			if ( modeAppend )
				oGisDb.sqlExec( prepareAppendCommandEx( TableGeometry,
				                                        oGisDb.sqlGetParams( _id )
				                                      )
				              ) ;
			else
				oGisDb.sqlExec( prepareUpdateCommandEx( TableGeometry,
				                                        oGisDb.sqlGetParams( _id )
				                                      )
				              ) ;
		}

		/// <summary>
		/// The geometry is stored as SQL text rather than a binary value: the cast template is
		/// formatted with the shape's WKT and the layer's srId. Example: with a template of the
		/// form F('%s',%d), a shape whose WKT is POINT(1 2) and srId 3 give F('POINT(1 2)',3).
		/// </summary>
		protected internal override void sqlTableSetGeometry( int        _id   ,
		                                                      string     _name ,
		                                                      DRAROVEL_Shape _shp
		                                                    )
		{
			oGisDb.sqlTableSetGeometry( _id,
			                            _name,
			                            LorlaRel.RTL.__Global.Format( getCmdGEOMETRY_CAST(), new object[] { _shp.ExportToWKT(), srId } ),
			                            null
			                          ) ;
		}

		protected internal override int bindFieldInternal( string _name, int _cursor )
		{
			return oGisDb.sqlBindField( _name, _cursor ) ;
		}

		/// <summary>
		/// Returns the value of bound field _field for _shape. It returns Unassigned when _shape is
		/// not a DRAROVEL_Shape or has Uid -1.
		/// </summary>
		protected internal override object getBindedFieldInternal( object _shape  ,
		                                                           int    _field  ,
		                                                           int    _cursor
		                                                         )
		{
			DRAROVEL_Shape shape ;
			bool       fetch ;
			object     result = LorlaRel.RTL.__Global.Unassigned() ;

			shape = _shape as DRAROVEL_Shape ;
			if ( shape == null ) return result ;

			if ( shape.Uid == -1 ) return result ;

			if ( shape.IsEditable && macroFetchRecord( shape.Uid, _cursor ) )
			{
				oGisDb.sqlGetBindedField( -1, true, _cursor ) ;
			}

			// A row is loaded only when the cursor holds no shape or a shape with a different Uid,
			// and the same flag tells sqlGetBindedField whether to read fresh data. Example:
			// reading three fields of one shape loads it on the first call and reuses the cursor's
			// row for the other two.
			fetch = ( cursorSql[_cursor].currShape == null ) ||
			        ( cursorSql[_cursor].currShape.Uid != shape.Uid ) ;
			if ( fetch )
				cursorSql[_cursor].currShape = GetShape( shape.Uid, _cursor ) ;
			result = oGisDb.sqlGetBindedField( _field, fetch, _cursor ) ;
			return result ;
		}

		/// <summary>
		/// Frees the ADO database object before the base teardown runs.
		/// </summary>
		protected internal override void doDestroy()
		{
			object obj = oGisDb ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oGisDb = obj as DRAROVEL_DbAbstract ;
			base.doDestroy() ;
		}

		/// <summary>
		/// Each instance owns its own DRAROVEL_DbAdo, and the SharedConnection accessors cast
		/// oGisDb back to that type.
		/// </summary>
		public DRAROVEL_LayerSqlIfxAdo()
		{
			oGisDb = new DRAROVEL_DbAdo() ;
		}

		/// <summary>
		/// base.Build sits in finally, so it runs even when sqlBuild throws; the exception still
		/// propagates afterwards.
		/// </summary>
		public override void Build( string             _path   ,
		                            DRAROVEL_Extent        _extent ,
		                            DRAROVEL_ShapeType     _type   ,
		                            DRAROVEL_DimensionType _dim
		                          )
		{
			try
			{
				oGisDb.sqlBuild( _path, _extent, _type, "IfxSpatialDataBlade", this.Name ) ;
			}
			finally
			{
				base.Build( _path, _extent, _type, _dim ) ;
			}
		}

		/// <summary>
		/// Leaves _new_path unchanged; the result depends only on oGisDb.PreRecognize with the
		/// IfxSpatialDataBlade name.
		/// </summary>
		public override bool PreRecognize( string _path, ref string _new_path )
		{
			return oGisDb.PreRecognize( _path, "IfxSpatialDataBlade", 1 ) ;
		}

		public _Connection SharedConnection
		{
			get { return fget_SharedConnection() ; }
			set { fset_SharedConnection( value ) ; }
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlIfxAdo.MetaClass.Instance ;
		}

		/// <summary>
		/// The static constructor creates Instance once. The protected internal constructor
		/// restricts further instances to this assembly and derived classes.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerSqlIfxAbstract.MetaClass
		{
			public static readonly DRAROVEL_LayerSqlIfxAdo.MetaClass Instance ;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new DRAROVEL_LayerSqlIfxAdo.MetaClass() ;
			}

			public override Type ActualType()
			{
				return typeof( DRAROVEL_LayerSqlIfxAdo ) ;
			}

			/// <summary>
			/// Creates a layer through the public constructor, so it gets a fresh DRAROVEL_DbAdo.
			/// </summary>
			public override object @new()
			{
				return new DRAROVEL_LayerSqlIfxAdo() ;
			}
		}
	}
}
