namespace LorlaRel.RENNORIX {
	using System;
	using System.Drawing;

	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

#if COMPACT_FRAMEWORK
        using ADODB;
#else
        using ADODB;
#endif

	// <summary>
	/// Connector for all databases supporting AnywhereSpatial.
	/// </summary>
	public class DRAROVEL_LayerSqlAnywhereAdo : DRAROVEL_LayerSqlAnywhereAbstract
	{
		//##jp {{				
		/// <summary>
		///   Metaclass for DRAROVEL_LayerSqlAnywhereAdo factory
		/// </summary>
		new public class MetaClass : DRAROVEL_LayerSqlAnywhereAbstract.MetaClass
		{
			protected internal MetaClass() { }

			static MetaClass()
			{
				DRAROVEL_LayerSqlAnywhereAdo.MetaClass.Instance = new DRAROVEL_LayerSqlAnywhereAdo.MetaClass();
			}

			/// <summary>
			///   A DRAROVEL_SqlLayerAnywhereAdo factory.
			/// </summary>
			public override Type ActualType() { return typeof(DRAROVEL_LayerSqlAnywhereAdo); }

			/// <summary>
			///   A Metclass instance.
			/// </summary>
			public readonly static new MetaClass Instance;

			/// <summary>
			///   An object instantiation.
			/// </summary>
			public override object @new() { return new DRAROVEL_LayerSqlAnywhereAdo() ; }
		}
		//##jp }}

		//##jp {{
		protected internal void fset_SharedConnection( ADODB._Connection _obj ){
			(oGisDb as DRAROVEL_DbAdo).SharedConnection = _obj;
		}

		protected internal ADODB._Connection fget_SharedConnection(){
			return (oGisDb as DRAROVEL_DbAdo).SharedConnection ;
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override void sqlQueryGetGeometry(
			long _uid,
			DRAROVEL_ShapeType _shapetype,
			int _cursor
		) {
			DRAROVEL_Shape  shp = null ;
			object      obj ;

			cursorSql[_cursor].currShape = null ;
			object geom_bin = oGisDb.sqlQueryGetGeomVAR(getCmdGEOMETRY(), String.Empty, _cursor, false);
			try
			{
				if (
					!(!LorlaRel.RTL.__Global.VarIsNull(geom_bin) ? LorlaRel.RTL.__Global.VarIsEmpty(geom_bin) : true)
				   )
					shp = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(
						geom_bin, null, null, false, 0, (DRAROVEL_LayerVector)this
					) ;
				else
					shp = null;
			}
			catch (Exception ex)
			{
				obj = shp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				shp = (DRAROVEL_Shape)obj ;
			}
			if ( shp == null )
				return ;

			switch ( shp.ShapeType )
			{
				case DRAROVEL_ShapeType.Point :
					cursorSql[_cursor].currPoint.Recreate(shp, null, true, _uid, (DRAROVEL_LayerVector)this) ;
					obj = shp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					shp = (DRAROVEL_Shape)obj ;
					cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
				break ;
				case DRAROVEL_ShapeType.MultiPoint :
					cursorSql[_cursor].currMultipoint.Recreate(shp, null, true, _uid, (DRAROVEL_LayerVector)this) ;
					obj = shp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					shp = (DRAROVEL_Shape)obj ;
					cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint ;
				break ;
				case DRAROVEL_ShapeType.Arc :
					cursorSql[_cursor].currArc.Recreate(shp, null, true, _uid, (DRAROVEL_LayerVector)this) ;
					obj = shp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					shp = (DRAROVEL_Shape)obj ;
					cursorSql[_cursor].currShape = cursorSql[_cursor].currArc ;
				break ;
				case DRAROVEL_ShapeType.Polygon :
					cursorSql[_cursor].currPolygon.Recreate(shp, null, true, _uid, (DRAROVEL_LayerVector)this) ;
					obj = shp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					shp = (DRAROVEL_Shape)obj ;
					cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon ;
				break ;
				default  :
					cursorSql[_cursor].currShape = null ;
				break ;
			}
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override String sqlQueryNameGEOUID(
			int _cursor
		) {
			if ( fixGEOUID < 0 )
					fixGEOUID = oGisDb.sqlQueryNameGEOUID(
						            getCmdGEOUID(0), getCmdGEOUID(1), _cursor
					            ) ;
			return getCmdGEOUID(fixGEOUID);
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override Object sqlQueryGetGEOUID(
			int _cursor
		) {
			return oGisDb.sqlQueryGetGEOUID(sqlQueryNameGEOUID(_cursor), _cursor);
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override void sqlTableAppend(
			int     _id,
			String  _table
		) {
			oGisDb.sqlTableAppend(_id, prepareSelectCommand(_table, prepareFilterUid(-1))) ;
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override void sqlTableOpenWrite(
			int     _id,
			String  _table,
			String  _uidCol,
			long    _uidVal
		) {
			oGisDb.sqlTableOpenWrite(_id, prepareSelectCommand(_table, prepareFilterUid(_uidVal))) ;
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override void sqlTableSetGeometry(
			int _id,
			String _name,
			DRAROVEL_Shape _shp
		) {
			oGisDb.sqlTableSetGeometry(_id, _name, _shp.ExportToWKT(), null) ;
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override int bindFieldInternal( 
			String _name,
			int    _cursor
		) {
			return oGisDb.sqlBindField(_name, _cursor);
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override Object getBindedFieldInternal(
			Object _shape,
			int    _field,
			int    _cursor
		) {
			Object ret = LorlaRel.RTL.__Global.Unassigned() ;
			DRAROVEL_Shape  shp = _shape as DRAROVEL_Shape;
			if ( shp == null )
				return ret;

			if ( shp.Uid == -1 )
				return ret ;

			if ( shp.IsEditable ) {
				if ( macroFetchRecord( shp.Uid, _cursor ) ) {
					oGisDb.sqlGetBindedField(-1, true, _cursor) ;
				}
			}
			bool reload = cursorSql[_cursor].currShape != null
							? cursorSql[_cursor].currShape.Uid != shp.Uid
							: true ;
			if ( reload )
				cursorSql[_cursor].currShape = GetShape( shp.Uid, _cursor ) ;

			return oGisDb.sqlGetBindedField( _field, reload, _cursor ) ;
		}
		//##jp }}

		//##jp {{
		/// <inheritdoc/>
		protected internal override void doDestroy( ) {
			object obj = oGisDb ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oGisDb = (DRAROVEL_DbAbstract)obj ;
			base.doDestroy ();
		}
		//##jp }}
		//##jp {{ 
		/// <summary>
		///   Default constructor.
		/// </summary>
		public DRAROVEL_LayerSqlAnywhereAdo()
			: base()
		{
			oGisDb = new DRAROVEL_DbAdo() ;
		}
		//##jp }}

		//##jp {{ 
		/// <summary>
		///   build a layer from a given extent and type.
		/// </summary>
		/// <param name="_path">
		///   layer path
		/// </param>
		/// <param name="_extent">
		///   build extent
		/// </param>
		/// <param name="_type">
		///   build type
		/// </param>
		/// <param name="_dim">
		///   build dimension type
		/// </param>
		public override void Build(
							   String            _path,
							   DRAROVEL_Extent   _extent,
							   DRAROVEL_ShapeType    _type,
							   DRAROVEL_DimensionType _dim
						   )
		{
			try
			{
				oGisDb.sqlBuild( _path, _extent, _type, "AnywhereSpatial", Name ) ;
			}
			finally
			{
				base.Build( _path, _extent, _type, _dim );
			}
		}
		//##jp }}

		//##jp {{ 
		/// <inheritdoc/>
		public override bool PreRecognize(
							   String _path,
							   ref String _new_path
						   )
		{
			return oGisDb.PreRecognize(_path, "AnywhereSpatial", 1);
		}
		//##jp }}


		//##jp {{ 
		/// <summary>
		/// INTERNAL USAGE ONLY
		/// </summary>
		public ADODB._Connection SharedConnection
		{
			get { return fget_SharedConnection(); }
			set { fset_SharedConnection(value); }
		}
		//##jp }}

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlAnywhereAdo.MetaClass.Instance;
		}

	}
}
