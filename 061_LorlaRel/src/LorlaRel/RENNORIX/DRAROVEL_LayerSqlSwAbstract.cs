/*
 * Implements a vector layer stored in a database table reached through oGisDb, in two dialects,
 * MsSql and MsJet. macroConnect parses the layer name, loads dialect macros and the numbered
 * command templates from prepareCommandList, and connects; setUp then reads this table's catalog
 * row to learn shape type, extent, owner, geometry column, coordinate system and default style.
 * Reading goes through cursors: cursorFirst picks one of the SELECT templates from extent, filter
 * and relation, cursorNext steps the query, and readShape turns each row into a shape held in that
 * cursor's cursorSql entry. Writing runs between macroUpdateStart and macroUpdateEnd through
 * macroShapeUpdate or macroShapeDelete, while macroTableAlter and macroMasterUpdate keep columns
 * and catalog in step; descendants supply the row-level geometry and table access.
 */
using System;
using System.IO;
using System.Windows ;
using System.Windows.Media ;
using System.Xml.Serialization ;

using LorlaRel.RTL ;
using static LorlaRel.RTL.__Global ;
using static LorlaRel.RENNORIX.__Global ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Abstract SqlServer and Microsoft Jet (TTKLS) vector layer with SpatialWare
	/// access. Should not be created directly, but descend instance should be
	/// created instead.
	/// </summary>
	public abstract class DRAROVEL_LayerSqlSwAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
  #region Sqlc

    /// <summary>
    /// Per-cursor read state indexed by cursor id; cursorOpen grows the array so the returned id is
    /// a valid index, and cursorClose trims unused entries off the end.
    /// </summary>
    protected internal DRAROVEL_LayerSqlSwAbstract.T_cursorSqlSwAbstract[]    cursorSql        ;
    /// <summary>
    /// Name of the uid column, set from command 84 in macroConnect; used in uid filters, deletes,
    /// and as the key column for sqlTableOpenWrite.
    /// </summary>
    protected internal String                                   nameGeometryIndex;
    /// <summary>
    /// Name of the geometry column: command 85 by default, replaced in setUp for the MsSql dialect
    /// by the SPATIALCOLUMN value of the catalog row, which is then also pushed into the dialect
    /// list.
    /// </summary>
    protected internal String                                   nameGeometryBlob ;
    /// <summary>
    /// Owner part of the table name; filled by parseConfigLayerName with dbo as the MsSql default,
    /// reread from the catalog in setUp, and forced to admin for MsJet in macroTableCreate.
    /// </summary>
    protected internal String                                   nameSchema       ;
    /// <summary>
    /// Bare table name without schema, as given in the layer name; used in catalog filters and in
    /// the statements that take no schema prefix.
    /// </summary>
    protected internal String                                   nameGeometryTable;
    /// <summary>
    /// Coordinate system text read from the catalog in setUp and handed to doCoordSys; empty when
    /// the column cannot be read.
    /// </summary>
    protected internal String                                   coordinateSystem ;
    /// <summary>
    /// Comma-separated select list for the MsSql spatial queries; built by prepareColumnsNames and
    /// reused while it is non-empty.
    /// </summary>
    protected internal String                                   columnsNames     ;
    /// <summary>
    /// Suffix for the temporary tables temp&lt;name&gt;#WKB, #SW_GEOMETRY and #ST_SPATIAL;
    /// macroConnect gives it a fresh GUID-based value on every connect.
    /// </summary>
    protected internal String                                   randomName       ;
    protected internal int                                      fixGEOUID        ;
    /// <summary>
    /// True when the GeometryRelationships parameter equals Server in any letter case; supported
    /// DE-9IM relations are then evaluated inside the server query instead of by client candidate
    /// filtering.
    /// </summary>
    protected internal bool                                     isDe9iOnServerSide;
    /// <summary>
    /// Last uid written during an import; macroUpdateStart resets it to -1 so the first import
    /// write in macroShapeUpdate asks macroUidNew, and later rows take lastUid + 1.
    /// </summary>
    protected internal long                                     lastUid;
    /// <summary>
    /// Taken from the SimplifyGeometryCollection parameter with default true; gates
    /// simplifyCollection.
    /// </summary>
    protected internal bool                                     simplifyGeomColl ;
    /// <summary>
    /// Set by macroQueryStructure when the table has an MI_STYLE column; applyShapeStyle reads
    /// per-row styles only when it is true.
    /// </summary>
    protected internal bool                                     hasStyle ;

    /// <summary>
    /// State of one cursor. The curr* shape instances are created by cursorOpen and freed by
    /// cursorClose; currShape points at whatever the current row produced.
    /// </summary>
    public struct T_cursorSqlSwAbstract
    {
      /// <summary>
      /// Marks the slot as taken; cursorClose shrinks the array past trailing slots where this is
      /// false.
      /// </summary>
      public bool         curInUse            ;
      /// <summary>
      /// True right after cursorFirst opens the query, so the first cursorNext reads the row the
      /// query already stands on instead of moving past it.
      /// </summary>
      public bool         isFirst             ;
      /// <summary>
      /// Set by GetShape around its uid-range cursorFirst so the query is ordered by the uid column
      /// rather than by JoinPrimary.
      /// </summary>
      public bool         disableJoinPrimary  ;
      /// <summary>
      /// End flag returned by cursorEof; set when query rows and candidates are both used up, on an
      /// empty extent, on a failed positioning, or on any exception while stepping.
      /// </summary>
      public bool         isEof               ;
      /// <summary>
      /// True when the filter names GIS_ pseudo-columns or contains db., which the server query
      /// cannot evaluate; the filter is then left out of the SQL and each shape is checked with
      /// isInScope.
      /// </summary>
      public bool         fullSearch          ;
      public DRAROVEL_Shape       currShape           ;
      public DRAROVEL_ShapePoint     currPoint           ;
      public DRAROVEL_ShapeArc       currArc             ;
      public DRAROVEL_ShapePolygon   currPolygon         ;
      public DRAROVEL_ShapeMultiPoint  currMultipoint      ;
      public DRAROVEL_ShapeComplex   currComplex           ;
    }
    #endregion

		/// <summary>
		/// MetaClass for DRAROVEL_LayerSqlSwAbstract class instances.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
		{
			/// <summary>
			/// Instance of the DRAROVEL_LayerSqlSwAbstract meta class.
			/// </summary>
			public static readonly new DRAROVEL_LayerSqlSwAbstract.MetaClass
				Instance = new DRAROVEL_LayerSqlSwAbstract.MetaClass();

			/// <inheritdoc/>
			protected internal MetaClass() : base() { }

			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerSqlSwAbstract );
			}

			/// <inheritdoc/>
			public override object @new()
			{
				// The class is abstract, so its meta class throws instead of creating an instance.
				throw new Exception( "abstract method" ) ;
			}
		}

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlSwAbstract.MetaClass.Instance ;
		}

		/// <summary>
		/// Create an instance.
		/// </summary>
		public DRAROVEL_LayerSqlSwAbstract() : base()
		{
			// Adds the Persistent and Exportable sub-type bits to whatever the base constructor
			// set, keeping its other bits.
			FSubType = FSubType | (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Exportable ;
		}

		/// <summary>
		/// Read geometry of the current row.
		/// </summary>
		protected internal abstract void sqlQueryGetGeometry( long _uid, DRAROVEL_ShapeType _shapetype, int _cursor ) ;

		/// <summary>
		/// Name of the uid column of the current query.
		/// </summary>
		protected internal abstract string sqlQueryNameGEOUID( int _cursor ) ;

		/// <summary>
		/// Uid value of the current row.
		/// </summary>
		protected internal abstract object sqlQueryGetGEOUID( int _cursor ) ;

		/// <summary>
		/// Append a new row to the table.
		/// </summary>
		protected internal abstract void sqlTableAppend( int _id, string _table ) ;

		/// <summary>
		/// Open a row of the table for writing.
		/// </summary>
		protected internal abstract void sqlTableOpenWrite( int _id, string _table, string _uidCol, long _uidVal ) ;

		/// <summary>
		/// Write geometry to the table.
		/// </summary>
		protected internal abstract void sqlTableSetGeometry( int _id, string _name, DRAROVEL_Shape _shp ) ;

    #region Sqlc
    /// <summary>
    /// Parses a bound stored as text in the catalog and shifts it by Power(1d, -decimals):
    /// direction 1 adds the step for a maximum, -1 subtracts it for a minimum, and any other
    /// direction returns the parsed value unchanged. setUp uses it to widen the stored extent
    /// outward.
    /// </summary>
    internal static double adjustBound( String _value, int _direction )
    {

      // decimals is the string length minus the position Pos reports for the dot; a null value
      // counts as length 0.
      int decimals = ( _value == null ? 0 : _value.Length ) - Pos( new string ( '.', 1 ), _value ) ;
      double res ;
      if( _direction == 1 )
      {
        res = ( ( (double)StrToFloat( _value ) ) + ( Power( 1d, - decimals ) ) ) ;
      }
      else if( _direction == -1 )
      {
        // Only the minimum branch converts through the invariant culture before subtracting; the
        // other branches cast the parsed value directly.
        res = ((((Convert.ToDouble( StrToFloat( _value ),System.Globalization.CultureInfo.InvariantCulture  ) )) - ( Power( 1d, - decimals ) ) ) ) ;
      }
      else
      {
        res = ( ( (double)StrToFloat( _value ) ) ) ;
      }

      return  res ;
    }

    /// <summary>
    /// Catalog table name, from command 79 with its owner prefix for MsSql or command 78 for MsJet;
    /// every catalog read and write goes through it.
    /// </summary>
    protected internal string tableMaster
    {get{return fget_TableMaster() ;}}
    protected internal string fget_TableMaster(){DRAROVEL_LayerSqlSwAbstract t=this;return t.getCmd( t.oGisDb.IsMsSql ? 79 : 78 ) ;}
    /// <summary>
    /// Full table name: schema.table for MsSql when a schema is known, otherwise the bare name.
    /// Schema gis and table ROADS give gis.ROADS.
    /// </summary>
    protected internal override string fget_Table(){DRAROVEL_LayerSqlSwAbstract t=this;return ( t.oGisDb.IsMsSql && ( !IsStringEmpty( nameSchema ) ) ) ? nameSchema + "." + nameGeometryTable : nameGeometryTable ;}
    protected internal string filter
        {get{return fget_Filter() ;}}
    /// <summary>
    /// WHERE clause selecting this layer's catalog row: MsSql matches table and owner through
    /// command 66, MsJet matches only the table name through command 65.
    /// </summary>
    protected internal string fget_Filter(){DRAROVEL_LayerSqlSwAbstract t=this;return ( t.oGisDb.IsMsSql ) ? (Format( t.getCmd(66), nameGeometryTable, nameSchema )) : (Format( t.getCmd(65), nameGeometryTable )) ;}

    /// <summary>
    /// Doubles every single quote so the text can sit inside the quoted statement passed to
    /// sp_spatial_query; a'b becomes a''b. Walking backwards means inserted quotes are never
    /// revisited, and null comes back as null because the loop does not run.
    /// </summary>
    internal String quoteSqlString( String _text )
    {
      String res = _text ;
      for ( int i = ( res == null ? 0 : res.Length ) - 1 ; i >= 0 ; i-- )
      {
        if( res[i] == '\'' )
          res=res.Insert(i, new string('\'',1)) ;
      }

      return res ;
    }

    /// <summary>
    /// Lists the DE-9IM patterns, uppercased by the callers, for which cursorFirst may push the
    /// relation into the server query; empty or null input returns false.
    /// </summary>
    internal bool isRelationSupported( String _de9im )
    {
      bool res = false;

      if( IsStringEmpty( _de9im ) )
        return res ;

      res =  _de9im == "T*F**FFF"
        || _de9im == "FF*FF"
        || _de9im == new string ( 'T', 1 )
        || _de9im == "*T"
        || _de9im == "***T"
        || _de9im == "****T"
        || _de9im == "F**T"
        || _de9im == "F***T"
        || _de9im == "T*T"
        || _de9im == new string ( '0', 1 )
        || _de9im == "T*F**F"
        || _de9im == "T*****FF"
        || _de9im == "T*T***T"
        || _de9im == "1*T***T"
      ;
      return res ;
    }

    /// <summary>
    /// Maps a DE-9IM pattern to the server predicate written before
    /// (&lt;geometry&gt;,ST_Spatial('...')) in commands 22, 25, 28 and 31; patterns not listed
    /// return an empty string.
    /// </summary>
    internal String relationFunction( String _de9im )
    {
      String res = "" ;

      if( IsStringEmpty( _de9im ) )
        return res ;

           if( _de9im == "T*F**FFF" ) res = "ST_Equals" ;
      else if( _de9im == "FF*FF" ) res = "ST_Outside" ;
      else if( _de9im == new string ( 'T', 1 ) ) res = "ST_Overlaps" ;
      else if( _de9im == "***T" ) res = "ST_Overlaps" ;
      else if( _de9im == "****T" ) res = "ST_Overlaps" ;
      else if( _de9im == "F**T" ) res = "ST_Adjacent_To" ;
      else if( _de9im == "F***T" ) res = "ST_Adjacent_To" ;
      else if( _de9im == "T*T" ) res = "ST_Overlaps" ;
      else if( _de9im == new string ( '0', 1 ) ) res = "ST_Overlaps" ;
      else if( _de9im == "T*F**F" ) res = "ST_Within" ;
      else if( _de9im == "T*****FF" ) res = "ST_Contains" ;
      else if( _de9im == "T*T***T" ) res = "ST_Overlaps" ;
      else if( _de9im == "1*T***T" ) res = "ST_Overlaps" ;
      else  res = "" ;

      return res ;
    }

    /// <summary>
    /// Converts a shape into the server's text geometry so it can be embedded in ST_Spatial('...')
    /// in the relation queries. Hex WKB goes into temp&lt;name&gt;#WKB, command 48 turns it into
    /// text in temp&lt;name&gt;#ST_SPATIAL, and that row is read back. Both temp tables are dropped
    /// before and after, ignoring errors because they may not exist; null is returned when no row
    /// comes back.
    /// </summary>
    internal String exportShapeToSpatial( DRAROVEL_Shape _shape, int _cursor )
    {
      String res=null ;

      DRAROVEL_LayerSqlSwAbstract t=this;
      try
      {
        oGisDb.sqlExec( Format( t.getCmd( 10 ), randomName ) ) ;
      }catch( Exception /*e*/ )
      {}

      try
      {
        oGisDb.sqlExec( Format( t.getCmd( 12 ),  randomName ) ) ;
      }catch( Exception /*e*/ )
      {}

      try
      {
        // Command 46 casts the hex WKB into a blob column of a new temp table; command 48 then
        // converts that blob into the server's string form.
        oGisDb.sqlExec( Format( t.getCmd( 46 ),  DRAROVEL_GeometryFactory.GisExportWKB2Hex( _shape ), randomName ) );
        oGisDb.sqlExec( Format( t.getCmd( 48 ),  randomName, randomName ) );

        // cursorFirst evaluates this method as an argument of its own sqlQueryOpen on the same
        // cursor, so this temp query is opened and read before the main query is opened.
        oGisDb.sqlQueryOpen( Format( t.getCmd( 45 ),  randomName, "ST_Spatial" ), _cursor ) ;
        if( !oGisDb.sqlQueryEof(_cursor) )
        {
          res = VarToString( oGisDb.sqlQueryGetField( t.getCmdGEOMETRY( 0 ), _cursor ) ) ;
          oGisDb.sqlQueryClose(_cursor);
        }
      }
      finally{

        try
        {
          oGisDb.sqlExec( Format( t.getCmd( 10 ), randomName ) ) ;
        }catch( Exception /*e*/ )
        {}

        try
        {
          oGisDb.sqlExec( Format( t.getCmd( 12 ), randomName ) ) ;
        }catch( Exception /*e*/ )
        {}

      }

      return res ;
    }

    #endregion

		/// <summary>
		/// Read shape from the current row of the query.
		/// </summary>
		/// <param name="_cursor">cursor id</param>
		protected internal void readShape( int _cursor )
		{
			// Builds currShape for the current row. MsJet rows hold only an X/Y pair, so a point
			// is made from those columns; other dialects delegate to the descendant's
			// sqlQueryGetGeometry. Style is applied afterwards and the result is passed through
			// getEdited.
			DRAROVEL_LayerSqlSwAbstract t=this;
			// The uid is read before the geometry so the MsJet point can be created with it and
			// the descendant receives it.
			int uid = VarToInt32( sqlQueryGetGEOUID( _cursor ) ) ;
			DRAROVEL_ShapeType shapeType = DRAROVEL_ShapeType.Unknown ;

			if( oGisDb.IsMsJet )
			{
				DRAROVEL_Point ptg = new DRAROVEL_Point() ;
				ptg.X = VarToDouble( oGisDb.sqlQueryGetXMIN( t.getCmdXMIN(), _cursor ) ) ;
				ptg.Y = VarToDouble( oGisDb.sqlQueryGetYMIN( t.getCmdYMIN(), _cursor ) ) ;

				// The point instance created by cursorOpen or by the previous row is freed and a
				// new one is created with this row's uid and the layer as owner.
				FreeObject( ref cursorSql[_cursor].currPoint );
				cursorSql[_cursor].currPoint = null ;
				cursorSql[_cursor].currPoint = new DRAROVEL_ShapePoint( null, null, false, uid, this ) ;
				// The point is locked internally while its single part and vertex are added, then
				// unlocked.
				cursorSql[_cursor].currPoint.Lock( DRAROVEL_Lock.Internal ) ;
				cursorSql[_cursor].currPoint.Reset() ;
				cursorSql[_cursor].currPoint.AddPart() ;
				cursorSql[_cursor].currPoint.AddPoint( ptg ) ;
				cursorSql[_cursor].currPoint.Unlock() ;
				cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint ;
			}
			else
			{
				sqlQueryGetGeometry( uid, shapeType, _cursor ) ;
			}

			// Style errors are swallowed so a malformed MI_STYLE value does not stop reading.
			try
			{
				t.applyShapeStyle( _cursor ) ;
			}
			catch( Exception /*e*/ )
			{}

			cursorSql[_cursor].currShape = t.getEdited( cursorSql[_cursor].currShape ) ;
		}

		/// <inheritdoc/>
		protected internal override void prepareCommandList()
		{
			// Fills command slots 0 to 99, which the rest of the class reads by number, so indices
			// must not shift. Templates use %s and %d for Format and <#NAME#> macros resolved
			// through the dialect list; the order of assignment is irrelevant because each slot is
			// written by index.
			DRAROVEL_LayerSqlSwAbstract t=this;
			t.initializeCommandList( 99 ) ;

			FSQLCommands[0] = "CREATE TABLE [MAPINFO_MAPCATALOG] ([SPATIALTYPE] <#DOUBLE#> NULL, [<#TABLENAME#>] <#VARCHAR#>(32) NOT NULL, [<#OWNERNAME#>] <#VARCHAR#>(32) NOT NULL, [SPATIALCOLUMN] <#VARCHAR#>(32) NULL, [DB_X_LL] <#DOUBLE#> NULL, [DB_Y_LL] <#DOUBLE#> NULL, [DB_X_UR] <#DOUBLE#> NULL, [DB_Y_UR] <#DOUBLE#> NULL, [COORDINATESYSTEM] <#VARCHAR#>(254) NULL, [SYMBOL] <#VARCHAR#>(254) NULL, [XCOLUMNNAME] <#VARCHAR#>(32) NULL, [YCOLUMNNAME] <#VARCHAR#>(32) NULL, [RENDITIONTYPE] <#INTEGER#> NULL, [RENDITIONCOLUMN] <#VARCHAR#>(32) NULL, [RENDITIONTABLE] <#VARCHAR#>(32) NULL, [NUMBER_ROWS] <#INTEGER#> NULL)" ;
			FSQLCommands[1] = "CREATE UNIQUE INDEX MAPCATALOG_IDX ON [MAPINFO_MAPCATALOG] ([<#TABLENAME#>],[<#OWNERNAME#>])" ;
			// MsSql table: counter uid column plus geometry column; commands 3 and 4 then register
			// that column and build its spatial index through server procedures.
			FSQLCommands[2] = "CREATE TABLE %s ( [<#SW_MEMBER#>] <#COUNTER#> NOT NULL, [<#SW_GEOMETRY#>] <#ST_SPATIAL#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#SW_MEMBER#>]) )" ;
			FSQLCommands[3] = "sp_sw_spatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'" ;
			FSQLCommands[4] = "sp_sw_create_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'" ;
			// MsJet table: record-number uid plus X and Y double columns, indexed by commands 96
			// and 97; shapes are stored as a coordinate pair.
			FSQLCommands[5] = "CREATE TABLE %s ( [<#MI_SQL_REC_NUM#>] <#COUNTER#> NOT NULL, [<#MI_SQL_X#>] <#DOUBLE#> NULL, [<#MI_SQL_Y#>] <#DOUBLE#> NULL, CONSTRAINT PK_%s PRIMARY KEY ([<#MI_SQL_REC_NUM#>]) )" ;
			FSQLCommands[6] = "CREATE TABLE %s ( [<#GDO_ID#>] <#INTEGER#> )" ;
			FSQLCommands[7] = "sp_sw_drop_rtree '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'" ;
			FSQLCommands[8] = "sp_sw_despatialize_column '%s','%s','<#SW_GEOMETRY#>','<#SW_MEMBER#>'" ;
			FSQLCommands[9] = "DROP TABLE <#IF_EXISTS#> %s" ;
			// Temp tables named after randomName: 10 and 12 are dropped around
			// exportShapeToSpatial, 10 and 11 around the geometry write in macroShapeUpdate.
			FSQLCommands[10] = "DROP TABLE temp%s#WKB" ;
			FSQLCommands[11] = "DROP TABLE temp%s#SW_GEOMETRY" ;
			FSQLCommands[12] = "DROP TABLE temp%s#ST_SPATIAL" ;
			FSQLCommands[13] = "SELECT [<#TABLENAME#>],[<#SPATIALTYPE#>] FROM %s" ;
			FSQLCommands[14] = "SELECT * FROM %s WHERE %s" ;
			FSQLCommands[15] = "SELECT <#MAX#>([<#SW_MEMBER#>]) <#AS#> <#LASTUID#> FROM %s" ;
			FSQLCommands[16] = "SELECT [<#SPATIALCOLUMN#>], [<#COORDINATESYSTEM#>] FROM %s WHERE %s" ;
			FSQLCommands[17] = "SELECT [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>] FROM %s WHERE %s" ;
			FSQLCommands[18] = "SELECT * FROM %s" ;
			FSQLCommands[19] = "SELECT * FROM %s WHERE %s" ;
			FSQLCommands[20] = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)" ;
			// Queries 21 to 32 are chosen in cursorFirst. Those wrapped in sp_spatial_query are
			// single-quoted strings, so embedded literals use doubled quotes as in
			// ST_Spatial(''%s'') and filters pass through quoteSqlString. Box and relation queries
			// pass TRUE as the last argument, 27 and 30 pass FALSE.
			FSQLCommands[21] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE" ;
			FSQLCommands[22] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE" ;
			// MsJet box query compares the X/Y columns directly; its arguments come as XMin, XMax,
			// YMin, YMax, whereas the MsSql box order is XMin, YMin, XMax, YMax.
			FSQLCommands[23] = "SELECT * FROM %s <#GEO#> WHERE <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s" ;
			FSQLCommands[24] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) ORDER BY %s',TRUE" ;
			FSQLCommands[25] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND ST_Overlaps(<#SW_GEOMETRY#>,HG_Box(%s,%s,%s,%s)) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE" ;
			FSQLCommands[26] = "SELECT * FROM %s <#GEO#> WHERE (%s) AND  <#GEO#>.[<#MI_SQL_X#>]>=%s AND <#GEO#>.[<#MI_SQL_X#>]<=%s AND <#GEO#>.[<#MI_SQL_Y#>]>=%s AND <#GEO#>.[<#MI_SQL_Y#>]<=%s ORDER BY %s" ;
			FSQLCommands[27] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> ORDER BY %s',FALSE" ;
			FSQLCommands[28] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE" ;
			FSQLCommands[29] = "SELECT * FROM %s <#GEO#> ORDER BY %s" ;
			FSQLCommands[30] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) ORDER BY %s',FALSE" ;
			FSQLCommands[31] = "sp_spatial_query 'SELECT %s, HG_AsBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> FROM %s <#GEO#> WHERE (%s) AND %s(<#SW_GEOMETRY#>,ST_Spatial(''%s'')) ORDER BY %s',TRUE" ;
			FSQLCommands[32] = "SELECT * FROM %s <#GEO#> WHERE (%s) ORDER BY %s" ;
			// Command 33 deletes one uid; command 34 deletes by any WHERE clause, such as the
			// catalog filter.
			FSQLCommands[33] = "DELETE FROM %s WHERE %s=%d" ;
			FSQLCommands[34] = "DELETE FROM %s WHERE %s" ;
			FSQLCommands[35] = "UPDATE %s SET [<#SPATIALTYPE#>]='%s', [<#DB_X_LL#>]=%s,[<#DB_Y_LL#>]=%s, [<#DB_X_UR#>]=%s,[<#DB_Y_UR#>]=%s WHERE %s" ;
			FSQLCommands[36] = "UPDATE STATISTICS [%s]" ;
			FSQLCommands[37] = "<#SW_MEMBER#>=:<#SW_MEMBER#>,<#SW_GEOMETRY#>=:<#SW_GEOMETRY#>" ;
			FSQLCommands[38] = "<#MI_SQL_REC_NUM#>=:<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>=:<#MI_SQL_X#>,<#MI_SQL_Y#>=:<#MI_SQL_Y#>" ;
			FSQLCommands[39] = "<#SW_MEMBER#>,<#SW_GEOMETRY#>" ;
			FSQLCommands[40] = ":<#SW_MEMBER#>,:<#SW_GEOMETRY#>" ;
			FSQLCommands[41] = "<#MI_SQL_REC_NUM#>,<#MI_SQL_X#>,<#MI_SQL_Y#>" ;
			FSQLCommands[42] = ":<#MI_SQL_REC_NUM#>,:<#MI_SQL_X#>,:<#MI_SQL_Y#>" ;
			FSQLCommands[43] = "UPDATE %s SET %s WHERE %s=:%s" ;
			FSQLCommands[44] = "returning <#SW_GEOMETRY#> into :<#SW_GEOMETRY#>" ;
			FSQLCommands[45] = "SELECT * FROM temp%s#%s" ;
			FSQLCommands[46] = "SELECT CAST(0x%s AS <#BLOB#>) AS <#SW_GEOMETRY#> INTO temp%s#WKB" ;
			FSQLCommands[47] = "sp_spatial_query 'SELECT HG_GeometryFromBinary(<#SW_GEOMETRY#>) AS <#SW_GEOMETRY#> INTO temp%s#SW_GEOMETRY FROM temp%s#WKB'" ;
			FSQLCommands[48] = "sp_spatial_query 'SELECT HG_GetString(HG_GeometryFromBinary(<#SW_GEOMETRY#>)) AS <#SW_GEOMETRY#> INTO temp%s#ST_SPATIAL FROM temp%s#WKB'" ;
			FSQLCommands[49] = "UPDATE %s SET <#SW_GEOMETRY#>=(SELECT <#SW_GEOMETRY#> FROM temp%s#SW_GEOMETRY) WHERE <#SW_MEMBER#>=%d" ;
			FSQLCommands[50] = "INSERT INTO %s ([<#SPATIALTYPE#>],[<#TABLENAME#>], [<#OWNERNAME#>],[<#SPATIALCOLUMN#>], [<#DB_X_LL#>],[<#DB_Y_LL#>],[<#DB_X_UR#>],[<#DB_Y_UR#>], [<#COORDINATESYSTEM#>],[<#SYMBOL#>], [<#XCOLUMNNAME#>],[<#YCOLUMNNAME#>]) VALUES(%s,'%s','%s','%s', %s,%s,%s,%s,'','','%s','%s')" ;
			// Inserts an explicit uid into the identity column by switching IDENTITY_INSERT on and
			// off around a single-row insert; used by MsSql imports.
			FSQLCommands[51] = "SET IDENTITY_INSERT %s ON INSERT INTO %s ( <#SW_MEMBER#> ) VALUES ( %d ) SET IDENTITY_INSERT %s OFF" ;
			// Reads the identity generated by the last insert, used when the server assigns the
			// uid.
			FSQLCommands[52] = "SELECT @@IDENTITY AS '<#SW_MEMBER#>'" ;
			FSQLCommands[53] = "INSERT INTO %s ( %s ) VALUES ( %s )" ;
			FSQLCommands[54] = "INSERT INTO %s VALUES ( %s )" ;
			FSQLCommands[55] = "ALTER TABLE %s <#DROP COLUMN#> [%s]" ;
			FSQLCommands[56] = "ALTER TABLE %s ADD [%s] <#VARCHAR#>(%d)" ;
			FSQLCommands[57] = "ALTER TABLE %s <#ALTER#> [%s] <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;
			FSQLCommands[58] = "ALTER TABLE %s ADD [%s] <#DATE#>" ;
			FSQLCommands[59] = "ALTER TABLE %s ADD [%s] <#BIT#>" ;
			FSQLCommands[60] = "ALTER TABLE %s ADD [%s] <#INTEGER#>" ;
			FSQLCommands[61] = "ALTER TABLE %s ADD %s <#BIGINT#>" ;
			FSQLCommands[62] = "ALTER TABLE %s ADD [%s] <#DOUBLE#>" ;
			FSQLCommands[63] = "%s=%d" ;
			// Range filter used by GetShape; for uid 500 it becomes (GIS_UID>=500) and
			// (GIS_UID<=600).
			FSQLCommands[64] = "(%s>=%d) and (%s<=%d)" ;
			FSQLCommands[65] = "<#TABLENAME#>='%s'" ;
			FSQLCommands[66] = "<#TABLENAME#>='%s' AND <#OWNERNAME#>='%s'" ;
			// Maximum column name length; callers parse it with StrToInt and fall back to 16 when
			// it does not parse.
			FSQLCommands[67] = "<#MAX_NAMELENGTH#>" ;
			FSQLCommands[68] = "<#LLX#>" ;
			FSQLCommands[69] = "<#LLY#>" ;
			FSQLCommands[70] = "<#URX#>" ;
			FSQLCommands[71] = "<#URY#>" ;
			FSQLCommands[72] = "<#DB_X_LL#>" ;
			FSQLCommands[73] = "<#DB_Y_LL#>" ;
			FSQLCommands[74] = "<#DB_X_UR#>" ;
			FSQLCommands[75] = "<#DB_Y_UR#>" ;
			FSQLCommands[76] = "<#SHAPETYPE#>" ;
			FSQLCommands[77] = "<#SPATIALTYPE#>" ;
			FSQLCommands[83] = "<#LASTUID#>" ;
			FSQLCommands[84] = "<#SW_MEMBER#>" ;
			FSQLCommands[85] = "<#SW_GEOMETRY#>" ;
			FSQLCommands[86] = "<#MI_SQL_MICODE#>" ;
			FSQLCommands[87] = "<#MI_SQL_X#>" ;
			FSQLCommands[88] = "<#MI_SQL_Y#>" ;
			FSQLCommands[89] = "<#MI_SQL_REC_NUM#>" ;
			FSQLCommands[90] = "<#COORDINATESYSTEM#>" ;
			FSQLCommands[91] = "<#ST_SPATIAL#>" ;
			FSQLCommands[92] = "<#NO_COLUMN#>" ;
			FSQLCommands[93] = "<#GEO#>" ;
			FSQLCommands[78] = "[<#MAPINFO_MAPCATALOG#>]" ;
			FSQLCommands[79] = "[<#MAPINFO#>].[<#MAPINFO_MAPCATALOG#>]" ;
			FSQLCommands[80] = "<#SPATIALCOLUMN#>" ;
			FSQLCommands[81] = "<#TABLENAME#>" ;
			FSQLCommands[82] = "<#OWNERNAME#>" ;
			FSQLCommands[94] = "CREATE UNIQUE INDEX [<#IDX_#><#UID_#>%s] ON %s ([<#GEO_GID#>])" ;
			FSQLCommands[95] = "CREATE UNIQUE INDEX [<#IDX_#><#UIDEXT_#>%s] ON %s ([<#GEO_GID#>],[<#GEOMETRY#>_XHI],[<#GEOMETRY#>_XLO],[<#GEOMETRY#>_YHI],[<#GEOMETRY#>_YLO])" ;
			FSQLCommands[96] = "CREATE INDEX [%s_SIX] ON %s ([<#MI_SQL_X#>])" ;
			FSQLCommands[97] = "CREATE INDEX [%s_SIY] ON %s ([<#MI_SQL_Y#>])" ;
			// Internal column lists for MsSql (98) and MsJet (99), one name per line;
			// macroQueryStructure marks these columns as file-format and prepareColumnsNames
			// leaves them out.
			FSQLCommands[98] = "<#SW_MEMBER#>\r\n<#SW_GEOMETRY#>" ;
			FSQLCommands[99] = "<#MI_SQL_REC_NUM#>\r\n<#MI_SQL_X#>\r\n<#MI_SQL_Y#>" ;

			t.finalizeCommandList() ;
		}

		/// <inheritdoc/>
		protected internal override void prepareParametersExList()
		{
			// Adds the two extra connection parameters that macroConnect reads back.
			DRAROVEL_LayerSqlSwAbstract t=this;
			base.prepareParametersExList() ;
			t.SQLParametersEx.Add( "SimplifyGeometryCollection" ) ;
			t.SQLParametersEx.Add( "GeometryRelationships" ) ;
		}

		/// <summary>
		/// Expand dialect macros of the command.
		/// </summary>
		/// <param name="_sqlCmd">command text</param>
		/// <returns>prepared command</returns>
		protected internal string prepareCommand( string _sqlCmd )
		{
			// Expands <#NAME#> macros in the command with FSQLDialectList; GetAvailableLayers uses
			// it on the catalog query.
			return TemplateProducer( _sqlCmd, FSQLDialectList, null, false ) ;
		}

		/// <summary>
		/// Get name of the uid column.
		/// </summary>
		/// <param name="_id">0 - plain name, 1 - name with table alias</param>
		protected internal string getCmdGEOUID( int _id )
		{
			// Returns the uid column name alone for 0 or prefixed by the <#GEO#> alias for 1, the
			// form used inside the aliased queries; any other id returns null.
			DRAROVEL_LayerSqlSwAbstract t=this;
			string res = null ;
			if( _id == 0 )
				res = t.getCmd( 84 ) ;
			else if( _id == 1 )
				res = t.getCmd( 93 ) + "." + t.getCmd( 84 ) ;
			return res ;
		}

		/// <summary>
		/// Get name of the shape type column.
		/// </summary>
		protected internal string getCmdSHAPETYPE()
		{
			DRAROVEL_LayerSqlSwAbstract t=this;
			return t.getCmd( 77 ) ;
		}

		/// <summary>
		/// Get name of the x column.
		/// </summary>
		protected internal string getCmdXMIN()
		{
			// MsJet returns the stored X column, which readShape reads as the point's X; other
			// dialects return command 68.
			DRAROVEL_LayerSqlSwAbstract t=this;
			if( oGisDb.IsMsJet )
				return t.getCmd( 87 ) ;
			else
				return t.getCmd( 68 ) ;
		}

		/// <summary>
		/// Get name of the y column.
		/// </summary>
		protected internal string getCmdYMIN()
		{
			// MsJet returns the stored Y column, which readShape reads as the point's Y; other
			// dialects return command 70.
			DRAROVEL_LayerSqlSwAbstract t=this;
			if( oGisDb.IsMsJet )
				return t.getCmd( 88 ) ;
			else
				return t.getCmd( 70 ) ;
		}

		/// <summary>
		/// Get name of the geometry column.
		/// </summary>
		/// <param name="_id">0 - plain name, 1 - name with table alias</param>
		protected internal string getCmdGEOMETRY( int _id )
		{
			// Same scheme as getCmdGEOUID for the geometry column; the temp-table reads use the
			// plain form 0.
			DRAROVEL_LayerSqlSwAbstract t=this;
			string res = null ;
			if( _id == 0 )
				res = t.getCmd( 85 ) ;
			else if( _id == 1 )
				res = t.getCmd( 93 ) + "." + t.getCmd( 85 ) ;
			return res ;
		}

		/// <summary>
		/// Prepare INSERT command for the table.
		/// </summary>
		/// <param name="_table">table name</param>
		protected internal string prepareAppendCommand( string _table )
		{
			// Builds a parameterized INSERT: the dialect's fixed internal columns, then every
			// field with flag bit 1 set, each as a :name placeholder. For MsSql with fields NAME
			// and POP it yields INSERT INTO t (<uid>,<geometry>,NAME,POP) VALUES
			// (:<uid>,:<geometry>,:NAME,:POP).
			DRAROVEL_LayerSqlSwAbstract t=this;
			string fields ;
			string values ;

			if( oGisDb.IsMsSql )
			{
				fields = t.getCmd( 39 ) ;
				values = t.getCmd( 40 ) ;
			}
			else
			{
				fields = t.getCmd( 41 ) ;
				values = t.getCmd( 42 ) ;
			}

			for( int i = 0 ; i < t.Fields.Count ; i++ )
			{
				// Flag bit 1 selects the fields that get written; the command builders and
				// macroShapeUpdate all skip fields without it.
				if( ( FieldInfo( i ).Flags & 1 ) == 0 )
					continue ;

				if( !IsStringEmpty( fields ) )
					fields += "," ;
				fields += FieldInfo( i ).ExportName ;

				if( !IsStringEmpty( values ) )
					values += "," ;
				values = values + ":" + FieldInfo( i ).ExportName ;
			}

			return Format( t.getCmd( 53 ), _table, fields, values ) ;
		}

		/// <summary>
		/// Prepare UPDATE command for the table.
		/// </summary>
		/// <param name="_table">table name</param>
		/// <param name="_column">key column</param>
		protected internal string prepareUpdateCommand( string _table, string _column )
		{
			// Builds UPDATE t SET a=:a,... WHERE key=:key from the dialect's fixed column pairs
			// plus each flagged field; the key column name is passed twice, once as column and
			// once as parameter name.
			DRAROVEL_LayerSqlSwAbstract t=this;
			string values ;

			if( oGisDb.IsMsSql )
				values = t.getCmd( 37 ) ;
			else
				values = t.getCmd( 38 ) ;

			for( int i = 0 ; i < t.Fields.Count ; i++ )
			{
				if( ( FieldInfo( i ).Flags & 1 ) == 0 )
					continue ;

				if( !IsStringEmpty( values ) )
					values += "," ;
				values = values + FieldInfo( i ).ExportName + "=:" + FieldInfo( i ).ExportName ;
			}

			return Format( t.getCmd( 43 ), _table, values, _column, _column ) ;
		}

		/// <summary>
		/// Prepare SELECT command for the table.
		/// </summary>
		/// <param name="_table">table name</param>
		/// <param name="_filter">filter or empty</param>
		protected internal string prepareSelectCommand( string _table, string _filter )
		{
			// With an empty filter the SELECT has no WHERE; otherwise the filter text is inserted
			// verbatim.
			DRAROVEL_LayerSqlSwAbstract t=this;
			if( !IsStringEmpty( _filter ) )
				return Format( t.getCmd( 19 ), _table, _filter ) ;
			else
				return Format( t.getCmd( 18 ), _table ) ;
		}

		/// <summary>
		/// Prepare filter selecting a single uid.
		/// </summary>
		/// <param name="_uid">uid</param>
		protected internal string prepareFilterUid( long _uid )
		{
			// For uid 42 this yields <uid column>=42.
			DRAROVEL_LayerSqlSwAbstract t=this;
			return Format( t.getCmd( 63 ), nameGeometryIndex, _uid ) ;
		}

		/// <summary>
		/// Prepare list of attribute columns used in queries.
		/// </summary>
		protected internal string prepareColumnsNames()
		{
			// Builds the MsSql select list once and caches it in columnsNames: every field whose
			// name is not an internal column of command 98 or 99, then the uid column. Fields NAME
			// and POP give NAME,POP,<uid column>.
			DRAROVEL_LayerSqlSwAbstract t=this;
			int idx = 0 ;

			if( IsStringEmpty( columnsNames ) )
			{
				TStringList lst = new TStringList() ;
				try
				{
					if( oGisDb.IsMsSql )
						lst.Text = t.getCmd( 98 ) ;
					if( oGisDb.IsMsJet )
						lst.Text = t.getCmd( 99 ) ;
					// Sorting the list lets Find look names up in it.
					lst.Sorted = true ;

					for( int i = 0 ; i < t.Fields.Count ; i++ )
					{
						DRAROVEL_FieldInfo fld = FieldInfo( i ) ;
						if( !lst.Find( fld.NewName, ref idx ) )
						{
							// The comma follows each name, so the uid column appended after the
							// loop closes the list without a trailing comma.
							columnsNames += fld.NewName ;
							if( !IsStringEmpty( columnsNames ) )
								columnsNames += "," ;
						}
					}
					columnsNames += t.getCmd( 84 ) ;
				}
				finally
				{
					// If nothing was appended, for example after an exception, the list falls back
					// to the uid column alone.
					if( IsStringEmpty( columnsNames ) )
						columnsNames = t.getCmd( 84 ) ;
					FreeObject( ref lst );
					lst = null ;
				}
			}

			return columnsNames ;
		}

		/// <summary>
		/// Prepare unique name used for temporary tables.
		/// </summary>
		protected internal string prepareRandomName()
		{
			// Derives a temp-table suffix from a new GUID: Copy keeps the text from index 2 on,
			// and the hyphens are removed.
			string res = Guid.NewGuid().ToString() ;
			if( !IsStringEmpty( res ) )
			{
				res = Copy( res, 2, res.Length - 2 ) ;
				res = res.Replace( "-", "" ) ;
			}
			return res ;
		}

		/// <summary>
		/// Parse layer name into table and schema.
		/// </summary>
		protected internal void parseConfigLayerName()
		{
			// Splits FCurrTable on ';' into table and optional schema and sets Table; an empty
			// first token raises a bad-parameter error. For MsSql, ROADS gives Table dbo.ROADS and
			// ROADS;gis gives gis.ROADS; MsJet always uses the bare name. With three or more
			// tokens neither case runs and earlier names stay.
			DRAROVEL_LayerSqlSwAbstract t=this;
			DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
			try
			{
				tkn.ExecuteEx( FCurrTable, ';', ' ' ) ;
				if( ( tkn.Result.Count == 0 ) || IsStringEmpty( tkn.Result[0] ) )
					throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BADPARAM ), "Layer", 0 ) ;

				switch( tkn.Result.Count )
				{
					case 1 :
						nameGeometryTable = tkn.Result[0] ;
						nameSchema = "" ;
						// nameSchema was just cleared, so for MsSql this branch always runs and
						// dbo is used.
						if( oGisDb.IsMsSql && IsStringEmpty( nameSchema ) )
						{
							nameSchema = "dbo" ;
							t.Table = nameSchema + "." + nameGeometryTable ;
						}
						else
							t.Table = nameGeometryTable ;
						break ;
					case 2 :
						nameGeometryTable = tkn.Result[0] ;
						nameSchema = tkn.Result[1] ;
						if( oGisDb.IsMsSql && IsStringEmpty( nameSchema ) )
							nameSchema = "dbo" ;
						if( oGisDb.IsMsSql )
							t.Table = nameSchema + "." + nameGeometryTable ;
						else
							t.Table = nameGeometryTable ;
						break ;
				}
			}
			finally
			{
				FreeObject( ref tkn );
				tkn = null ;
			}
		}

		/// <inheritdoc/>
		protected internal override void macroConnect()
		{
			// Connects in a fixed order: read parameters, set the dialect, reject anything but
			// MsSql or MsJet, parse the layer name (which depends on the dialect), load dialect
			// macros, build commands, initialize oGisDb, derive column names and randomName, then
			// open the connection.
			DRAROVEL_LayerSqlSwAbstract t=this;
			t.initializeConnect( false ) ;

			// Server-side relations are on only for the word Server in any letter case; any other
			// value, including empty, leaves them off.
			isDe9iOnServerSide = UpperCase( FSQLParameters.get_Values( "GeometryRelationships" ) ) == UpperCase( "Server" ) ;
			simplifyGeomColl = ParamBoolean( FSQLParameters.get_Values( "SimplifyGeometryCollection" ), true ) ;
			oGisDb.CurrentSQLDialect = UpperCase( FSQLParameters.get_Values( "Dialect" ) ) ;

			if( !oGisDb.IsMsSql && !oGisDb.IsMsJet )
				throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDDIALECT ), FSQLParameters.get_Values( "Dialect" ), 0 ) ;

			t.parseConfigLayerName() ;

			if( oGisDb.IsMsSql )
				FSQLDialectList.Text = GetSQLDialect( "MSSQL" ) ;
			else
				FSQLDialectList.Text = GetSQLDialect( "MSJET" ) ;

			// For MsJet the uid macro SW_MEMBER is remapped to MI_SQL_REC_NUM, so shared templates
			// naming <#SW_MEMBER#> address the record-number column.
			if( oGisDb.IsMsSql )
				FSQLDialectList.Text = FSQLDialectList.Text + "\r\n" + "" ;
			else
				FSQLDialectList.Text = FSQLDialectList.Text + "\r\n" + "SW_MEMBER=MI_SQL_REC_NUM" ;

			// Commands are built only when the list is empty; setUp rebuilds them itself after
			// changing the dialect list.
			if( FSQLCommands.Count == 0 )
				prepareCommandList() ;

			oGisDb.sqlInitialize( FSQLParameters, FSQLDialectList ) ;

			// These getCmd calls depend on the dialect list and commands loaded above.
			nameGeometryIndex = t.getCmd( 84 ) ;
			nameGeometryBlob = t.getCmd( 85 ) ;
			randomName = t.prepareRandomName() ;

			// Connection failures are rethrown as layer errors naming the table, or the path
			// through GetSafeSQLPath when a path is set.
			try
			{
				oGisDb.sqlConnect( oGisDb.sqlBaseFolder( this ), FSQLParameters ) ;
			}
			catch( Exception e )
			{
				if( IsStringEmpty( t.Path ) )
					throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ), Format( "%s; %s", t.Table, e.Message ), 0 ) ;
				throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ), Format( "%s; %s", GetSafeSQLPath( t.Path ), e.Message ), 0 ) ;
			}
		}

		/// <inheritdoc/>
		protected internal override void macroDisconnect()
		{
			// Closes query cursors 0 and 1 and both table slots before disconnecting; cursors
			// above 1 are not touched here.
			for( int i = 0 ; i <= 1 ; i++ )
				oGisDb.sqlQueryClose( i ) ;
			oGisDb.sqlTableClose( 0 ) ;
			oGisDb.sqlTableClose( 1 ) ;
			oGisDb.sqlDisconnect() ;
		}

		/// <inheritdoc/>
		protected internal override void macroUpdateStart()
		{
			// -1 makes the first import write of macroShapeUpdate fetch a uid through macroUidNew.
			lastUid = -1 ;
			oGisDb.sqlTransactGlobalUpdateStart() ;
		}

		/// <inheritdoc/>
		protected internal override void macroUpdateEnd()
		{
			// Closes both table slots and commits the transaction opened by macroUpdateStart;
			// SaveData, ImportLayerEx, MergeLayerEx and macroUidReserve call this pair in
			// try/finally.
			oGisDb.sqlTableClose( 0 ) ;
			oGisDb.sqlTableClose( 1 ) ;
			oGisDb.sqlTransactGlobalUpdateCommit() ;
		}

		/// <inheritdoc/>
		public override void Build( String    _path ,
									DRAROVEL_Extent _extent,
									DRAROVEL_ShapeType _type ,
									DRAROVEL_DimensionType _dim
		)
		{
            // Creates storage for a new layer. A non-empty path is handled by a temporary instance
            // of the same runtime type, which drops any old table first; an empty path works on
            // this instance and does not drop. Catalog creation and drop errors are ignored, table
            // creation errors propagate, and the connection is closed in every case. Read-only
            // layers return at once.
            DRAROVEL_LayerSqlSwAbstract t=this;
			if( t.IsReadOnly )
				return ;

			if( !IsStringEmpty( _path ) )
			{
				// access to different file should be accessed through new instance
				DRAROVEL_LayerSqlSwAbstract layer = Activator.CreateInstance( GetType() ) as DRAROVEL_LayerSqlSwAbstract ;

				try
				{
					layer.Path = _path ;
					// The temporary instance shares the SQL execute event, coordinate system and
					// password handler so it connects and logs like this layer.
					layer.oGisDb.SQLExecuteEvent = this.oGisDb.SQLExecuteEvent;
					layer.CS = CS ;
					layer.FOnPassword = FOnPassword;
					layer.macroConnect();
					try
					{
						try
						{
							layer.macroMasterCreate();
						}
						catch( Exception /*e*/ )
						{
						}

						try
						{
							layer.macroTableDrop();
						}
						catch( Exception /*e*/ )
						{}

						layer.macroTableCreate( _extent, _type );
					}
					finally
					{
						layer.macroDisconnect();
					}
				}
				finally
				{
					FreeObject( ref layer );
					layer = null ;
				}
			}
			else
			{
				macroConnect();
				try
				{
					try
					{
						macroMasterCreate() ;
					}
					catch( Exception /*e*/ )
					{}
					macroTableCreate( _extent, _type );
				}
				finally
				{
					macroDisconnect();
				}
			}
		}

		/// <inheritdoc/>
		public override void ImportLayerEx ( DRAROVEL_LayerVector _layer   ,
											 DRAROVEL_Extent     _extent  ,
											 DRAROVEL_ShapeType  _type    ,
											 String          _scope   ,
											 DRAROVEL_Shape      _shape   ,
											 String          _de9im ,
											 bool            _truncated
		)
		{
			// Replaces this layer's table with _layer's content: the old table is dropped,
			// recreated by Build with an empty extent, the structure is imported and written, and
			// every source shape passing the type test is inserted in import mode. Afterwards the
			// catalog is updated, MsSql statistics refreshed, and the layer reopened from storage.
			// A null source or read-only layer does nothing.
			DRAROVEL_LayerSqlSwAbstract t = this ;
            if ( t.IsReadOnly )
            {
                return ;
            }
            if( _layer == null )
                return;

			DRAROVEL_Shape shp  ;
			DRAROVEL_Shape newShp ;
			DRAROVEL_ShapeType shp_type ;
			int iCode ;
			bool firstShape ;
			uint iShape = 0;
			// This local shadows the lastUid field; it holds the source's last uid and serves only
			// as the progress total for RaiseBusyShake.
			long lastUid = _layer.GetLastUid ();
			bool aborted = false ;

			// The path is loaded into the SQL parameters so the connections below use it.
			FSQLParameters.Text = t.Path ;
			t.Extent = _layer.Extent ;
			shp_type = _type ;
			firstShape = true ;
			t.RaiseBusyPrepare( _layer,
								Format( _rsrc( GIS_RS_BUSY_SAVE ), t.Name ) ) ;
			try
			{
				// The drop runs on its own connection and any error, such as a missing table, is
				// ignored.
				try
				{
					macroConnect() ;
					macroTableDrop() ;
					macroDisconnect() ;
				}
				catch( Exception /*e*/ )
				{
				}


				// With a non-empty t.Path, Build works through a temporary instance, so this layer
				// connects again right after.
				Build( t.Path, GisExtent(0,0,0,0), _type, _layer.DefaultDimension ) ;

				macroConnect() ;

				t.Fields.Clear() ;

				t.ImportStructure( _layer );

				// Column name limit from command 67, or 16 when it does not parse;
				// PrepareExportFieldNames shortens names to it before macroTableAlter creates the
				// columns.
				try
				{
					iCode = StrToInt( t.getCmd( 67 ) ) ;
				}
				catch( Exception /*e*/ )
				{
					iCode = 16 ;
				}

				t.PrepareExportFieldNames( iCode );
				macroTableAlter( this ) ;
				ExportStructureToFLD();

				macroUpdateStart() ;
				macroBeginBatchMode();

				try
				{
					DRAROVEL_LayerVectorEnumerator e = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
					try
					{
						while( e.MoveNext() )
						{
							shp = e.GetCurrent() ;
							newShp = shp.PrepareExportShape( t.CS, _extent, _truncated, true ) as DRAROVEL_Shape ;
							if( newShp != null )
							{
								try
								{
									// A shape is accepted when not deleted and its type equals
									// shp_type, or when the requested type is Unknown. shp_type is
									// replaced by the first accepted shape's type and is the type
									// later written to the catalog.
									if( !newShp.IsDeleted &&
										( ( newShp.ShapeType == shp_type ) || ( _type == DRAROVEL_ShapeType.Unknown ) )
									  )
									{
										// The first accepted shape replaces the source extent set
										// earlier; later shapes grow it with GisMaxExtent.
										if( firstShape )
										{
											t.Extent = newShp.Extent ;
											shp_type = newShp.ShapeType ;
											firstShape = false ;
										}
										else
										{
											t.Extent = GisMaxExtent( t.Extent, newShp.Extent ) ;
										}
										macroShapeUpdate( newShp, true ) ;
									}
								}
								finally
								{
									// PrepareExportShape can return the same object; only a
									// distinct copy is freed.
									if( shp != newShp )
									{
										FreeObject( ref newShp );
										newShp = null ;
									}
								}
							}
							// Progress and abort are checked when iShape is 1, 101, 201 and so on,
							// counting every enumerated shape, including rejected ones. An abort
							// only ends the loop; the finally block still updates the catalog and
							// commits what was written.
							if( ( iShape % 100 ) == 1 )
							{
								aborted = t.RaiseBusyShake( _layer, shp.Uid, lastUid ) ;
								if( aborted )
									break ;
							}
							iShape = iShape + 1;
						}
					}
					finally
					{
						FreeObject( ref e );
						e = null ;
					}
				}
				finally
				{
					// Runs after an error or abort too, so the catalog extent and type cover the
					// rows already inserted.
					macroMasterUpdate( t.Extent, shp_type, "", t.DefaultDimension ) ;
					macroUpdateEnd() ;
					macroEndBatchMode();
					FIsModified = false ;
                	if( oGisDb.IsMsSql )
                	{
						try
						{
                    		// Refreshes server statistics after the bulk insert; failures are
                    		// ignored.
                    		oGisDb.sqlExec( Format( t.getCmd( 36 ), t.Table ) ) ;
						}
						catch( Exception /*e*/ )
						{}
                	}
				}
			}
			finally
			{
				try
				{
					// Closing and reopening rereads Items, Fields and extent from the new table;
					// errors here are swallowed so RaiseBusyRelease always runs.
					macroDisconnect() ;
					t.Items.Clear() ;
					t.Fields.Clear() ;
					FIsModified = false ;
					FIsOpened = false ;
					Open() ;
				}
				catch( Exception /*e*/ )
				{}

				t.RaiseBusyRelease( _layer ) ;
			}
		}

		/// <inheritdoc/>
		public override void MergeLayerEx ( DRAROVEL_LayerVector _layer    ,
											DRAROVEL_Extent     _extent   ,
											DRAROVEL_ShapeType  _type     ,
											string          _scope    ,
											DRAROVEL_Shape      _shape    ,
											string          _de9im ,
											bool            _truncated,
											bool            _restrict
		)
		{
      // Appends shapes from _layer to the existing table without dropping it: structures are
      // merged, each accepted shape is inserted in import mode, and the catalog extent grows to
      // include them. Unlike ImportLayerEx it connects once, keeps the type filter fixed at _type,
      // and does not reopen the layer.
      DRAROVEL_Shape shp ;
      DRAROVEL_Shape newShp ;
      DRAROVEL_ShapeType shp_type ;
      int iCode ;
      bool firstShape ;
      uint iShape ;
      long lastUid ;
      bool aborted = false ;

      DRAROVEL_LayerSqlSwAbstract t=this;

      if( t.IsReadOnly )
      {
        return ;
      }
      if( _layer == null )
        return;

      FSQLParameters.Text = t.Path ;
      macroConnect() ;

      lastUid = _layer.GetLastUid ();

      t.Extent = t.Extent;

      // Only a whole-world extent is replaced by the first accepted shape; any other existing
      // extent is kept and grown.
      if( GisIsWholeWorld( t.Extent ) )
        firstShape = true ;
      else
        firstShape = false ;

      iShape = 0;
      shp_type = _type ;
      t.RaiseBusyPrepare( _layer,
                          Format( _rsrc( GIS_RS_BUSY_SAVE ), t.Name )
                        ) ;

      try
      {
        try
        {
          iCode = StrToInt( t.getCmd( 67 ) ) ;
        }
        catch( Exception /*e*/ )
        {
          iCode = 16 ;
        }

        t.PrepareExportFieldNames( iCode );

        // The source's export names are prepared against the same length limit; the second
        // argument is true when merging from another layer.
        _layer.PrepareExportFieldNames( iCode, this != _layer );
        MergeStructure( _layer, _restrict, true ) ;


        macroUpdateStart() ;

        try
        {
          DRAROVEL_LayerVectorEnumerator e = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
          try
          {
            while( e.MoveNext() )
            {
              shp = e.GetCurrent() ;
              newShp = shp.PrepareExportShape( t.CS, _extent, _truncated, true ) as DRAROVEL_Shape ;
              if( newShp != null )
              {
                try
                {
                  if( !newShp.IsDeleted &&
                      ( ( newShp.ShapeType == shp_type ) || ( _type == DRAROVEL_ShapeType.Unknown ) )
                    )
                  {
                    if( firstShape )
                    {
                      t.Extent = newShp.Extent ;
                      firstShape = false ;
                    }
                    else
                    {
                      t.Extent = GisMaxExtent( t.Extent, newShp.Extent ) ;
                    }
                    macroShapeUpdate( newShp, true ) ;
                  }
                }
                finally
                {
                  if( shp != newShp )
                  {
                    FreeObject( ref newShp );
                    newShp = null ;
                  }
                }
              }
              if( ( iShape % 100 ) == 1 )
              {
                aborted = t.RaiseBusyShake( _layer, shp.Uid, lastUid ) ;
                if( aborted )
                  break ;
              }
              iShape = iShape + 1;
            }
          }
          finally
          {
            FreeObject( ref e );
            e = null ;
          }
        }
        finally
        {
          // The table name is passed here, while ImportLayerEx passes an empty name.
          macroMasterUpdate( t.Extent, shp_type, t.Table, DefaultDimension ) ;
          macroUpdateEnd() ;
          if( oGisDb.IsMsSql )
                {
                    try
                    {
                    oGisDb.sqlExec( Format( t.getCmd( 36 ), t.Table ) ) ;
                    }
                        catch( Exception /*e*/ )
                        {}
          }

          FIsModified = false ;
        }
      }
			finally
			{
				t.RaiseBusyRelease( _layer ) ;
			}
		}

		/// <summary>
		/// Get local coordinate system string from sqlQueryGetField().
		/// </summary>
		/// <param name="_param">coordinate system string</param>
		protected internal void doCoordSys(string _param)
		{
		  DRAROVEL_LayerSqlSwAbstract t=this;
		  // An empty string keeps the current coordinate system. Otherwise the text is prefixed
		  // with COORDSYS and parsed; on failure the layer gets the unknown system and the
		  // exception propagates out of setUp.
		  if( IsStringEmpty( _param ) )
				return;

			try
			{
				t.CS = DRAROVEL_CSFactoryMapInfo.BuildCs( "COORDSYS " + _param );
			}
			catch( Exception /*e*/ )
			{
        t.CS = CSUnknownCoordinateSystem() ;
				throw;
			}
		}

		/// <summary>
		/// Convert a geometry collection into a simple shape if possible.
		/// </summary>
		/// <param name="_shape">shape to be simplified</param>
		/// <returns>simplified shape or the original one</returns>
		protected internal DRAROVEL_Shape simplifyCollection( DRAROVEL_Shape _shape )
		{
			// When enabled, returns a single shape in place of a collection: one member is copied
			// out, several members of one type are unioned through DRAROVEL_Topology, and mixed
			// types or an empty collection come back unchanged. Whenever a different shape is
			// returned the input is freed, so callers must use only the result.
			DRAROVEL_Shape res = _shape ;

			if( simplifyGeomColl && ( _shape.ShapeType == DRAROVEL_ShapeType.Complex ) && ( _shape is DRAROVEL_ShapeComplex ) )
			{
				DRAROVEL_ShapeComplex cmplx = (DRAROVEL_ShapeComplex)_shape ;
				if( cmplx.ShapesCount == 1 )
				{
					res = cmplx.GetShape( 0 ).CreateCopy() ;
				}
				else if( cmplx.ShapesCount > 1 )
				{
					DRAROVEL_ShapeType stype = cmplx.GetShape( 0 ).ShapeType ;
					bool sameType = true ;
					for( int i = 1 ; i < cmplx.ShapesCount ; i++ )
					{
						if( stype != cmplx.GetShape( i ).ShapeType )
						{
							sameType = false ;
							break ;
						}
					}

					if( sameType )
					{
						DRAROVEL_Topology topology = new DRAROVEL_Topology() ;
						try
						{
							DRAROVEL_ShapeList lst = new DRAROVEL_ShapeList( false ) ;
							for( int i = 0 ; i < cmplx.ShapesCount ; i++ )
								lst.Add( cmplx.GetShape( i ) ) ;
							res = topology.UnionOnList( lst, false ) ;
							FreeObject( ref lst );
							lst = null ;
						}
						finally
						{
							FreeObject( ref topology );
							topology = null ;
						}
					}
				}
			}

			if( res != _shape )
				FreeObjectNotNil( _shape ) ;

			return res ;
		}

		/// <summary>
		/// Set layer style.
		/// </summary>
		/// <param name="_style">style string</param>
		protected internal void setLayerStyle(String _style)
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
      // Parses the catalog SYMBOL text, uppercased by setUp, into the layer-wide Params.
      // Tokenizing on '(', ')' and ',' gives a flat list where each keyword is followed by its
      // arguments; each keyword consumes a fixed count of tokens and then updates area, line or
      // marker settings.
      DRAROVEL_Tokenizer lst = new DRAROVEL_Tokenizer();

      try
      {
        lst.Execute( _style, '(', ')', ',' );

        int i = 0 ;
        int k;
        DRAROVEL_Color col;
        int symb, symbSize;
        int brush = 0 ;
        symb = 1 ;
        symbSize = 1 ;
        int pensym = 2 ;
        int numberOfPen = 0;
        col = DRAROVEL_Color.Black;

        // Unrecognized tokens are skipped one at a time.
        while ( i < lst.Result.Count )
        {
          k = -1;
          // BRUSH reads pattern and color; a pattern above 8 also reads the next token as color,
          // keeping the previous color if it does not parse. i is not advanced past that token, so
          // the next pass meets it and skips it as unknown.
          if( lst.Result[i] == "BRUSH" )//Brush 
          {
            k = 0 ;
            i ++;
            brush = StrToIntDef( lst.Result[i], 0) ;//brush style
            i ++;
            col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i],0)) ;//color
            i ++;
            if ( ( brush > 8 ) && ( i < lst.Result.Count ) )
            {
				col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i], (int)col.ToBGR()));//color
            }
          }
          else if( lst.Result [i] == "SYMBOL" )//Symbol
          {
            k = 2 ;
            // SYMBOL skips its first argument, then reads color and a size value into symb.
            i ++;
            i ++;
            col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i],0) );//color
            i ++;

            symb = StrToIntDef( lst.Result [i],0) ;// num symb
            i ++;
          }
          else if ( lst.Result [i] == "PEN" )//Pen 
          {
            // PEN reads width, pattern and color; numberOfPen counts PEN clauses so only the first
            // one sets line color and width.
            k = 1 ;
            numberOfPen ++;
            i ++;
            pensym = StrToIntDef( lst.Result [i], 0);//pen width
            i ++;
            symbSize = StrToIntDef( lst.Result [i], 0);//line style
            i ++;
            col= DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i], 0) );//color
            i ++;
          }
          else
          {
            i ++;
          }

          if ( k >= 0 )
          {
            // The red and blue bytes are swapped after reading. When a viewer is attached the area
            // color first takes the viewer's color, which a BRUSH clause then overrides.
            byte r=col.R,g=col.G,b=col.B;
            col=DRAROVEL_Color.FromRGB(b,g,r);

            //Kolory u¿ywane przez obiekt
            if ( t.Viewer != null )
                t.Params.Area.Color = t.Viewer.Ref.Color;
            if ( k == 0 )//Wypelnienie
            {
              t.Params.Area.Color = col;//Kolor t³a
              // Patterns 1 to 8 map to brush styles; other values leave Area.Pattern unchanged.
              switch ( brush )
              {
                case 1 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear; break;
                case 2 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid; break;
                case 3 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.Horizontal; break;
                case 4 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.Vertical; break;
                case 5 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal; break;
                case 6 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.FDiagonal; break;
                case 7 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.Cross; break;
                case 8 : t.Params.Area.Pattern = DRAROVEL_BrushStyle.DiagCross; break;
              };
            }
            else if ( k == 1 )//Wycinek kolowy PEN
            {
              if( numberOfPen == 1 )
                t.Params.Line.Color = col;//kolor rysowania linii
              t.Params.Area.OutlineColor = col;//kolor obwodki
              // Widths of 11 and above are converted: 410 gives 400 / 10 * 72 / 1440 = 2, while 40
              // gives 0.15, rounded to 0 and raised to the minimum of 1. Smaller widths are stored
              // negated, so 2 becomes -2.
              if ( pensym >= 11 )
                pensym = (int)Max( 1, RoundS(( pensym - 10 )/ 10.0 * 72.0/1440.0 ) );//conversion twips to pixels
              else
                pensym = -pensym ;

              if( numberOfPen == 1 )
                t.Params.Line.Width = pensym;//szerokosc linii

              // Every PEN clause sets the outline, so with several PENs the last one decides the
              // outline while the first decides the line.
              t.Params.Area.OutlineWidth = pensym;//szerokosc obwodki

              // The pattern number selects the line style; 193 instead sets line width 30 and
              // outline width 1, and unlisted values leave the style unchanged.
              switch ( symbSize )
              {
                case 2 : t.Params.Line.Style = DRAROVEL_PenStyle.Solid; break;
                case 3 : case 4 : case 10: t.Params.Line.Style = DRAROVEL_PenStyle.Dot; break;
                case 5 : case 6 :  case 7 : case 8 : case 9 : case 11: case 12: case 13: t.Params.Line.Style = DRAROVEL_PenStyle.Dash; break;
                case 14 : case 15:  case 23 : case 25 : t.Params.Line.Style = DRAROVEL_PenStyle.DashDot ;break;
                case 20 : case 21 :  case 24  : t.Params.Line.Style = DRAROVEL_PenStyle.DashDotDot ;break;
                case 193 :{ t.Params.Line.Width = 30;t.Params.Line.OutlineWidth = 1;}break;
              };


            }
            else//Symbol
            {
              t.Params.Marker.Color = col;//Kolor symbolu
              // Marker size is symb * 20, applied only below 48; 12 gives 240.
              if( symb < 48 )
                t.Params.Marker.Size = (int)TruncS( symb * 20);//Wielkosc symbolu
            }
          }
        }
      }
      finally
      {
        FreeObject( ref lst );
        lst = null ;
      }
    }

		/// <summary>
		/// Get local style string from sqlQueryGetField().
		/// </summary>
		protected internal void applyShapeStyle(int _cursor)
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
			// Same parsing as setLayerStyle, applied to the current row's shape from its MI_STYLE
			// column. It runs only when a shape exists, hasStyle is set and IgnoreShapeParams is
			// off; a null or empty value leaves the shape's params untouched.
			if( ( cursorSql[_cursor].currShape != null )
                && ( hasStyle ) 
                && ( !t.IgnoreShapeParams )
            )
			{
			    object oStyle = oGisDb.sqlQueryGetField("MI_STYLE", _cursor );
				if( !( VarIsNull( oStyle ) || VarIsEmpty( oStyle ) ) )
				{

					String sStyle = UpperCase( VarToString( oStyle ) ) ;

          DRAROVEL_Tokenizer lst = new DRAROVEL_Tokenizer();

					try
					{
             lst.Execute( sStyle, '(', ')', ',' );

            int i = 0 ;
            int k;
            const int brush = 0 ;//Brush (wypelnienie obszaru)
            const int pen = 1 ;//Pen (rysowanie wycinka kolowego)
            const int symb = 2 ;//Symbol (rysowanie symbolu)
            int brushStyle = 0, symbStyle, penWidth = 1, penStyle;
            DRAROVEL_Color col;
            int numberOfPen = 0;
            symbStyle = 1 ;
            penStyle = 2 ;
            col = DRAROVEL_Color.Black;

            while ( i < lst.Result.Count )
            {
              k = -1;
              if( lst.Result[i] == "BRUSH" )//Brush
              {
                k = brush ;
                i ++;
                brushStyle = StrToIntDef( lst.Result[i], 0) ;//brush style
                i ++;
                col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i],0)) ;//color
                i ++;
                if ( ( brushStyle > 8 ) && ( i < lst.Result.Count ) )
                {
                  col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i], (int)col.ToBGR()));//color
                }

              }
              else if( lst.Result [i] == "SYMBOL" )//Symbol
              {
                k = symb ;
                i ++;
                i ++;
                col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i],0) );//color
                i ++;

                symbStyle = StrToIntDef( lst.Result [i],0) ;// num symb
                i ++;
              }
              else if ( lst.Result [i] == "PEN" )//Pen 
              {
                k = pen ;
                numberOfPen ++;
                i ++;
                penWidth = StrToIntDef( lst.Result [i], 0);//pen width
                i ++;
                penStyle = StrToIntDef( lst.Result [i], 0);//line style
                i ++;
                col=DRAROVEL_Color.FromBGR((uint)StrToIntDef( lst.Result [i], 0) );//color
                i ++;
              }
              else
              {
                i ++;
              }

              if ( k >= 0 )
              {
                byte r=col.R,g=col.G,b=col.B;
                col=DRAROVEL_Color.FromRGB(b,g,r);

                // With a viewer attached the shape's area color starts from the viewer's color; a
                // BRUSH clause overwrites it.
                if ( t.Viewer != null )
                    cursorSql[_cursor].currShape.Params.Area.Color =  t.Viewer.Ref.Color;

                if ( k == brush)//Wypelnienie
                {
                  cursorSql[_cursor].currShape.Params.Area.Color = col;//Kolor t³a
                  switch ( brushStyle )
                  {
                    case 1 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear; break;
                    case 2 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid; break;
                    case 3 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Horizontal; break;
                    case 4 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Vertical; break;
                    case 5 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal; break;
                    case 6 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.FDiagonal; break;
                    case 7 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Cross; break;
                    case 8 : cursorSql[_cursor].currShape.Params.Area.Pattern = DRAROVEL_BrushStyle.DiagCross; break;
                  };
                }
                else if ( k == pen )//Wycinek kolowy PEN
                {
                  if( numberOfPen == 1 )
                    cursorSql[_cursor].currShape.Params.Line.Color = col;//kolor rysowania linii
                  cursorSql[_cursor].currShape.Params.Area.OutlineColor = col;//kolor obwodki
                  if ( penWidth >= 11 )
                    penWidth = (int)Max( 1, RoundS(( penWidth - 10 )/ 10.0 * 72.0/1440.0 ) );//conversion twips to pixels
                  else
                    penWidth = -penWidth ;

                  if( numberOfPen == 1 )
                    cursorSql[_cursor].currShape.Params.Line.Width = penWidth;//szerokosc linii

                  cursorSql[_cursor].currShape.Params.Area.OutlineWidth = penWidth;//szerokosc obwodki

                  switch ( penStyle )
                  {
                    case 2 : cursorSql[_cursor].currShape.Params.Line.Style = DRAROVEL_PenStyle.Solid; break;
                    case 3 : case 4 : case 10: cursorSql[_cursor].currShape.Params.Line.Style = DRAROVEL_PenStyle.Dot; break;
                    case 5 : case 6 :  case 7 : case 8 : case 9 : case 11: case 12: case 13: cursorSql[_cursor].currShape.Params.Line.Style = DRAROVEL_PenStyle.Dash; break;
                    case 14 : case 15:  case 23 : case 25 : cursorSql[_cursor].currShape.Params.Line.Style = DRAROVEL_PenStyle.DashDot ;break;
                    case 20 : case 21 :  case 24  : cursorSql[_cursor].currShape.Params.Line.Style = DRAROVEL_PenStyle.DashDotDot ;break;
                    case 193 :{ cursorSql[_cursor].currShape.Params.Line.Width = 30;cursorSql[_cursor].currShape.Params.Line.OutlineWidth = 1;}break;
                  };


                }
                else//Symbol
                {
                  cursorSql[_cursor].currShape.Params.Marker.Color = col;//Kolor symbolu
                  // Unlike setLayerStyle there is no limit of 48 here; every symbol size is
                  // multiplied by 20.
                  cursorSql[_cursor].currShape.Params.Marker.Size = (int)TruncS( symbStyle * 20 ); //Wielkosc symbolu
                }
              }
            }
          }finally{
            FreeObject( ref lst );
            lst = null ;
          }
				}
			}
		}

		/// <inheritdoc/>
		public override DRAROVEL_Shape GetShape( long _uid, int _cursor )
		{
			DRAROVEL_LayerSqlSwAbstract t=this;
			// Finds a shape by uid in steps of growing cost: base lookup, the cursor's current
			// shape, a forward scan of the open query, then a fresh query on uids _uid to _uid +
			// 100 ordered by uid. The forward scan relies on rows ordered by the primary column
			// and stops at the first larger uid. Returns null when none matches; the thread lock
			// is held throughout.
			lockThread() ;
			try
			{
				DRAROVEL_Shape newShape = base.GetShape( _uid, _cursor ) ;
				if ( newShape != null )
				{
					return newShape;
				}

				if ( ( cursorShape( _cursor ) != null ) && ( cursorShape( _cursor ).Uid == _uid ) )
				{
					return cursorShape( _cursor );
				}

				// A null current shape also ends the scan.
				while ( !cursorEof( _cursor ) )
				{
					cursorNext( _cursor ) ;
					if ( cursorShape( _cursor ) != null )
					{
						if ( cursorShape( _cursor ).Uid == _uid )
						{
							return cursorShape( _cursor ) ;
						}
						else if ( cursorShape( _cursor ).Uid > _uid )
						{
							break;
						}
					}
					else
					{
						break;
					}
				}

				// Forces sPrimary in cursorFirst to the uid column so the range query is ordered
				// by uid; reset in finally so later queries use JoinPrimary again.
				cursorSql[ _cursor ].disableJoinPrimary = true ;
				try
				{
					// cursorFirst rewrites GIS_UID to the aliased uid column; for uid 500 the
					// filter is (GIS_UID>=500) and (GIS_UID<=600) and the cursor ends on the first
					// shape of that range.
					cursorFirst( _cursor, false, GisWholeWorld(),
					Format( t.getCmd( 64 ), "GIS_UID", (Object)_uid, "GIS_UID", (Object)(_uid + 100) ),
					null, "", true );
                }
				finally
				{
					cursorSql[ _cursor ].disableJoinPrimary = false ;
				}
				if ( ( cursorShape( _cursor ) != null ) && ( cursorShape( _cursor ).Uid == _uid ) )
				{
					return cursorShape( _cursor );
				}
			}
			finally
			{
				unlockThread() ;
			}

			return null ;
		}

        /// <summary>
        /// Sets a dialect macro mapping name=value, replacing any existing entry; a value equal to
        /// the name removes the entry instead. SW_GEOMETRY mapped to GEOM adds SW_GEOMETRY=GEOM,
        /// while SW_GEOMETRY mapped to SW_GEOMETRY deletes any mapping and adds nothing.
        /// </summary>
        protected internal void updateDialectList(String _name, String _value) {
            int i = FSQLDialectList.IndexOfName(_name);

            if (i != -1) {
                if (_name != _value)
                    FSQLDialectList[i] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete(i);
            } else
                if (_name != _value)
                    FSQLDialectList.Add(_name + "=" + _value);
        }

		///<inheritdoc/>
		public override long GetLastUid()
		{
			long uid ;
			DRAROVEL_LayerSqlSwAbstract t= this ;

			t.lockThread() ;
			try
			{
				// Takes the larger of macroUidLast, which is the table's maximum uid plus one or
				// 0, and the base class's value.
				uid = macroUidLast() ;
				if ( base.GetLastUid() > uid )
				{
					uid = base.GetLastUid() ;
				}
			}
			finally
			{
				t.unlockThread() ;
			}

			return uid ;
		}

		///<inheritdoc/>
		public override long GetNewUid()
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
			t.lockThread() ;
			try
			{
				// Delegates to macroUidReserve, which writes a placeholder row under its own
				// update transaction; read-only layers get -1.
				return macroUidReserve() ;
			}
			finally
			{
				t.unlockThread();
			}
		}

		///<inheritdoc/>
		public override void SaveData()
		{
			DRAROVEL_LayerSqlSwAbstract t=this;
			// Field rules are saved even for read-only layers, before the early return.
			SaveFieldRules();
			if( t.IsReadOnly )
				return ;

            // Code pages are captured for the writes that follow.
            iCodePage = t.CodePage;
            iJoinCodePage = t.JoinCodePage;
			int i   ;

			DRAROVEL_Shape  shp ;
			bool firstShape ;

			uint iShape = 0 ;
			int  totalShape = t.Items.Count ;
			Boolean aborted = false ;
			Boolean done = false ;

			t.RaiseBusyPrepare( this, Format( _rsrc( GIS_RS_BUSY_SAVE ), t.Name ) );
			try
			{
				// Connect, add or change columns through macroTableAlter, export the structure,
				// then write every modified item inside one update transaction.
				macroConnect() ;
				macroTableAlter( this ) ;

				firstShape = true ;

				ExportStructureToFLD();

				macroUpdateStart() ;
				try
				{
					for( i = 0; i < t.Items.Count ; i++ )
					{
						shp = t.Items [i ] ;
						// Unmodified items are skipped, deleted ones are removed by uid, and the
						// rest are written in update mode under their own uid.
						if( !shp.IsModified )
						{
						}
						else if ( shp.IsDeleted )
						{
							macroShapeDelete( shp.Uid );
						}
						else
						{
							if( firstShape )
							{
								// The first written shape replaces an empty or whole-world extent;
								// every written shape then grows it.
								if( GisIsNoWorld( t.Extent ) || GisIsWholeWorld( t.Extent ) )
									t.Extent = shp.Extent ;
								firstShape = false ;
							}

							t.Extent = GisMaxExtent( t.Extent, shp.Extent ) ;

							macroShapeUpdate( shp, false );
							iShape = iShape + 1;
							// Only written shapes advance iShape, and progress reports the item
							// index against Items.Count; deletions do not trigger the check.
							if( ( iShape % 100 ) == 1 )
							{
								aborted = t.RaiseBusyShake( this, i+1, totalShape );
								if( aborted )
									break ;
							}
						}
					}
					done = !aborted ;
				}
				finally
				{
					// The catalog is updated only when at least one shape was written. After an
					// abort or an error the unsaved items stay in memory.
					if( done && !firstShape ) 
						macroMasterUpdate( t.Extent, t.DefaultShapeType, t.Table, t.DefaultDimension ) ;
					if( done )
						t.Items.Clear() ;
					macroUpdateEnd() ;
					// The structure is reread after writing so field flags match the table.
					macroQueryStructure();
					FIsModified = false ;
				}
			}
			finally
			{
				t.RaiseBusyRelease( this );
			}

            // The base save runs after the connection work, outside the busy bracket.
            base.SaveData() ;
		}

		///<inheritdoc/>
		public override int DormantGain()
		{
			DRAROVEL_LayerSqlSwAbstract t = this ;
            int iSize = 0;

            // Reports a gain of 1 unless dormant mode is off, in which case 0.
            if ( t.DormantMode == DRAROVEL_LayerDormantMode.Off )
                return iSize;

			iSize = 1 ;

			return iSize ;
		}

		///<inheritdoc/>
		public override void Dormant()
		{
			// After the base, closes query cursor 0 and both table slots; the connection itself
			// stays open.
			base.Dormant();
			oGisDb.sqlQueryClose( 0 );
			oGisDb.sqlTableClose( 0 );
			oGisDb.sqlTableClose( 1 );
		}

		/// <inheritdoc/>
		public override void RevertShapes()
		{
			base.RevertShapes();
			// Only cursors 0 and 1 are cleared, so cursorSql must already hold at least two
			// entries.
			for( int i=0; i<=1; i++ )
				cursorSql[i].currShape = null ;
		}

    /// <inheritdoc/>
		public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
		{
			TList<DRAROVEL_LayerInfo> result = new TList<DRAROVEL_LayerInfo>() ;

			String name;
			String spatialProperty;
			DRAROVEL_ShapeType shapeType;


			DRAROVEL_LayerSqlSwAbstract t=this;
			try
			{
				// Lists catalog entries as layer infos: connects, reads table name and spatial
				// type from the catalog (78 for MsJet, 79 for MsSql), and maps 14.1 to Arc, 14.2
				// to Polygon, 14.3 to Complex and everything else to Point; MsJet entries are all
				// points. Errors while reading are swallowed, keeping what was collected; an
				// EGIS_Exception from connecting is logged and the list returned as is.
				macroConnect() ;
				try
				{
					try
					{
						if( oGisDb.IsMsJet )
						{
							oGisDb.sqlQueryOpen( Format( prepareCommand( getCmd( 13 ) ), getCmd( 78 ) ), 0 );
						}
						else
						{
							oGisDb.sqlQueryOpen( Format( prepareCommand( getCmd( 13 ) ), getCmd( 79 ) ), 0 );
						}


						while( !oGisDb.sqlQueryEof(0) )
						{
							name = VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) ;
							spatialProperty = VarToString( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) ;

						    if( oGisDb.IsMsJet )
							{
								shapeType = DRAROVEL_ShapeType.Point;
							}
							else if( spatialProperty == "14.0" || spatialProperty == "14.0" )
							{
								shapeType = DRAROVEL_ShapeType.Point;
							}
							else if( spatialProperty == "14.1" )
							{
								shapeType = DRAROVEL_ShapeType.Arc;
							}
							else if( spatialProperty == "14.2" )
							{
								shapeType = DRAROVEL_ShapeType.Polygon;
							}
							else if( spatialProperty == "14.3" )
							{
								shapeType = DRAROVEL_ShapeType.Complex;
							}
							else
							{
								shapeType = DRAROVEL_ShapeType.Point;
							}

							result.Add( new DRAROVEL_LayerInfo( name, DRAROVEL_RegisteredLayerType.Vector, shapeType ));
							oGisDb.sqlQueryMoveNext( 0 );
						}
					}
					catch( Exception /*e*/ )
					{
					}
				}
				finally
				{
					oGisDb.sqlQueryClose( 0 );
					macroDisconnect() ;
				}
			}
			catch( EGIS_Exception ex )
			{
				DRAROVEL_Logger.AsError( GetClassName( this ), ex.Message );
				return result ;
			}

			return result ;
		}

		/// <inheritdoc/>
		protected internal override object getFieldInternal(long _uid, String _name, int _cursor) {
		  DRAROVEL_LayerSqlSwAbstract t=this;
			Object res ;
			t.lockThread() ;
			try
			{
				// Negative uids return Unassigned without touching the database.
				if( _uid < 0 )
				{
					res = Unassigned() ;
					return res;
				}

				// macroFetchRecord keeps the open query when it already stands on this uid,
				// otherwise reopens it with a uid filter; a missing row or unreadable column gives
				// Unassigned.
				macroFetchRecord(_uid, _cursor);
				if (!oGisDb.sqlQueryEof( _cursor ) ) {
					try {
						res = oGisDb.sqlQueryGetField(_name, _cursor);
					} catch(Exception /*e*/) {
						res = Unassigned();
					}
				} else {
					res = Unassigned();
				}
			}
			finally
			{
				t.unlockThread() ;
			}

			return res;
		}

		/// <summary>
		///   Read table information.
		/// </summary>
		protected internal override void setUp()
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
			// Reads the layer description: enterprise features are enabled and the R-tree turned
			// off, then after connecting the catalog row is read for shape type, owner, SYMBOL
			// style, geometry column and coordinate system. The dialect and commands are
			// refreshed, then last uid, extent, coordinate system and field structure are loaded.
			// A missing catalog row raises layer-does-not-exist.
			__Global.EnableEnterprise( this );

			FUseRTree = false ;

			base.setUp();
			macroConnect();
			oGisDb.sqlQueryOpen( Format( t.getCmd( 14 ), t.tableMaster, t.filter ), 0 );
			if ( oGisDb.sqlQueryEof(0) )
			{
				oGisDb.sqlQueryClose(0);
				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERNOEXIST), t.Table, 0);
			}

      DRAROVEL_Extent ext = new DRAROVEL_Extent() ;

      try
      {
        // The spatial type is read as a number and formatted with a dot separator; both 14 and
        // 14.0 are accepted for points.
        String s = DotFloatToStr( VarToDouble( oGisDb.sqlQueryGetField( t.getCmd( 77 ), 0 ) ) );
		// MsJet layers are always points. 14.1 gives arcs, 14.2 polygons, and 14.3 a mix of point,
		// multipoint, arc and polygon with Unknown as default; every case uses XY only.
		if( oGisDb.IsMsJet || ( s == "14.0" ) || ( s == "14" ) )
        {
          DefaultShapeType = DRAROVEL_ShapeType.Point;
          FSupportedShapes = default( DRAROVEL_ShapeType );
          FSupportedShapes |= DRAROVEL_ShapeType.Point;
          FSupportedShapes |= DRAROVEL_ShapeType.MultiPoint;

          DefaultDimension = DRAROVEL_DimensionType.XY;
          FSupportedDimensions = DRAROVEL_DimensionType.XY;

        }
        else if( s == "14.1" )
        {
          DefaultShapeType = DRAROVEL_ShapeType.Arc;
          FSupportedShapes = DRAROVEL_ShapeType.Arc;

          DefaultDimension = DRAROVEL_DimensionType.XY;
          FSupportedDimensions = DRAROVEL_DimensionType.XY;
        }
        else if( s == "14.2" )
        {
          DefaultShapeType = DRAROVEL_ShapeType.Polygon;
          FSupportedShapes = DRAROVEL_ShapeType.Polygon;

          DefaultDimension = DRAROVEL_DimensionType.XY;
          FSupportedDimensions = DRAROVEL_DimensionType.XY;
        }
        else if( s == "14.3" )
        {
          DefaultShapeType = DRAROVEL_ShapeType.Unknown;
          FSupportedShapes = default( DRAROVEL_ShapeType );
          FSupportedShapes |= DRAROVEL_ShapeType.Point;
          FSupportedShapes |= DRAROVEL_ShapeType.MultiPoint;
          FSupportedShapes |= DRAROVEL_ShapeType.Arc;
          FSupportedShapes |= DRAROVEL_ShapeType.Polygon;
        
          DefaultDimension = DRAROVEL_DimensionType.XY;
          FSupportedDimensions = DRAROVEL_DimensionType.XY;
        }
        else
        {
          // Any other type raises unsupported-feature; the catch below turns this, and any read
          // error above, into the same exception carrying the raw value.
          DefaultShapeType = DRAROVEL_ShapeType.Unknown;
          FSupportedShapes = default( DRAROVEL_ShapeType );

          DefaultDimension = DRAROVEL_DimensionType.XY;
          FSupportedDimensions = DRAROVEL_DimensionType.XY;
          throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDFEATURE ), "",
              VarToInt32( oGisDb.sqlQueryGetField( t.getCmd( 77 ), 0 ) ) );
        }
      }
      catch( Exception /*e*/ )
      {
        FSupportedShapes = default( DRAROVEL_ShapeType );

        FSupportedDimensions = DRAROVEL_DimensionType.XY;
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_UNSUPPORTEDFEATURE ), "",
            VarToInt32( oGisDb.sqlQueryGetField( t.getCmd( 77 ), 0 ) ) );
      }

			nameSchema = Trim( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 82 ), 0 ) ) ) ;
			// A SYMBOL value, when present, sets the layer-wide default style.
			Object origStyle = oGisDb.sqlQueryGetField( "SYMBOL", 0 ); 
			if( !VarIsEmpty( origStyle ) && !VarIsNull( origStyle ) )
			{
				String orignalStyle = UpperCase( VarToString( origStyle ) ) ;
				setLayerStyle( orignalStyle );
			}

			try
			{
			  // The query was checked non-empty above, so the else branch runs: it reads the
			  // geometry column name for MsSql and the coordinate system, which falls back to
			  // empty on error.
			  if( oGisDb.sqlQueryEof( 0 ) )
				{
					nameGeometryBlob = t.getCmd( 85 );
          		coordinateSystem = "";
				}
				else
				{
					if( oGisDb.IsMsSql )
					  nameGeometryBlob = VarToString( oGisDb.sqlQueryGetField( t.getCmd( 80 ), 0 ) ) ;

          try
          {
            coordinateSystem = Trim( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 90 ), 0 ) ) ) ;
          }
          catch( Exception /*e*/ )
          {
            coordinateSystem = "" ;
          }

				}
			}
			finally
			{
				oGisDb.sqlQueryClose( 0 );
			}

			// The MsSql geometry column name is pushed into the dialect as SW_GEOMETRY, and the
			// command list is rebuilt after that change.
			if( oGisDb.IsMsSql )
				updateDialectList( "SW_GEOMETRY", nameGeometryBlob );

			prepareCommandList();

			// lastUid starts as the table's maximum uid, or 0 for no row; a read error keeps its
			// previous value.
			oGisDb.sqlQueryOpen( Format( t.getCmd( 15 ), nameGeometryTable ), 0 );
			try
			{
          	if( oGisDb.sqlQueryEof( 0 ) )
			  {
					lastUid = 0 ;
			  }
			  else
			  {
			    try
			    {
			      lastUid = VarToInt32( oGisDb.sqlQueryGetField( t.getCmd( 83 ), 0 ) ) ;
			    }
          catch( Exception /*e*/ )
          {
          }
			  }
			}
			finally
			{
			  oGisDb.sqlQueryClose( 0 );
			}

			oGisDb.sqlQueryOpen( Format( t.getCmd( 17 ), t.tableMaster, t.filter ), 0 );
      try
      {
        // Minimums are shifted down and maximums up through adjustBound; if any bound fails the
        // extent becomes no-world.
        ext.XMin = adjustBound( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 72 ), 0 ) ), -1 ) ;
        ext.XMax = adjustBound( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 74 ), 0 ) ), 1 ) ;
        ext.YMin = adjustBound( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 73 ), 0 ) ), -1 ) ;
        ext.YMax = adjustBound( VarToString( oGisDb.sqlQueryGetField( t.getCmd( 75 ), 0 ) ), 1 ) ;

		  t.Extent = ext ;
      }
      catch( Exception /*e*/ )
      {
        t.Extent = GisNoWorld() ;
      }
			oGisDb.sqlQueryClose( 0 );

			doCoordSys(coordinateSystem);

			// hasStyle is cleared before macroQueryStructure, which sets it again when an MI_STYLE
			// column exists.
			hasStyle = false;
			macroQueryStructure();

			fixGEOUID = -1 ;// unknown state

			if( oGisDb.IsMsSql )
			  FFileInfo = "MapInfo SpatialWare for Microsoft SQL Server (TTKLS)" ;
			else if( oGisDb.IsMsJet )
			  FFileInfo = "MapInfo SpatialWare for Access (TTKLS)" ;
		}

		/// <inheritdoc/>
		protected internal override int cursorOpen()
		{
			int result ;
			DRAROVEL_LayerSqlSwAbstract t=this;
			lockThread() ;
			try
			{
				// The base cursor id indexes cursorSql, which is grown to fit it; the slot gets
				// fresh shapes of every kind. Only ids above 1 are opened in oGisDb here.
				result = base.cursorOpen();
				if ( result >= ( cursorSql == null ? 0 : cursorSql.Length ) )
				{
					Array.Resize ( ref cursorSql, result + 1);
				}
				cursorSql[ result ].curInUse = true ;
				cursorSql[ result ].currPoint = new DRAROVEL_ShapePoint ( null, null, false, -1, null ) ;
				cursorSql[ result ].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null ) ;
				cursorSql[ result ].currArc = new DRAROVEL_ShapeArc( null, null, false, -1, null ) ;
				cursorSql[ result ].currPolygon = new DRAROVEL_ShapePolygon( null, null, false, -1, null ) ;
        		cursorSql[ result ].currComplex = new DRAROVEL_ShapeComplex( null, null, false, -1, null ) ;
				cursorSql[ result ].disableJoinPrimary = false ;
				if ( result > 1 )
				{
				  oGisDb.cursorOpen( result ) ;
				}
			}
			finally
			{
				t.unlockThread();
			}
			return result ;
		}

		/// <inheritdoc/>
		protected internal override void cursorClose( int _cursor )
		{
			DRAROVEL_LayerSqlSwAbstract t=this;

			lockThread() ;
			try
			{
				// Frees the slot's shapes, then trims trailing free slots: with slots 0 to 3 where
				// 2 and 3 are free, closing 3 shrinks the array to 2 entries. The oGisDb cursor is
				// closed for ids above 0.
				cursorSql[ _cursor ].curInUse = false ;
				FreeObject( ref cursorSql[ _cursor ].currPoint ) ;
				cursorSql[ _cursor ].currPoint = null ;
				FreeObject( ref cursorSql[ _cursor ].currMultipoint ) ;
				cursorSql[ _cursor ].currMultipoint = null ;
				FreeObject( ref cursorSql[ _cursor ].currArc ) ;
				cursorSql[ _cursor ].currArc = null ;
				FreeObject( ref cursorSql[ _cursor ].currPolygon ) ;
				cursorSql[ _cursor ].currPolygon = null ;
				FreeObject( ref cursorSql[ _cursor ].currComplex ) ;
				cursorSql[ _cursor ].currComplex = null ;
				for( int i = ( cursorSql == null ? 0 : cursorSql.Length ) - 1 ; i >= 0 ; i-- )
				{
					if ( cursorSql[ i ].curInUse == false )
					{
						Array.Resize( ref cursorSql , i );
					}
					else
					{
						break ;
					}
				}

				if ( ( _cursor > 0 ) && ( oGisDb != null ) )
				{
				  oGisDb.cursorClose( _cursor ) ;
				}

				base.cursorClose( _cursor ) ;
			}
			finally
			{
				t.unlockThread();
			}
		}

		/// <inheritdoc/>
		protected internal override void cursorFirst( int _cursor, bool _viewerCS, DRAROVEL_Extent _extent,
																	 String _query, DRAROVEL_Shape _shape, String _de9im ,
                                                     bool _skipDeleted
		)
		{
		  DRAROVEL_LayerSqlSwAbstract t=this;
			t.lockThread() ;
			try
			{
				// Opens a query for the cursor and moves to the first matching shape. The base
				// prepares extent, query and candidates, with the relation either left to the
				// server or kept for client filtering. The SQL template then depends on
				// whole-world extent, whether the filter can go to the server, dialect, and server
				// relation support; any error leaves the cursor at end.
				iCodePage = t.CodePage ;
        iJoinCodePage = t.JoinCodePage;
			  oGisDb.iCodePage = iCodePage ;

				// The previous shape is dropped first, so cursorShape falls back to the base until
				// a row is read.
				cursorSql[_cursor].currShape = null ;

                // An empty extent leaves currShape as null and marks the cursor as finished, with no
                // query made.
                if (GisIsNoWorld(_extent))
                {
                    cursorSql[_cursor].isEof = true ;
                    return;
                }

				try{
  				// With server-side relations the base gets no shape or DE-9IM and the candidate
  				// list is emptied, so only the server query filters.
  				if( isDe9iOnServerSide )
  				{
  					base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, null, "" ,  _skipDeleted);
  				    cursorState[ _cursor ].curCandidates.Clear();
  				}
  				else
  				{
  					base.cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape, _de9im ,  _skipDeleted );
  					prepareCandidates( _cursor ) ;
  				}
				}
				catch(Exception /*e*/)
				{
					cursorSql[_cursor].isEof = true ;
					return ;
				}

          // SQL macros in the query are expanded and GIS_UID is rewritten to the aliased uid
          // column, so GIS_UID=5 becomes <alias>.<uid column>=5.
          String filter = ExpandSQLMacros( cursorState[_cursor].curQuery, FSQLDialectList );
          filter = ReplaceSQLToken( filter, "GIS_UID", t.getCmdGEOUID( 1 )  ) ;

          cursorSql[_cursor].fullSearch =
          TestSQLTokens( filter,
          "GIS_UID"
          + "\r\nGIS_SELECTED"
          + "\r\nGIS_HIDDEN"
          + "\r\nGIS_AREA"
          + "\r\nGIS_LENGTH"
          + "\r\nGIS_COORD_Z"
          + "\r\nGIS_COORD_M"
          + "\r\nGIS_NOW"
          + "\r\nGIS_MIN_X"
          + "\r\nGIS_MIN_Y"
          + "\r\nGIS_MIN_Z"
          + "\r\nGIS_MIN_M"
          + "\r\nGIS_MAX_X"
          + "\r\nGIS_MAX_Y"
          + "\r\nGIS_MAX_Z"
          + "\r\nGIS_MAX_M"
          + "\r\nGIS_CENTER_X"
          + "\r\nGIS_CENTER_Y"
          + "\r\nGIS_CENTER_Z"
          + "\r\nGIS_CENTER_M"
          + "\r\nGIS_CENTROID_X"
          + "\r\nGIS_CENTROID_Y"
          + "\r\nGIS_NUM_PARTS"
          + "\r\nGIS_NUM_POINTS"
          + "\r\nGIS_AGGREGATED_COUNT"
          + "\r\nGIS_AGGREGATED_VALUE"
          + "\r\nGIS_SHAPE_TYPE"
          + "\r\nGIS_VIEWER_SCALE"
          + "\r\nGIS_VIEWER_LEVEL"
          );
          // A filter containing db. cannot be sent either and forces full search.
          if ( Pos( "db.", filter ) >= 0 )
            cursorSql[_cursor].fullSearch = true ;

          String sPrimary;
          // The ordering column is the aliased uid column unless JoinPrimary names another column;
          // GIS_UID and both forms of the uid name also map to the uid column.
          if( cursorSql[_cursor].disableJoinPrimary
              || IsStringEmpty( t.JoinPrimary )
              || ( CompareText( t.JoinPrimary, "GIS_UID" ) == 0 )
              || ( CompareText( t.JoinPrimary, t.getCmdGEOUID( 0 ) ) == 0 )
              || ( CompareText( t.JoinPrimary, t.getCmdGEOUID( 1 ) ) == 0 ) )
            sPrimary = t.getCmdGEOUID( 1 );
          else
            sPrimary = t.JoinPrimary;

				// Whole-world queries carry no box; other extents add HG_Box on MsSql or X/Y range
				// comparisons on MsJet.
				if( GisIsWholeWorld( cursorState[_cursor].curRawExtent ) )
				{
                    if ( IsStringEmpty( filter ) || cursorSql[_cursor].fullSearch)
                    {
                        if( oGisDb.IsMsSql )
                        {
                            // The relation is pushed to the server only for MsSql with server mode
                            // on, a shape given and a supported pattern; otherwise the plain query
                            // runs and any relation is checked on the client.
                            if ( isDe9iOnServerSide && ( _shape != null ) && isRelationSupported( UpperCase( _de9im ) ) )
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 28 ), columnsNames, t.Table, relationFunction( UpperCase( _de9im ) ), exportShapeToSpatial( _shape, _cursor ), sPrimary ), _cursor );
                            else
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 27 ), columnsNames, t.Table, sPrimary ), _cursor );
                        }
                        else
                        {
                            // MsJet queries select * from the bare table name.
                            oGisDb.sqlQueryOpen( Format( t.getCmd( 29 ), nameGeometryTable, sPrimary ), _cursor );
                        }
                    }
                    else
                    {
                        // A filter usable on the server is quoted for the procedure string on
                        // MsSql and inserted as is on MsJet.
                        if( oGisDb.IsMsSql )
                        {
                            if ( isDe9iOnServerSide && ( _shape != null ) && isRelationSupported( UpperCase( _de9im ) ) )
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 31 ), columnsNames, t.Table, quoteSqlString(filter), relationFunction( UpperCase( _de9im ) ), exportShapeToSpatial( _shape, _cursor ), sPrimary ), _cursor );
                            else
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 30 ), columnsNames, t.Table, quoteSqlString(filter), sPrimary ), _cursor );
                        }
                        else
                        {
                            oGisDb.sqlQueryOpen( Format( t.getCmd( 32 ), nameGeometryTable, filter, sPrimary ), _cursor );
                        }
                    }
				}
				else
				{
					// The cursor's extent is clipped to ±1E+37 before its bounds are formatted
					// with a dot separator.
					DRAROVEL_Extent viewerExtent = GisCommonExtent( cursorState[_cursor].curExtent, GisExtent( -1E+37,-1E+37,1E+37,1E+37 ) );
                    if ( IsStringEmpty( filter ) || cursorSql[_cursor].fullSearch)
                    {
                        if( oGisDb.IsMsSql )
                        {
                          if ( isDe9iOnServerSide && ( _shape != null ) && isRelationSupported( UpperCase( _de9im ) ) )
                              oGisDb.sqlQueryOpen( Format( t.getCmd( 22 ), columnsNames, t.Table,
                                                           DotFloatToStr(viewerExtent.XMin) ,DotFloatToStr(viewerExtent.YMin),DotFloatToStr(viewerExtent.XMax),DotFloatToStr(viewerExtent.YMax), relationFunction( UpperCase( _de9im ) ), exportShapeToSpatial( _shape, _cursor ), sPrimary ), _cursor );
                          else
                              oGisDb.sqlQueryOpen( Format( t.getCmd( 21 ), columnsNames, t.Table,
                                                       DotFloatToStr(viewerExtent.XMin) ,DotFloatToStr(viewerExtent.YMin),DotFloatToStr(viewerExtent.XMax),DotFloatToStr(viewerExtent.YMax), sPrimary ), _cursor );
                        }
                        else
                        {
                            oGisDb.sqlQueryOpen( Format( t.getCmd( 23 ), nameGeometryTable,
                                                         DotFloatToStr(viewerExtent.XMin), DotFloatToStr(viewerExtent.XMax), DotFloatToStr(viewerExtent.YMin) ,DotFloatToStr(viewerExtent.YMax), sPrimary ), _cursor );
                        }
                    }
                    else
                    {
                        if( oGisDb.IsMsSql )
                        {
                            if ( isDe9iOnServerSide && ( _shape != null ) && isRelationSupported( UpperCase( _de9im ) ) )
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 25 ), columnsNames, t.Table, quoteSqlString(filter),
                                                             DotFloatToStr(viewerExtent.XMin), DotFloatToStr(viewerExtent.YMin), DotFloatToStr(viewerExtent.XMax), DotFloatToStr(viewerExtent.YMax), relationFunction( UpperCase( _de9im ) ), exportShapeToSpatial( _shape, _cursor ), sPrimary ), _cursor );
                            else
                                oGisDb.sqlQueryOpen( Format( t.getCmd( 24 ), columnsNames, t.Table, quoteSqlString(filter),
                                                         DotFloatToStr(viewerExtent.XMin), DotFloatToStr(viewerExtent.YMin), DotFloatToStr(viewerExtent.XMax), DotFloatToStr(viewerExtent.YMax), sPrimary ), _cursor );
                        }
                        else
                        {
                            oGisDb.sqlQueryOpen( Format( t.getCmd( 26 ), nameGeometryTable, filter,
                                                         DotFloatToStr(viewerExtent.XMin), DotFloatToStr(viewerExtent.XMax), DotFloatToStr(viewerExtent.YMin), DotFloatToStr(viewerExtent.YMax), sPrimary ), _cursor );
                        }
                    }
				}

        // isFirst makes the following cursorNext read the row the query already stands on.
        cursorSql[_cursor].isEof = false ;
				cursorSql[_cursor].isFirst = true ;

				cursorNext( _cursor ) ;
			}
			catch( Exception /*e*/ )
			{
				cursorSql[ _cursor ].isEof = true ;
			}
			finally{
				t.unlockThread();
			}
		}

		/// <inheritdoc/>
		protected internal override void cursorNext( int _cursor=0 )
		{
		  DRAROVEL_LayerSqlSwAbstract t=this;
			t.lockThread() ;
			try
			{
				try
				{
          // Advances to the next shape that passes the filters. Query rows come first; when the
          // query runs out, remaining candidates from nextCandidate are returned, and end is set
          // only when both are used up. Each returned shape is removed from the candidates so it
          // is not returned twice; deleted shapes are skipped when requested.
          int loop = 0 ;
          while( !cursorEof(_cursor) )
          {
            loop ++ ;
            // Every 1000 iterations HourglassShake can cancel; the loop then stops with no current
            // shape but without setting end.
            if( (loop%1000) == 0 && t.HourglassShake() )
            {
              cursorSql[_cursor].currShape = null;
              break ;
            }

                if (cursorSql[_cursor].currShape != null)
                    cursorSql[_cursor].currShape = null;
                     
					// The query advances except on the first call after cursorFirst.
					if( !oGisDb.sqlQueryEof( _cursor ) && !cursorSql[_cursor].isFirst )
					{
					    oGisDb.sqlQueryMoveNext( _cursor ) ;
                    }
                    cursorSql[_cursor].isFirst = false ;
					if( !oGisDb.sqlQueryEof( _cursor ) )
					{
						readShape( _cursor ) ;
						// A row that produced no shape is skipped.
						if( cursorSql[_cursor].currShape == null )
							continue ;
					}

					if( cursorSql[_cursor].currShape == null )
					{
						cursorSql[_cursor].currShape = nextCandidate( _cursor ) ;
						if( cursorSql[_cursor].currShape == null )
						{
							// No candidate and no query rows left means the cursor is finished.
							if( oGisDb.sqlQueryEof( _cursor ) )
							{
								cursorSql[_cursor].isEof = true ;
                                return;
							}
							continue ;
						}
					}

					removeCandidate( _cursor, cursorSql[_cursor].currShape ) ;
					if( cursorState[_cursor].curSkipDeleted && cursorSql[_cursor].currShape.IsDeleted )
                    {
                        continue;
					}
					else
					{
					  // isInScope is applied only when the shape is editable, full search is on, a
					  // relation shape exists, or a painting viewer uses smart size; failing
					  // shapes are skipped.
					  if( ( cursorSql[_cursor].currShape.IsEditable
					        || cursorSql[_cursor].fullSearch
					        || ( cursorState[_cursor].curRelShape != null )
					        || ( ( ( Viewer != null ) && Viewer.Ref.InPaint )
					             && ( cursorSql[_cursor].currShape.SmartSize != 0 ) ) )
					      && !isInScope( cursorSql[_cursor].currShape, _cursor ) )
					  {
					 	  continue ;
					  }
          break;
    					//goal found
					}
          }
			  }
			  catch( Exception /*e*/ )
			  {
				  // Any exception ends the cursor instead of propagating.
				  cursorSql[_cursor].isEof = true ;
			  }
			}
			finally
			{
				t.unlockThread() ;
			}
		}

		/// <inheritdoc/>
		protected internal override bool cursorEof( int _cursor=0 )
		{
			return cursorSql[_cursor].isEof ;
		}

		/// <inheritdoc/>
		protected internal override DRAROVEL_Shape cursorShape( int _cursor=0 )
		{
			// Falls back to the base class when no row shape is held, for example after
			// cursorFirst on an empty extent.
			if ( cursorSql[_cursor].currShape != null )
				return cursorSql[_cursor].currShape ;
			else
				return base.cursorShape( _cursor ) ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
		  base.doDestroy() ;
		}
		#region sql_core

		/// <summary>
		/// Create master catalog table.
		/// </summary>
		protected internal virtual void macroMasterCreate()
		{
      // Only MsJet creates the catalog table and its unique index, ignoring both errors so an
      // existing catalog is accepted; for MsSql the restructure transaction runs empty.
      DRAROVEL_LayerSqlSwAbstract t=this;

      if( t.IsReadOnly )
        return ;

			oGisDb.sqlTransactRestructStart();
			try
			{
				if( oGisDb.IsMsJet )
				{
					try
					{
						oGisDb.sqlExec( t.getCmd( 0 ) );
					}
					catch( Exception /*e*/ )
					{}
					try
					{
						oGisDb.sqlExec( t.getCmd( 1 ) );
					}
					catch( Exception /*e*/ )
					{}
				}
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		/// <summary>
		/// Write table info to master table
		/// </summary>
		/// <param name="_extent">
		/// extent to be written
		/// </param>
		/// <param name="_type">
		/// shape type
		/// </param>
		/// <param name="_name">
		/// name of the layer
		/// </param>
		/// <param name="_dim">
		/// dimension
		/// </param>
		protected internal override void macroMasterUpdate( DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, String _name , DRAROVEL_DimensionType _dim)
		{
	      DRAROVEL_LayerSqlSwAbstract t=this;
        String n=null ;

        if( t.IsReadOnly )
      	  return ;

				// Closes query 0 and both table slots before writing the catalog.
				oGisDb.sqlQueryClose(0);
				oGisDb.sqlTableClose( 0 );
				oGisDb.sqlTableClose( 1 );



				// Spatial type per shape type: MsSql writes 14 for points, 14.1 for arcs, 14.2 for
				// polygons and 14.3 for multipoints, complex and anything else; MsJet always
				// writes 1. setUp reads the MsSql values back.
				switch( _type )
				{
					case DRAROVEL_ShapeType.Point :
						if( oGisDb.IsMsSql )
						{
							n = "14";
						}
					    if( oGisDb.IsMsJet )
					    {
						    n = new string ( '1', 1 );
						}
					break;
				  case DRAROVEL_ShapeType.MultiPoint :
				  	if( oGisDb.IsMsSql )
						{
							n = "14.3";
						}
				    if( oGisDb.IsMsJet )
				    {
					    n = new string ( '1', 1 );
					  }
				  break;
				  case DRAROVEL_ShapeType.Arc :
				    if( oGisDb.IsMsSql )
						{
							n = "14.1";
						}
				    if( oGisDb.IsMsJet )
				    {
					    n = new string ( '1', 1 );
					  }
				  break;
				  case DRAROVEL_ShapeType.Polygon :
				    if( oGisDb.IsMsSql )
						{
							n = "14.2";
						}
				    if( oGisDb.IsMsJet )
				    {
					    n = new string ( '1', 1 );
					  }
				  break;
          case DRAROVEL_ShapeType.Complex :
            if( oGisDb.IsMsSql )
            {
              n = "14.3";
            }
            if( oGisDb.IsMsJet )
            {
              n = new string ( '1', 1 );
            }
          break;
          default:
            if( oGisDb.IsMsSql )
            {
              n = "14.3";
            }
            if( oGisDb.IsMsJet )
            {
              n = new string ( '1', 1 );
            }
          break;
				}
				try
				{
					// Command 35 updates type and extent of this layer's catalog row; errors are
					// ignored, so a missing row stays missing.
					oGisDb.sqlExec( Format( t.getCmd( 35 ), t.tableMaster,
                                  n,
                                  DotFloatToStr(_extent.XMin) ,DotFloatToStr(_extent.YMin),DotFloatToStr(_extent.XMax),DotFloatToStr(_extent.YMax),
                                  t.filter ) );
				}catch( Exception /*e*/ )
				{ }

		}

		/// <summary>
		/// Create real table.
		/// </summary>
		/// <param name="_extent">
		/// extent to be written
		/// </param>
		/// <param name="_type">
		/// shape type
		/// </param>
		protected internal virtual void macroTableCreate(DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type)
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
      String shapeType=null ;

      if( t.IsReadOnly )
      {
        return ;
      }

			// MsJet tables always get owner admin in the catalog.
			if( oGisDb.IsMsJet )
			   nameSchema = (String) "admin" ;

			// Same MsSql mapping as macroMasterUpdate, while MsJet writes 4 here and
			// macroMasterUpdate later writes 1.
			switch( _type )
			{
				case DRAROVEL_ShapeType.Point :
				  	if( oGisDb.IsMsSql )
						{
							shapeType = "14";
						}
					if( oGisDb.IsMsJet )
					{
						shapeType = new string ( '4', 1 );
					}
				break;
        case DRAROVEL_ShapeType.MultiPoint :
          if( oGisDb.IsMsSql )
          {
            shapeType = "14.3";
          }
          if( oGisDb.IsMsJet )
          {
            shapeType = new string ( '4', 1 );
          }
        break;
        case DRAROVEL_ShapeType.Arc :
          if( oGisDb.IsMsSql )
          {
            shapeType = "14.1";
          }
          if( oGisDb.IsMsJet )
          {
            shapeType = new string ( '4', 1 );
          }
        break;
        case DRAROVEL_ShapeType.Polygon :
          if( oGisDb.IsMsSql )
          {
            shapeType = "14.2";
          }
          if( oGisDb.IsMsJet )
          {
            shapeType = new string ( '4', 1 );
          }
        break;
        case DRAROVEL_ShapeType.Complex :
          if( oGisDb.IsMsSql )
          {
            shapeType = "14.3";
          }
          if( oGisDb.IsMsJet )
          {
            shapeType = new string ( '4', 1 );
          }
        break;

        default:
          if( oGisDb.IsMsSql )
          {
            shapeType = "14.3";
          }
          if( oGisDb.IsMsJet )
          {
            shapeType = new string ( '4', 1 );
          }
        break;
			}

			oGisDb.sqlTransactRestructStart();
			try
			{
				if( oGisDb.IsMsSql )
				{
						try
						{
  							// MsSql: create the table, register its geometry column and build the
  							// spatial index, then insert the catalog row naming the geometry
  							// column. If any of the first three steps fails, macroMasterUpdate is
  							// called instead to update an existing catalog row.
  							oGisDb.sqlExec( Format( t.getCmd( 2 ), t.Table, nameGeometryTable ) );
  							oGisDb.sqlExec( Format( t.getCmd( 3 ), nameSchema, nameGeometryTable ) );
                            oGisDb.sqlExec( Format( t.getCmd( 4 ), nameSchema, nameGeometryTable ) );
      		try
					{
  						// Catalog insert errors are ignored, for example when the row already
  						// exists.
  						oGisDb.sqlExec( Format( t.getCmd( 50 ),  t.tableMaster, shapeType, nameGeometryTable, nameSchema, nameGeometryBlob, DotFloatToStr(_extent.XMin) ,DotFloatToStr(_extent.YMin),DotFloatToStr(_extent.XMax),DotFloatToStr(_extent.YMax), t.getCmd(92), t.getCmd(92)) );
					}
          		catch( Exception /*e*/ )
          		{}
						}
						catch( Exception /*e*/ )
						{
					    	macroMasterUpdate( _extent , _type, "",t.DefaultDimension );//force master write
						}
				}
				else if( oGisDb.IsMsJet )
				{
						try
						{
  							// MsJet: create the X/Y table, index X and Y, and insert a catalog row
  							// naming the X and Y columns.
  							oGisDb.sqlExec( Format( t.getCmd( 5 ), t.Table, nameGeometryTable ) );
  							oGisDb.sqlExec( Format( t.getCmd( 96 ), nameGeometryTable, t.Table ) );
  							oGisDb.sqlExec( Format( t.getCmd( 97 ), nameGeometryTable, t.Table ) );
            		try
						{
						    oGisDb.sqlExec( Format( t.getCmd( 50 ), t.tableMaster, shapeType, nameGeometryTable, nameSchema, "", DotFloatToStr(_extent.XMin) ,DotFloatToStr(_extent.YMin),DotFloatToStr(_extent.XMax),DotFloatToStr(_extent.YMax), t.getCmd(87) ,t.getCmd(88) ) );
  						}
            		catch( Exception /*e*/ )
            		{}
            }
            	catch( Exception /*e*/ )
            	{
					  		macroMasterUpdate( _extent, _type, "",t.DefaultDimension ) ;//force master write external
            	}
				}
			}

			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}

		}

		/// <summary>
		/// Alter structure (add new)
		/// </summary>
		/// <param name="_layer">layer which structure is used</param>
		protected internal override void macroTableAlter( DRAROVEL_LayerVector _layer)
		{
      DRAROVEL_LayerSqlSwAbstract s=this;

      if( s.IsReadOnly )
      {
        return ;
      }

			// Adds, drops or widens columns so the table matches _layer's fields, inside one
			// restructure transaction. Deleted fields drop their column; unsaved fields, or all
			// fields when _layer is another layer, add a column with suffix retries on clashes;
			// saved string fields whose width changed are altered.
			oGisDb.sqlQueryClose(0);
			oGisDb.sqlTableClose( 0 );
			int i, iii ;

			DRAROVEL_FieldInfo fld  ;
			String sname ;
			int iCode, i1 ;

			try
			{
				iCode = StrToInt( s.getCmd( 67 ) ) ;
			}
			catch( Exception /*e*/ )
			{
				iCode = 16 ;
			}

			// for multi table storages export names are already filled with the data
			// trimed to the correct length
			_layer.PrepareExportFieldNames( iCode, this != _layer );


			String pref;
			if ( IsStringEmpty( nameGeometryTable ) )
			   pref = s.Table ;
			else
			   pref = nameGeometryTable ;

			oGisDb.sqlTransactRestructStart() ;
			try
			{
				for ( i = 0; i <= _layer.Fields.Count - 1; i ++ )
				{
					fld = _layer.FieldInfo( i );
					sname = fld.ExportName ;

					// i1 is the name length plus two, capped at iCode; a retry keeps i1 - 2
					// characters and appends a two-digit hex counter. With iCode 16, POPULATION
					// retries as POPULATION00, POPULATION01 and so on; a 16-character name has its
					// last two characters replaced.
					i1 = Min ( ( sname == null ? 0 : sname.Length ) + 2, iCode);

					if( fld.Deleted )
					{
						try
						{
							oGisDb.sqlExec( Format( s.getCmd( 55 ), pref, sname ) );
						}
						catch( Exception /*e*/ )
						{}
					}
					else if( ( !fld.Saved ) || ( this != _layer ) )
					{
						// Up to 256 attempts; when the attempt with counter 255 fails, the
						// exception propagates.
						for ( iii = 0; iii <= 255; iii++ )
						{
							try
							{
								switch ( fld.FieldType )
								{
									case DRAROVEL_FieldType.String :oGisDb.sqlExec( Format(s.getCmd(56), pref, sname, fld.NewWidth ) ) ;break ;
									case DRAROVEL_FieldType.Date   :oGisDb.sqlExec( Format(s.getCmd(58), pref, sname ) ) ;break ;
									case DRAROVEL_FieldType.Boolean:oGisDb.sqlExec( Format(s.getCmd(59), pref, sname ) ) ;break ;
									case DRAROVEL_FieldType.Number :
										// Integers of width up to 9 become INTEGER, wider ones
										// BIGINT, and any decimals make a DOUBLE column.
										if ( fld.NewDecimal == 0 )
										{
											if ( fld.Width <= 9 )
											    oGisDb.sqlExec( Format(s.getCmd(60), pref, sname ) ) ;
											else
											    oGisDb.sqlExec( Format(s.getCmd(61), pref, sname ) ) ;
										}
										else
										{
											oGisDb.sqlExec( Format(s.getCmd(62), pref, sname ) ) ;
										}
									break;
									case DRAROVEL_FieldType.Float  :oGisDb.sqlExec( Format(s.getCmd(62), pref, sname ) ) ;break;
									default:
										throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
								}

								break;
							}
							catch( Exception )
							{
								sname = Format( "%s%.2x", Copy( sname, 0, i1 - 2 ), iii );
								if( iii == 255 ){
									throw ;
								}
							}
						}
						fld.Saved = true ;
						// The name actually used, including any suffix, is written back to
						// ExportName. Name keeps NewName.
						fld.ExportName = sname;
						// After a successful add, the pending name, width and decimals become the
						// stored ones.
						fld.Name = fld.NewName ;
						fld.Width = fld.NewWidth ;
						fld.Decimal = fld.NewDecimal ;
					}
					else
					{
						// Saved fields are not renamed here: a pending rename is reverted to the
						// stored name.
						if( fld.NewName != fld.Name )
						{
							fld.NewName = fld.Name;
							fld.ExportName = fld.Name;
						}
						// String field only
						if ( ( fld.FieldType == DRAROVEL_FieldType.String ) && ( fld.Width != 1999 ) )
						{
							// Only string fields with a changed width, other than width 1999, are
							// altered; if the ALTER fails the pending width is rolled back.
							if ( fld.NewWidth != fld.Width )
							{
								try
								{
									oGisDb.sqlExec( Format(s.getCmd(57), pref, sname, fld.NewWidth ) ) ;
								}
								catch( Exception /*e*/ )
								{
									fld.NewWidth = fld.Width ;
								}
							}
						}
					}
				}//for
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		/// <inheritdoc/>
		protected internal override void macroTableDrop()
		{
			DRAROVEL_LayerSqlSwAbstract t=this;

			if( t.IsReadOnly )
				return ;

			// Removes the layer in order: on MsSql drop the spatial index and unregister the
			// geometry column, then delete the catalog row, then drop the table. Each step ignores
			// its own errors so later steps still run.
			oGisDb.sqlTransactRestructStart() ;
			try
			{
				if( oGisDb.IsMsSql )
				{
					try
					{
						oGisDb.sqlExec( Format( t.getCmd( 7 ), nameSchema, nameGeometryTable ) ) ;
					}
					catch( Exception /*e*/ )
					{}
					try
					{
						oGisDb.sqlExec( Format( t.getCmd( 8 ), nameSchema, nameGeometryTable ) ) ;
					}
					catch( Exception /*e*/ )
					{}
				}

				try
				{
					oGisDb.sqlExec( Format( t.getCmd( 34 ), t.tableMaster, t.filter ) ) ;
				}
				catch( Exception /*e*/ )
				{}

				try
				{
					oGisDb.sqlExec( Format( t.getCmd( 9 ), t.Table ) ) ;
				}
				catch( Exception /*e*/ )
				{}
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit() ;
			}
		}

		/// <summary>
		/// Set a field value of the opened table row.
		/// </summary>
		/// <param name="_id">table id</param>
		/// <param name="_name">field name</param>
		/// <param name="_val">value</param>
		protected internal virtual void macroTableSetField( int _id, string _name, object _val )
		{
			DRAROVEL_LayerSqlSwAbstract t=this;

			if( t.IsReadOnly )
				return ;

			// Regular fields are written by export name with their width; unknown names and
			// file-format columns such as the uid or X/Y are written by the given name with width
			// 1. Errors propagate.
			int idx = FindField( _name ) ;
			try
			{
				if( ( idx >= 0 ) && !FieldInfo( idx ).FileFormat )
					oGisDb.sqlTableSetField( _id, FieldInfo( idx ).ExportName, _val, FieldInfo( idx ).NewWidth ) ;
				else
					oGisDb.sqlTableSetField( _id, _name, _val, 1 ) ;
			}
			catch( Exception /*e*/ )
			{ throw ; }
		}

		/// <summary>
		/// Read info about exiting fields.
		/// </summary>
		public void ReStructure()
		{
			// Public entry that rebuilds Fields from the table through macroQueryStructure.
			macroQueryStructure() ;
		}

		/// <summary>
		/// Read info about exiting fields.
		/// </summary>
		protected internal virtual void macroQueryStructure()
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
			int i ;
			int iii = 0;
			// Rebuilds Fields from the table's columns: a query with WHERE 1=0 returns columns but
			// no rows, and sqlQueryStructure reports each column to macroAddField. Internal
			// columns from command 98 or 99 are marked hidden, read-only and file-format, the uid
			// column gets IsUID, and an MI_STYLE column turns on hasStyle.
			Fields.Clear();

			oGisDb.sqlQueryOpen( Format( t.getCmd( 19 ), nameGeometryTable , "1=0" ) , 0 );
			oGisDb.sqlQueryStructure( t.Table, nameGeometryIndex, macroAddField ) ;

			// prepareColumnsNames returns the cached list when it is non-empty, so this only
			// builds columnsNames when it is still empty.
			if( oGisDb.IsMsSql )
				columnsNames = prepareColumnsNames();

			TStringList nfl = new TStringList();
			try
			{
				if( oGisDb.IsMsSql )
				{
					nfl.Text = t.getCmd( 98 ) ;
				}
				if( oGisDb.IsMsJet )
				{
					nfl.Text = t.getCmd( 99 ) ;
				}
				nfl.Sorted = true;
				DRAROVEL_FieldInfo fld ;

				for ( i = 0; i <= Fields.Count - 1; i ++ )
				{
					fld = FieldInfo( i ) ;
					if( nfl.Find( fld.NewName, ref iii  ))
					{
						fld.FileFormat = true ;
						fld.Hidden = true ;
						fld.ReadOnly = true ;
						if( fld.NewName == t.getCmdGEOUID( 0 ) )
							fld.IsUID = true ;
					}
					else if( fld.NewName == "MI_STYLE" )
					{
						hasStyle = true ;
					}
				}
			}
			finally
			{
				FreeObject( ref nfl );
				nfl = null ;
			}

			oGisDb.sqlQueryClose( 0 ) ;
			ReadFieldRules ();
		}

		/// <summary>
		/// Delete row physically.
		/// </summary>
		/// <param name="_uid">
		/// uid of the row to be deleted
		/// </param>
		protected internal virtual void macroShapeDelete( long _uid )
		{
      DRAROVEL_LayerSqlSwAbstract t=this;
      if( t.IsReadOnly )
      {
        return ;
      }

			try
			{
				// Deletes the row with this uid; errors propagate.
				oGisDb.sqlExec( Format( t.getCmd( 33 ), t.Table, nameGeometryIndex, _uid ) );
			}
			catch( Exception /*e*/ )
			{
				throw ;
			}
		}

    /// <summary>
    /// Callback for sqlQueryStructure; forwards the column description to AddFieldInternal.
    /// </summary>
    protected internal void macroAddField( string _uidname, string _name, DRAROVEL_FieldType _type, int _width, int _decimal,
                                 bool _saved = true, int _binary = 0 )
    {
      AddFieldInternal( _name, _type, _width, _decimal, _saved, _binary );
    }

		/// <summary>
		/// Update single row. If row does not exists, one will be created.
		/// </summary>
		/// <param name="_shp">
		/// shape to be updated
		/// </param>
		/// <param name="_import">
		/// if true, then import operation is performed
		/// </param>
		protected internal override void macroShapeUpdate( DRAROVEL_Shape _shp, bool _import
		)
		{
      // Writes one shape. Import mode creates a row with a fresh uid; update mode opens the row
      // with the shape's uid. Geometry is written through temp tables on MsSql, or as centroid X/Y
      // on MsJet, then the flagged fields, then the row is posted. The attempt is retried up to 9
      // times, all inside one update transaction.
      DRAROVEL_LayerSqlSwAbstract t=this;

      if( t.IsReadOnly )
      {
        return ;
      }

			int i;
			DRAROVEL_FieldInfo fld ;
			Object val ;
			long id;
			String st;

			// ugh turns true only when the MsSql fallback let the server assign the uid; an error
			// after that ends the loop without retrying or rethrowing.
			bool ugh = false;

      oGisDb.sqlTransactUpdateStart();
			try
			{
				// while there was an error redo this
				for( int ii = 9 ; ii > 0 ; )
				{
					try
					{
						// Import takes lastUid + 1, or macroUidNew when lastUid is -1 after
						// macroUpdateStart. With a table maximum of 41, macroUidLast gives 42 and
						// macroUidNew 43, and the next shape gets 44.
						if( _import )
						{
							id = lastUid ;
							if( id < 0 )
							{
								id = macroUidNew(ref ugh) ;
							}
							else
							{
								id = id + 1;
							}

							if(!ugh)
								lastUid = id ;

							if( oGisDb.IsMsSql )
							{
								try
								{
  									// MsSql first inserts the chosen uid explicitly into the
  									// identity column; if that fails, a row with NULL geometry is
  									// inserted and the server's identity is read back as the uid.
  									oGisDb.sqlExec( Format( t.getCmd( 51 ), t.Table, t.Table, id, t.Table ) ) ;
								}
  								catch( Exception /*e*/ )
  							{
  

  									// guaranted import
  									oGisDb.sqlExec( Format( t.getCmd( 53 ), t.Table, t.getCmd( 85 ), "NULL" ) ) ;

  									oGisDb.sqlQueryOpen( t.getCmd( 52 ), 0 ) ;
  									if( !oGisDb.sqlQueryEof( 0 ) )
  									{
  										id = VarToInt32( oGisDb.sqlQueryGetField (t.getCmd( 84 ), 0 ) ) ;
  										oGisDb.sqlQueryClose(0);
  										ugh = true ;
  									}
  							}

								// The row is then opened for writing by uid through the
								// descendant's sqlTableOpenWrite.
								sqlTableOpenWrite( 0, t.Table, nameGeometryIndex, id ) ;

							}
							else
							{
								// MsJet appends a row only on the first attempt; retries reuse it
								// and just set a new uid.
								if( ii == 9 )
									sqlTableAppend( 0, t.Table );

								macroTableSetField( 0, nameGeometryIndex, (Object) id ) ;

							}
						}
						else
						{
							// Update mode writes into the existing row under the shape's own uid.
							id = _shp.Uid ;
							sqlTableOpenWrite( 0, t.Table, nameGeometryIndex, id ) ;
						}

						if( oGisDb.IsMsSql )
						{
  							try{
  								// Leftover temp tables are dropped first, ignoring errors.
  								oGisDb.sqlExec( Format( t.getCmd( 10 ),  randomName ) ) ;
  							}catch( Exception /*e*/ )
  							{}

  							try{
  								oGisDb.sqlExec( Format( t.getCmd( 11 ),  randomName ) ) ;
  							}catch( Exception /*e*/ )
  							{}

  							try
  							{
  								// The shape goes to the server as hex WKB, is converted into a
  								// native geometry in temp<name>#SW_GEOMETRY, and is read back as a
  								// geometry value set into the row's geometry column.
  								oGisDb.sqlExec( Format( t.getCmd( 46 ),  DRAROVEL_GeometryFactory.GisExportWKB2Hex( _shp  ), randomName ) );
  								oGisDb.sqlExec( Format( t.getCmd( 47 ),  randomName, randomName ) );
  								oGisDb.sqlQueryOpen( Format( t.getCmd( 45 ),  randomName, "SW_GEOMETRY" ), 0 );
  								if( !oGisDb.sqlQueryEof(0) )
  								{
  									oGisDb.sqlTableSetGeometry( 0, nameGeometryBlob, oGisDb.sqlQueryGetGeomVAR( t.getCmdGEOMETRY( 0 ), "", 0, false ), null ) ;
  									oGisDb.sqlQueryClose( 0 ) ;
  								}
  							}
  							finally{
  								try
  								{
  									oGisDb.sqlExec( Format( t.getCmd( 10 ), randomName ) ) ;
  								}
  								catch( Exception /*e*/ )
  								{}

								try
								{
  									oGisDb.sqlExec( Format( t.getCmd( 11 ), randomName ) ) ;
								}
								catch( Exception /*e*/ )
								{}
							}

						}

						// Only flagged fields are written, and in update mode only those the shape
						// reports as modified.
						for( i = 0; i < Fields.Count ; i++ )
						{
							fld = FieldInfo( i );
							if( ( fld.Flags & 1 ) == 0 )
							{
								continue ;
							}

							if( !_import )
							{
							  if( !_shp.IsFieldModified( fld.NewName ) )
								continue ;
							}

              					val = _shp.GetFieldEx( fld.NewName ) ;

							switch ( fld.FieldType )
							{
								case DRAROVEL_FieldType.String:
								{
									if ( VarIsNull( val ) )
									{
										macroTableSetField( 0, fld.NewName, val  ) ;
									}
									else
									{
										st = VarToString( val ) ;
										macroTableSetField( 0, fld.NewName, st ) ;
									}
									continue ;
								}
								case DRAROVEL_FieldType.Date :
								{
									macroTableSetField( 0, fld.NewName,val ) ;
									continue ;
								}
								case DRAROVEL_FieldType.Boolean :
								{
							        // Booleans are stored as the characters '1' or '0'.
							        if (  VarToBoolean( val ) == true )
							        {
										macroTableSetField( 0, fld.NewName, '1' );//T
							        }
							        else
							        {
										macroTableSetField( 0, fld.NewName, '0' );//F
							        }
							        continue ;
							    }
								case DRAROVEL_FieldType.Number :
								{
									macroTableSetField( 0, fld.NewName,val ) ;
									continue ;
								}
								case DRAROVEL_FieldType.Float :
								{
							        macroTableSetField( 0, fld.NewName, val );
							        continue ;
							    }
								default :
							        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 ) ;
							}
						}

						// MsJet stores the shape's centroid in the X and Y columns, which
						// readShape later reads back as a point.
						if( oGisDb.IsMsJet )
						{
							macroTableSetField(0, t.getCmd(87), (Object)_shp.Centroid().X ) ;
							macroTableSetField(0, t.getCmd(88), (Object)_shp.Centroid().Y ) ;
						}

						// Posting completes the attempt and the loop exits.
						oGisDb.sqlTablePost(0);
						break ;
          }//try
					catch( Exception e )
					{
						st = e.Message ;
						// Retries only when the uid was chosen here: the counter drops, the ninth
						// failure rethrows, otherwise Sleep(GetRandom(100)) pauses and lastUid is
						// refreshed from GetLastUid, so the next attempt uses lastUid + 1.
						if( !ugh )
						{
							if( --ii <= 0 )
								throw ;
							Sleep( GetRandom( 100 ) ) ;
							lastUid = GetLastUid () ;
						}
						else
							break ;

				   }
			   }
			}
			finally
			{
				oGisDb.sqlTransactUpdateCommit();
			}
		}

		/// <summary>
		/// Get UID of last added row table
		/// </summary>
		/// <returns>
		///  last added UID
		/// </returns>
		protected internal virtual long macroUidLast()
		{
  			DRAROVEL_LayerSqlSwAbstract t = this;
  			try
  			{
  				// Returns the maximum uid plus one, or 0 when the query fails, has no row or the
  				// maximum is NULL; a maximum of 41 gives 42.
  				oGisDb.sqlQueryOpen( Format( t.getCmd( 15 ), nameGeometryTable ), 0);
  			}
  			catch( Exception /*e*/ )
  			{
  				return 0 ;
  			}

  			try
  			{
  				if( oGisDb.sqlQueryEof(0) )
  					return 0;
  				else
  				{
  					try
  					{
  						Object fieldxx = oGisDb.sqlQueryGetField( t.getCmd( 83 ), 0 ) ;

  						if( VarIsNull( fieldxx ) )
  							return 0 ;

  						return  VarToInt64( fieldxx ) + 1 ;
  					}
  					catch( Exception /*e*/ )
  					{
  						return 0 ;
  					}
  				}
  			}
  			finally
  			{
  				oGisDb.sqlQueryClose(0) ;
  			}
		}

		/// <summary>
		/// Get UID or reserve a UID range. If SpatialWare reserved a range, then
		/// <c>nonguaranted</c> is True.
		/// </summary>
		/// <returns>
		/// UID
		/// </returns>
		protected internal virtual long macroUidReserve()
		{
      long selectedID ;
      DRAROVEL_LayerSqlSwAbstract t = this;
      long result = -1 ;
      // Reserves a uid by writing a placeholder row in its own update transaction. MsSql inserts a
      // row with NULL geometry and reads the identity the server assigned; MsJet appends a row
      // carrying the computed uid. Failures are retried up to 9 times while the uid is computed
      // locally.
      if(t.IsReadOnly)
      {
        return result ;
      }

			bool nonguaranted = false ;

			// set reading only for the table
			macroUpdateStart();

			selectedID = -1 ;

			try
			{
				// while there was an error redo this
				for( int ii = 9 ; ii > 0 ; )
				{
					try
					{
						// The first attempt asks macroUidNew; a retry uses lastUid + 1, with
						// lastUid refreshed in the catch.
						if( selectedID < 0 )
							selectedID = macroUidNew(ref nonguaranted) ;
						else
							selectedID = selectedID + 1;

						if( oGisDb.IsMsSql )
						{
							oGisDb.sqlExec( Format( t.getCmd( 53 ), t.Table, t.getCmd( 85 ), "NULL" ) );

							oGisDb.sqlQueryOpen( t.getCmd( 52 ), 0 );
							if( !oGisDb.sqlQueryEof( 0 ) )
							{

								selectedID = VarToInt32( oGisDb.sqlQueryGetField (t.getCmd( 84 ), 0 ) ) ;
								oGisDb.sqlQueryClose(0);

                nonguaranted = true;
							}
						}
						else
						{
						  // The row is appended only on the first attempt; retries rewrite its uid
						  // and post again.
						  if( ii == 9 )
								sqlTableAppend( 0, t.Table );
							macroTableSetField( 0, nameGeometryIndex, (Object) selectedID ) ;

							oGisDb.sqlTablePost( 0 );
            }

						break ;

					}
					catch( Exception /*e*/ )
					{
						// After a server-assigned id an error ends the loop and the id read so far
						// is returned.
						if( !nonguaranted )
						{
						  if( --ii <= 0 )
                throw ;
						  Sleep( GetRandom( 100 ) ) ;
						  lastUid = GetLastUid () ;
						  selectedID = lastUid ;
						}
						else
							break;
					}
				}

				result = selectedID ;
			}

			finally
			{
				macroUpdateEnd();
			}

			return result ;
		}

		/// <summary>
		/// Create next available UID (but do not lock table).
		/// </summary>
		/// <returns>
		///   Generated UID.
		/// </returns>
		protected internal virtual long macroUidNew(ref bool _guaranted)
		{
			// Clears _guaranted and returns macroUidLast() + 1, so a table whose maximum uid is 41
			// yields 43.
			_guaranted = false ;
			return macroUidLast() + 1 ;
		}

		/// <summary>
		/// Position the query on the given record, reopening it if needed.
		/// </summary>
		/// <param name="_uid">uid of the record</param>
		/// <param name="_cursor">cursor id</param>
		/// <returns>true if the query was reopened</returns>
		protected internal virtual bool macroFetchRecord( long _uid, int _cursor )
		{
			DRAROVEL_LayerSqlSwAbstract t=this;
			bool res = true ;

			// Skips the requery when the open query stands on the requested uid; otherwise closes
			// it and reopens command 20 on the bare table filtered by the uid column. Returns true
			// when it reopened.
			if( !oGisDb.sqlQueryEof( _cursor ) && ( VarToInt32( sqlQueryGetGEOUID( _cursor ) ) == _uid ) )
				res = false ;

			if( res )
			{
				oGisDb.sqlQueryClose( _cursor ) ;
				oGisDb.sqlQueryOpen( Format( t.getCmd( 20 ), nameGeometryTable, nameGeometryIndex, _uid ), _cursor ) ;
			}

			return res ;
		}

		#endregion

	}

}
