/*
 * Implements the Informix Spatial DataBlade vector layer as an abstract base that keeps geometry
 * and attributes in one SQL table per layer and registers that table in the GEOMETRY_COLUMNS and
 * SPATIAL_REFERENCES metadata tables. macroConnect checks the connection parameters, parses the
 * layer name, reads the layer's metadata row and narrows the dialect to the stored geometry type;
 * setUp then derives the coordinate system, extent and field list from the database. Reading uses
 * numbered cursors: cursorFirst picks one of the SELECT templates built by prepareCommandList, and
 * cursorNext walks the rows through readShape and the subclass's sqlQueryGetGeometry before
 * falling back to in-memory candidates. Writing goes through macroShapeUpdate and the abstract
 * sqlTable* methods inside update transactions with randomized retries. Build, macroTableCreate,
 * macroTableAlter and macroTableDrop change the schema inside restructure transactions.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using LorlaRel.RTL;
	using static LorlaRel.RTL.__Global;

	/*
	  Abstract InformixServerProvider Layer.
	*/

	/// <summary>
	/// Abstract InformixServerProvider Layer.
	/// </summary>
	public abstract class DRAROVEL_LayerSqlIfxAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
		/// <summary>
		/// MetaFactory object.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
		{
			/// <summary>
			/// MetaFactory instance.
			/// </summary>
			public static readonly MetaClass Instance ;

			/// <summary>
			/// The static constructor creates the single MetaClass instance once, before Instance
			/// is first read; GetMetaClass hands out that same object.
			/// </summary>
			static MetaClass()
			{
				Instance = new MetaClass();
			}


			#region Constructors
				/// <summary>
				/// Create an instance.
				/// </summary>
				protected internal MetaClass() { }
			#endregion // Constructors

			#region Public
				/// <inheritdoc/>
				public override Type ActualType()
				{
					// Reports this abstract layer type as the type the factory describes.
					return typeof(DRAROVEL_LayerSqlIfxAbstract);
				}

				/// <inheritdoc/>
				public override Object @new()
				{
					// An abstract layer cannot be instantiated, so any call to the factory method
					// fails with an exception.
					throw new Exception("abstract method");
				}
			#endregion // Public methods
		}

		/// <summary>
		/// Cursor state.
		/// </summary>
		public struct T_cursorSql_LayerSqlIfx
		{
			/// <summary>
			/// Marks the slot as owned by an open cursor; cursorClose cuts off trailing slots whose
			/// flag is false.
			/// </summary>
			public bool           curInUse ;
			/// <summary>
			/// Set by cursorFirst so that the following cursorNext uses the row the query is
			/// already positioned on instead of moving past it.
			/// </summary>
			public bool           isFirst ;
			/// <summary>
			/// Returned by cursorEof; set when the search extent is empty, when both the query rows
			/// and the candidate list are exhausted, or when any exception ends a search.
			/// </summary>
			public bool           isEof ;
			/// <summary>
			/// Raised by GetShape around its ranged re-query and lowered afterwards; cursorOpen
			/// starts it false.
			/// </summary>
			public bool           disableJoinPrimary ;
			public bool           disableJoin ;
			/// <summary>
			/// True when the expanded filter names any of the GIS_ pseudo-fields listed in
			/// cursorFirst; the WHERE text is then not sent to the database, and cursorNext checks
			/// each shape with isInScope instead.
			/// </summary>
			public bool           fullSearch;
			/// <summary>
			/// Shape produced by the last cursorNext step; it is null between steps and after the
			/// end, which makes cursorShape fall back to the base class.
			/// </summary>
			public DRAROVEL_Shape     currShape ;
			/// <summary>
			/// Reusable shape objects, one per geometry kind, created by cursorOpen and freed by
			/// cursorClose.
			/// </summary>
			public DRAROVEL_ShapePoint currPoint ;
			public DRAROVEL_ShapeArc  currArc ;
			public DRAROVEL_ShapePolygon currPolygon ;
			public DRAROVEL_ShapeMultiPoint currMultipoint ;
		}

		#region Private
		  /// <summary>
		  /// Per-cursor state indexed by cursor number; cursorOpen grows the array to fit a new
		  /// index and cursorClose shrinks it from the end.
		  /// </summary>
		  protected internal T_cursorSql_LayerSqlIfx[] cursorSql = null ;
		  /// <summary>
		  /// Upper-cased Storage parameter; macroConnect rejects every value other than the Spatial
		  /// DataBlade storage name.
		  /// </summary>
		  protected internal String storageName ;
		  /// <summary>
		  /// Cached select list, holding either the full column list from prepareColumnsNamesEx or
		  /// the comma-prefixed list from prepareColumnsNames; both builders only rebuild it when
		  /// it is empty.
		  /// </summary>
		  protected internal String columnsNames ;
		  /// <summary>
		  /// Uid column name, set from command 70 by macroConnect; it keys the structure query in
		  /// setUp and is the only entry of the skip list in prepareColumnsNames.
		  /// </summary>
		  protected internal String nameColumnFeaUid ;
		  /// <summary>
		  /// Geometry column name, read from the metadata row by macroConnect or set to command 71
		  /// by macroTableCreate; getCmdGEOMETRY returns it.
		  /// </summary>
		  protected internal String nameColumnGeometry ;
		  /// <summary>
		  /// The geometry and features names are unqualified; parseConfigLayerName and the metadata
		  /// row set both to the same value, and fget_TableGeometry and fget_TableFeatures add the
		  /// schema prefix.
		  /// </summary>
		  protected internal String nameTableFeatures ;
		  protected internal String nameTableGeometry ;
		  /// <summary>
		  /// Spatial reference id placed in every envelope and WKT literal; macroConnect reads it
		  /// from metadata and macroTableCreate assigns it, falling back to 0.
		  /// </summary>
		  protected internal int srId ;
		  /// <summary>
		  /// True unless the GeometryRelationships parameter equals Client; when true, cursorFirst
		  /// evaluates DE-9IM relations in SQL with ST_Relate instead of on the client.
		  /// </summary>
		  protected internal bool isDe9iOnServerSide;

		  /// <summary>
		  /// Highest uid handed out in the current update session; macroUpdateStart resets it to
		  /// -1, so the first import in macroShapeUpdate reloads it from the table.
		  /// </summary>
		  protected internal long lastUid;
		  protected internal int fixGEOUID;
		  /// <summary>
		  /// Catalog, schema and name of the layer, parsed from Table by parseConfigLayerName,
		  /// lower-cased with their quotes doubled, and used in the metadata WHERE clauses.
		  /// </summary>
		  protected internal String strCatalog ;
		  protected internal String strSchema ;
		  protected internal String strName ;
		#endregion

		/// <summary>
		/// Layer name from the configuration.
		/// </summary>
		internal String tableConfig;

		#region Constructors

		  /// <summary>
		  /// Create an instance.
		  /// </summary>
		  public DRAROVEL_LayerSqlIfxAbstract()
		  {
			  // Adds the persistent and exportable subtype flags to whatever flags the base
			  // constructor has already set.
			  FSubType |= (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Exportable ;
		  }

		#endregion

		#region Abstract methods

		  /*
		    Abstract method for reading shape.

		    Parameters:
		      _uid : shape UID
		      _shapetype : shape type
		      _cursor : cursor number
		  */
		  /// <summary>
		  /// Abstract method for reading shape.
		  /// </summary>
		  /// <param name="_uid">shape UID</param>
		  /// <param name="_shapetype">shape type</param>
		  /// <param name="_cursor">cursor number</param>
		  protected internal abstract void sqlQueryGetGeometry(
			  long            _uid,
			  DRAROVEL_ShapeType  _shapetype,
			  int             _cursor
		  ) ;

		  /*
		    Abstract method for getting primary key name.

		    Parameters:
		      _cursor : cursor number

		    Return:
		      column name
		  */
		  /// <summary>
		  /// Abstract method for getting primary key name.
		  /// </summary>
		  /// <param name="_cursor">cursor number</param>
		  /// <returns>column name</returns>
		  protected internal abstract string sqlQueryNameGEOUID(
			  int _cursor
		  ) ;

		  /*
		    Abstract method for getting primary key value.

		    Parameters:
		      _cursor : cursor number

		    Return:
		      column value
		  */
		  /// <summary>
		  /// Abstract method for getting primary key value.
		  /// </summary>
		  /// <param name="_cursor">cursor number</param>
		  /// <returns> column value</returns>
		  protected internal abstract Object sqlQueryGetGEOUID(
			  int _cursor
		  ) ;

		  /*
		    Abstract method for adding a new table.

		    Parameters:
		      _id : id of the table
		      _table  : name of table
		  */
		  /// <summary>
		  /// Abstract method for adding a new table.
		  /// </summary>
		  /// <param name="_id">id of the table</param>
		  /// <param name="_table">name of table</param>
		  protected internal abstract void sqlTableAppend(
			  int    _id,
			  string _table
		  ) ;

		  /*
		    Abstract method for open table.

		    Parameters:
		      _id : id of the table
		      _table  : name of table
		      _uidCol : primary key
		      _uidVal : primary key value
		  */
		  /// <summary>
		  /// Abstract method for open table.
		  /// </summary>
		  /// <param name="_id">id of the table</param>
		  /// <param name="_table">name of table</param>
		  /// <param name="_uidCol">primary key</param>
		  /// <param name="_uidVal">primary key value</param>
		  protected internal abstract void sqlTableOpenWrite(
			  int    _id,
			  string _table,
			  string _uidCol,
			  long   _uidVal
		  ) ;

		  /*
		    Abstract method for posting changes.

		    Parameters:
		      _id : id of the table
		  */
		  /// <summary>
		  /// Abstract method for posting changes.
		  /// </summary>
		  /// <param name="_id">id of the table</param>
		  protected internal abstract void sqlTablePost(
			  int    _id
		  ) ;

		  /*
		    Abstract method for setting the geometry.

		    Parameters:
		      _id : id of the table
		      _name : geometry field name
		      _shp : shape
		  */
		  /// <summary>
		  /// Abstract method for setting the geometry.
		  /// </summary>
		  /// <param name="_id">id of the table</param>
		  /// <param name="_name">geometry field name</param>
		  /// <param name="_shp">shape</param>
		  protected internal abstract void sqlTableSetGeometry(
			  int    _id,
			  string _name,
			  DRAROVEL_Shape _shp
		  ) ;
		#endregion

		#region Internal properties
			/// <summary>
			/// Get the master table name.
			/// </summary>
			/// <returns>master table name</returns>
			protected internal string fget_TableMaster(
			)
			{
				// Command 57 is the qualified GEOMETRY_COLUMNS metadata table, so TableMaster
				// names the metadata table rather than a layer table.
				return getCmd( 57 ) ;
			}

			/*
			  Get the geometry table name.

			  Returns:
			    geometry table name.
			*/
			/// <summary>
			/// Get the geometry table name.
			/// </summary>
			/// <returns>geometry table name.</returns>
			protected internal string fget_TableGeometry(
			)
			{
				// Qualifies the name only when a schema is known: schema gis and table roads give
				// gis.roads. Every DML and DDL statement on the layer uses this form.
				if ( !IsStringEmpty( strSchema ) )
					return Format( "%s.%s", strSchema, nameTableGeometry ) ;
				else
					return nameTableGeometry ;
			}


			/*
			  Get the features table name.

			  Returns:
			    features table name.
			*/
			/// <summary>
			/// Get the features table name.
			/// </summary>
			/// <returns>features table name.</returns>
			protected internal string fget_TableFeatures(
			)
			{
				// Follows the same qualification rule as fget_TableGeometry; macroConnect sets
				// both names equal, so the two results normally match.
				if ( !IsStringEmpty( strSchema ) )
					return Format( "%s.%s", strSchema, nameTableFeatures ) ;
				else
					return nameTableFeatures ;
			}
		#endregion

		#region Private methods

		  /*
		    Escape a value placed inside an SQL text literal.
		  */
		  /// <summary>
		  /// Escape a value placed inside an SQL text literal.
		  /// </summary>
		  /// <param name="_value">value</param>
		  /// <returns>escaped value</returns>
		  private static string quoteSqlText(
			  string _value
		  )
		  {
			  // A null value passes through unchanged, so callers keep null rather than getting an
			  // empty literal.
			  if ( _value == null )
				  return _value ;
			  // Doubles each single quote, for example a'b becomes a''b, so the value stays inside
			  // one quoted SQL literal.
			  return _value.Replace( "'", "''" ) ;
		  }

		  /*
		    Read shape.

		    Parameters:
		      cursor number
		  */
		  /// <summary>
		  /// Read shape.
		  /// </summary>
		  /// <param name="_cursor">cursor number</param>
		  protected internal void readShape(
			  int _cursor
		  )
		  {
			  int id ;
			  DRAROVEL_ShapeType shapetype ;

			  // Reads the uid of the row the query is positioned on through the subclass;
			  // VarToInt32 narrows it to int before the geometry lookup.
			  id = VarToInt32( sqlQueryGetGEOUID    (             _cursor ) ) ;
			  // Geometry is always requested as the layer's DefaultShapeType, which macroConnect
			  // derives from the metadata type code.
			  shapetype = DefaultShapeType;
			  sqlQueryGetGeometry( id, shapetype, _cursor ) ;

			  // currShape is read right after sqlQueryGetGeometry, so an implementation leaves the
			  // loaded shape there. Whatever getEdited returns replaces it, and a null result
			  // makes cursorNext skip the row.
			  cursorSql[_cursor].currShape = getEdited(
				  cursorSql[_cursor].currShape                                    ) ;
		  }

		  /*
		    Get GEO uid name.

		    Parameters:
		      _id : geometry number

		    Return :
		      column name
		  */
		  /// <summary>
		  /// Get GEO uid name.
		  /// </summary>
		  /// <param name="_id">geometry number</param>
		  /// <returns> column name</returns>
		  protected internal string getCmdGEOUID(
			  int _id
		  )
		  {
			  // Returns the text of command 70, the row-id column token, as a string; a non-string
			  // value yields null.
			  Object nam = getCmd( 70 ) ;
			  return nam as string ;
		  }

		  /*
		    Get shape type command.

		    Returns :
		      name of shapetype column
		  */
		  /// <summary>
		  /// Get shape type command.
		  /// </summary>
		  /// <returns>name of shapetype column</returns>
		  protected internal string getCmdSHAPETYPE(
		  )
		  {
			  // Command 60 is the GEOMETRY_TYPE column of the metadata table.
			  Object nam = getCmd( 60 ) ;
			  return nam as string ;
		  }

		  /*
		    Get geometry command.

		    Returns:
		      name of geometry column
		  */
		  /// <summary>
		  /// Get geometry command.
		  /// </summary>
		  /// <returns>name of geometry column</returns>
		  protected internal string getCmdGEOMETRY(
		  )
		  {
			  // Uses the column name found at connect time rather than a command entry, so the
			  // result is empty until macroConnect or macroTableCreate sets it.
			  string nam = nameColumnGeometry;
			  return nam  ;
		  }

		  /*
		    Get command for extracting geometry tokens.

		    Returns:
		      name of geometry column
		  */
		  /// <summary>
		  /// Get command for extracting geometry tokens.
		  /// </summary>
		  /// <returns>name of geometry column</returns>
		  protected internal string getCmdGEOMETRY_CAST(
		  )
		  {
			  // Command 72 is the WKT-to-geometry call, with the text and the SRID still to be
			  // filled in; macroConnect may switch its function to a type-specific one through
			  // updateDialectList.
			  Object nam = getCmd( 72 ) ;
			  return nam as string ;
		  }


                  /*
                    Get shape (re)reading buffer size.

                    Returns:
                        number of bytes
                  */
                  /// <summary>
                  ///   Get shape (re)reading buffer size.
                  /// </summary>
                  /// <returns>
                  ///   number of bytes
                  /// </returns>
                  protected internal string getCmdBufferSize(
		  )
		  {
		      // Renders getBufferSize as decimal text so it can be placed inside SQL strings.
		      return IntToStr(getBufferSize());
		  }


    		  /*
    		    Get shape (re)reading buffer size.

    		    Returns:
    		        number of bytes
    		  */
    		  /// <summary>
    		  ///   Get shape (re)reading buffer size.
    		  /// </summary>
    		  /// <returns>
    		  ///   number of bytes
    		  /// </returns>
    		  protected internal int getBufferSize(
    		  )
    		  {
    		      // Slice length that prepareSelectCommandEx passes to commands 31 and 32, both as
    		      // the lvarchar cast size and as the substr length.
    		      return 2000;
    		  }


		  /*
		    Prepare command.
		  */
		  /// <summary>
		  /// Prepare command.
		  /// </summary>
		  protected internal override void prepareCommandList(
		  )
		  {
			  // Slots are referenced by number across the class, so each entry must keep its
			  // index. %s and %d are Format placeholders and <#...#> names are dialect macros.
			  // Entries 12 to 19 pair a query with its result alias: 12 selects MIN of SE_XMIN as
			  // MIN_XMIN, and 13 names that alias for sqlQueryGetField.
			  initializeCommandList( 82 ) ;

			  // 0
			  FSQLCommands[ 0] = "CREATE TABLE <#SDE#>.<#GEOMETRY_COLUMNS#>" +
			  "(" +
			  "F_TABLE_CATALOG <#VARCHAR#>(32) NOT NULL," +
			  "F_TABLE_SCHEMA <#VARCHAR#>(32) NOT NULL," +
			  "F_TABLE_NAME <#VARCHAR#>(128) NOT NULL," +
			  "F_GEOMETRY_COLUMN <#VARCHAR#>(128) NOT NULL," +
			  "STORAGE_TYPE <#INTEGER#>," +
			  "GEOMETRY_TYPE <#VARCHAR#>(30) NOT NULL," +
			  "COORD_DIMENSION <#INTEGER#>," +
			  "SRID <#INTEGER#> NOT NULL," +
			  "PRIMARY KEY (f_table_catalog, f_table_schema," +
			  "f_table_name, f_geometry_column) CONSTRAINT sde.geocol_pk," +
			  "FOREIGN KEY(srid) REFERENCES <#SDE#>.<#SPATIAL_REFERENCE#>(srid)" +
			  " CONSTRAINT sde.geocol_fk)"
			  ;

			  // 1
			  FSQLCommands[ 1] =  "CREATE TABLE <#SDE#>.<#SPATIAL_REFERENCES#>" +
			  "(" +
			  "SRID <#INTEGER#> NOT NULL," +
			  "description <#VARCHAR#>(64)," +
			  "AUTH_NAME <#VARCHAR#>(255)," +
			  "AUTH_SRID <#INTEGER#>," +
			  "falsex <#FLOAT#> NOT NULL," +
			  "falsey <#FLOAT#> NOT NULL," +
			  "xyunits <#FLOAT#> NOT NULL," +
			  "falsez <#FLOAT#> NOT NULL," +
			  "zunits <#FLOAT#> NOT NULL," +
			  "falsem <#FLOAT#> NOT NULL," +
			  "munits <#FLOAT#> NOT NULL," +
			  "SRTEXT <#VARCHAR#>(2048)," +
			  "PRIMARY KEY (srid) CONSTRAINT sde.sp_ref_pk" +
			  ")";

			  // 2
			  FSQLCommands[ 2] = "CREATE TABLE %s " +
			  "(<#SE_ROW_ID#> <#INTEGER#> " +
			  "<#NOT NULL#>,GEOMETRY <#ST_GEOMETRY#>)";

			  // 3
			  FSQLCommands[ 3] = "DROP TABLE %s";

			  // 4
			  FSQLCommands[ 4] = "SELECT colname FROM systables, syscolumns WHERE " +
			  "systables.tabid=syscolumns.tabid AND coltype<>40 AND owner='%s' AND tabname='%s'" ;

			  // 5
			  FSQLCommands[ 5] = "SELECT * FROM <#SDE#>.<#GEOMETRY_COLUMNS#> " +
			  "<#GC#>, <#SDE#>.<#SPATIAL_REFERENCES#> <#SR#> WHERE %s " +
			  "<#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s' " +
			  "AND <#GC#>.<#SRID#>=<#SR#>.<#SRID#>"
			  ;

			  // 6
			  FSQLCommands[ 6] = "SELECT <#F_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#SDE#>.<#GEOMETRY_COLUMNS#>" +
			  "" ;

			  // 7
			  FSQLCommands[ 7] = "SELECT FIRST 1 DBINFO('dbname') <#F_TABLE_CATALOG#>, USER <#F_TABLE_SCHEMA#> FROM systables";

			  // 8
			  FSQLCommands[ 8] = "SELECT * FROM <#SDE#>.<#SPATIAL_REFERENCES#> " +
			  "WHERE <#AUTH_SRID#>=%d" ;

			  // 9
			  FSQLCommands[ 9] = "SELECT <#MAX#>(<#SRID#>) <#AS#> <#SRID#> FROM <#SDE#>.<#SPATIAL_REFERENCES#>" ;

			  // 10
			  FSQLCommands[10] = "SELECT <#MAX#>(<#SE_ROW_ID#>) <#AS#> <#MAX_SE_ROW_ID#> FROM %s" ;

			  // 11
			  FSQLCommands[11] = "<#MAX_SE_ROW_ID#>" ;

			  // 12
			  FSQLCommands[12] = "SELECT <#MIN#>(<#SE_XMIN#>(%s)) <#AS#> <#MIN_XMIN#> FROM %s" ;

			  // 13
			  FSQLCommands[13] = "<#MIN_XMIN#>" ;

			  // 16
			  FSQLCommands[16] = "SELECT <#MAX#>(<#SE_XMAX#>(%s)) <#AS#> <#MAX_XMAX#> FROM %s" ;

			  // 17
			  FSQLCommands[17] = "<#MAX_XMAX#>" ;

			  // 14
			  FSQLCommands[14] = "SELECT <#MIN#>(<#SE_YMIN#>(%s)) <#AS#> <#MIN_YMIN#> FROM %s" ;

			  // 15
			  FSQLCommands[15] ="<#MIN_YMIN#>" ;

			  // 18
			  FSQLCommands[18] = "SELECT <#MAX#>(<#SE_YMAX#>(%s)) <#AS#> <#MAX_YMAX#> FROM %s" ;

			  // 19
			  FSQLCommands[19] = "<#MAX_YMAX#>" ;

			  // 20
			  FSQLCommands[20] = "SELECT * FROM %s" ;

			  // 21
			  FSQLCommands[21] = "SELECT %s FROM %s WHERE %s" ;

			  // 22
			  FSQLCommands[22] = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)" ;

			  // 23
			  FSQLCommands[23] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s ORDER BY SE_ROW_ID" ;

			  // 24
			  FSQLCommands[24] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) ORDER BY SE_ROW_ID" ;

			  // 25
			  FSQLCommands[25] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND %s AND (%s) ORDER BY SE_ROW_ID" ;

			  // 26
			  FSQLCommands[26] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE SE_EnvelopesIntersect(%s,ST_Envelope(ST_LineFromText('LINESTRING(%s %s,%s %s)', %d))) AND (%s) ORDER BY SE_ROW_ID" ;

			  // 27
			  FSQLCommands[27] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>" ;

			  // 28
			  FSQLCommands[28] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> ORDER BY <#SE_ROW_ID#>" ;

			  // 29
			  FSQLCommands[29] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#SE_ROW_ID#>" ;

			  // 30
			  FSQLCommands[30] = "SELECT <#SE_ROW_ID#>%s FROM %s <#GEO#> WHERE %s ORDER BY <#SE_ROW_ID#>" ;

                          // 31
                          FSQLCommands[31] = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#SE_ROW_ID#>=%d" ;

                          // 32
                          FSQLCommands[32] = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#SE_ROW_ID#>=%d" ;

			  // 33
			  FSQLCommands[33] = "DELETE FROM %s WHERE %s=%d" ;

			  // 34
			  FSQLCommands[34] = "DELETE FROM <#SDE#>.<#GEOMETRY_COLUMNS#> WHERE %s " +
			  "<#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'" ;

			  // 39
			  FSQLCommands[39] = "INSERT INTO <#SDE#>.<#GEOMETRY_COLUMNS#> VALUES('%s','%s',"+
			  "'%s','%s',NULL,%d,NULL,%d)" ;

			  // 40
			  FSQLCommands[40] = "INSERT INTO <#SDE#>.<#SPATIAL_REFERENCES#>" +
			  "(<#srid#>,<#description#>,<#AUTH_NAME#>,<#AUTH_SRID#>,<#FalseX#>"+
			  ",<#FalseY#>,<#XYUnits#>,<#FalseZ#>,<#ZUnits#>,<#FalseM#>"+
			  ",<#MUnits#>,<#SRTEXT#>)" +
			  "VALUES(%d,'%s','%s',%d,%d,%d,%d,%d,%d,%d,%d,'%s')" ;

			  // 35
			  FSQLCommands[35] = "UPDATE <#SDE#>.<#GEOMETRY_COLUMNS#> SET <#GEOMETRY_TYPE#>=%d " +
			  "WHERE %s " +
			  "<#F_TABLE_SCHEMA#>='%s' AND <#F_TABLE_NAME#>='%s'" ;

			  // 36
			  FSQLCommands[36] = "<#SE_ROW_ID#>=:<#SE_ROW_ID#>,<#GEOMETRY#>=<#:GEOMETRY#>" ;

			  // 37
			  FSQLCommands[37] = "UPDATE %s SET %s WHERE %s=%s" ;

			  // 38
			  FSQLCommands[38] = "UPDATE %s SET %s WHERE %s=:%s" ;

			  // 41
			  FSQLCommands[41] = "<#SE_ROW_ID#>,<#GEOMETRY#>" ;

			  // 42
			  FSQLCommands[42] =  ":<#SE_ROW_ID#>,:<#GEOMETRY#>" ;

			  // 43
			  FSQLCommands[43] = "INSERT INTO %s (%s) VALUES (%s)" ;

			  // 44
			  FSQLCommands[44] = "ALTER TABLE %s ADD CONSTRAINT PRIMARY KEY (%s) CONSTRAINT %s_pk" ;

			  // 45
			  FSQLCommands[45] = "ALTER TABLE %s <#DROP COLUMN#> %s" ;

			  // 46
			  FSQLCommands[46] = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)" ;

			  // 47
			  FSQLCommands[47] = "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;

			  // 48
			  FSQLCommands[48] = "ALTER TABLE %s ADD %s <#DATE#>" ;

			  // 49
			  FSQLCommands[49] = "ALTER TABLE %s ADD %s <#LOGICAL#>" ;

			  // 50
			  FSQLCommands[50] = "ALTER TABLE %s ADD %s <#INTEGER#>" ;

			  // 51
			  FSQLCommands[51] = "ALTER TABLE %s ADD %s <#BIGINT#>" ;

			  // 52
			  FSQLCommands[52] = "ALTER TABLE %s ADD %s <#DOUBLE#>" ;

			  // 53
			  FSQLCommands[53] = "%s=%d" ;

			  // 54
			  FSQLCommands[54] = "(%s>=%d) and (%s<=%d)" ;

			  // 55 where for temporary tables
			  FSQLCommands[55] = "      <#F_TABLE_CATALOG#>='%s'  AND " +
			  "<#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'" ;

			  // 56
			  FSQLCommands[56] = "<#MAX_NAMELENGTH#>" ;

			  // 57
			  FSQLCommands[57] = "<#SDE#>.<#GEOMETRY_COLUMNS#>" ;

			  // 58
			  FSQLCommands[58] = "<#SDE#>.<#SPATIAL_REFERENCES#>" ;

			  // 59
			  FSQLCommands[59] = "<#F_TABLE_CATALOG#>='%s' AND" ;

			  // 60
			  FSQLCommands[60] = "<#GEOMETRY_TYPE#>" ;

			  // 61
			  FSQLCommands[61] = "<#F_GEOMETRY_COLUMN#>" ;

			  // 62
			  FSQLCommands[62] = "<#F_TABLE_CATALOG#>" ;

			  // 63
			  FSQLCommands[63] = "<#F_TABLE_SCHEMA#>" ;

			  // 64
			  FSQLCommands[64] = "<#F_TABLE_NAME#>" ;

			  // 65
			  FSQLCommands[65] = "<#COLNAME#>" ;

			  // 66
			  FSQLCommands[66] = "<#STORAGE_TYPE#>" ;

			  // 67
			  FSQLCommands[67] = "<#COORD_DIMENSION#>" ;

			  // 68
			  FSQLCommands[68] = "<#SRTEXT#>" ;

			  // 69
			  FSQLCommands[69] = "<#AUTH_SRID#>" ;

			  // 70
			  FSQLCommands[70] = "<#SE_ROW_ID#>" ;

			  // 71
			  FSQLCommands[71] = "<#GEOMETRY#>" ;

			  // 72
			  FSQLCommands[72] = "<#ST_GeomFromText#>('%s',%d)" ;

			  // 73
			  FSQLCommands[73] = "<#SE_ROW_ID#>=#13#10<#GEOMETRY#>=#13#10" ;


			 // 74
			  FSQLCommands[74] = "<#GEO#>" ;

			  // 75
			  FSQLCommands[75] = "<#SRID#>" ;

			  // 76
			  FSQLCommands[76] = "<#BTREE#>" ;

			  // 77
			  FSQLCommands[77] = "<#RTREE#>" ;

			  // 78
			  FSQLCommands[78] = "CREATE INDEX %s ON %s (%s)" ;

			  // 79
			  FSQLCommands[79] = "CREATE UNIQUE INDEX %s ON %s (%s)" ;

			  // 80
			  FSQLCommands[80] = "CREATE UNIQUE INDEX %s ON %s (%s) USING BTREE" ;

			  // 81
			  FSQLCommands[81] = "CREATE INDEX %s ON %s (%s ST_Geometry_ops) USING rtree" ;

			  // 82
			  FSQLCommands[82] = "UPDATE STATISTICS FOR TABLE %s" ;

			  // Runs after every slot is filled; macroConnect calls prepareCommandList again after
			  // it changes the ST_GEOMETRY and ST_GeomFromText dialect entries.
			  finalizeCommandList();
		  }

		  /*
		    Prepare parameter command.

		    Parameters:
		      _table : dataset name
		      _params : param list
		  */
		  /// <summary>
		  /// Prepare parameter command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_params">param list</param>
		  protected internal void prepareParamsCommand(
			 string     _table,
			 TStrings   _params
		  )
		  {
			  // Rebuilds the list from scratch: command 73 seeds it, then one NAME= line is added
			  // per stored field, leaving each value empty for the caller to fill.
			  _params.Clear ( ) ;
			  _params.Text = getCmd( 73 ) ;

			  for ( int i = 0 ; i < Fields.Count; i++ )
			  {
				// Deleted, file-format and temporary fields are left out; macroAddField marks the
				// uid column as file-format. prepareAppendCommand and macroShapeUpdate apply the
				// same filter.
				if  (FieldInfo( i ).Deleted) continue ;
				if  (FieldInfo( i ).FileFormat) continue;
				if  (FieldInfo( i ).Temporary) continue;
                                             _params.Add(FieldInfo(i).ExportName + "=");
			  }
		  }

		  /*
		    Prepare append command.

		    Parameters:
		      _table : dataset name

		    Return :
		      command list
		  */
		  /// <summary>
		  /// Prepare append command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <returns>command list</returns>
		  protected internal string prepareAppendCommand(
			 string     _table
		  )
		  {
			  int i ;
			  String flds ;
			  String params_;
			  // The row id and the geometry always lead the column list (command 41) and the
			  // matching named parameters (command 42).
			  flds = getCmd( 41 ) ;
			  params_ = getCmd( 42 ) ;

			  for ( i = 0 ; i < Fields.Count; i++ )
			  {
				if  (FieldInfo( i ).Deleted) continue ;
				if  (FieldInfo( i ).FileFormat) continue;
				if  (FieldInfo( i ).Temporary) continue;

				// Commas go only between items, so the fields simply extend both lists. For a
				// field NAME the result is INSERT INTO t (<row id>,<geometry>,NAME) VALUES (:<row
				// id>,:<geometry>,:NAME) before the tokens are expanded.
				if  (!IsStringEmpty( flds )) flds += "," ;
				 flds += FieldInfo( i ).ExportName ;

				if  (!IsStringEmpty( params_ )) params_ += "," ;
				 params_ += ":" + FieldInfo( i ).ExportName ;
			  }
			  return Format( getCmd( 43 ),_table, flds, params_ );
		  }

		  /*
		    Prepare append command.

		    Parameters:
		      _table : dataset name
		      _params : param list

		    Return :
		      command list
		  */
		  /// <summary>
		  /// Prepare append command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_params">param list</param>
		  /// <returns>command list</returns>
		  protected internal string prepareAppendCommandEx(
			 string     _table,
			 TStrings   _params
		  )
		  {
			  int i ;
			  String flds ;
			  String params_;
			  flds = "";
			  params_ = "";

			  // Column names and values come straight from the name=value pairs, in list order,
			  // and values go into the SQL unquoted. Callers therefore pass them already
			  // formatted: a=1 and b='x' give INSERT INTO t (a,b) VALUES (1,'x').
			  for ( i = 0 ; i < _params.Count; i++ )
			  {
				if  (!IsStringEmpty( flds )) flds += "," ;
				 flds += _params.get_Names(i) ;

				if  (!IsStringEmpty( params_ )) params_ += "," ;
				 params_ += _params.get_Values(_params.get_Names(i)) ;
			  }
			  return Format( getCmd( 43 ),_table, flds, params_);
		  }


		  /*
		    Prepare update command.

		    Parameters:
		      _table  : dataset name
		      _column : column name

		    Return :
		      command list
		  */
		  /// <summary>
		  /// Prepare update command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_column">column name</param>
		  /// <returns>command list</returns>
		  protected internal string prepareUpdateCommand(
			 string _table,
			 string _column
		  )
		  {
			  int i ;
			  String flds = "" ;

			  // The geometry table gets the fixed row-id and geometry assignments of command 36;
			  // any other table gets NAME=:NAME for each field that is neither deleted nor
			  // file-format.
			  if ( _table == TableGeometry )
				  flds = getCmd( 36 ) ;
			  else
			  {
				  for ( i = 0 ; i < Fields.Count; i++ )
				  {
					if  (FieldInfo( i ).Deleted) continue ;
					if  (FieldInfo( i ).FileFormat) continue;

					if  (!IsStringEmpty( flds )) flds += "," ;
					 flds += FieldInfo( i ).ExportName + "=:" + FieldInfo( i ).ExportName ;
				  }
			  }
			  // Command 38 ends with WHERE column=:column, so _column serves both as the key
			  // column and as the name of its bind parameter.
			  return Format( getCmd( 38 ),_table, flds, _column, _column );
		  }

		  /*
		    Prepare update command.

		    Parameters:
		      _table  : dataset name
		      _params : param list

		    Return :
		      command list
		  */
		  /// <summary>
		  /// Prepare update command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_params">param list</param>
		  /// <returns>command list</returns>
		  protected internal string prepareUpdateCommandEx(
			 string _table,
			 TStrings _params
		  )
		  {
			  int i ;
			  String flds = "" ;
			  DRAROVEL_FieldInfo fi;

			  for ( i = 0 ; i < _params.Count; i++ )
			  {
				// Pairs whose name resolves to a file-format field are left out; every other pair
				// is written as name=value exactly as given.
				fi = FieldInfo(FindField( _params.get_Names(i) ));
                                if ((fi != null)&&(fi.FileFormat)) continue;
				if  (!IsStringEmpty( flds )) flds += "," ;
				 flds += _params.get_Names(i) + "=" + _params.get_Values(_params.get_Names(i)) ;
			  }

			  // The WHERE clause keys on the row-id column and takes its value from the pair of
			  // that name, so _params must contain the row-id entry.
			  return Format( getCmd( 37 ),_table, flds, getCmdGEOUID(0), _params.get_Values(getCmdGEOUID(0)) );
		  }


		  /*
		    Prepare select command.

		    Parameters:
		      _table  : dataset name
		      _filter : filter
		  */
		  /// <summary>
		  /// Prepare select command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_filter">filter</param>
		  protected internal string prepareSelectCommand(
			 string _table,
			 string _filter
		  )
		  {
			  String str;

			  // An empty filter selects with command 20; any other filter uses command 21.
			  if ( !IsStringEmpty( _filter ) )
				  str = Format( getCmd( 21 ),_table, _filter ) ;
			  else
				  str = Format( getCmd( 20 ),_table ) ;
			  return str;
		  }

		  /*
		    Prepare select command.

		    Parameters:
		      _table  : dataset name
		      _uid: uid
		      _part: part number
		  */
		  /// <summary>
		  /// Prepare select command.
		  /// </summary>
		  /// <param name="_table">dataset name</param>
		  /// <param name="_uid">uid</param>
		  /// <param name="_part">part number</param>
		  protected internal string prepareSelectCommandEx(
			 string _table,
			 long _uid,
                         int _part
		  )
		  {
			  String str;

                          // Part 0 asks for the total length of the geometry's WKT text. Part n
                          // returns the n-th slice of getBufferSize characters, starting at
                          // 2000*(n-1)+1, so part 1 starts at 1 and part 3 at 4001.
                          if (_part == 0)
                              str = Format( getCmd( 31 ),getCmdGEOMETRY(), getBufferSize(), getCmdGEOMETRY(),_table, _uid ) ;
                          else
                              str = Format( getCmd( 32 ),getCmdGEOMETRY(), getBufferSize(), getBufferSize()*(_part-1)+1, getBufferSize(), getCmdGEOMETRY(),_table, _uid ) ;
			  return str;
		  }


		  /*
		    Prepare uid filter command.

		    Parameters:
		      _uid : uid
		  */
		  /// <summary>
		  /// Prepare uid filter command.
		  /// </summary>
		  /// <param name="_uid">uid</param>
		  protected internal string prepareFilterUid(
			 long _uid
		  )
		  {
			  String str;

			  // Builds the row-id=uid condition; for uid 42 the text is the row-id token followed
			  // by =42.
			  str = Format( getCmd( 53 ),getCmd( 70 ), _uid);

			  return str;
		  }

		  /*
		    Prepare columns names. Skip uid and geometry.
		  */
		  /// <summary>
		  /// Prepare columns names. Skip uid and geometry.
		  /// </summary>
		  protected internal string prepareColumnsNames(
		  )
		  {
			  int i;
			  int posStr = 0;
			  TStringList skipList ;
			  DRAROVEL_FieldInfo fi;

			  // Builds the list once and caches it in columnsNames; setUp clears the cache before
			  // calling this, so the list reflects the fields loaded there.
			  if ( IsStringEmpty( columnsNames ) )
			  {
				  // With no fields, the cache is set empty and null is returned; cursorFirst turns
				  // that null into an empty string.
				  if  (Fields.Count == 0)
				  {
					  columnsNames = "";
					  return null;
				  }

				  // The list starts with a comma because the select templates place it right after
				  // the row-id column, as in SELECT <row id>,NAME,AREA FROM ...
				  if  (Fields.Count > 0) columnsNames = (',').ToString() ;

				  skipList = new TStringList();
				  try
				  {
					  // The skip list holds only the uid column name, so every field except the
					  // uid is listed.
					  skipList.Text = nameColumnFeaUid;

					  skipList.Sorted = true;
					  for ( i = 0 ; i < Fields.Count; i++ )
					  {
						fi = FieldInfo(  i );
						if  (!skipList.Find(fi.NewName, ref posStr))
						{
                                                        columnsNames += fi.NewName;
							// A comma follows each appended name, and the finally block later
							// strips the last one, so fields NAME and AREA yield ,NAME,AREA.
							if ((!IsStringEmpty(columnsNames))&&(Copy(columnsNames, columnsNames.Length, 1) != (',').ToString()))
								columnsNames += ",";
                                                }
					  }

					if  (Copy( columnsNames, columnsNames.Length, 1 ) != (',').ToString())
						columnsNames += ",";
				  }
				  finally
				  {
					  if  (IsStringEmpty( columnsNames ))
					  {
						  if  (IsStringEmpty( nameColumnFeaUid ))
							  columnsNames = getCmd( 70 ) ;
						  else
							  columnsNames = nameColumnFeaUid;
					  }

					  // Drops the trailing comma; if every field was skipped, the lone leading
					  // comma goes too and the result is empty.
					  if  (Copy( columnsNames, columnsNames.Length, 1 ) == (',').ToString())
					  LorlaRel.RTL.__Global.Delete( ref columnsNames,columnsNames.Length, 1 ) ;

					  object obj = skipList ;
					  FreeObject( ref obj ) ;
					  skipList = obj as TStringList ;
				  }
			  }
			  return columnsNames;
		  }

		  /*
		    Prepare columns names from Informix master table. Skip uid and geometry.
		  */
		  /// <summary>
		  /// Prepare columns names from Informix master table. Skip uid and geometry.
		  /// </summary>
		  protected internal string prepareColumnsNamesEx(
		  )
		  {
			  String colname ;

			  if ( IsStringEmpty( columnsNames ) )
			  {
				  // Lists the table's columns from the Informix system catalog for the parsed
				  // schema and name on cursor 0, which the finally block closes.
				  oGisDb.sqlQueryOpen( Format( getCmd( 4 ), strSchema, strName ), 0 ) ;
				  try
				  {
					  columnsNames = "";
					  try
					  {
						  while ( !oGisDb.sqlQueryEof( 0 ) )
						  {
							  colname = VarToString( oGisDb.sqlQueryGetField( getCmd( 65 ), 0 ) ) ;
							  // Skips the row-id column, compared in upper case against command
							  // 70, and puts commas only between kept names. Columns R, NAME, AREA
							  // with R as the row-id column give NAME,AREA.
							  if ( UpperCase(colname) != getCmd( 70 ) )
								  columnsNames += colname ;
							  oGisDb.sqlQueryMoveNext( 0 );
							  if ( !oGisDb.sqlQueryEof( 0 ) && !IsStringEmpty( columnsNames ) )
								  columnsNames += "," ;
						  }
					  }
					  catch ( Exception )
					  {
						  // A failure while reading replaces the list with the row-id column
						  // alone.
						  columnsNames =  getCmd( 70 ) ;
					  }
				  }
				  finally
				  {
					  // The finished list always starts with the row-id column. An empty result
					  // becomes the uid column alone; otherwise the row id is prefixed and a
					  // trailing comma left by a skipped last column is removed, giving
					  // R,NAME,AREA.
					  if  (IsStringEmpty( columnsNames ))
					  {
						  if  (IsStringEmpty( nameColumnFeaUid ))
							  columnsNames = getCmd( 70 ) ;
						  else
							  columnsNames = nameColumnFeaUid;
					  }
					  else
					  {
						  columnsNames = getCmd( 70 ) + "," + columnsNames;
						  if  (Copy( columnsNames, columnsNames.Length, 1 ) == (',').ToString())
							LorlaRel.RTL.__Global.Delete( ref columnsNames,columnsNames.Length, 1 ) ;
					  }
					  oGisDb.sqlQueryClose( 0 ) ;
				  }
			  }

			  return columnsNames;
		  }


		#endregion

		#region macros

		  /*
		    Macro combining connect and initializing metadata.
		  */
		  /// <summary>
		  /// Macro combining connect and initializing metadata.
		  /// </summary>
		  protected internal override void macroConnect(
		  )
		  {
			  // The Storage, Layer, GeometryRelationships and Dialect parameters are read before
			  // anything touches the database.
			  initializeConnect( false );

			  storageName = UpperCase(FSQLParameters.get_Values( "Storage" ));
			  tableConfig = FSQLParameters.get_Values( "Layer" ) ;
			  // Any value other than Client, compared case-insensitively, keeps relation tests on
			  // the server.
			  isDe9iOnServerSide = (UpperCase(FSQLParameters.get_Values( "GeometryRelationships" )) != UpperCase("Client"));
			  oGisDb.CurrentSQLDialect = UpperCase(FSQLParameters.get_Values( "Dialect" ));
			  // Both checks run before the try block, so their exceptions reach the caller as they
			  // are, while later failures are rewrapped as LAYERSQLERROR.
			  if ( !oGisDb.IsInformix )
				  throw new EGIS_Exception( __Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
														  FSQLDialectList.get_Values( "ENGINE" ),
														  0 ) ;
			  if (oGisDb.IsInformix&&(storageName != UpperCase("IfxSpatialDataBlade")))
				  throw new EGIS_Exception( __Global.GIS_RS_ERR_UNSUPPORTEDDIALECT,
														  oGisDb.CurrentSQLDialect + ": " + storageName,
														  0 ) ;
			  try
			  {

				  oGisDb.sqlConnect( oGisDb.sqlBaseFolder(this), FSQLParameters ) ;
				  // Commands are prepared only once per layer, unless the shape type found below
				  // forces a rebuild.
				  if ( FSQLCommands.Count == 0 )
					  prepareCommandList();

				  // The layer name must be parsed before the metadata query, because commands 5
				  // and 59 take the catalog, schema and name it produces.
				  parseConfigLayerName();

				  try {
					// read uid column name
					nameColumnFeaUid = getCmd( 70 );

					// read geometry metadata of the table from datastore
					if ( IsStringEmpty( strCatalog ) )
						oGisDb.sqlQueryOpen( Format( getCmd( 5 ), strCatalog, strSchema, strName ), 0 ) ;
					else
						oGisDb.sqlQueryOpen( Format( getCmd( 5 ), Format( getCmd( 59 ), strCatalog), strSchema, strName ), 0 ) ;

					// With no metadata row, the geometry names and shape settings keep their
					// previous values and only the dimensions below change.
					if  (!oGisDb.sqlQueryEof( 0 ))
					{
					  nameColumnGeometry  = VarToString( oGisDb.sqlQueryGetField( getCmd( 61 ), 0) ) ;
					  nameTableGeometry   = VarToString( oGisDb.sqlQueryGetField( getCmd( 64 ), 0) ) ;
					  // Both table names come from the same F_TABLE_NAME column, so geometry and
					  // attributes live in one table.
					  nameTableFeatures   = VarToString( oGisDb.sqlQueryGetField( getCmd( 64 ), 0) ) ;
					  srId                = VarToInt32( oGisDb.sqlQueryGetField( getCmd( 75 ), 0) ) ;
					  int shpType         = VarToInt32( oGisDb.sqlQueryGetField( getCmd( 60 ), 0) ) ;

					  // Maps the stored type code to one supported shape kind: 1 is Point, 7
					  // MultiPoint, 3 or 9 Arc, 5 or 11 Polygon. Any other code allows all four
					  // kinds and sets the default to Unknown.
					  switch (shpType)
					  {
					  case 1:
						  this.FSupportedShapes = DRAROVEL_ShapeType.Point ;
						  this.DefaultShapeType = DRAROVEL_ShapeType.Point ;
						  break;
					  case 7:
						  this.FSupportedShapes = DRAROVEL_ShapeType.MultiPoint ;
						  this.DefaultShapeType = DRAROVEL_ShapeType.MultiPoint ;
						  break;
					  case 3:
					  case 9:
						  this.FSupportedShapes = DRAROVEL_ShapeType.Arc ;
						  this.DefaultShapeType = DRAROVEL_ShapeType.Arc ;
						  break;
					  case 5:
					  case 11:
						  this.FSupportedShapes = DRAROVEL_ShapeType.Polygon ;
						  this.DefaultShapeType = DRAROVEL_ShapeType.Polygon ;
						  break;
					  default:
					     this.FSupportedShapes = default(DRAROVEL_ShapeType);
					   this.FSupportedShapes |= DRAROVEL_ShapeType.Point ;
					   this.FSupportedShapes |= DRAROVEL_ShapeType.MultiPoint ;
					   this.FSupportedShapes |= DRAROVEL_ShapeType.Arc ;
					   this.FSupportedShapes |= DRAROVEL_ShapeType.Polygon ;
					   this.DefaultShapeType = DRAROVEL_ShapeType.Unknown ;
						  break;
					  }
					}

					  // Narrows the dialect's generic geometry type and WKT constructor to the
					  // matching multi or point type; a Polygon layer, for example, uses
					  // ST_MULTIPOLYGON and ST_MPolyFromText. Unknown keeps the generic names.
					  if ( this.DefaultShapeType == DRAROVEL_ShapeType.Point )
					  {
						  updateDialectList( "ST_GEOMETRY", "ST_POINT" ) ;
						  updateDialectList( "ST_GeomFromText", "ST_PointFromText" ) ;
					  }
					  else
					  {
						  if ( this.DefaultShapeType == DRAROVEL_ShapeType.MultiPoint )
						  {
							  updateDialectList( "ST_GEOMETRY", "ST_MULTIPOINT" ) ;
							  updateDialectList( "ST_GeomFromText", "ST_MPointFromText" ) ;
						  }
						  else
						  {
							  if ( this.DefaultShapeType == DRAROVEL_ShapeType.Arc )
							  {
								  updateDialectList( "ST_GEOMETRY", "ST_MULTILINESTRING" ) ;
								  updateDialectList( "ST_GeomFromText", "ST_MLineFromText" ) ;
							  }
							  else
							  {
								  if ( this.DefaultShapeType == DRAROVEL_ShapeType.Polygon )
								  {
									  updateDialectList( "ST_GEOMETRY", "ST_MULTIPOLYGON" ) ;
									  updateDialectList( "ST_GeomFromText", "ST_MPolyFromText" ) ;
								  }
							  }
						  }
					  }

					  // Commands are prepared again so that entries using ST_GEOMETRY and
					  // ST_GeomFromText pick up the narrowed names.
					  if ( this.DefaultShapeType != DRAROVEL_ShapeType.Unknown )
						  prepareCommandList();

					  // dimensions (no other will be found in columns_info probably)
					   this.FSupportedDimensions = default(DRAROVEL_DimensionType) ;
					   // All four coordinate layouts are allowed whatever the metadata says.
					   this.FSupportedDimensions |= DRAROVEL_DimensionType.XY ;
					   this.FSupportedDimensions |= DRAROVEL_DimensionType.XYZ ;
					   this.FSupportedDimensions |= DRAROVEL_DimensionType.XYM ;
					   this.FSupportedDimensions |= DRAROVEL_DimensionType.XYZM ;
				   }
				   finally {
					  // Cursor 0 is closed whether or not reading the metadata succeeded.
					  oGisDb.sqlQueryClose( 0 );
				  }
			  }
			  catch ( Exception ex )
			  {
				  // Every failure inside the try block is rewrapped with the configured layer
				  // name, or with GetSafeSQLPath of Path when a path is set, followed by the
				  // original message.
				  if  (IsStringEmpty(Path))
					  throw new EGIS_Exception( __Global.GIS_RS_ERR_LAYERSQLERROR,
						  Format("%s; %s", tableConfig, ex.Message ), 0 );
				  else
					  throw new EGIS_Exception( __Global.GIS_RS_ERR_LAYERSQLERROR,
																  Format("%s; %s", __Global.GetSafeSQLPath( Path ), ex.Message ), 0 );
			  }
		  }

		  /*
		    Macro for disconnecting.
		  */
		  /// <summary>
		  /// Macro for disconnecting.
		  /// </summary>
		  protected internal override void macroDisconnect(
		  )
		  {
			  // Closes both query cursors and both write tables, the handles 0 and 1 used across
			  // this class, before dropping the connection.
			  for ( int i = 0 ; i <= 1; i++ )
				  oGisDb.sqlQueryClose( i );
			  oGisDb.sqlTableClose(0);
			  oGisDb.sqlTableClose(1);
			  oGisDb.sqlDisconnect();
		  }

		  /*
		    Macro marking update start.
		  */
		  /// <summary>
		  /// Macro marking update start.
		  /// </summary>
		  protected internal override void macroUpdateStart(
		  )
		  {
			// -1 tells macroShapeUpdate to load the current maximum uid on its first imported
			// shape.
			lastUid = -1;
		  }

		  /*
		    Macro marking update stop.
		  */
		  /// <summary>
		  /// Macro marking update stop.
		  /// </summary>
		  protected internal override void macroUpdateEnd(
		  )
		  {
			  // Ends an update session by releasing the write tables that sqlTableAppend or
			  // sqlTableOpenWrite opened.
			  oGisDb.sqlTableClose(0);
			  oGisDb.sqlTableClose(1);
		  }

		  /*
		    Macro for creating a master table.
		  */
		  /// <summary>
		  /// Macro for creating a master table.
		  /// </summary>
		  protected internal virtual void macroMasterCreate(
		  )
		  {
			  if ( IsReadOnly )
				  return;
		  }

		  /*
		    Macro for creating an update a master table.

		    Parameters:
		      _extent: extent
		      _type : shape type
		      _name : arc and polygon name
		      _dim  : shape dimension
		   */
		  /// <summary>
		  /// Macro for creating an update a master table.
		  /// </summary>
		  /// <param name="_extent">extent</param>
		  /// <param name="_type">shape type</param>
		  /// <param name="_name">arc and polygon name</param>
		  /// <param name="_dim">shape dimension</param>
		  protected internal override void macroMasterUpdate(
			  DRAROVEL_Extent      _extent,
			  DRAROVEL_ShapeType   _type,
			  string           _name,
			  DRAROVEL_DimensionType _dim
		  )
		  {
			  int typeId ;

			  if ( IsReadOnly )
				  return;

					   // The layer adds the written type to its supported set and adopts it as the
					   // default before the metadata changes.
					   this.SupportedShapes |= _type ;
					  this.DefaultShapeType = _type;

			  // Open query and write handles are released before the metadata statements run.
			  oGisDb.sqlQueryClose( 0 );
			  oGisDb.sqlTableClose(0);
			  oGisDb.sqlTableClose(1);

			  // Uses the same codes that macroConnect reads back: Point 1, MultiPoint 7, Arc 9,
			  // Polygon 11, and 0 for anything else.
			  switch (_type)
			  {
				  case   DRAROVEL_ShapeType.Point:        typeId = 1 ;     break ;
				  case   DRAROVEL_ShapeType.MultiPoint:   typeId = 7 ;     break ;
				  case   DRAROVEL_ShapeType.Arc :         typeId = 9 ;     break ;
				  case   DRAROVEL_ShapeType.Polygon :     typeId = 11 ;   break ;
			default :
					  typeId = 0 ;
					  break ;
			  }

			  try {
			  // With no catalog, the first %s slot gets the empty catalog; otherwise command 59
			  // adds a catalog condition ending in AND. Failures are ignored.
			  if (IsStringEmpty(strCatalog))
				 oGisDb.sqlExec( Format( getCmd( 35 ), typeId, strCatalog, strSchema, strName ) ) ;
			  else
				 oGisDb.sqlExec( Format( getCmd( 35 ), typeId, Format(getCmd( 59 ), strCatalog), strSchema, strName ) ) ;
			  }
			  catch ( Exception ) { }
			      try {
				  // Refreshes the table statistics with command 82; an error here is ignored as
				  // well.
				  oGisDb.sqlExec( Format( getCmd( 82 ), this.TableGeometry ) ) ;
			      }
				      catch ( Exception ) { }
			  }

		  /*
		    Macro for creating a dataset. This should be encapsulated in the transact
		    start - commit / rollback macro code

		    Parameters:
		      _extent: extent
		      _type : shape type
		   */
		  /// <summary>
		  /// Macro for creating a dataset. This should be encapsulated in the transact start - commit / rollback macro code
		  /// </summary>
		  /// <param name="_extent">extent</param>
		  /// <param name="_type">shape type</param>
		  protected internal virtual void macroTableCreate(
			  DRAROVEL_Extent      _extent,
			  DRAROVEL_ShapeType   _type
		  )
		  {
			  if ( IsReadOnly )
				  return;

			  // All DDL runs inside one restructure transaction, which the finally block commits
			  // even when a step throws.
			  oGisDb.sqlTransactRestructStart();
                                try {

			  // A new table always uses command 71 as its geometry column name.
			  nameColumnGeometry = getCmd( 71 ) ;
			  try {
				  // Creates the table, a unique B-tree index <table>_ix1 on the row id, a primary
				  // key constraint and an R-tree index <table>_ix2 on the geometry. Each step
				  // ignores its own failure, so an object that already exists does not stop the
				  // remaining steps.
				  oGisDb.sqlExec( Format( getCmd( 2 ), this.TableGeometry, nameTableGeometry ) ) ;
			  }
			  catch ( Exception ) { }

			  try {
				  oGisDb.sqlExec( Format( getCmd( 80 ), nameTableGeometry + "_ix1",this.TableGeometry,getCmd( 70 ) ) ) ;
			  }
				  catch ( Exception ) { }

			  try {
				  oGisDb.sqlExec( Format( getCmd( 44 ),this.TableGeometry,getCmd( 70 ),  nameTableGeometry) ) ;
			  }
			  catch ( Exception ) { }

			  try {
				  oGisDb.sqlExec( Format( getCmd( 81 ), nameTableGeometry + "_ix2",this.TableGeometry,nameColumnGeometry ) ) ;
			  }
			  catch ( Exception ) { }

			  bool hadSpatRef;

			  // With no EPSG code, no spatial reference row is written and the layer is registered
			  // with SRID 0.
			  if (CS.EPSG == 0)
			  {
				  srId = 0;
				  hadSpatRef = false;
			  }
			  else
				  hadSpatRef = true;

			  if (hadSpatRef)
			  {
				   int newSrId;
				   // Starts from the highest SRID in the reference table; an unreadable result
				   // counts as 0.
				   oGisDb.sqlQueryOpen(getCmd( 9 ),0) ;
                                   try {
				      try {
					  newSrId = VarToInt32(oGisDb.sqlQueryGetField(getCmd( 75 ),0));
				      }
				      catch ( Exception) {
					  newSrId = 0;
				      }
                                   }
				   finally {
				    oGisDb.sqlQueryClose( 0 );
				    }


				try {
				    // Inserts the reference at the next free SRID, with up to 9 attempts. Each
				    // failure waits a random delay from GetRandom(100) and moves to the next id,
				    // so with a maximum of 12 the attempts use 13, 14 and so on. The description
				    // and WKT have their quotes doubled.
				    int retry = 9;
				    while (retry > 0)
				    {
					try {
					    newSrId = newSrId + 1;
						oGisDb.sqlExec( Format(getCmd( 40 ),newSrId,quoteSqlText(CS.Description),"EPSG",CS.EPSG,-180,-90,5965232,-50000,1000,-1000,1000,quoteSqlText(CS.FullWKT)));
					    srId = newSrId;
					    retry = 0;
					}
					catch ( Exception ) {
					    retry = retry - 1;
					    if (retry <= 0)
						throw;
					    Sleep(GetRandom(100));
					    srId = 0;
					}
				    }
				}
				catch ( Exception ) {
				    // If every attempt fails, the layer falls back to SRID 0 instead of aborting
				    // the create.
				    srId = 0;
				}
                           }

			int typeId ;

			// Type codes match those in macroMasterUpdate.
			switch (_type)
			  {
				  case   DRAROVEL_ShapeType.Point :        typeId = 1 ;     break ;
				  case   DRAROVEL_ShapeType.MultiPoint :   typeId = 7 ;     break ;
				  case   DRAROVEL_ShapeType.Arc :         typeId = 9 ;     break ;
				  case   DRAROVEL_ShapeType.Polygon :     typeId = 11 ;    break ;
			default :
					  typeId = 0 ;
					  break ;
			  }

			  try {
				  // Registers the layer in GEOMETRY_COLUMNS with the lower-cased geometry column
				  // name, the type code and the chosen SRID; a failure such as an existing row is
				  // ignored.
				  oGisDb.sqlExec( Format( getCmd( 39 ),strCatalog, strSchema, strName, LowerCase(nameColumnGeometry),typeId, srId ));
			  }
				  catch ( Exception ) { }
                                }
                                finally {
			          oGisDb.sqlTransactRestructCommit();
			        }
		  }


		  /*
		    Macro for altering a dataset.

		    Parameters:
		      _layer: vector layer
		   */
		  /// <summary>
		  /// Macro for altering a dataset.
		  /// </summary>
		  /// <param name="_layer">vector layer</param>
		  protected internal override void macroTableAlter(
			  DRAROVEL_LayerVector _layer
		  )
		  {
			  if ( IsReadOnly )
				  return;

			  oGisDb.sqlQueryClose( 0 );
			  oGisDb.sqlTableClose(0);

			  int i ;
			  DRAROVEL_FieldInfo fi ;
			  String fname ;
			  int fmaxnamelen, k, maxnamelen;

			  try {
				  // Command 56 gives the longest allowed column name; if it is not a number, the
				  // limit falls back to 16.
				  maxnamelen = StrToInt( getCmd( 56 ) ) ;
			  }
			  catch ( Exception ) {
				  maxnamelen = 16 ;
			  }
			  // Export names are fitted to that limit; the second argument is true when the field
			  // definitions come from another layer.
			  _layer.PrepareExportFieldNames(maxnamelen, !(Object.ReferenceEquals(this, _layer)));
			  // Columns are altered using the unqualified table name.
			  String lname = this.nameTableFeatures;

						oGisDb.sqlTransactRestructStart();
						try {

			  for ( i = 0 ; i < _layer.Fields.Count; i++ )
			  {
				  fi = _layer.FieldInfo( i ) ;

				  fname = fi.ExportName ;
				  fmaxnamelen = Min( fname.Length + 2, maxnamelen ) ;

				  // Temporary fields have no column. Deleted fields have their column dropped, and
				  // errors are ignored, for example for a column that never existed.
				  if  (fi.Temporary)
				  continue ;
				  if  (fi.Deleted)
				  {
					  try
					  {
						  oGisDb.sqlExec( Format( getCmd( 45 ),lname, fname  ) ) ;
					  }
					  catch ( Exception ) { }
					  continue ;
				  }

				  // add column, optionally altering name in case of collision
				  if  (!fi.Saved || !Object.ReferenceEquals(_layer, this)) {
					// New fields, and every field when another layer's structure is copied, get a
					// column. Any failure is retried under a name made of the first fmaxnamelen-2
					// characters plus k as two hexadecimal digits. With a limit of 16, population
					// (10 characters) gives fmaxnamelen 12 and tries population00, population01
					// and so on; after k=255 the error is rethrown.
					for ( k = 0 ; k <= 255; k++ )
					{
					  try
					  {
						// Type mapping: strings become VARCHAR of the new width; numbers without
						// decimals become INTEGER up to width 9 and BIGINT above it; numbers with
						// decimals and floats become DOUBLE. Any other type throws, and the retry
						// loop catches that too.
						switch (fi.FieldType) {
							case DRAROVEL_FieldType.String :
									 oGisDb.sqlExec( Format( getCmd( 46 ),lname, fname, fi.NewWidth) );
									 break ;
							case DRAROVEL_FieldType.Date :
									 oGisDb.sqlExec( Format( getCmd( 48 ),lname , fname) );
									 break ;
							case DRAROVEL_FieldType.Boolean :
									 oGisDb.sqlExec( Format( getCmd( 49 ),lname, fname ));
									 break ;
							case DRAROVEL_FieldType.Number :
									 if  (fi.NewDecimal == 0)
									 {
										  if  (fi.Width <= 9)
											  oGisDb.sqlExec( Format( getCmd( 50 ),lname, fname ));
										  else
											  oGisDb.sqlExec( Format( getCmd( 51 ),lname , fname));
									 }
									 else
										  oGisDb.sqlExec( Format( getCmd( 52 ),lname, fname ));
									 break ;
							case DRAROVEL_FieldType.Float :
									 oGisDb.sqlExec( Format( getCmd( 52 ),lname, fname));
									 break ;
						   default :
									 throw new EGIS_Exception( __Global.GIS_RS_ERR_WRONGFIELD, "", 0 ) ;
						 }
						 break;
					  }
					  catch ( Exception ) {
						  fname = Format("%s%.2x", Copy(fname, 1, fmaxnamelen - 2), k);
						if  (k == 255)
							throw ;
					  }
					}
					// Once the column exists, the pending New values become the stored name, width
					// and decimals, and the field counts as saved.
					fi.Saved   = true;
					fi.ExportName = fi.NewName;
					fi.Name          = fi.ExportName;
					fi.Width         = fi.NewWidth;
					fi.Decimal       = fi.NewDecimal;
				  }
				  else
				  {
					  // Existing fields are not renamed here: a changed name is reset to the
					  // stored one.
					  if  (fi.NewName != fi.Name) {
						fi.NewName = fi.Name;
						fi.ExportName = fi.Name;
					  }
					  // A string width change is applied with command 47; if the database refuses
					  // it, the pending width reverts to the current one.
					  if ((fi.FieldType == DRAROVEL_FieldType.String)&&(fi.NewWidth != fi.Width)) {
						try {
							  oGisDb.sqlExec( Format( getCmd( 47 ),lname, fname, fi.NewWidth) );
						}
						catch( Exception ) {
						  fi.NewWidth = fi.Width;
						}
					  }
				  }
			  }
                        }
			finally {
			  // The restructure transaction is committed even when a field step throws.
			  oGisDb.sqlTransactRestructCommit();
			 }

		  }

		  /*
		    Macro for purging a dataset.
		   */
		  /// <summary>
		  /// Macro for purging a dataset.
		  /// </summary>
		  protected internal override void macroTableDrop(
		  )
		  {
			  if ( IsReadOnly )
				  return;

			  // Looks up the layer in the metadata table first, so only a registered table is
			  // dropped; a failed lookup clears the geometry name and skips the DROP.
			  oGisDb.sqlTransactRestructStart();
			  try {
				  try {
					  if ( IsStringEmpty( strCatalog ) ) {
						  oGisDb.sqlQueryOpen( Format( getCmd( 5 ), strCatalog, strSchema, strName ), 0 ) ;
					  }
					  else
						oGisDb.sqlQueryOpen( Format( getCmd( 5 ), Format( getCmd( 59 ), strCatalog), strSchema, strName ), 0 ) ;
					  if  (!oGisDb.sqlQueryEof( 0 )) {
						  nameTableGeometry   = VarToString( oGisDb.sqlQueryGetField( getCmd( 64 ), 0 ) ) ;
						  nameTableFeatures   = VarToString( oGisDb.sqlQueryGetField( getCmd( 64 ), 0 ) ) ;
					  }
					  oGisDb.sqlQueryClose( 0 );
				  }
				  catch ( Exception ) {
					  nameTableGeometry = "" ;
				  }

				  try {
					  if ( !IsStringEmpty( nameTableGeometry ) )
					  {
						  // Drops the whole layer table, attributes included.
						  oGisDb.sqlExec( Format( getCmd( 3 ), this.TableGeometry ) ) ;
					  }
				  }
				  catch ( Exception ) { }
				  // The metadata row is removed whether or not the DROP ran; errors from either
				  // statement are ignored, and the transaction is committed.
				  try {
					  if ( IsStringEmpty( strCatalog ) )
						  oGisDb.sqlExec( Format( getCmd( 34 ), strCatalog, strSchema, strName ) ) ;
					  else
						  oGisDb.sqlExec( Format( getCmd( 34 ), Format( getCmd( 59 ), strCatalog), strSchema, strName ) ) ;
				  }
				  catch ( Exception ) { }
				}
				finally {
				  oGisDb.sqlTransactRestructCommit();
				}
		  }

		  /*
		    Macro for setting the field value.

		    Parameters:
		      _id   : layer cursor
		      _name : field name
		      _val  : field value
		   */
		  /// <summary>
		  /// Macro for setting the field value.
		  /// </summary>
		  /// <param name="_id">layer cursor</param>
		  /// <param name="_name">field name</param>
		  /// <param name="_val">field value</param>
		  protected internal virtual void macroTableSetField(
			  int     _id,
			  string  _name,
			  object  _val
		  )
		  {
			  if ( IsReadOnly )
				  return;

			  // Known fields that are not file-format are written under their export name and new
			  // width; any other name is written as given with width 1. macroShapeUpdate and
			  // macroUidReserve pass the row-id token through this method.
			  int id = FindField( _name ) ;

			  try {
				  if ((id>=0)&&(!FieldInfo(id).FileFormat))
				  oGisDb.sqlTableSetField( _id, FieldInfo(id).ExportName, _val, FieldInfo(id).NewWidth) ;
			  else
				  oGisDb.sqlTableSetField( _id, _name, _val, 1) ;
			  }
			  catch ( Exception ) { throw; }
		  }

		  /*
		    Macro for removing a shape.

		    Parameters:
		      _uid : shape uid
		  */
		  /// <summary>
		  /// Macro for removing a shape.
		  /// </summary>
		  /// <param name="_uid">shape uid</param>
		  protected internal virtual void macroShapeDelete(
			  Int64 _uid
		  )
		  {
			  if ( IsReadOnly )
				  return;

			  try {
				  // Deletes the row by row id from the layer table; errors are ignored, so a
				  // missing row is not reported.
				  oGisDb.sqlExec( Format( getCmd( 33 ),this.TableGeometry, getCmd( 70 ), _uid ) ) ;
			  }
			  catch ( Exception ) { }
		  }

		  /*
		    Macro for adding/editing a  shape.

		    Parameters:
		      _shp    : shape to be added
		      _import : true to inform about import, shape must not be checked for existence
		  */
		  /// <summary>
		  /// Macro for adding/editing a  shape.
		  /// </summary>
		  /// <param name="_shp">shape to be added</param>
		  /// <param name="_import">true to inform about import, shape must not be checked for existence</param>
		  protected internal override void macroShapeUpdate(
			  DRAROVEL_Shape _shp,
                          bool _import
		  )
		  {
			  if ( IsReadOnly )
				  return;

						  // Each shape is written in its own update transaction, which the finally
						  // block commits.
						  oGisDb.sqlTransactUpdateStart();
						  try {
							  int i ;
							  DRAROVEL_FieldInfo fi ;
							  Object val ;
							  long uid ;
							  string sval ;

						  // Up to 9 attempts are made. The row is appended only on the first
						  // attempt, while retry is still 9, and later attempts reuse that pending
						  // append.
						  int retry = 9;
						  while (retry > 0)
						  {
							  try {


				  if (_import)
				  {
                                                // Imports number their rows here: the first import
                                                // loads the table maximum, and each shape takes the
                                                // next value, so with a maximum of 41 the next
                                                // shapes get 42, 43 and so on.
                                                if (lastUid < 0) lastUid = macroUidLast();
                                                lastUid = lastUid + 1;
                                                uid = lastUid;

					  if (retry == 9) sqlTableAppend( 0, this.TableGeometry );
					  macroTableSetField( 0, getCmd( 70 ), uid ) ;
				  }
				  else
				  {
					  // An edited shape keeps its uid, and its existing row is opened for writing
					  // by that key.
					  uid = _shp.Uid;
					  sqlTableOpenWrite( 0, this.TableGeometry, getCmd( 70 ), uid ) ;
				  }

				  // The geometry is set before the attributes, and sqlTablePost sends them
				  // together.
				  sqlTableSetGeometry( 0, getCmdGEOMETRY(), _shp ) ;

				  if ( this.Fields.Count > 0 )
				  {
					  for ( i = 0 ; i < this.Fields.Count; i++ )
					  {
						  fi = FieldInfo( i ) ;
						  if  (fi.Deleted) continue ;
						  if  (fi.FileFormat) continue;
						  if  (fi.Temporary) continue;
						  // Edits write only the fields the shape reports as modified; imports
						  // write every stored field.
						  if (!_import) {
							if ( !_shp.IsFieldModified(fi.NewName)) continue ;
						  }
						  val = _shp.GetFieldEx( fi.NewName );
						  switch (fi.FieldType) {
							  case DRAROVEL_FieldType.String :
								   // Non-null string values are converted to text first; null is
								   // passed on as it is.
								   if  (VarIsNull(val))
									   macroTableSetField( 0, fi.NewName, val ) ;
								   else
								   {
									   sval = VarToString( val );
									   macroTableSetField( 0, fi.NewName, sval ) ;
								   }
								   break ;
							  case DRAROVEL_FieldType.Date :
								   macroTableSetField( 0, fi.NewName, val ) ;
								   break ;
							  case DRAROVEL_FieldType.Boolean :
								   macroTableSetField( 0, fi.NewName, val ) ;
								   break ;
							  case DRAROVEL_FieldType.Number :
								   macroTableSetField( 0, fi.NewName, val ) ;
								   break ;
							  case DRAROVEL_FieldType.Float :
								   macroTableSetField( 0, fi.NewName, val ) ;
								   break ;
							default :
								throw new EGIS_Exception( __Global.GIS_RS_ERR_WRONGFIELD, "", 0 ) ;
						  }
					  }
				  }

				  sqlTablePost( 0 ) ;
					retry = 0;
				}
				catch ( Exception ) {
				  // On failure it waits a random delay, reloads the highest uid through GetLastUid
				  // and lets the next import attempt add one to it; the ninth failure rethrows.
				  retry = retry - 1;
				  if (retry <= 0)
					  throw;
				  Sleep(GetRandom(100));
				  lastUid = GetLastUid();
				    }
			      }
						  }
						  finally {
							oGisDb.sqlTransactUpdateCommit();
						  }
		  }

		  /*
		    Macro for getting maximal uid value.

		    Return:
		      maximal uid value
		  */
		  /// <summary>
		  /// Macro for getting maximal uid value.
		  /// </summary>
		  /// <returns>maximal uid value</returns>
		  protected internal virtual long macroUidLast(
		  )
		  {
			  // Reads MAX of the row id on cursor 0. An empty table (NULL maximum) or a failed
			  // read gives 0, and the cursor is closed either way.
			  oGisDb.sqlQueryOpen( Format( getCmd( 10 ), this.TableGeometry ), 0 ) ;
				  try {
					  try {
						  object tmp = oGisDb.sqlQueryGetField( getCmd( 11 ), 0 ) ;
						  if ( VarIsNull( tmp ) )
							  return 0 ;
						  else
							  return  VarToInt64( tmp );
					  }
					  catch( Exception ) {
						return 0;
					  }
				  }
				  finally {
				  oGisDb.sqlQueryClose( 0 ) ;
				  }
		  }

		  /*
		    Macro for get a new value of the uid.

		    Return:
		      next unused uid value
		  */
		  /// <summary>
		  /// Macro for get a new value of the uid.
		  /// </summary>
		  /// <returns>next unused uid value</returns>
		  protected internal virtual Int64 macroUidNew()
		  {
		      // The next uid is one past the current maximum, so an empty table gives 1.
		      return (Int64)(this.macroUidLast() + 1);
		  }

		  /*
		    Macro for reserving a new uid by appending an empty record.

		    Return:
		      reserved uid value
		  */
		  /// <summary>
		  /// Macro for reserving a new uid by appending an empty record.
		  /// </summary>
		  /// <returns>reserved uid value</returns>
		  protected internal virtual Int64 macroUidReserve(
		  )
		  {
			  int retry ;
			  long new_UID ;
			  bool inTransaction ;
			  Int64 result = (-1);

			  if  (this.IsReadOnly)
			  return result;

			  // Runs as its own update session, so macroUpdateEnd closes the write tables when it
			  // finishes.
			  inTransaction = false;
			  macroUpdateStart();
			  try {
				    new_UID = -1;
				    retry = 9;
				    while (retry > 0)
				    {
					try {
					   // The first attempt takes macroUidNew. After a failure, new_UID is reloaded
					   // from GetLastUid and the next attempt adds one, so a clash at 42 with a
					   // new maximum of 42 retries with 43.
					   if (new_UID < 0)
					      new_UID = macroUidNew();
					   else
					      new_UID = new_UID + 1;

					  // An otherwise empty row carrying only the uid is appended and posted, which
					  // reserves that number in the table.
					  if (retry == 9) sqlTableAppend( 0, this.TableGeometry ) ;
					  macroTableSetField( 0, getCmd( 70 ), new_UID ) ;
					  sqlTablePost( 0 ) ;
					  retry = 0;
					}
					catch ( Exception ) {
                                          if (!inTransaction) {
					    retry = retry - 1;
					    if (retry <= 0)
						throw;
					    Sleep(GetRandom(100));
					    lastUid = GetLastUid();
					    new_UID = lastUid;
					  }
					  else
					    break;
					}
				    }
					// Returns the reserved uid; a read-only layer returns -1 before any work.
					result = new_UID;
			  }
						  finally {
							macroUpdateEnd();
						  }
			  return result;
		  }
		#endregion

		#region Protected methods

		  /*
		    Update dialect list

		    Parameters:
		      _name : name
		      _value : value
		  */
		  /// <summary>
		  /// Update dialect list
		  /// </summary>
		  /// <param name="_name">name</param>
		  /// <param name="_value">value</param>
		  protected internal void updateDialectList(
			 string _name,
			 string _value
		  )
		  {
			  // Edits one name=value entry of the dialect list. An existing entry is replaced, or
			  // removed when the value equals the name; a missing entry is added unless name and
			  // value match.
			  int pos = FSQLDialectList.IndexOfName( _name ) ;

			  if ( pos != -1 )
			  {
				  if ( _name != _value )
					  FSQLDialectList[pos] = _name + "=" + _value ;
				  else
					  FSQLDialectList.Delete( pos ) ;
			  }
			  else
				  if ( _name != _value )
					  FSQLDialectList.Add( _name + "=" + _value ) ;
		  }

		  /*
		    Parse config layer name
		  */
		  /// <summary>
		  /// Parse config layer name
		  /// </summary>
		  protected internal void parseConfigLayerName(
		  )
		  {
			  DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer();
			  try {
				  // Table is split at semicolons as name;schema;catalog. For example, roads;gis
				  // gives name roads, schema gis and a catalog read from the database.
				  tok.ExecuteEx( this.Table, ';', ' ' ) ;
				  // An empty layer name is rejected before any SQL is built.
				  if  ( (tok.Result.Count == 0) || (IsStringEmpty( tok.Result[0] )) )
					  throw new EGIS_Exception( __Global.GIS_RS_ERR_BADPARAM, "Layer", 0 ) ;

				  switch (tok.Result.Count)
				  {
				  case 1:
					  // Each part is lower-cased and has its quotes doubled, because it is later
					  // placed inside quoted literals of the metadata queries.
					  strName = quoteSqlText( LowerCase ( tok.Result[0] ) ) ;
					  strSchema = "" ;
					  strCatalog = "";
					  break ;

				  case 2:
					  strName = quoteSqlText( LowerCase( tok.Result[0] ) ) ;
					  strSchema = quoteSqlText( LowerCase( tok.Result[1] ) ) ;
					  strCatalog = "";
					  break ;

				  case 3:
					  strName = quoteSqlText( LowerCase( tok.Result[0] ) ) ;
					  strSchema = quoteSqlText( LowerCase( tok.Result[1] ) ) ;
					  strCatalog = quoteSqlText( LowerCase( tok.Result[2] ) );
					  break ;
				  }

				  // A missing catalog or schema is filled from command 7, which returns the
				  // current database name and user; only the empty ones are replaced.
				  if ( IsStringEmpty( strCatalog ) || IsStringEmpty( strSchema ) )
				  {
					  // read default catalog and schema from datastore
					  oGisDb.sqlQueryOpen( getCmd( 7 ), 0 ) ;
					  try {
						  if  (IsStringEmpty( strCatalog ))
							  strCatalog   = LowerCase( VarToString( oGisDb.sqlQueryGetField( getCmd( 62 ), 0 ) ) );
						  if ( IsStringEmpty( strSchema ) )
								  strSchema   = LowerCase( VarToString( oGisDb.sqlQueryGetField( getCmd( 63 ), 0 ) ) );
					  }
					  finally {
						  oGisDb.sqlQueryClose( 0 ) ;
					}
				  }

				  // Both table names start as the parsed name; macroConnect later overwrites them
				  // from the metadata row.
				  nameTableGeometry = strName ;
				  nameTableFeatures = strName ;

			  }
						  finally {
							  object obj = tok ;
							  FreeObject( ref obj ) ;
							  tok = obj as DRAROVEL_Tokenizer ;
						  }
		  }

		  /*
		    Add a new field definition.

		    Parameters:
		      _uidname : ID properly
		      _name: name of the field
		      _type: type of the field
		      _width : width of the field
		      _decimal : decimal of the field (floating point)
		      _saved : true if field exists in the datastore
		      _binary : binary width
		   */
		  /// <summary>
		  /// Add a new field definition.
		  /// </summary>
		  /// <param name="_uidname">ID properly</param>
		  /// <param name="_name">name of the field</param>
		  /// <param name="_type">type of the field</param>
		  /// <param name="_width">width of the field</param>
		  /// <param name="_decimal">decimal of the field (floating point)</param>
		  /// <param name="_saved">true if field exists in the datastore</param>
		  /// <param name="_binary">binary width</param>
		  protected internal void macroAddField(
			 string _uidname,
			 string _name,
			 DRAROVEL_FieldType _type,
			 int _width,
			 int _decimal,
       bool _saved = true,
			 int _binary = 0
		  )
		  {
			  // Columns named like the row-id or geometry token, compared case-insensitively, are
			  // not added as attribute fields.
			  if ((CompareText(_name, getCmdGEOUID(0)) == 0)||(CompareText(_name, getCmd( 71 )) == 0))
				  return;

			  AddFieldInternal  (
				  _name,
				  _type,
				  _width,
				  _decimal,
          _saved,
					  _binary
			    );

			  // When the added field is the uid column, it is marked hidden, read-only,
			  // file-format and UID, which keeps it out of the insert, update and parameter lists
			  // built in this class.
			  if ((CompareText(_name, _uidname) == 0) && (this.Fields.Count > 0))
			  {
				  DRAROVEL_FieldInfo fi1 = FieldInfo( this.Fields.Count - 1 ) ;
				  fi1.FileFormat = true;
				  fi1.ReadOnly = true ;
				  fi1.Hidden   = true ;
				  fi1.IsUID    = true ;
			  }
		  }

		  /*
		    Fetch a record according to a value of GIS_UID attribute.

		    Parameters:
		      _uid : uid search value
		      _cursor : cursor number

		    Return:
		      true if new record was fetched
		  */
		  /// <summary>
		  /// Fetch a record according to a value of GIS_UID attribute.
		  /// </summary>
		  /// <param name="_uid">uid search value</param>
		  /// <param name="_cursor">cursor number</param>
		  /// <returns>true if new record was fetched</returns>
		  protected internal virtual bool macroFetchRecord(
			 long _uid,
			 int _cursor
		  )
		  {
			  bool result = true ;

			  // The open query is reused when it is positioned on a row with the requested uid;
			  // the uid is read through VarToInt32 for the comparison.
			  if ( !oGisDb.sqlQueryEof( _cursor ) &&
				   VarToInt32( sqlQueryGetGEOUID(             _cursor ) ) == _uid )
				  result = false ;

			  // Otherwise the cursor is reopened with command 22 for that uid, and true reports
			  // the re-query.
			  if  (result)
			  {
				  oGisDb.sqlQueryClose( _cursor ) ;
				  oGisDb.sqlQueryOpen( Format(getCmd( 22 ),this.TableGeometry, getCmd( 70 ), _uid ), _cursor ) ;
			  }

			  bool ret = result ;
			return ret ;
		  }

		  /*
		    Open shape and return field.

		    Parameters:
		      _uid    : shape unique identificator
		      _name   : field name
		      _cursor : cursor number

		    Return:
		      value of the field
		  */
		  /// <summary>
		  /// Open shape and return field.
		  /// </summary>
		  /// <param name="_uid">shape unique identificator</param>
		  /// <param name="_name">field name</param>
		  /// <param name="_cursor">cursor number</param>
		  /// <returns>value of the field</returns>
		  protected internal override Object getFieldInternal(
			  long _uid,
			  string _name,
			  int _cursor
		  )
		  {
			  Object result ;
			  lockThread();
			  try {
				  // A negative uid has no row and yields Unassigned without any query.
				  if ( _uid < 0)
				  {
					  result = Unassigned ();
				  }
				  else
				  {
					  // After macroFetchRecord, the cursor sits on the row for _uid or at the end;
					  // a missing row and an unreadable field both give Unassigned.
					  macroFetchRecord( _uid, _cursor ) ;

					  if ( !oGisDb.sqlQueryEof( _cursor ) )
					  {
						  try
						  {
							  result = oGisDb.sqlQueryGetField( _name, _cursor );
						  }
						  catch ( Exception )
						  {
							  result = Unassigned ();
						  }
					  }
					  else
						  result = Unassigned ();
				  }
			  }
						  finally {
							  unlockThread();
						  }

			  return result;
		  }

		  /*
		    Do some house keeping after opening.
		  */
		  /// <summary>
		  /// Do some house keeping after opening.
		  /// </summary>
		  protected internal override void setUp(
		  )
		  {
			  DRAROVEL_Extent extent;
			  Object temp;

			  // Steps run in a fixed order: base setup, then macroConnect, which fills names, SRID
			  // and dialect, then the existence check, coordinate system, extent and fields, each
			  // relying on the steps before it.
			  __Global.EnableEnterprise(this);
			  this.FUseRTree = false;

			  base.setUp() ;

			  macroConnect() ;

			  if ( IsStringEmpty( strCatalog ) )
				  oGisDb.sqlQueryOpen( Format( getCmd( 5 ), strCatalog, strSchema, strName ), 0 ) ;
			  else
				  oGisDb.sqlQueryOpen( Format( getCmd( 5 ), Format( getCmd( 59 ), strCatalog), strSchema, strName ), 0 ) ;

			  // A layer without a metadata row is reported as not existing, after the cursor is
			  // closed.
			  if ( oGisDb.sqlQueryEof( 0 ) )
				  {
				      oGisDb.sqlQueryClose( 0 ) ;
				      throw new EGIS_Exception( __Global.GIS_RS_ERR_LAYERNOEXIST, this.Table, 0 );
				  }

			  // The coordinate system comes from the reference row's SRTEXT WKT; a null or empty
			  // value leaves the layer at EPSG 0.
			  temp = oGisDb.sqlQueryGetField( getCmd( 68 ), 0 ) ;
			  if ( !VarIsNull( temp ) && !VarIsEmpty( temp ) )
				  this.SetCSByWKT( VarToString( temp ) ) ;
			  else
				  this.SetCSByEPSG( 0 ) ;

			  oGisDb.sqlQueryClose( 0 ) ;

			  // The extent is assembled from four aggregate queries over the geometry column. A
			  // NULL bound, as from an empty table, takes the whole-world value for that side, and
			  // any query failure sets the whole-world extent.
			  try {
                  oGisDb.sqlQueryOpen( Format(getCmd(12), nameColumnGeometry,this.TableGeometry ), 0 ) ;
                      try {
				          temp = oGisDb.sqlQueryGetField( getCmd( 13 ), 0 ) ;
				          if (VarIsNull(temp) || VarIsEmpty(temp))
					      extent.XMin = __Global.GisWholeWorld().XMin;
				          else
					      extent.XMin = VarToDouble( temp ) ;
				      }
				      finally {
				          oGisDb.sqlQueryClose( 0 ) ;
				      }

			      oGisDb.sqlQueryOpen( Format(getCmd(16), nameColumnGeometry,this.TableGeometry ), 0 ) ;
				      try {
				          temp = oGisDb.sqlQueryGetField( getCmd( 17 ), 0 ) ;
				          if (VarIsNull(temp) || VarIsEmpty(temp))
					      extent.XMax = __Global.GisWholeWorld().XMax;
				          else
					      extent.XMax = VarToDouble( temp ) ;
				      }
			      finally {
				      oGisDb.sqlQueryClose( 0 ) ;
			      }

			      oGisDb.sqlQueryOpen( Format(getCmd(14), nameColumnGeometry,this.TableGeometry ), 0 ) ;
				  try {
				      temp = oGisDb.sqlQueryGetField( getCmd( 15 ), 0 ) ;
				      if (VarIsNull(temp) || VarIsEmpty(temp))
					  extent.YMin = __Global.GisWholeWorld().YMin;
				      else
					  extent.YMin = VarToDouble( temp ) ;
				  }
			      finally {
				      oGisDb.sqlQueryClose( 0 ) ;
			      }

			      oGisDb.sqlQueryOpen( Format(getCmd(18), nameColumnGeometry,this.TableGeometry ), 0 ) ;
				      try {
				      temp = oGisDb.sqlQueryGetField( getCmd( 19 ), 0 ) ;
				      if (VarIsNull(temp) || VarIsEmpty(temp))
					      extent.YMax = __Global.GisWholeWorld().YMax;
				      else
					      extent.YMax = VarToDouble( temp ) ;
				      }
				      finally {
					  oGisDb.sqlQueryClose( 0 ) ;
				      }

			      this.Extent = extent;
			  }
			  catch ( Exception ) {
				this.Extent = __Global.GisWholeWorld();
			  }

			  try {
				// The full column list drives a structure query filtered on uid 0, and
				// sqlQueryStructure passes its columns to macroAddField, which is how Fields gets
				// filled.
				columnsNames = prepareColumnsNamesEx();

				oGisDb.sqlQueryOpen( Format( getCmd( 21 ),columnsNames,this.TableFeatures, Format("%s=0", nameColumnFeaUid)), 0 );
				oGisDb.sqlQueryStructure(nameColumnFeaUid, nameColumnGeometry,
				  new DRAROVEL_LayerAddFieldEvent( this.macroAddField )
				);
				oGisDb.sqlQueryClose( 0 ) ;
			  }
			  catch ( Exception ) {
				// A failure leaves the layer without attribute fields but does not stop setup.
				oGisDb.sqlQueryClose( 0 ) ;
			  }
			  // The cache is cleared so prepareColumnsNames rebuilds the comma-prefixed list from
			  // the fields just loaded.
			  columnsNames = "";
			  columnsNames = prepareColumnsNames();
			  fixGEOUID = -1;
			  FFileInfo = "IBM Informix Spatial Data Blade SQL Vector Coverage (TELTARO)";
		  }

		  /// <summary>
		  /// <inheritdoc/>
		  /// </summary>
		  protected internal override int cursorOpen(
		  )
		  {
		    int icursor ;
		    lockThread();
		    try {
			// The base class assigns the cursor number, and the state array grows to hold it;
			// index 3 in a two-slot array resizes it to 4.
			icursor = base.cursorOpen() ;
			if ( icursor >= (cursorSql == null ? 0 : cursorSql.Length) )
				Array.Resize< T_cursorSql_LayerSqlIfx >(ref cursorSql, icursor + 1);

			// assign values
			cursorSql[icursor].curInUse = true;
			// Fresh shape objects for each geometry kind are created per cursor and released by
			// cursorClose.
			cursorSql[icursor].currPoint = new DRAROVEL_ShapePoint(
				null,
				null,
				false,
				-1,
				null
			);
			cursorSql[icursor].currMultipoint = new DRAROVEL_ShapeMultiPoint(
				null,
				null,
				false,
				-1,
				null
			);
			cursorSql[icursor].currArc = new DRAROVEL_ShapeArc(
				null,
				null,
				false,
				-1,
				null
			);
			cursorSql[icursor].currPolygon = new DRAROVEL_ShapePolygon(
				null,
				null,
				false,
				-1,
				null
			);
			cursorSql[icursor].disableJoinPrimary = false;
			cursorSql[icursor].disableJoin = false;

                        // Cursors 0 and 1 are not opened on the database object here; higher
                        // numbers get a database cursor of their own.
                        if (icursor > 1) {
                            oGisDb.cursorOpen(icursor);
                        }

            }
			            finally {
			                unlockThread();
			            }

			return icursor;
		  }


		  /// <summary>
		  ///   Close cursor.
		  /// </summary>
		  protected internal override void cursorClose(
			int _cursor
		  )
		  {
			  lockThread();
			  try {
				  // Marks the slot free and frees its shape objects, storing back whatever
				  // FreeObject leaves in each reference.
				  cursorSql[_cursor].curInUse = false;

				  object obj = cursorSql[_cursor].currPoint;
				  FreeObject( ref obj );
				  cursorSql[_cursor].currPoint = obj as DRAROVEL_ShapePoint;

				  obj = cursorSql[_cursor].currMultipoint;
				  FreeObject( ref obj );
				  cursorSql[_cursor].currMultipoint = obj as DRAROVEL_ShapeMultiPoint;

				  obj = cursorSql[_cursor].currArc;
				  FreeObject( ref obj );
				  cursorSql[_cursor].currArc = obj as DRAROVEL_ShapeArc;

				  obj = cursorSql[_cursor].currPolygon;
				  FreeObject( ref obj );
				  cursorSql[_cursor].currPolygon = obj as DRAROVEL_ShapePolygon;

				  // shrink if necessary
				  for ( int i = (cursorSql == null ? 0 : cursorSql.Length) - 1 ; i >= 0; i-- )
				  {
					  // Walking from the end, trailing free slots are cut off until an in-use one
					  // is met. With slots 0 and 1 in use and slots 2 and 3 free, the array ends
					  // at length 2.
					  if  (!cursorSql[i].curInUse)
						  Array.Resize< T_cursorSql_LayerSqlIfx >(ref cursorSql, i);
					  else
						  break ;
				  }

				  // Cursors above 0 also release their database cursor before the base class
				  // closes its state.
				  if  (_cursor > 0 && oGisDb != null)
					  oGisDb.cursorClose(_cursor);

				  base.cursorClose( _cursor ) ;
			  }
						  finally {
							  unlockThread();
						  }
		  }


		  /*
		    Open a cursor.

		    Parameters:
		      _cursor   : cursor number
		      _viewerCS : viewer CS
		      _extent   : search extent
		      _query    : name of field(s)
		      _shape    : shape
		      _de9im    : de9im string
		      _skipDeleted : whether to skip deleted shapes
		  */
		  /// <summary>
		  /// Open a cursor.
		  /// </summary>
		  /// <param name="_cursor">cursor number</param>
		  /// <param name="_viewerCS">viewer CS</param>
		  /// <param name="_extent">search extent</param>
		  /// <param name="_query">name of field(s)</param>
		  /// <param name="_shape">shape</param>
		  /// <param name="_de9im">de9im string</param>
		  /// <param name="_skipDeleted">whether to skip deleted shapes</param>
		  protected internal override void cursorFirst(
		  	int _cursor,
		  	bool _viewerCS,
		  	DRAROVEL_Extent _extent,
		  	string _query,
		  	DRAROVEL_Shape _shape,
		  	string _de9im,
		  	bool _skipDeleted
		  )
		  {
			  DRAROVEL_Extent scopeExtent;
			  String geomClause;
			  String geomRelate;
			  bool exactMatch;

			  lockThread();

			  try {
				  // Code pages are copied to the layer and to the database object before any text
				  // is read.
				  iCodePage = CodePage;
				  iJoinCodePage = JoinCodePage;
				  oGisDb.iCodePage = iCodePage;

				  cursorSql[_cursor].currShape = null;

				  // An empty search extent ends the search at once, without a query.
				  if  (__Global.GisIsNoWorld(_extent)) {
					  cursorSql[_cursor].isEof = true;
					  return;
				  }

				  try {
					  // With server-side relations, the base class gets no shape or DE-9IM pattern
					  // and its candidate list is cleared, because ST_Relate in the SQL does that
					  // filtering. Otherwise the base class keeps both for client-side checks.
					  if (isDe9iOnServerSide) {
						  base.cursorFirstInternal(_cursor, _viewerCS, _extent, _query, null, "", _skipDeleted);
                                                  cursorState[_cursor].curCandidates.Clear();

					  }
					  else
					      base.cursorFirstInternal(_cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted);

					  // prepareCandidates sets up the in-memory shapes that cursorNext returns
					  // after the SQL rows run out.
					  prepareCandidates(_cursor);

					  // The query's SQL macros are expanded, and GIS_UID is replaced by the row-id
					  // column.
					  String wherec = __Global.ExpandSQLMacros(cursorState[_cursor].curQuery, FSQLDialectList);
					  wherec = __Global.ReplaceSQLToken(wherec, "GIS_UID", getCmdGEOUID(1) );
					  // If the filter names any listed pseudo-field, fullSearch is set: the WHERE
					  // text is then not sent, and cursorNext checks each shape with isInScope.
					  cursorSql[_cursor].fullSearch = __Global.TestSQLTokens(wherec,"GIS_UID\r\nGIS_SELECTED\r\nGIS_HIDDEN\r\nGIS_AREA\r\nGIS_LENGTH"+
								"\r\nGIS_COORD_Z\r\nGIS_COORD_M\r\nGIS_NOW\r\nGIS_MIN_X\r\nGIS_MIN_Y\r\nGIS_MIN_Z"+
								"\r\nGIS_MIN_M\r\nGIS_MAX_X\r\nGIS_MAX_Y\r\nGIS_MAX_Z\r\nGIS_MAX_M\r\nGIS_CENTER_X"+
								"\r\nGIS_CENTER_Y\r\nGIS_CENTER_Z\r\nGIS_CENTER_M\r\nGIS_CENTROID_X\r\nGIS_CENTROID_Y"+
								"\r\nGIS_NUM_PARTS\r\nGIS_NUM_POINTS\r\nGIS_AGGREGATED_COUNT\r\nGIS_AGGREGATED_VALUE"+
								"\r\nGIS_SHAPE_TYPE\r\nGIS_VIEWER_SCALE\r\nGIS_VIEWER_LEVEL");
					  if (Pos("db.",wherec) >= 0)
					      cursorSql[_cursor].fullSearch = true;


					  if (this.JoinPrimary == null) this.JoinPrimary = "";

					  // Envelope filtering is used only when the search extent is a real sub-area
					  // smaller than a quarter of the layer extent. For a 100 by 100 layer, a 40
					  // by 40 search (1600 < 2500) qualifies, while a 60 by 60 search (3600) does
					  // not.
					  if  (( !__Global.GisIsWholeWorld(cursorState[_cursor].curRawExtent) )
					  && ( !__Global.GisIsNoWorld(cursorState[_cursor].curRawExtent) ))
					  {
						  exactMatch  = __Global.GisExtentArea( cursorState[_cursor].curExtent ) <
						   (__Global.GisExtentArea( this.Extent ) / 4);
					  }
					  else
					      exactMatch = false;

					  // With server-side relations and both a shape and a pattern given, the shape
					  // becomes a WKT literal in the layer SRID. The pattern is padded with * to
					  // nine characters, so T*F becomes T*F****** inside ST_Relate.
					  if ((this.isDe9iOnServerSide)&&(_shape != null) &&(!IsStringEmpty(_de9im)))
					  {
						geomClause = Format("ST_GeomFromWKT('%s',%d)", _shape.ExportToWKT(), srId);
						geomRelate = _de9im;
						for ( int i10 = 1; i10 <= 9 - _de9im.Length; i10++ )
					            geomRelate = geomRelate + "*" ;
						geomClause  = Format("ST_Relate(%s,%s,'%s')",nameColumnGeometry, geomClause, geomRelate);
					  }
					  else {
					      geomClause = "";
					      geomRelate = "";
					      geomClause = "";
    					  }

					  // Whole-world or large searches use commands 27 to 30 without an envelope;
					  // the exact command depends on whether a WHERE text and a relation clause
					  // exist.
					  if  (( __Global.GisIsWholeWorld(cursorState[_cursor].curRawExtent) ) ||
							(!exactMatch))
					  {
					      // The comma-prefixed column list follows the row-id column in the
					      // SELECT; a null list becomes empty.
					      columnsNames = prepareColumnsNames() ?? "";
					      if  (IsStringEmpty( wherec ) || cursorSql[_cursor].fullSearch)
					      {
					      if  (!IsStringEmpty( geomClause ))
						  oGisDb.sqlQueryOpen( Format( getCmd( 27 ),columnsNames,this.TableGeometry,geomClause ), _cursor );
					      else
						  oGisDb.sqlQueryOpen( Format( getCmd( 28 ),columnsNames,this.TableGeometry ), _cursor );
					      }
					      else
					      {
					      if  (!IsStringEmpty( geomClause ))
						  oGisDb.sqlQueryOpen( Format( getCmd( 29 ),columnsNames,this.TableGeometry, geomClause, wherec ), _cursor );
					      else
						  oGisDb.sqlQueryOpen( Format( getCmd( 30 ),columnsNames,this.TableGeometry, wherec ), _cursor );
					      }
					  }
					  else
					  {
					      // The envelope is clipped to plus or minus 1e37 and written as a
					      // two-point LINESTRING with dot decimals, so extent 0,0 to 10,5 gives
					      // LINESTRING(0 0,10 5) in the layer SRID.
					      scopeExtent = __Global.GisCommonExtent (
						  cursorState[_cursor].curExtent, __Global.GisExtent( -1e37, -1e37,
							  1e37,  1e37 )
					      );

					      if  (IsStringEmpty( wherec ) || cursorSql[_cursor].fullSearch)
					      {
						  if  (!IsStringEmpty( geomClause ))
						  oGisDb.sqlQueryOpen( Format( getCmd( 23 ),columnsNames,this.TableGeometry, nameColumnGeometry,
						      DotFloatToStr(scopeExtent.XMin), DotFloatToStr(scopeExtent.YMin),
						      DotFloatToStr(scopeExtent.XMax), DotFloatToStr(scopeExtent.YMax), this.srId,geomClause ), _cursor );
						  else
						  oGisDb.sqlQueryOpen( Format( getCmd( 24 ),columnsNames,this.TableGeometry, nameColumnGeometry,
						      DotFloatToStr(scopeExtent.XMin), DotFloatToStr(scopeExtent.YMin),
						      DotFloatToStr(scopeExtent.XMax), DotFloatToStr(scopeExtent.YMax), this.srId ), _cursor );
					      }
					      else
					      {
						  if  (!IsStringEmpty( geomClause ))
						  oGisDb.sqlQueryOpen( Format( getCmd( 25 ),columnsNames,this.TableGeometry, nameColumnGeometry,
						      DotFloatToStr(scopeExtent.XMin), DotFloatToStr(scopeExtent.YMin),
						      DotFloatToStr(scopeExtent.XMax), DotFloatToStr(scopeExtent.YMax), this.srId,geomClause,
						      wherec ), _cursor );
						  else
						  oGisDb.sqlQueryOpen( Format( getCmd( 26 ),columnsNames,this.TableGeometry, nameColumnGeometry,
						      DotFloatToStr(scopeExtent.XMin), DotFloatToStr(scopeExtent.YMin),
						      DotFloatToStr(scopeExtent.XMax), DotFloatToStr(scopeExtent.YMax), this.srId,
						      wherec ), _cursor );
					      }
					  }

					  // isFirst makes the following cursorNext use the first row without moving.
					  cursorSql[_cursor].isEof   = false;
					  cursorSql[_cursor].isFirst = true;

					  cursorNext( _cursor );

				  }
				  catch ( Exception ) {
					  // Any failure while building or opening the query ends the search instead of
					  // propagating.
					  cursorSql[_cursor].isEof = true;
				  }
			  }
			          finally {
			              unlockThread();
			          }
		  }

		  /*
		    Iterate to to next shape in current scope.
		  */
		  /// <summary>
		  /// Iterate to to next shape in current scope.
		  /// </summary>
		  protected internal override void cursorNext(
		  	int _cursor = 0
		  )
		  {
			  lockThread();
			  try {
				try {
					  // Loops until a shape is accepted or the search ends; every 1000 iterations
					  // HourglassShake can cancel the search, leaving no current shape.
					  int cnt = 0;

					  while ( !cursorEof( _cursor ) )
					  {
                                              cnt++;
                                              if ((cnt % 1000)==0)
                                                  if (HourglassShake())
                                                  {
                                                      cursorSql[_cursor].currShape = null;
                                                      break;
                                                  }
					      cursorSql[_cursor].currShape = null;

					      // Moves to the next row, except right after cursorFirst, when the first
					      // row has not been used yet.
					      if  (!oGisDb.sqlQueryEof( _cursor ) &&
							  !cursorSql[_cursor].isFirst)
								  oGisDb.sqlQueryMoveNext( _cursor ) ;
					      cursorSql[_cursor].isFirst = false;

					      if  (!oGisDb.sqlQueryEof( _cursor ))
					      {
						  // A row whose shape comes back null is skipped by looping again.
						  readShape( _cursor ) ;
						  if  (cursorSql[_cursor].currShape == null )
						      continue;
					      }

					      // Once the SQL rows are exhausted, shapes come from the candidate list;
					      // when that list is empty too, the cursor is at its end.
					      if  (cursorSql[_cursor].currShape == null )
						  cursorSql[_cursor].currShape = nextCandidate( _cursor );

					      if  (cursorSql[_cursor].currShape == null )
					      {
						  cursorSql[_cursor].isEof = true;
						  break;
					      }

					      // The shape is removed from the candidates so it is not returned a
					      // second time from memory.
					      removeCandidate (_cursor, cursorSql[_cursor].currShape ) ;

					      if  ((cursorState[_cursor].curSkipDeleted) &&
							  (cursorSql[_cursor].currShape.IsDeleted))
						  continue;

					      // Scope is checked only for editable shapes, full searches, relation
					      // searches, or painting with a nonzero smart size; other shapes are
					      // accepted as the query returned them.
					      if  ((cursorSql[_cursor].currShape.IsEditable || cursorSql[_cursor].fullSearch
						      || (cursorState[_cursor].curShape != null) || (cursorState[_cursor].curRelShape != null)
						      || ((Viewer != null && Viewer.Ref.InPaint == true) && cursorSql[_cursor].currShape.SmartSize != 0))
					      && !isInScope( cursorSql[_cursor].currShape, _cursor ))
						  continue;


					      break;
					  }
				  }
				  catch ( Exception )
				  {
                                      // Any exception during iteration ends the search.
                                      cursorSql[_cursor].isEof = true;
				  }
                        }
                            finally {
			        unlockThread();
			    }
		  }


		  /// <summary>
		  ///   Determine if EOF flag is reached.
		  /// </summary>
		  /// <returns>
		  ///   true if eof
		  /// </returns>
		  protected internal override bool cursorEof(
		     int _cursor = 0
		  )
		  {
			  // Reflects only the flag kept by cursorFirst and cursorNext, not the state of the
			  // database cursor.
			  return cursorSql[_cursor].isEof ;
		  }

		  /// <summary>
		  ///   Get a current shape.
		  /// </summary>
		  /// <returns>
		  ///   Current shape.
		  /// </returns>
		  protected internal override DRAROVEL_Shape cursorShape(
		  	int _cursor = 0
		  )
		  {
			  // Falls back to the base class shape when this cursor holds none.
			  return cursorSql[_cursor].currShape != null ? cursorSql[_cursor].currShape : base.cursorShape(_cursor) ;
		  }

                  /// <inheritdoc/>
                  protected internal override void doDestroy()
                  {
                      base.doDestroy();
                  }
		#endregion

		#region Public methods

		  /// <inheritdoc/>
		  public override void Build(
			  string             _path,
			  DRAROVEL_Extent        _extent,
			  DRAROVEL_ShapeType     _type,
			  DRAROVEL_DimensionType _dim
		  )
		  {
			  // The base class runs first; a read-only layer then stops before any SQL.
			  base.Build( _path, _extent, _type, _dim ) ;

			  if ( IsReadOnly )
				  return;

			  if ( !IsStringEmpty( _path ) )
			  {
				  // With a path, a new instance of the same runtime type takes over the
				  // parameters, path, coordinate system, password and SQL event handlers,
				  // dimension and type. The table is then built through that instance's own
				  // connection, leaving this layer's state untouched.
				  DRAROVEL_LayerSqlIfxAbstract lv = Activator.CreateInstance( GetType() ) as DRAROVEL_LayerSqlIfxAbstract ;
				  lv.FSQLParameters.Assign( FSQLParameters ) ;
				  try {
					  lv.Path = _path ;
					  lv.CS = this.CS ;
					  lv.FOnPassword = FOnPassword ;
					  lv.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent ;
					  lv.SupportedDimensions |= _dim ;
					  lv.DefaultDimension = _dim ;
					  lv.SupportedShapes |= _type ;
					  lv.DefaultShapeType = _type ;

					  lv.macroConnect() ;
					  try {
						  try {
							  // Errors from the master create and the drop are ignored, so a new
							  // or missing table still gets created; a failure in the create
							  // itself propagates after the disconnect.
							  lv.macroMasterCreate() ;
						  }
						  catch ( Exception ) { }
						  try {
							  lv.macroTableDrop() ;
						  }
						  catch ( Exception ) { }
						  lv.macroTableCreate( _extent, _type ) ;
					  }
					  finally {
						  lv.macroDisconnect() ;
					  }
				  }
				  finally {
					  // The helper layer is freed even if creation fails.
					  object obj = lv ;
					  FreeObject( ref obj ) ;
				  }
			  }
			  else
			  {
				  // Without a path, this layer's own connection is used, and any existing table is
				  // not dropped first.
				  macroConnect() ;
				  try {
					  try {
						  macroMasterCreate() ;
					  }
					  catch ( Exception ) { }
					  macroTableCreate( _extent, _type ) ;
				  }
				  finally {
					  macroDisconnect() ;
				  }
			  }
		  }

		  /// <inheritdoc/>
		  public override void ImportLayerEx(
			  DRAROVEL_LayerVector _layer,
			  DRAROVEL_Extent      _extent,
			  DRAROVEL_ShapeType   _type,
			  string           _scope,
			  DRAROVEL_Shape       _shape,
			  string           _de9im,
			  bool             _truncated
		  )
		  {
			  int maxnamelen ;
			  DRAROVEL_Shape shp ;
			  DRAROVEL_Shape shp_tmp ;
			  DRAROVEL_ShapeType shape_type ;
			  bool first_shp ;
			  uint shape_no = 0 ;
			  long end_uid ;
			  bool abort = false ;
			  string old_view ;

			  if ( IsReadOnly )
				  return;
			  if ( _layer == null )
				  return;

			  // The source layer's last uid serves as the progress total.
			  end_uid = _layer.GetLastUid() ;
			  this.Extent = _layer.Extent ;
			  shape_type = _type ;
			  first_shp = true ;
			  // An Unknown type takes the source layer's default type.
			  if ( shape_type == DRAROVEL_ShapeType.Unknown )
				  shape_type = _layer.DefaultShapeType ;

			  RaiseBusyPrepare( _layer, Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), this.Name ) ) ;
			  old_view = FViewFeatures ;
			  try {
				  try {
					  // Any existing table is dropped first, with errors ignored, so the import
					  // replaces the layer's content.
					  macroConnect() ;
					  macroTableDrop() ;
					  macroDisconnect() ;
				  }
				  catch ( Exception ) { }

				  // Views are cleared before Build recreates the table with a zero extent and the
				  // source's dimension.
				  this.ViewFeatures = "" ;
				  Build( this.Path, __Global.GisExtent( 0, 0, 0, 0 ), shape_type, _layer.DefaultDimension ) ;
				  macroConnect() ;
				  this.ViewFeatures = "" ;
				  this.Fields.Clear() ;
				  // Fields are copied from the source, fitted to the name limit and created as
				  // columns by macroTableAlter before any row is written.
				  ImportStructure( _layer ) ;

				  try {
					  maxnamelen = StrToInt( getCmd( 56 ) ) ;
				  }
				  catch ( Exception ) {
					  maxnamelen = 16 ;
				  }
				  PrepareExportFieldNames( maxnamelen ) ;
				  macroTableAlter( this ) ;
				  ExportStructureToFLD() ;

				  macroUpdateStart() ;
				  macroBeginBatchMode() ;
				  try {
					  // Each source shape is converted to this layer's coordinate system and
					  // extent. Only non-deleted shapes of the chosen type are inserted, and the
					  // layer extent grows to cover them, starting from the first one inserted.
					  DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
					  try {
						  while ( en.MoveNext() )
						  {
							  shp = en.GetCurrent() ;
							  shp_tmp = shp.PrepareExportShape( this.CS, _extent, _truncated, true ) ;
							  if ( shp_tmp != null )
							  {
								  try {
									  if ( !shp_tmp.IsDeleted &&
										   ( ( shp_tmp.ShapeType == shape_type ) || ( shape_type == DRAROVEL_ShapeType.Unknown ) ) )
									  {
										  if ( first_shp )
										  {
											  this.Extent = shp_tmp.Extent ;
											  first_shp = false ;
										  }
										  else
											  this.Extent = __Global.GisMaxExtent( this.Extent, shp_tmp.Extent ) ;

										  macroShapeUpdate( shp_tmp, true ) ;
									  }
								  }
								  finally {
									  // A converted copy is freed after use, while the source's
									  // own shape is left alone.
									  if ( !Object.ReferenceEquals( shp, shp_tmp ) )
									  {
										  object obj_shp = shp_tmp ;
										  FreeObject( ref obj_shp ) ;
									  }
								  }
							  }

							  // Progress is checked at shape_no 1, 101, 201 and so on, counting
							  // from 0; an abort stops the loop and keeps the rows already
							  // committed.
							  if ( shape_no % 100 == 1 )
							  {
								  abort = RaiseBusyShake( _layer, shp.Uid, end_uid ) ;
								  if ( abort )
									  break ;
							  }
							  shape_no++ ;
						  }
					  }
					  finally {
						  object obj_enum = en ;
						  FreeObject( ref obj_enum ) ;
					  }
				  }
				  finally {
					  // The metadata type and statistics are updated and the session is closed
					  // even after a failure or abort.
					  macroMasterUpdate( this.Extent, shape_type, "", DRAROVEL_DimensionType.XY ) ;
					  macroUpdateEnd() ;
					  macroEndBatchMode() ;
					  FIsModified = false ;
				  }
			  }
			  finally {
				  // The layer is then disconnected, its in-memory shapes and fields are discarded,
				  // and it is reopened from the database with the original view, with errors
				  // ignored.
				  try {
					  macroDisconnect() ;
					  this.Items.Clear() ;
					  this.Fields.Clear() ;
					  FIsModified = false ;
					  FIsOpened = false ;
					  this.ViewFeatures = old_view ;
					  Open() ;
				  }
				  catch ( Exception ) { }
				  RaiseBusyRelease( _layer ) ;
			  }
		  }

		  /// <inheritdoc/>
		  public override void MergeLayerEx(
			  DRAROVEL_LayerVector _layer,
			  DRAROVEL_Extent      _extent,
			  DRAROVEL_ShapeType   _type,
			  string           _scope,
			  DRAROVEL_Shape       _shape,
			  string           _de9im,
			  bool             _truncated,
			  bool             _restrict
		  )
		  {
			  int maxnamelen ;
			  DRAROVEL_Shape shp ;
			  DRAROVEL_Shape shp_tmp ;
			  DRAROVEL_ShapeType shape_type ;
			  bool first_shp ;
			  uint shape_no ;
			  long end_uid ;
			  bool abort = false ;

			  if ( IsReadOnly )
				  return;
			  if ( _layer == null )
				  return;

			  // Unlike import, the existing table and rows stay; the connection is opened first
			  // and left open afterwards.
			  macroConnect() ;

			  end_uid = _layer.GetLastUid() ;
			  this.Extent = this.Extent ;
			  // The extent restarts from the first merged shape only when it is currently
			  // whole-world; otherwise it grows from its present value.
			  first_shp = __Global.GisIsWholeWorld( this.Extent ) ;
			  shape_no = 0 ;
			  shape_type = _type ;

			  RaiseBusyPrepare( _layer, Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), this.Name ) ) ;
			  try {
				  try {
					  maxnamelen = StrToInt( getCmd( 56 ) ) ;
				  }
				  catch ( Exception ) {
					  maxnamelen = 16 ;
				  }
				  PrepareExportFieldNames( maxnamelen ) ;
				  _layer.PrepareExportFieldNames( maxnamelen, !Object.ReferenceEquals( this, _layer ) ) ;
				  MergeStructure( _layer, _restrict, true ) ;

				  macroUpdateStart() ;
				  try {
					  DRAROVEL_LayerVectorEnumerator en = _layer.Loop( _extent, _scope, _shape, _de9im ).GetEnumerator() ;
					  try {
						  while ( en.MoveNext() )
						  {
							  shp = en.GetCurrent() ;
							  shp_tmp = shp.PrepareExportShape( this.CS, _extent, _truncated, true ) ;
							  if ( shp_tmp != null )
							  {
								  try {
									  if ( !shp_tmp.IsDeleted &&
										   ( ( shp_tmp.ShapeType == shape_type ) || ( shape_type == DRAROVEL_ShapeType.Unknown ) ) )
									  {
										  if ( first_shp )
										  {
											  this.Extent = shp_tmp.Extent ;
											  first_shp = false ;
										  }
										  else
											  this.Extent = __Global.GisMaxExtent( this.Extent, shp_tmp.Extent ) ;

										  // Merged shapes are inserted as new rows with fresh uids
										  // rather than matched to existing rows.
										  macroShapeUpdate( shp_tmp, true ) ;
									  }
								  }
								  finally {
									  if ( !Object.ReferenceEquals( shp, shp_tmp ) )
									  {
										  object obj_shp = shp_tmp ;
										  FreeObject( ref obj_shp ) ;
									  }
								  }
							  }

							  if ( shape_no % 100 == 1 )
							  {
								  abort = RaiseBusyShake( _layer, shp.Uid, end_uid ) ;
								  if ( abort )
									  break ;
							  }
							  shape_no++ ;
						  }
					  }
					  finally {
						  object obj_enum = en ;
						  FreeObject( ref obj_enum ) ;
					  }
				  }
				  finally {
					  // The metadata is updated with the merge type even after an abort or an
					  // error.
					  macroMasterUpdate( this.Extent, shape_type, this.Table, DRAROVEL_DimensionType.XY ) ;
					  macroUpdateEnd() ;
					  FIsModified = false ;
				  }
			  }
			  finally {
				  RaiseBusyRelease( _layer ) ;
			  }
		  }

		  /// <inheritdoc/>
		  public override TList<DRAROVEL_LayerInfo> GetAvailableLayers()
		  {
			  string lname ;
			  int ltype ;
			  DRAROVEL_ShapeType shape_type ;
			  TList<DRAROVEL_LayerInfo> list = new TList<DRAROVEL_LayerInfo>() ;

			  try {
				  macroConnect() ;
				  try {
					  try {
						  // Lists every registered table with its type code from the metadata.
						  // Codes map as in macroConnect, except that any unlisted code, including
						  // 1, is reported as Point.
						  oGisDb.sqlQueryOpen( getCmd( 6 ), 0 ) ;
						  while ( !oGisDb.sqlQueryEof( 0 ) )
						  {
							  lname = VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) ;
							  ltype = VarToInt32( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) ;
							  switch ( ltype )
							  {
								  case 7 :
									  shape_type = DRAROVEL_ShapeType.MultiPoint ;
									  break ;
								  case 3 :
								  case 9 :
									  shape_type = DRAROVEL_ShapeType.Arc ;
									  break ;
								  case 5 :
								  case 11 :
									  shape_type = DRAROVEL_ShapeType.Polygon ;
									  break ;
								  default :
									  shape_type = DRAROVEL_ShapeType.Point ;
									  break ;
							  }
							  list.Add( new DRAROVEL_LayerInfo( lname, DRAROVEL_RegisteredLayerType.Vector, shape_type ) ) ;
							  oGisDb.sqlQueryMoveNext( 0 ) ;
						  }
					  }
					  catch ( Exception ) { }
				  }
				  finally {
					  // A failing query returns the layers read so far; an EGIS_Exception, such as
					  // one from macroConnect, is logged and yields the list as built.
					  oGisDb.sqlQueryClose( 0 ) ;
					  macroDisconnect() ;
				  }
			  }
			  catch ( EGIS_Exception e ) {
				  DRAROVEL_Logger.AsError( __Global.GetClassName( this ), e.Message ) ;
			  }

			  return list ;
		  }

		  /// <inheritdoc/>
		  public override void RevertShapes()
		  {
			  // After the base class discards edits, the current shapes of cursors 0 and 1 are
			  // dropped, so no reverted shape is returned.
			  base.RevertShapes() ;

			  for ( int i = 0 ; i <= 1; i++ )
				  cursorSql[i].currShape = null ;
		  }

		  /// <inheritdoc/>
		  public override DRAROVEL_Shape GetShape(
			  long _uid,
			  int  _cursor
		  )
		  {
			  DRAROVEL_Shape result ;

			  lockThread() ;
			  try {
				  // Lookup order: the shapes the base class holds, then the cursor's current
				  // shape, then forward steps of the cursor, and last a fresh query.
				  result = base.GetShape( _uid, _cursor ) ;
				  if ( result != null )
					  return result ;

				  // is it a current shape
				  if ( ( cursorShape( _cursor ) != null ) && ( cursorShape( _cursor ).Uid == _uid ) )
					  return cursorShape( _cursor ) ;

				  // maybe it is the next one
				  while ( !cursorEof( _cursor ) )
				  {
					  // Queries are ordered by row id, so stepping stops as soon as a larger uid
					  // appears.
					  cursorNext( _cursor ) ;
					  if ( cursorShape( _cursor ) == null )
						  break ;
					  if ( cursorShape( _cursor ).Uid == _uid )
						  return cursorShape( _cursor ) ;
					  if ( cursorShape( _cursor ).Uid > _uid )
						  break ;
				  }

				  // read a range of shapes starting from the uid
				  cursorSql[_cursor].disableJoinPrimary = true ;
				  // Re-queries the uid range _uid to _uid+100, for example 500 to 600, over the
				  // whole world with deleted shapes skipped, so nearby lookups can be served by
				  // stepping; disableJoinPrimary is raised only for this query.
				  try {
					  cursorFirst( _cursor, false, __Global.GisWholeWorld(),
								   Format( getCmd( 54 ), "GIS_UID", _uid, "GIS_UID", _uid + 100 ),
								   null, "", true ) ;
				  }
				  finally {
					  cursorSql[_cursor].disableJoinPrimary = false ;
				  }

				  // Null is returned when the uid is not found in that range.
				  if ( ( cursorShape( _cursor ) != null ) && ( cursorShape( _cursor ).Uid == _uid ) )
					  result = cursorShape( _cursor ) ;
			  }
			  finally {
				  unlockThread() ;
			  }

			  return result ;
		  }

		  /// <inheritdoc/>
		  public override long GetLastUid()
		  {
			  long last_uid ;
			  long result ;

			  lockThread() ;
			  try {
				  // Returns the larger of the table maximum and the value the base class reports.
				  last_uid = macroUidLast() ;
				  result = base.GetLastUid() ;
				  if ( last_uid > result )
					  result = last_uid ;
			  }
			  finally {
				  unlockThread() ;
			  }

			  return result ;
		  }

		  /// <inheritdoc/>
		  public override long GetNewUid()
		  {
			  lockThread() ;
			  try {
				  // Reservation writes a placeholder row and returns its uid, or -1 for a
				  // read-only layer.
				  return macroUidReserve() ;
			  }
			  finally {
				  unlockThread() ;
			  }
		  }

		  /// <inheritdoc/>
		  public override void SaveData()
		  {
			  int i ;
			  DRAROVEL_Shape shp ;
			  bool first_shp ;
			  uint shape_no = 0 ;
			  int shape_count ;
			  bool abort = false ;
			  bool done ;

			  // Field rules are saved even for a read-only layer.
			  SaveFieldRules() ;

			  if ( IsReadOnly )
				  return;

			  iCodePage = CodePage ;
			  iJoinCodePage = JoinCodePage ;

			  shape_count = this.Items.Count ;
			  RaiseBusyPrepare( this, Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), this.Name ) ) ;
			  try {
				  macroConnect() ;
				  // Columns are brought in line with the field definitions before any shape is
				  // written.
				  macroTableAlter( this ) ;
				  first_shp = true ;
				  ExportStructureToFLD() ;

				  done = false ;
				  macroUpdateStart() ;
				  try {
					  for ( i = 0 ; i < this.Items.Count; i++ )
					  {
						  shp = this.Items[i] ;
						  // Only modified shapes are written: deleted ones are removed by uid, and
						  // the rest are updated in place by uid.
						  if ( !shp.IsModified )
							  continue ;

						  if ( shp.IsDeleted )
						  {
							  macroShapeDelete( shp.Uid ) ;
							  continue ;
						  }

						  if ( first_shp )
						  {
							  // The first written shape replaces an empty or whole-world extent,
							  // and every written shape then widens it.
							  if ( __Global.GisIsNoWorld( this.Extent ) || __Global.GisIsWholeWorld( this.Extent ) )
								  this.Extent = shp.Extent ;
							  first_shp = false ;
						  }
						  this.Extent = __Global.GisMaxExtent( this.Extent, shp.Extent ) ;
						  macroShapeUpdate( shp, false ) ;

						  shape_no++ ;
						  if ( shape_no % 100 == 1 )
						  {
							  // Progress is reported on the 1st, 101st, 201st written shape and so
							  // on, as the item position against the total item count.
							  abort = RaiseBusyShake( this, i + 1, shape_count ) ;
							  if ( abort )
								  break ;
						  }
					  }
					  // An abort or an exception leaves done unset, so the edit list is kept.
					  done = !abort ;
				  }
				  finally {
					  // Master metadata is updated only when at least one shape other than a
					  // deletion was written.
					  if ( done )
					  {
						  if ( !first_shp )
							  macroMasterUpdate( this.Extent, this.DefaultShapeType, this.Table, DRAROVEL_DimensionType.XY ) ;
						  this.Items.Clear() ;
					  }
					  // The session always ends, and cursors 0 and 1 rebuild their candidate lists
					  // and lose their current shape, so the next read sees the saved state.
					  macroUpdateEnd() ;
					  FIsModified = false ;

					  for ( i = 0 ; i <= 1; i++ )
					  {
						  prepareCandidates( i ) ;
						  cursorSql[i].currShape = null ;
					  }
				  }
			  }
			  finally {
				  RaiseBusyRelease( this ) ;
			  }

			  // The base class save runs last, after the database has been updated.
			  base.SaveData() ;
		  }

		  /// <inheritdoc/>
		  public override int DormantGain()
		  {
			  // Any dormant mode other than Off reports a gain of 1.
			  if ( this.DormantMode == DRAROVEL_LayerDormantMode.Off )
				  return 0 ;

			  return 1 ;
		  }

		  /// <inheritdoc/>
		  public override void Dormant()
		  {
			  base.Dormant() ;

			  // After the base class, read cursor 0 and both write tables are closed.
			  oGisDb.sqlQueryClose( 0 ) ;
			  oGisDb.sqlTableClose( 0 ) ;
			  oGisDb.sqlTableClose( 1 ) ;
		  }

		  /// <inheritdoc/>
		  public override DRAROVEL_Layer.MetaClass GetMetaClass()
		  {
			  // Returns the shared singleton created by the MetaClass static constructor.
			  return MetaClass.Instance ;
		  }

		#endregion

		#region Properties

		  /// <summary>
		  /// Master table name.
		  /// </summary>
		  public string TableMaster
		  {
			  get { return fget_TableMaster() ; }
		  }

		  /// <summary>
		  /// Layer name from the configuration.
		  /// </summary>
		  public string TableConfig
		  {
			  get { return tableConfig ; }
		  }

		  /// <summary>
		  /// Geometry table name.
		  /// </summary>
		  public string TableGeometry
		  {
			  get { return fget_TableGeometry() ; }
		  }

		  /// <summary>
		  /// Features table name.
		  /// </summary>
		  public string TableFeatures
		  {
			  get { return fget_TableFeatures() ; }
		  }

		#endregion
	}
}
