/*
 * Implements a vector layer stored in a PostGIS table and reached through the oGisDb SQL engine.
 * Connecting, reading geometry and writing rows are left to subclasses through the abstract sql*
 * methods. macroConnect parses the layer name and parameters, then finds catalog, schema, SRID,
 * identifier column and sequence, sets dialect entries, and rebuilds the indexed SQL templates
 * that later queries are formatted from. setUp connects, reads the metadata row, extent and
 * columns; cursors then stream rows through cursorFirst and cursorNext into the per-cursor state
 * in cursorSql. Edits from SaveData, ImportLayerEx and MergeLayerEx pass through macroTableAlter
 * and macroShapeUpdate inside update transactions, taking identifiers from a sequence or from the
 * table maximum.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using ADODB;
using ADOX;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Abstract class for PostGIS layer.
	/// </summary>
	public abstract class DRAROVEL_LayerSqlPgisAbstract : DRAROVEL_LayerVectorSqlAbstract
	{
		/// <summary>
		/// Per-cursor state kept beside the base class cursorState and indexed by the same cursor
		/// number; cursorOpen grows the array and cursorClose trims unused entries at its end.
		/// currShape holds the shape the cursor sits on, or null between rows, and isFirst stops
		/// cursorNext from skipping the row cursorFirst has just opened.
		/// </summary>
		public struct T_cursorSqlPgisAbstract
		{
			public bool curInUse;
			public bool isFirst;
			public bool isEof;
			/// <summary>
			/// Set in cursorFirst when the filter names a GIS_ token or contains "db."; the SQL
			/// then runs without the filter and cursorNext checks each shape with isInScope.
			/// </summary>
			public bool fullSearch;
			public DRAROVEL_Shape currShape;
			public DRAROVEL_ShapePoint currPoint;
			public DRAROVEL_ShapeArc currArc;
			public DRAROVEL_ShapePolygon currPolygon;
			public DRAROVEL_ShapeMultiPoint currMultipoint;
			/// <summary>
			/// Set by GetShape for its lookup query so cursorFirst orders by the identifier column
			/// instead of JoinPrimary.
			/// </summary>
			public bool disableJoinPrimary;
			/// <summary>
			/// When true and disabledQuery is not empty, cursorFirst ANDs disabledQuery into the
			/// filter; GetShape uses this to pass a ctid condition and clears the flag again
			/// afterwards.
			/// </summary>
			public bool disableQuery;
			public string disabledQuery;
		}

		// indexes of SQL commands
		protected internal static class PgisCommands
		{
			/// <summary>
			/// Indexes into FSQLCommands, filled in prepareCommandList and read back with getCmd.
			/// MASTER_TABLE and the entries after it hold table, column or dialect token names
			/// rather than whole statements, except GEOMETRY_CAST and GIS_EXPORT_FIELD_DCL.
			/// </summary>
			public const int PGIS_COMMAND_MASTER_TABLE_CREATE = 0;
			public const int PGIS_COMMAND_SPATIAL_REF_SYS_CREATE = 1;
			public const int PGIS_COMMAND_TABLE_CREATE = 2;
			public const int PGIS_COMMAND_TABLE_CREATE_EX = 3;
			public const int PGIS_COMMAND_GET_SEQUENCE = 4;
			public const int PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN = 5;
			public const int PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN_SHORT = 6;
			public const int PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN = 7;
			public const int PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN_SHORT = 8;
			public const int PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL = 9;
			public const int PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL_EX = 10;
			public const int PGIS_COMMAND_TABLE_DROP = 11;
			public const int PGIS_COMMAND_QUERY_VERSION = 12;
			public const int PGIS_COMMAND_QUERY_SERVER = 13;
			public const int PGIS_COMMAND_QUERY_PRIMARY_COLUMN = 14;
			public const int PGIS_COMMAND_VIEW_INFO = 15;
			public const int PGIS_COMMAND_QUERY_GEOMETRY_COLUMN = 16;
			public const int PGIS_COMMAND_FIND_GID = 17;
			public const int PGIS_COMMAND_SEQUENCE_UID = 18;
			public const int PGIS_COMMAND_QUERY_TABLE_INFO = 19;
			public const int PGIS_COMMAND_QUERY_SRS_INFO = 20;
			public const int PGIS_COMMAND_QUERY_TABLE_INFO_WITHOUT_SRS = 21;
			public const int PGIS_COMMAND_QUERY_LAYERS_INFO = 22;
			public const int PGIS_COMMAND_QUERY_MAX_GEOUID = 23;
			public const int PGIS_COMMAND_QUERY_COUNT_GEOUID = 24;
			public const int PGIS_COMMAND_QUERY_EXTENT = 25;
			public const int PGIS_COMMAND_QUERY_ESTIMATED_EXTENT = 26;
			public const int PGIS_COMMAND_QUERY_ESTIMATED_EXTENT_OLD = 27;
			public const int PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER = 28;
			public const int PGIS_COMMAND_QUERY_SELECT_WITH_FILTER = 29;
			public const int PGIS_COMMAND_QUERY_SELECT = 30;
			public const int PGIS_COMMAND_QUERY_SELECT_FIND_WITHOUT_FILTER = 31;
			public const int PGIS_COMMAND_QUERY_SELECT_FIND_WITH_FILTER = 32;
			public const int PGIS_COMMAND_QUERY_COLUMN_NAMES = 33;
			public const int PGIS_COMMAND_QUERY_COLUMN_INFO = 34;
			public const int PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER = 35;
			public const int PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER_RELATE = 36;
			public const int PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER = 37;
			public const int PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER_RELATE = 38;
			public const int PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER = 39;
			public const int PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER_RELATE = 40;
			public const int PGIS_COMMAND_QUERY_FULL_WITH_FILTER = 41;
			public const int PGIS_COMMAND_QUERY_FULL_WITH_FILTER_RELATE = 42;
			public const int PGIS_COMMAND_QUERY_LIMIT = 43;
			public const int PGIS_COMMAND_QUERY_ROWSET_CURSOR = 44;
			public const int PGIS_COMMAND_QUERY_READONLY = 45;
			public const int PGIS_COMMAND_DELETE = 46;
			public const int PGIS_COMMAND_DELETE_GEOMETRY = 47;
			public const int PGIS_COMMAND_UPDATE_GEOMETRY = 48;
			public const int PGIS_COMMAND_UPDATE_STATISTICS = 49;
			public const int PGIS_COMMAND_UPDATE_ANALYZE = 50;
			public const int PGIS_COMMAND_APPEND = 51;
			public const int PGIS_COMMAND_ALTER = 52;
			public const int PGIS_COMMAND_ALTER_BASE = 53;
			public const int PGIS_COMMAND_ALTER_BASE_EX = 54;
			public const int PGIS_COMMAND_INSERT_GEOMETRY = 55;
			public const int PGIS_COMMAND_INSERT_NAMES = 56;
			public const int PGIS_COMMAND_INSERT_NAMES_BASE = 57;
			public const int PGIS_COMMAND_INSERT_NAMES_BASE_2 = 58;
			public const int PGIS_COMMAND_INSERT = 59;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_DROP = 60;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_VARCHAR = 61;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_CLOB = 62;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_FORCE_VARCHAR = 63;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_DATE = 64;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_LOGICAL = 65;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_INTEGER = 66;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_BIGINT = 67;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_DOUBLE = 68;
			public const int PGIS_COMMAND_ALTER_RESTRUCT_NUMERIC = 69;
			public const int PGIS_COMMAND_ALTER_SEQUENCE_AFTER_IMPORT = 70;
			public const int PGIS_COMMAND_QUERY_SEQUENCE_LAST_VALUE = 71;
			public const int PGIS_COMMAND_POST_RESTRUCTURE_CMD = 72;
			public const int PGIS_COMMAND_PARTIAL_SEARCH = 73;
			public const int PGIS_COMMAND_BETWEEN_SEARCH = 74;
			public const int PGIS_COMMAND_GEOMETRY_COLUMN_NAME_WITH_FILTER = 75;
			public const int PGIS_COMMAND_QUERY_ORDINARY_COLUMNS = 76;
			public const int PGIS_COMMAND_QUERY_COLUMNS_EXCLUDING = 77;
			public const int PGIS_COMMAND_MAX_NAMELENGTH = 78;
			public const int PGIS_COMMAND_MASTER_TABLE = 79;
			public const int PGIS_COMMAND_XMIN = 80;
			public const int PGIS_COMMAND_XMAX = 81;
			public const int PGIS_COMMAND_YMIN = 82;
			public const int PGIS_COMMAND_YMAX = 83;
			public const int PGIS_COMMAND_COLUMN_NAME = 84;
			public const int PGIS_COMMAND_DATA_TYPE = 85;
			public const int PGIS_COMMAND_TYPE = 86;
			public const int PGIS_COMMAND_TABLE_GEOMETRY_COLUMNS = 87;
			public const int PGIS_COMMAND_TABLE_SPATIAL_REF_SYS = 88;
			public const int PGIS_COMMAND_GIS_F_GEOMETRY_COLUMN = 89;
			public const int PGIS_COMMAND_GIS_F_TABLE_NAME = 90;
			public const int PGIS_COMMAND_GIS_F_TABLE_SCHEMA = 91;
			public const int PGIS_COMMAND_GIS_F_TABLE_CATALOG = 92;
			public const int PGIS_COMMAND_GIS_STORAGE_TYPE = 93;
			public const int PGIS_COMMAND_GEOUID = 94;
			public const int PGIS_COMMAND_GEOMETRY = 95;
			public const int PGIS_COMMAND_WKB = 96;
			public const int PGIS_COMMAND_GEOMETRY_CAST = 97;
			public const int PGIS_COMMAND_GEO = 98;
			public const int PGIS_COMMAND_SRID = 99;
			public const int PGIS_COMMAND_SRTEXT = 100;
			public const int PGIS_COMMAND_COORD_DIMENSION = 101;
			public const int PGIS_COMMAND_GIS_EXPORT_FIELD_DCL = 102;
			/// <summary>
			/// Equals the last index in use, GIS_EXPORT_FIELD_DCL, and is the value
			/// prepareCommandList passes to initializeCommandList.
			/// </summary>
			public const int PGIS_COMMAND_MAXCMD = 102;
		}

		/// <summary>
		/// Three-way comparison giving 1, -1 or 0; compareToPgisVersion chains it over major, minor
		/// and release.
		/// </summary>
		static internal int compareNumbers(int a, int b) { int c = 0; if (a > b) { c = 1; } else if (a < b) { c = -1; } return c; }

		/// <summary>
		/// Frees an object through the runtime FreeObject, passed by reference, and returns
		/// whatever reference FreeObject leaves behind, so callers write x = (T)freeObject(x) to
		/// free the object and store the result in one step.
		/// </summary>
		private static object freeObject(object _obj)
		{
			LorlaRel.RTL.__Global.FreeObject(ref _obj);
			return _obj;
		}

		// doubles single quotes for use inside an SQL string literal
		private static string escapeLiteral(string _value)
		{
			// Null passes through unchanged; for example it's becomes it''s. Used for schema,
			// table and column names placed inside quoted literals in the catalog queries.
			return _value == null ? _value : _value.Replace("'", "''");
		}

		// doubles double quotes for use inside a quoted SQL identifier
		private static string escapeIdent(string _value)
		{
			// Null passes through unchanged; a"b becomes a""b. Used when building double-quoted
			// identifiers such as the table, sequence and index names.
			return _value == null ? _value : _value.Replace("\"", "\"\"");
		}

		// additional cursor data
		protected internal DRAROVEL_LayerSqlPgisAbstract.T_cursorSqlPgisAbstract[] cursorSql;
		/// <summary>
		/// Identifier column name. macroConnect takes it from the IndexColumn parameter and may
		/// replace it with a discovered key column; it is used in uid filters, inserts, updates and
		/// ordering.
		/// </summary>
		protected internal string nameColumnGID;
		protected internal byte columnGIDType;
            /*
             * columnGIDType
                0 - not defined
                1 - will look for seed
                2 - defined column
                3 - No column
             */
		protected internal string nameColumnGeometry;
		/// <summary>
		/// Upper-case geometry type: read from the metadata row in setUp, or chosen by
		/// macroTableCreate; setUp turns types it does not know into POINT.
		/// </summary>
		protected internal string geometryShapeType;
		/// <summary>
		/// Upper-cased GeometryFieldCast parameter. For non-libpq engines it selects the WKB_CAST
		/// dialect pair in macroConnect; the value Text also makes setUp switch the cast around
		/// macroQueryStructure.
		/// </summary>
		protected internal string geometryFieldCast;
		protected internal bool geometryTextField;
		/// <summary>
		/// Set in macroConnect: true for a libpq engine configured with TWKB casting, false for
		/// other libpq configurations.
		/// </summary>
		protected internal bool isCompressed ;
		/// <summary>
		/// True when the GeometryRelationships parameter is Server. DE-9IM relations are then
		/// tested by ST_Relate in the SQL instead of by isInScope on the client.
		/// </summary>
		protected internal bool isDe9iOnServerSide;
		/// <summary>
		/// True when nameGidSequence names a sequence to draw identifiers from; macroUidSequence
		/// clears it when nextval fails, and macroUidReserve switches it off while it inserts.
		/// </summary>
		protected internal bool hasGidSequence;
		protected internal string nameGidSequence;
		/// <summary>
		/// Set true by ImportLayerEx and MergeLayerEx, false by macroUpdateStart; together with a
		/// known sequence it makes prepareAppendCmd leave the identifier column out.
		/// </summary>
		protected internal bool skipUid;
		/// <summary>
		/// Bare table name from the metadata row, falling back to strName; macroTableDrop empties
		/// it when the metadata lookup fails, which skips the DROP TABLE.
		/// </summary>
		protected internal string nameTable;
		/// <summary>
		/// -1 until CustomSrid or the metadata row supplies a value; -1 and 0 make exportToEWKB
		/// write plain WKB without an SRID.
		/// </summary>
		protected internal int srId;
		/// <summary>
		/// Cache of the comma-separated quoted column list built by prepareColumnsNames. A
		/// non-empty value is returned whatever flags are passed, so callers set it to empty to
		/// force a rebuild.
		/// </summary>
		protected internal string columnsNames;
		/// <summary>
		/// Unquoted column names gathered with columnsNames; cursorFirst quotes them inside
		/// filters, and macroAddField marks fields not listed here as temporary.
		/// </summary>
		protected internal TStringList columnList;
		protected internal int fixGEOUID;
		/// <summary>
		/// Counter with two roles: during writes in import mode it holds the last identifier used
		/// and macroShapeUpdate increments it; for columnGIDType 3 it counts rows read, so the row
		/// number serves as uid.
		/// </summary>
		protected internal long lastUid;
		/// <summary>
		/// Raw postgis_lib_version() text; while it is non-empty macroMasterCreate does nothing.
		/// </summary>
		protected internal string version;
		/// <summary>
		/// Version parts parsed from version by parseVersionLibNumber; they keep their previous
		/// values, 0 at first, when fewer than three parts are found.
		/// </summary>
		protected internal int version_major;
		protected internal int version_minor;
		protected internal int version_release;
		/// <summary>
		/// RowsetSize parameter, read for libpq engines only; a value above 0 makes cursorFirst
		/// prefix its queries with the binary cursor declaration.
		/// </summary>
		protected internal int rowsetSize;
		/// <summary>
		/// Parts of the layer name from parseConfigLayerName; an empty catalog or schema is filled
		/// from CURRENT_DATABASE() and CURRENT_SCHEMA in macroConnect.
		/// </summary>
		protected internal string strCatalog;
		protected internal string strSchema;
		protected internal string strName;
		/// <summary>
		/// Extra AND clause that limits metadata lookups to the GeometryColumn parameter, or empty
		/// when that parameter is not set.
		/// </summary>
		protected internal string strGCFilter;
		protected internal string geomColumnName;
		/// <summary>
		/// VacuumAnalyse parameter, true by default; when set, macroMasterUpdate runs VACUUM
		/// ANALYZE on the table.
		/// </summary>
		protected internal bool autoVacuumAnalyse;
		protected internal int precisionXY;
		/// <summary>
		/// Raw VirtualFields, VirtualFilter and VirtualOrder parameters: expressions appended to
		/// the column lists, a condition ANDed into cursor filters, and an ORDER BY that takes
		/// precedence over every other ordering.
		/// </summary>
		protected internal string virtualFields;
		protected internal string virtualFilter;
		protected internal string virtualOrder;
		/// <summary>
		/// Set in macroConnect when the layer name is found as a view in
		/// information_schema.view_table_usage; for type 0 identifiers a view is read through
		/// sqlQueryGetGEOUID instead of ctid.
		/// </summary>
		protected internal bool isView = false;
		protected internal bool FFixTopology = false;
		/// <summary>
		/// Reset in setUp; while true, macroFetchRecord uses a zero-width identifier window.
		/// </summary>
		protected internal bool isBindingFields = false;
		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		protected internal abstract void sqlConnect();

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_uid">
		/// EWKB identifier
		/// </param>
		/// <param name="_shapetype">
		/// shape type
		/// </param>
		/// <param name="_cursor">
		/// cursor number
		/// </param>
		protected internal abstract void sqlQueryGetGeometry(long _uid, DRAROVEL_ShapeType _shapetype, int _cursor);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_cursor">
		/// cursor number
		/// </param>
		/// <returns>
		/// name of field containing a name of GEO identifier field
		/// </returns>
		protected internal abstract string sqlQueryNameGEOUID(int _cursor);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_cursor">
		/// cursor number
		/// </param>
		/// <returns>
		/// value of GEO identifier field
		/// </returns>
		protected internal abstract object sqlQueryGetGEOUID(int _cursor);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_id">
		/// table number
		/// </param>
		/// <param name="_table">
		/// table name
		/// </param>
		protected internal abstract void sqlTableAppend(int _id, string _table);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_id">
		/// table number
		/// </param>
		/// <param name="_table">
		/// table name
		/// </param>
		/// <param name="_uidCol">
		/// name of GEO identifier column
		/// </param>
		/// <param name="_uidVal">
		/// value of GEO identifier
		/// </param>
		protected internal abstract void sqlTableOpenWrite(int _id, string _table, string _uidCol, Int64 _uidVal);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_id">
		/// table number
		/// </param>
		/// <param name="_name">
		/// name of geometry columns
		/// </param>
		/// <param name="_shp">
		/// shape to be set
		/// </param>
		protected internal abstract void sqlTableSetGeometry(int _id, string _name, DRAROVEL_Shape _shp);

		/// <summary>
		/// <b>Abstract method.</b>
		/// </summary>
		/// <param name="_id">
		/// table number
		/// </param>
		protected internal abstract void sqlTablePost(int _id);

		#region protected internal
		/// <summary>
		/// Returns the metadata table name GEOMETRY_COLUMNS from the command list; backs the
		/// TableMaster property.
		/// </summary>
		protected internal string fget_TableMaster(
			)
		{
			string result = getCmd(PgisCommands.PGIS_COMMAND_MASTER_TABLE);

			return result;
		}

		/// <summary>
		/// Builds the schema-qualified, double-quoted table name used in every statement. An empty
		/// schema falls back to public, so the layer roads with no schema gives "public"."roads".
		/// </summary>
		protected internal override string fget_Table(
			)
		{
			if (!IsStringEmpty(strSchema))
				return Format("\"%s\".\"%s\"", escapeIdent(strSchema), escapeIdent(strName));
			else
				return Format("\"%s\".\"%s\"", "public", escapeIdent(strName));
		}

		/// <summary>
		/// Turns an empty or unset FViewFeatures into an empty string.
		/// </summary>
		protected internal override string fget_ViewFeatures(
			)
		{
			if (!IsStringEmpty(FViewFeatures))
				return FViewFeatures;
			else
				return "";
		}
		/// <summary>
		/// Works out the current row's uid from columnGIDType and asks the subclass for the shape.
		/// Types 1 and 2 read the identifier column, type 3 uses the row counter lastUid, and type
		/// 0 reads ctid for tables or the identifier for views. getEdited is then given the shape
		/// and may replace it.
		/// </summary>
		protected internal void readShape(int _cursor)
		{
			long uid;

			cursorSql[_cursor].currShape = null;
			if ((columnGIDType > 0) && (columnGIDType != 3))
				uid = VarToInt64(sqlQueryGetGEOUID(_cursor));
			else if (columnGIDType == 3) // ctid or none
				uid = lastUid;
			else if (!isView)
				uid = VarToInt64(oGisDb.sqlQueryGetField("ctid", _cursor));
			else
				uid = VarToInt64(sqlQueryGetGEOUID(_cursor));

			// Unknown type leaves the choice of shape class to sqlQueryGetGeometry; the result is
			// read back from currShape.
			sqlQueryGetGeometry(uid, DRAROVEL_ShapeType.Unknown, _cursor);
			cursorSql[_cursor].currShape = getEdited(cursorSql[_cursor].currShape);
		}

		// Export shape to EWKB binary.
		protected internal object exportToEWKB(
			DRAROVEL_Shape _shp, bool _hexStr
		)
		{
			object result;
			string chex;
			int i;
			object obytes = null;
			System.Text.StringBuilder sb;

			object res;

			// A null shape yields Unassigned rather than an empty array.
			if (_shp == null)
				return Unassigned();

			try
			{
				// Without a real SRID, -1 or 0, plain WKB is written; otherwise the SRID goes into
				// the bytes as EWKB.
				if (srId == -1 || srId == 0)
					_shp.ExportToWKB(ref obytes);
				else
					_shp.ExportToEWKB(ref obytes);

				result = obytes;

				// Hex mode turns each byte into two hex digits, so bytes 1, 0, 0, 0 become
				// 01000000; cursorFirst embeds this text in a geometry cast for ST_Relate.
				if (_hexStr)
				{
					sb = new System.Text.StringBuilder();
					try
					{
						for (i = 0; i <= VarArrayHighBound(result, 1); i++)
						{
							chex = IntToHex(VarToInt32(VarArrayGetItem(result, i)), 2);
							sb.Append(chex);
						}
					}
					finally
					{
						res = sb.ToString();
					}

					return res;

				}
				else
				{
					return result;
				}
			}
			catch (Exception ex)
			{
				// An export failure also yields Unassigned, so callers see it the same way as a
				// null shape.
				return Unassigned();
			}
		}


		/// <summary>
		/// Converts a fetched geometry value to bytes: in text mode the hex text is decoded,
		/// otherwise the value is returned as fetched. The byte count is half the text length, so
		/// ten hex characters give five bytes. If the value cannot be read as bytes, its string
		/// length is used instead. Any decoding failure yields Unassigned.
		/// </summary>
		protected internal virtual object readGeometry(
			object _data, bool _isText
		)
		{
			int l;
			byte[] bufb, bufa;
			object result;

			// got autoconversion within PostGIS 1.5
			if (_isText)
			{
				result = Unassigned();
				try
				{
					try
					{
						l = ((OleVarToTBytes(_data) != null) ? OleVarToTBytes(_data).Length : 0) / 2;
					}
					catch (Exception ex)
					{
						l = (_data as string).Length / 2;
					}

					// Allocates a byte variant array of l elements and decodes into its byte view;
					// that decoded buffer, not the variant, is returned.
					result = VarArrayCreate(new int[] { 0, l - 1 }, varByte);

					bufb = OleVarToTBytes(result);
					bufa = OleVarToTBytes(_data);
					HexToBin(bufa, 0, bufb, 0, l);

					result = bufb;
				}
				catch (Exception ex)
				{
					result = Unassigned();
				}
			}
			else
			{
				result = _data;
			}

			return result;
		}

		/// <summary>
		/// Delegates to exportToEWKB; cursorFirst calls it with hex output to build server-side
		/// relation filters.
		/// </summary>
		protected internal object writeGeometry(DRAROVEL_Shape _shp, bool _hexStr)
		{
			var l = this;
			object result = l.exportToEWKB(_shp, _hexStr);
			return result;
		}

		#region helpers
		//---------------------------------------------------------------------------
		// INITIALIZE COMMAND LIST: PostGIS
		//---------------------------------------------------------------------------
		protected internal override void prepareCommandList(
		)
		{
			var l = this;
			// Sizes the command table before filling it, and finalizeCommandList runs once every
			// slot is set. macroConnect and setUp call this method again after changing dialect
			// entries so the rebuilt templates reflect them.
			l.initializeCommandList(
			  PgisCommands.PGIS_COMMAND_MAXCMD
			);

			// Tokens in <#...#> are placeholders linked to the dialect list, for example WKB,
			// WKB_CAST and ST_ set in macroConnect; % specifiers are filled by Format at each call
			// site, so arguments must follow each template's order.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_MASTER_TABLE_CREATE] =
			  @"CREATE TABLE public.geometry_columns (f_table_catalog <#VARCHAR#>(256) NOT NULL,f_table_schema <#VARCHAR#>(256) NOT NULL,f_table_name <#VARCHAR#>(256) NOT NULL,f_geometry_column <#VARCHAR#>(256) NOT NULL,coord_dimension <#INTEGER#> NOT NULL,srid <#INTEGER#> NOT NULL,type <#VARCHAR#>(30) NOT NULL,CONSTRAINT geometry_columns_pk PRIMARY KEY(f_table_catalog,f_table_schema,f_table_name,f_geometry_column))";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_SPATIAL_REF_SYS_CREATE] =
			  @"CREATE TABLE public.spatial_ref_sys(srid <#INTEGER#> NOT NULL,auth_name <#VARCHAR#>(256),auth_srid <#INTEGER#>,SRTEXT <#VARCHAR#>(2048),proj4text <#VARCHAR#>(2048),CONSTRAINT spatial_ref_sys_pk PRIMARY KEY(srid))";

			// Arguments: table, identifier column, bare name for the constraint, identifier column
			// again; macroTableCreate uses this form when no sequence resolves.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_CREATE] =
			  "CREATE TABLE %s ( %s <#SERIAL#>,CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";

			// Same layout, but the identifier is a bigint defaulting to nextval of the resolved
			// sequence, which arrives already quoted.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_CREATE_EX] =
			  "CREATE TABLE %s ( %s bigint NOT NULL DEFAULT nextval(%s::regclass),CONSTRAINT \"%s_pk\" PRIMARY KEY(%s))";

			// Finds a sequence case-insensitively by name, then schema, and returns it as
			// "schema"."name" in column seq; resolveSequenceName reads it.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GET_SEQUENCE] =
			  "SELECT '\"'||ns.nspname||'\".\"'||c.relname||'\"' seq " +
			  " FROM pg_class c,pg_namespace ns WHERE c.relkind = 'S' and c.relnamespace = ns.oid and lower(c.relname)=lower('%s') and lower(ns.nspname)=lower('%s') ";


			// Long AddGeometryColumn form with catalog; macroTableCreate tries the short form
			// without catalog when this one fails.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN] =
			  "SELECT AddGeometryColumn('%s','%s','%s','%s','%s','%s',%d,%s)";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN_SHORT] =
			  "SELECT AddGeometryColumn('%s','%s','%s','%s','%s',%d)";

			// DropGeometryColumn with and without catalog; macroTableDrop tries the long form
			// first.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN] =
			  "SELECT DropGeometryColumn('%s','%s','%s','%s')";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN_SHORT] =
			  "SELECT DropGeometryColumn('%s','%s','%s')";


			// The IF_EXISTS placeholder lets the dialect decide whether a missing table is an
			// error.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_DROP] =
			  "DROP TABLE <#IF_EXISTS#> %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_VERSION] =
			  "SELECT postgis_lib_version()";

			// Used by macroConnect to fill an empty catalog or schema from the session.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SERVER] =
			  "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";

			// Returns the primary key columns with their data types; macroConnect takes the first
			// numeric one as identifier.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_PRIMARY_COLUMN] =
			  "select u.column_name, c.data_type from information_schema.key_column_usage u,information_schema.columns c,information_schema.table_constraints t where u.table_catalog='%s' and u.table_schema='%s' and u.table_name='%s' and u.table_catalog=c.table_catalog and u.table_schema=c.table_schema and u.column_name=c.column_name and u.table_name=c.table_name and t.constraint_catalog=u.constraint_catalog and t.constraint_schema=u.constraint_schema and t.constraint_name=u.constraint_name and t.constraint_type='PRIMARY KEY'";

			// Returns the base table and schema a view reads from; macroConnect then looks for
			// that table's key.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_VIEW_INFO] =
			  "select table_name, table_schema from information_schema.view_table_usage WHERE table_catalog='%s' AND view_schema='%s' AND view_name='%s'";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_COLUMN] =
			  "SELECT column_name FROM information_schema.columns WHERE table_catalog='%s' AND table_schema='%s' AND table_name='%s'AND (udt_name='geometry' OR udt_name='geography')";

			// Finds a sequence that depends on a column of the table, through pg_depend;
			// macroConnect uses it when no Sequence parameter is given.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_FIND_GID] =
			  "SELECT seq.relname FROM pg_class src, pg_class seq, pg_namespace, pg_attribute,pg_depend WHERE pg_depend.refobjsubid = pg_attribute.attnum AND pg_depend.refobjid = src.oid AND seq.oid = pg_depend.objid AND src.relnamespace = pg_namespace.oid AND seq.relkind='S' AND pg_attribute.attrelid=src.oid AND pg_namespace.nspname='%s' AND src.relname='%s'";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_SEQUENCE_UID] =
			  "SELECT nextval('%s')";

			// Older index form with an explicit operator class; macroTableCreate tries it only
			// after the plain form below fails.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL] =
			  "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s GIST_GEOMETRY_OPS )";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL_EX] =
			  "CREATE INDEX \"%s_%s_gist\" ON %s USING GIST ( %s )";

			// Reads the layer's metadata row joined with its SRS text; an empty catalog also
			// matches, and the last %s takes strGCFilter.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO] =
			  @"SELECT <#GC#>.*, <#SRS#>.<#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> LEFT JOIN <#SPATIAL_REF_SYS#> <#SRS#>  ON <#GC#>.<#SRID#>=<#SRS#>.<#SRID#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s' %s";

			// Fallback for rows whose SRID is -1, returning -1 and empty SRS text; setUp tries it
			// when the joined query finds nothing.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO_WITHOUT_SRS] =
			  @"SELECT <#GC#>.*, -1  <#AS#> <#SRID#>, ''  <#AS#> <#SRTEXT#> FROM <#GEOMETRY_COLUMNS#> <#GC#> WHERE (<#GC#>.<#F_TABLE_CATALOG#>='%s'  OR <#GC#>.<#F_TABLE_CATALOG#>='')  AND <#GC#>.<#F_TABLE_SCHEMA#>='%s'  AND <#GC#>.<#F_TABLE_NAME#>='%s'  AND ( <#GC#>.<#SRID#>=-1 ) %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_LAYERS_INFO] =
			  "SELECT <#F_TABLE_NAME#>,<#F_TABLE_SCHEMA#>,<#F_TABLE_CATALOG#>,<#TYPE#> FROM <#GEOMETRY_COLUMNS#> <#GC#> ";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SRS_INFO] =
			  @"SELECT <#SRS#>.<#SRTEXT#> FROM <#SPATIAL_REF_SYS#> <#SRS#>  WHERE <#SRS#>.<#SRID#>=%d ";

			// Maximum or count returned under the GID alias that macroUidLast reads; the count
			// form is used for views without an identifier.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_MAX_GEOUID] =
			  "SELECT <#MAX#>(%s) <#AS#> <#GID#> FROM %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_COUNT_GEOUID] =
			  "SELECT <#COUNT#>(%s) <#AS#> <#GID#> FROM %s";

			// Exact extent over all geometries, the fallback of macroGetExtent.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_EXTENT] =
			  "SELECT <#ST_#>XMIN(<#ST_#>EXTENT(%s)) <#AS#> <#XMIN#>, <#ST_#>YMIN(<#ST_#>EXTENT(%s)) <#AS#> <#YMIN#>, <#ST_#>XMAX(<#ST_#>EXTENT(%s)) <#AS#> <#XMAX#>, <#ST_#>YMAX(<#ST_#>EXTENT(%s)) <#AS#> <#YMAX#>  FROM %s";

			// Estimated extent as text; the _OLD form below is used for PostGIS versions before
			// 2.0.0.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_ESTIMATED_EXTENT] =
			  "SELECT CAST(<#ST_#>EstimatedExtent('%s','%s','%s') AS TEXT) <#AS#> EXT";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_ESTIMATED_EXTENT_OLD] =
			  "SELECT CAST(<#ST_#>Estimated_Extent('%s','%s','%s') AS TEXT) <#AS#> EXT";

			// Select list followed by the geometry column wrapped in the WKB_CAST function and
			// WKB_CAST_TYPE suffix chosen in macroConnect.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER] =
			  "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s ";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITH_FILTER] =
			  "SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SELECT] =
			  "SELECT %s FROM %s WHERE %s";

			// Lookup by one integer value; macroTableCreate uses it to match auth_srid against the
			// layer's EPSG code.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SELECT_FIND_WITHOUT_FILTER] =
			  "SELECT * FROM %s WHERE (%s=%d)";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SELECT_FIND_WITH_FILTER] =
			  "SELECT * FROM %s WHERE (%s=%s)";

			// Lists live user columns of a table in physical order; the third %s adds limits such
			// as QUERY_ORDINARY_COLUMNS or QUERY_COLUMNS_EXCLUDING.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_COLUMN_NAMES] =
			  @"SELECT a.attname column_name FROM pg_attribute a JOIN pg_class t on a.attrelid = t.oid JOIN pg_namespace s on t.relnamespace = s.oid " +
			  @" WHERE a.attnum > 0 AND NOT a.attisdropped AND s.nspname ='%s' " +
			  @" AND t.relname ='%s' %s ORDER BY a.attnum";

			// Nullability and defaults per column, which macroQueryStructure turns into field
			// rules.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_COLUMN_INFO] =
			  "select column_name, is_nullable, column_default from information_schema.columns where table_schema='%s' and table_name='%s'";


			// The leading %s takes the optional binary cursor declaration, the box filter uses &&
			// with the layer SRID, and the last %s takes the ORDER BY clause.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s";

			// RELATE variants add ST_Relate against a geometry literal and a nine-character DE-9IM
			// mask.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER_RELATE] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER_RELATE] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#WKB#> && <#ST_#>SetSRID('BOX3D(%s %s,%s %s)'::box3d,%d) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER_RELATE] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_FULL_WITH_FILTER] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_FULL_WITH_FILTER_RELATE] =
			  "%s SELECT %s, <#WKB_CAST#>(<#WKB#> <#WKB_CAST_TYPE#>) <#AS#> <#WKB#> FROM %s WHERE (%s) AND <#ST_#>RELATE(%s, <#WKB#>, '%s') %s";

			// Appended with 0, 0 in macroQueryStructure to fetch column structure without any
			// rows.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_LIMIT] = "LIMIT %d OFFSET %d";

			// Prefix used by cursorFirst when rowsetSize is above 0.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_ROWSET_CURSOR] = "DECLARE %s BINARY CURSOR WITH HOLD FOR";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_READONLY] = "BEGIN READ ONLY";


			// Delete by integer identifier, used by macroShapeDelete.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_DELETE] =
			  "DELETE FROM %s WHERE %s=%d";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_DELETE_GEOMETRY] =
			  "DELETE FROM GEOMETRY_COLUMNS WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_INSERT_GEOMETRY] =
			  "INSERT INTO GEOMETRY_COLUMNS VALUES('%s','%s','%s','%s',%d,%d,'%s')";

			// Records the geometry type after writes; macroMasterUpdate fills it.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_UPDATE_GEOMETRY] = "UPDATE GEOMETRY_COLUMNS SET <#TYPE#>='%s' WHERE <#F_TABLE_CATALOG#>='%s'  AND <#F_TABLE_SCHEMA#>='%s'  AND <#F_TABLE_NAME#>='%s'";

			// VACUUM ANALYZE takes the table and an optional second argument, passed empty by
			// macroMasterUpdate.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_UPDATE_STATISTICS] = "SELECT UPDATE_GEOMETRY_STATS('%s', '%s')";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_UPDATE_ANALYZE] = "VACUUM ANALYZE %s %s";
			// Fragment for prepareUpdateCommand: the geometry column is assigned from its bind
			// parameter.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_APPEND] = "<#WKB#>=:<#WKB#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER] = "UPDATE %s SET %s WHERE %s=%s";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_BASE] = "UPDATE %s SET %s WHERE %s=:%s";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_BASE_EX] = "UPDATE %s SET %s WHERE %s";
			// Leading column and value lists for prepareAppendCommand, with named binds for
			// identifier, geometry and SRID.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_INSERT_NAMES] = "<#GID#>,<#WKB#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_INSERT_NAMES_BASE] = ":<#GID#>,<#ST_#>GeomFromWKB(:<#WKB#>,:<#SRID#>)";
			// Value wrapper used when _wkb is set, building a geometry from a WKB parameter and an
			// SRID parameter.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_INSERT_NAMES_BASE_2] = "<#ST_#>GeomFromWKB(%s,%s)";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_INSERT] = "INSERT INTO %s ( %s ) VALUES ( %s )";

			// Column restructuring statements used by macroTableAlter; the CLOB form is chosen for
			// string fields of width 1999.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DROP] = "ALTER TABLE %s <#DROP COLUMN#> %s";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_VARCHAR] = "ALTER TABLE %s ADD %s <#VARCHAR#>(%d)";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_CLOB] = "ALTER TABLE %s ADD %s <#CLOB#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_FORCE_VARCHAR] = "ALTER TABLE %s <#ALTER COLUMN#> %s TYPE <#VARCHAR#>(%d)";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DATE] = "ALTER TABLE %s ADD %s <#DATE#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_LOGICAL] = "ALTER TABLE %s ADD %s <#LOGICAL#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_INTEGER] = "ALTER TABLE %s ADD %s <#INTEGER#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_BIGINT] = "ALTER TABLE %s ADD %s <#BIGINT#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DOUBLE] = "ALTER TABLE %s ADD %s <#DOUBLE#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_NUMERIC] = "ALTER TABLE %s ADD %s NUMERIC(10,2)";
			// Moves a sequence past the imported identifiers at the end of ImportLayerEx.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_ALTER_SEQUENCE_AFTER_IMPORT] = "ALTER SEQUENCE %s RESTART WITH %d";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_SEQUENCE_LAST_VALUE] = "SELECT last_value as seq from %s";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_POST_RESTRUCTURE_CMD] = "<#POSTRESTRUCTURE#>";

			// Equality and range filters on the identifier; the range form gives, for example,
			// (id>=100) and (id<=600) for a 500-wide window.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_PARTIAL_SEARCH] = "%s=%d";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_BETWEEN_SEARCH] = "(%s>=%d) and (%s<=%d)";
			// Limits metadata lookups to one geometry column; macroConnect passes QuotedStr of
			// GeometryColumn.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GEOMETRY_COLUMN_NAME_WITH_FILTER] = "AND GC.F_GEOMETRY_COLUMN=%s";

			// lists all ordinary fields in table
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_ORDINARY_COLUMNS] =
    @"AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geometry%' AND pg_catalog.format_type(a.atttypid, a.atttypmod) not like 'geography%'";

			// list fields excluding indicated
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_QUERY_COLUMNS_EXCLUDING] =
    @"AND (a.attname<>%s)";

			// number of max len of name - size of <#GEOMETRY#>
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_MAX_NAMELENGTH] = "<#MAX_NAMELENGTH#>";



			// Single names used as result columns, table names or field keys; callers read query
			// fields through these entries rather than literal names.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_MASTER_TABLE] = "GEOMETRY_COLUMNS";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_XMIN] = "<#XMIN#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_XMAX] = "<#XMAX#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_YMIN] = "<#YMIN#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_YMAX] = "<#YMAX#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_COLUMN_NAME] = "<#COLUMN_NAME#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_DATA_TYPE] = "<#DATA_TYPE#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TYPE] = "<#TYPE#>";


			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GEOUID] = "<#gid#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GEOMETRY] = "<#geometry#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_WKB] = "<#WKB#>";
			// Turns hex text into a geometry with the layer SRID for the ST_Relate filters in
			// cursorFirst.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GEOMETRY_CAST] = "<#ST_#>setsrid(CAST('%s' AS public.geometry),%d)";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GEO] = "<#GEO#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_SRID] = "<#SRID#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_SRTEXT] = "<#SRTEXT#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_COORD_DIMENSION] = "<#COORD_DIMENSION#>";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_GEOMETRY_COLUMNS] = "<#GEOMETRY_COLUMNS#>";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_F_GEOMETRY_COLUMN] = "<#F_GEOMETRY_COLUMN#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_F_TABLE_NAME] = "<#F_TABLE_NAME#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_F_TABLE_SCHEMA] = "<#F_TABLE_SCHEMA#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_F_TABLE_CATALOG] = "<#F_TABLE_CATALOG#>";
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_STORAGE_TYPE] = "<#STORAGE_TYPE#>";

			// Seed lines for prepareParamsCommand: identifier and geometry entries in name= form.
			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_GIS_EXPORT_FIELD_DCL] = "<#gid#>=\r\n<#geometry#>=\r\n";

			FSQLCommands[(int)PgisCommands.PGIS_COMMAND_TABLE_SPATIAL_REF_SYS] = "<#SPATIAL_REF_SYS#>";

			finalizeCommandList();
		}

		/// <summary>
		/// Adds this layer's extra parameter names after the base entries.
		/// </summary>
		protected internal override void prepareParametersExList(
		)
		{
			var l = this;
			base.prepareParametersExList();

			l.SQLParametersEx.Add("GeometryFieldCast");
			l.SQLParametersEx.Add("GeometryRelationships");
			l.SQLParametersEx.Add("GeometryColumn");
		}



		/// <summary>
		/// For _id 0 returns the identifier column name; for _id 1 the same name prefixed with the
		/// GEO token and a dot; any other value gives null. cursorFirst compares JoinPrimary
		/// against both forms.
		/// </summary>
		protected internal
		string getCmdGEOUID(
			int _id
		)
		{
			var l = this;
			string result = default(string);
			if (_id == 0)
			{
				result = nameColumnGID;
			}
			else if (_id == 1)
			{
				result = (l.getCmd(PgisCommands.PGIS_COMMAND_GEO) + ("." + (nameColumnGID)));
			}
			return result;
		}

		protected internal
		string getCmdSHAPETYPE(
		)
		{
			var l = this;
			string result = l.getCmd(PgisCommands.PGIS_COMMAND_TYPE);

			return result;
		}


		protected internal
		string getCmdGEOMETRY(
		)
		{
			var l = this;
			string result = l.getCmd(PgisCommands.PGIS_COMMAND_WKB);

			return result;
		}

		/// <summary>
		/// Returns the cast template, which still needs hex text and an SRID.
		/// </summary>
		protected internal
		string getCmdGEOMETRY_CAST(
		)
		{
			var l = this;
			string result = l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_CAST);

			return result;
		}

		protected internal
		string getCmdSRID(
		)
		{
			var l = this;
			string result = l.getCmd(PgisCommands.PGIS_COMMAND_SRID);

			return result;
		}

		//prepare parameters for command (general)
		protected internal
		void prepareParamsCommand(
			string _table,
			TStrings _params
		)
		{
			var l = this;
			_params.Clear();
			// Clears _params and seeds it with the declaration lines, then adds one empty
			// ExportName= entry for each field whose Flags has bit value 2 set.
			_params.Text = (Format(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_EXPORT_FIELD_DCL), nameColumnGID, nameColumnGeometry));
			int i;
			for (i = 0; i <= l.Fields.Count - 1; i++)
			{
				if ((2 & (FieldInfo(i).Flags)) == 0)
				{
					continue;
				}
				_params.Add((FieldInfo(i).ExportName) + "=");
			}
		}

		//prepare command for the append
		protected internal virtual
		string prepareAppendCommand(
			string _table
		)
		{
			var l = this;
			int i;
			string names, bindnames;

			string result = default(string);
			// Builds an INSERT with named binds. The column list starts with identifier and
			// geometry, the bind list with the identifier bind, a WKB-to-geometry call and the
			// SRID bind; then each field with Flags bit value 2 adds its quoted export name and a
			// colon-prefixed bind of the same name.
			names = l.getCmd(PgisCommands.PGIS_COMMAND_INSERT_NAMES);
			bindnames = l.getCmd(PgisCommands.PGIS_COMMAND_INSERT_NAMES_BASE);

			for (i = 0; i <= l.Fields.Count - 1; i++)
			{
				if ((2 & (FieldInfo(i).Flags)) == 0)
				{
					continue;
				}

				if (!IsStringEmpty(names))
					names = names + (",");
				names = names + (safeName(FieldInfo(i).ExportName));

				if (!IsStringEmpty(bindnames))
					bindnames = bindnames + (",");
				bindnames = (bindnames) + (":") + (FieldInfo(i).ExportName);
			}

			result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT), _table, names, bindnames);

			return result;
		}

		protected internal
		string prepareAppendCommandEx(
			string _table,
			TStrings _params
		)
		{
			var l = this;
			int names;
			System.Text.StringBuilder columnnames = new System.Text.StringBuilder();
			try
			{
				System.Text.StringBuilder columnvalues = new System.Text.StringBuilder();
				try
				{
					string local;
					// Pairs the name=value entries of _params in order: the quoted name goes into
					// the column list, and the value text into the value list, or NULL when the
					// value is empty. Values are inserted as written, so callers pass them already
					// formatted as SQL literals.
					for (names = 0; names <= _params.Count - 1; names++)
					{
						if (columnnames.Length > 0)
							columnnames.Append(',');

						columnnames.Append(safeName(_params.get_Names(names)));

						if (columnvalues.Length > 0)
							columnvalues.Append(',');
						local = _params.get_Values(_params.get_Names(names));
						if (!IsStringEmpty(local))
						{
							columnvalues.Append(_params.get_Values(_params.get_Names(names)));
						}
						else
						{
							columnvalues.Append("NULL");
						}
					}
					return Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT), _table, columnnames.ToString(), columnvalues.ToString());
				}
				finally
				{
				}
			}
			finally
			{
			}
		}

		protected internal
		string prepareAppendParams(
			string _table, bool _wkb
		)
		{
			var l = this;
			int i;

			System.Text.StringBuilder parms = new System.Text.StringBuilder();
			System.Text.StringBuilder names = new System.Text.StringBuilder();
			try
			{

				// Columns and parameters follow the order in which macroAppendParams registers
				// them: identifier, geometry, then each field with Flags bit value 1. An empty
				// nameColumnGID falls back to the GEOUID name. With _wkb the geometry value
				// becomes GeomFromWKB of the WKB and SRID parameters.
				if (IsStringEmpty(nameColumnGID))
					names.Append(safeName(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID)));
				else
					names.Append(safeName(nameColumnGID));
				names.Append(',');
				names.Append(safeName(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)));

				if (IsStringEmpty(nameColumnGID))
					parms.Append(safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID)));
				else
					parms.Append(safeParam(nameColumnGID));
				parms.Append(',');
				if (_wkb == true)
					parms.Append(Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT_NAMES_BASE_2), safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)), safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_SRID))));
				else
					parms.Append(safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)));

				for (i = 0; i <= l.Fields.Count - 1; i++)
				{
					if ((1 & (FieldInfo(i).Flags)) == 0)
					{
						continue;
					}
					names.Append(',');
					names.Append(safeName(FieldInfo(i).ExportName));

					parms.Append(',');
					parms.Append(safeParam(FieldInfo(i).ExportName));
				}
				return Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT), _table, names.ToString(), parms.ToString());
			}
			finally
			{
			}
		}

		protected internal
		void macroAppendParams(
			string _table,
			bool _wkb
		)

		{
			var l = this;
			int i;
			string name;
			int width;
			DRAROVEL_DataType type;

			// Registers bind parameters on table slot 0 in the order of prepareAppendParams:
			// identifier as an 8-byte integer, geometry as a blob, SRID when _wkb is set, then the
			// typed fields with Flags bit value 1.
			if (IsStringEmpty(nameColumnGID))
				oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID)), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
			else
				oGisDb.sqlTableCreateParam(0, safeParam(nameColumnGID), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
			oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)), DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1);
			if (_wkb == true)
				oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_SRID)), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

			for (i = 0; i <= l.Fields.Count - 1; i++)
			{
				if ((1 & (FieldInfo(i).Flags)) == 0)
				{
					continue;
				}
				name = (safeParam(FieldInfo(i).ExportName));
				width = FieldInfo(i).Width;

				switch (FieldInfo(i).FieldType)
				{
					case DRAROVEL_FieldType.String: type = DRAROVEL_DataType.String; break;
					// Numbers without decimals map to Integer up to width 9 and to LargeInt above
					// it, so width 10 gives LargeInt; any decimals give Float. Field types not
					// listed are sent as String.
					case DRAROVEL_FieldType.Number:
						if (FieldInfo(i).NewDecimal == 0)
						{
							if (FieldInfo(i).Width <= 9)
								type = DRAROVEL_DataType.Integer;
							else
								type = DRAROVEL_DataType.LargeInt;
						}
						else
							type = DRAROVEL_DataType.Float;
						break;
					case DRAROVEL_FieldType.Float: type = DRAROVEL_DataType.Float; break;
					case DRAROVEL_FieldType.Boolean: type = DRAROVEL_DataType.Boolean; break;
					case DRAROVEL_FieldType.Date: type = DRAROVEL_DataType.DateTime; break;
					default: type = DRAROVEL_DataType.String; break;
				}
				oGisDb.sqlTableCreateParam(0, name, type, DRAROVEL_SubDataType.Unknown, width);
			}

		}
		protected internal
		void macroUpdateParams(
			string _table, bool _wkb
		)
		{
			var l = this;
			int i;
			string name;
			int width;
			DRAROVEL_DataType type;

			// Same registrations as macroAppendParams but with the identifier last, matching
			// prepareUpdateParams, where it appears only in the WHERE clause.
			oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)), DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1);
			if (_wkb == true)
				oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_SRID)), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

			for (i = 0; i <= l.Fields.Count - 1; i++)
			{
				if ((1 & (FieldInfo(i).Flags)) == 0)
				{
					continue;
				}
				name = (safeParam(FieldInfo(i).ExportName));
				width = FieldInfo(i).Width;

				switch (FieldInfo(i).FieldType)
				{
					case DRAROVEL_FieldType.String: type = DRAROVEL_DataType.String; break;
					case DRAROVEL_FieldType.Number:
						if (FieldInfo(i).NewDecimal == 0)
						{
							if (FieldInfo(i).Width <= 9)
								type = DRAROVEL_DataType.Integer;
							else
								type = DRAROVEL_DataType.LargeInt;
						}
						else
							type = DRAROVEL_DataType.Float;
						break;
					case DRAROVEL_FieldType.Float: type = DRAROVEL_DataType.Float; break;
					case DRAROVEL_FieldType.Boolean: type = DRAROVEL_DataType.Boolean; break;
					case DRAROVEL_FieldType.Date: type = DRAROVEL_DataType.DateTime; break;
					default: type = DRAROVEL_DataType.String; break;
				}
				oGisDb.sqlTableCreateParam(0, name, type, DRAROVEL_SubDataType.Unknown, width);
			}

			if (IsStringEmpty(nameColumnGID))
				oGisDb.sqlTableCreateParam(0, safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID)), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
			else
				oGisDb.sqlTableCreateParam(0, safeParam(nameColumnGID), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
		}
		//prepare command for the update
		protected internal virtual
		string prepareUpdateCommand(
		  string _table,
		  string _column
		)
		{
			var l = this;
			int i;
			string names;


			// Starts with the geometry assignment, then adds name=:ExportName for each field with
			// Flags bit value 1; the WHERE compares _column with a bind of the same name.
			names = l.getCmd(PgisCommands.PGIS_COMMAND_APPEND);

			for (i = 0; i <= l.Fields.Count - 1; i++)
			{
				if ((1 & (FieldInfo(i).Flags)) == 0)
				{
					continue;
				}

				if (!IsStringEmpty(names))
					names = names + (",");
				names = (names) + (safeName(FieldInfo(i).ExportName)) + ("=:") + (FieldInfo(i).ExportName);
			}

			string result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_BASE), _table, names, _column, _column);

			return result;
		}

		protected internal
		string prepareUpdateCommandEx(
		  string _table,
		  TStrings _params
		)
		{
			var l = this;
			int i;
			System.Text.StringBuilder values = new System.Text.StringBuilder();
			try
			{
				string local;
				DRAROVEL_FieldInfo finfo;
				// Builds SET pairs from _params, skipping fields marked FileFormat, as
				// macroAddField marks the identifier; names with no field info are kept. The WHERE
				// uses the value stored in _params under the identifier's name, so _params has to
				// contain it.
				for (i = 0; i <= _params.Count - 1; i++)
				{
					finfo = FieldInfo(FindField(_params.get_Names(i)));
					if ((finfo != null) && (finfo.FileFormat))
						continue;

					if (values.Length > 0)
						values.Append(',');

					local = _params.get_Names(i);
					values.Append(safeName(local) + "=" + _params.get_Values(_params.get_Names(i)));
				}
				return Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER), _table, values.ToString(), safeName(l.getCmdGEOUID(0)), _params.get_Values(l.getCmdGEOUID(0)));
			}
			finally
			{
			}
		}


		protected internal
		string prepareUpdateParams(
		  string _table,
		  string _column, bool _wkb
		)
		{
			var l = this;
			int i;
			System.Text.StringBuilder values = new System.Text.StringBuilder();
			try
			{
				// Geometry assignment first, then ExportName=parameter for each field with Flags
				// bit value 1, and a WHERE matching _column against its own parameter.
				values.Append(l.getCmd(PgisCommands.PGIS_COMMAND_WKB) + "=");

				if (_wkb == true)
					values.Append(Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT_NAMES_BASE_2), safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)), safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_SRID))));
				else
					values.Append(safeParam(l.getCmd(PgisCommands.PGIS_COMMAND_WKB)));

				for (i = 0; i <= l.Fields.Count - 1; i++)
				{
					if ((1 & (FieldInfo(i).Flags)) == 0)
					{
						continue;
					}

					if (i < l.Fields.Count)
						values.Append(',');
					values.Append(FieldInfo(i).ExportName);
					values.Append('=');
					values.Append(safeParam(FieldInfo(i).ExportName));
				}
				return Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER), _table, values.ToString(), _column, safeParam(_column));
			}
			finally
			{
			}
		}


		//prepare select command
		protected internal
		string prepareSelectCommand(
			string _table,
			string _filter
		)
		{
			var l = this;
			string result = "";

			// An empty table name yields an empty command; otherwise the column list and the cast
			// geometry are selected, with a WHERE only when a filter is given.
			if (IsStringEmpty(_table))
				return result;

			if (!IsStringEmpty(_filter))
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITH_FILTER), l.prepareColumnsNames(false, false), _table, _filter);
			else
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER), l.prepareColumnsNames(false, false), _table);

			return result;
		}


		protected internal
		string prepareAppendCmd(
			string _table,
			string _filter,
			bool _select
		)
		{
			var l = this;
			int i, columns;
			DRAROVEL_Tokenizer input = null;
			bool skiplid;

			System.Text.StringBuilder values = new System.Text.StringBuilder();
			string result = "";

			if (IsStringEmpty(_table))
				return result;

			// ensure columnsNames is empty
			columnsNames = "";

			// if skip uid then quickly validate if no ID is available
			// then skip it because of potential duplicates
			skiplid = (skipUid && hasGidSequence && (!IsStringEmpty(nameGidSequence))) ;

			// Produces a SELECT of the columns and an INSERT into the same columns with positional
			// parameters, joined by a semicolon when _select is set. The column count comes from
			// splitting the list on commas, so three columns get parameters 1, 2 and 3.
			// columnsNames was cleared so the list is rebuilt with the current skiplid choice.
			if (!IsStringEmpty(_filter))
			{
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT), l.prepareColumnsNames(false, skiplid), _table, _filter);
			}
			else
			{
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER), l.prepareColumnsNames(false, skiplid), _table);
			}

			try
			{
				input = new DRAROVEL_Tokenizer();
				input.Execute(l.prepareColumnsNames(false, skiplid), ',');
				columns = input.Result.Count;
			}
			finally
			{
				input = (DRAROVEL_Tokenizer)freeObject(input);
			}

			values = new System.Text.StringBuilder();
			try
			{
				for (i = 0; i <= columns - 1; i++)
				{
					values.Append(oGisDb.safeParam(IntToStr(i + 1)));

					if (i < columns - 1)
						values.Append(',');
				}
				if (_select)
					result = result + ";" + Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT), _table, l.prepareColumnsNames(false, skiplid), values.ToString());
				else
					result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_INSERT), _table, l.prepareColumnsNames(false, skiplid), values.ToString());
			}
			finally
			{
				values = (System.Text.StringBuilder)freeObject(values);
			}

			return result;
		}


		protected internal
		string prepareUpdateCmd(
			string _table,
			string _filter
		)
		{
			var l = this;
			int i, columns;
			string result, values;
			DRAROVEL_Tokenizer input = null;

			result = "";

			if (IsStringEmpty(_table))
				return result;


			// ensure columnsNames is empty
			columnsNames = "";

			// Builds a SELECT of all columns, then an UPDATE that sets each column to the
			// positional parameter of its place, first column to 1, second to 2, restricted by the
			// same filter.
			if (!IsStringEmpty(_filter))
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT), l.prepareColumnsNames(false, false), _table, _filter);
			else
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER), l.prepareColumnsNames(false, false), _table);

			try
			{
				input = new DRAROVEL_Tokenizer();
				input.Execute(l.prepareColumnsNames(false, false), ',');
				columns = input.Result.Count;

				values = "";
				for (i = 0; i <= columns - 1; i++)
				{
					if (!IsStringEmpty(values))
						values = values + (",");
					values = (values) + (safeName(input.Result[i])) + ("=") + (safeParam(IntToStr(i + 1)));
				}
			}
			finally
			{
				input = (DRAROVEL_Tokenizer)freeObject(input);
			}
			result = result + ";" + Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_BASE_EX), _table, values, _filter);

			return result;
		}

		protected internal
		string prepareFilterUid(
			Int64 _uid
		)
		{
			var l = this;
			string result;


			// Gives an equality on the identifier, e.g. uid 42 yields id=42 with the column quoted
			// by safeName; an empty column name falls back to the GEOUID name.
			if (IsStringEmpty(nameColumnGID))
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_PARTIAL_SEARCH), safeName(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID)), _uid);
			else
				result = Format(l.getCmd(PgisCommands.PGIS_COMMAND_PARTIAL_SEARCH), safeName(nameColumnGID), _uid);

			return result;
		}



		/// <summary>
		/// Returns the cached list and rebuilds it from the catalog only when columnsNames is
		/// empty, so the flags matter only on a rebuild. _skipGeometry leaves out geometry and
		/// geography columns, and _skipId the identifier column. For type 0 tables the list starts
		/// with ctid so rows can be found by physical address. A failed read leaves only the GEOUID
		/// name, and an empty result becomes *, or ctid,* for tables.
		/// </summary>
		protected internal
		string prepareColumnsNames(
			bool _skipGeometry,
			bool _skipId
		)
		{
			var l = this;
			string limit, name;

			if (IsStringEmpty(columnsNames))
			{

				columnList.Clear();

				limit = "";
				if (_skipGeometry == true)
				{
					limit = l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_ORDINARY_COLUMNS);
				}
				if (_skipId == true)
					limit = limit + Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_COLUMNS_EXCLUDING), QuotedStr(nameColumnGID));

				oGisDb.sqlQueryOpen(
				  Format(
				  l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_COLUMN_NAMES),
				  escapeLiteral(strSchema),
				  escapeLiteral(strName),
				  limit
				),
				  0
				);

				try
				{
					if (columnGIDType > 0)
						columnsNames = "";
					else if (!isView)
						columnsNames = "ctid,"; // always add this pseudo column for locate and update operations
					try
					{
						while (oGisDb.sqlQueryEof(0) == false)
						{
							name = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_COLUMN_NAME), 0));
							columnsNames += safeName(name);
							columnList.Add(name);

							oGisDb.sqlQueryMoveNext(0);

							// A comma is added only when another row follows, so the list never
							// ends in a comma.
							if ((oGisDb.sqlQueryEof(0) == false)
								&& !IsStringEmpty(columnsNames))
								columnsNames += ",";
						}
					}
					catch (Exception e)
					{
						columnsNames = safeName(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID));
					}
				}
				finally
				{
					if (IsStringEmpty(columnsNames))
						columnsNames = new string('*', 1);
					else if (columnsNames == "ctid,")
						columnsNames += "*";
					oGisDb.sqlQueryClose(0);
				}
			}


			string result = columnsNames;
			return result;
		}

		/// <summary>
		/// Appends the VirtualFields expressions to a column list, e.g. a,b with VirtualFields x*2
		/// AS y gives a,b,x*2 AS y.
		/// </summary>
		protected internal
		string allColumnsNames(
			string _columns
		)
		{
			string result;

			if (IsStringEmpty(virtualFields))
				result = _columns;
			else
				result = Format("%s,%s", _columns, virtualFields);

			return result;
		}


		//---------------------------------------------------------------------------
		// MACRO ENGINE FOR CONNECT
		//---------------------------------------------------------------------------
		protected internal override void macroConnect(
		)
		{
			var l = this;
			// Reads parameters, connects and probes the database in a set order: catalog and
			// schema have to be known before the version, metadata, SRS, key and sequence queries
			// use them. The dialect entries are set before prepareCommandList rebuilds the
			// templates at the end, and any failure is rethrown as a layer SQL error naming the
			// table or path.
			l.initializeConnect(true);


			geometryFieldCast = UpperCase(FSQLParameters.get_Values(
				  "GeometryFieldCast"));


			// check the engine type to set specific values
			if (l is DRAROVEL_LayerSqlPgisLibpq)
			{
				// Rowset size is read and passed to the engine for libpq engines only.
				rowsetSize = StrToIntDef(FSQLParameters.get_Values(
				  "RowsetSize"), 0);
				oGisDb.RowsetSize = rowsetSize;
			}

			// Server means DE-9IM tests run in SQL; any other value keeps them on the client.
			isDe9iOnServerSide = (UpperCase(FSQLParameters.get_Values(
			  "GeometryRelationships")) == UpperCase("Server"));

			autoVacuumAnalyse = ParamBoolean(FSQLParameters.get_Values(
			  "VacuumAnalyse"), true);

			virtualFields = FSQLParameters.get_Values(
			  "VirtualFields");
			virtualFilter = FSQLParameters.get_Values(
				  "VirtualFilter");
			virtualOrder = FSQLParameters.get_Values(
			  "VirtualOrder");


			// Check the correctness of the dialect to be used

			if (!oGisDb.IsPostgreSql)
				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNSUPPORTEDDIALECT),
				  FSQLDialectList.get_Values("ENGINE"),
				  0);

			// fill-up the layer specific info
			l.parseConfigLayerName();

			// When GeometryColumn is set, metadata queries are limited to that column through
			// strGCFilter.
			geomColumnName = FSQLParameters.get_Values(
			  "GeometryColumn");

			// detect and assign values
			// column GIDtype: GID,OID,SERIAL
			nameColumnGID = FSQLParameters.get_Values(
			  "IndexColumn");
			// Type 1 only records that a name was given; key discovery below runs for type 0 alone
			// and may promote it to 2.
			if (IsStringEmpty(nameColumnGID))
				columnGIDType = 0; // not defined
			else if (nameColumnGID == "NULL")
				columnGIDType = 3; // no name, use CTID
			else
				columnGIDType = 1; // will look for seed

			// Defaults kept until the metadata row overrides them.
			nameColumnGeometry = l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY);
			nameTable = strName;
			srId = -1;

			isView = false;

			string prim, type, stype, name;
			object value;

			// A non-empty CustomSrid sets srId, but a metadata row found later replaces it.
			string customsrid = Trim(FSQLParameters.get_Values("CustomSrid"));
			if (!IsStringEmpty(customsrid))
			{
				srId = StrToInt(customsrid);
			}

			FFixTopology = ParamBoolean(FSQLParameters.get_Values("FixTopology"), false);

			try
			{
				sqlConnect();

				// set table variable

				if (IsStringEmpty(strCatalog) || IsStringEmpty(strSchema))
				{
					// Fills only the parts still empty from the session's database and schema.
					oGisDb.sqlQueryOpen(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SERVER), 0);
					try
					{

						if (IsStringEmpty(strCatalog))
							strCatalog = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_TABLE_CATALOG), 0));
						if (IsStringEmpty(strSchema))
							strSchema = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_TABLE_SCHEMA), 0));
					}
					finally
					{
						oGisDb.sqlQueryClose(0);
					}
				}

				// get current version
				l.parseVersionLibNumber();

				// Errors anywhere in this block are caught and ignored below, leaving the values
				// set before the failing step.
				try
				{
					if (IsStringEmpty(geomColumnName))
						strGCFilter = "";
					else
						strGCFilter = Format(l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_COLUMN_NAME_WITH_FILTER), QuotedStr(geomColumnName));


					oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), strGCFilter), 0);
					if (oGisDb.sqlQueryEof(0) == false)
					{
						nameColumnGeometry = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_GEOMETRY_COLUMN), 0));
						nameTable = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_TABLE_NAME), 0));

						// SRID
						try
						{
							srId = VarToInt32(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_SRID), 0));
						}
						catch (Exception e)
						{
							srId = -1;
						}
					}
					// The SRS lookup runs even when no metadata row was found, then with srId -1
					// or the CustomSrid value; when no SRS row exists the CS is set to EPSG 0.
					oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_SRS_INFO), srId), 0);
					try
					{
						if (oGisDb.sqlQueryEof(0) == false)
						{
							value = oGisDb.sqlQueryGetField(getCmd(PgisCommands.PGIS_COMMAND_SRTEXT), 0);
							if ((!VarIsNull(value)) && (!(VarIsEmpty(value))))
							{
								SetCSByWKT(
								  VarToString(value)
								);
							}
						}
						else
						{
							SetCSByEPSG(0);
						}
					}
					finally
					{
						oGisDb.sqlQueryClose(0);
					}

					// Coordinate precision for TWKB casts: 4 decimals for geographic systems, 7
					// otherwise.
					if (CS is DRAROVEL_CSGeographicCoordinateSystem)
						precisionXY = 4;
					else
						precisionXY = 7;

					// Runs only when no IndexColumn was given: first a numeric primary key of the
					// table; if the table has no key, the key of a view's base table; failing
					// that, the view's first non-geometry column. A table whose key columns are
					// all non-numeric keeps type 0.
					if (columnGIDType == 0)
					{
						// 1. get primary key column name

						oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_PRIMARY_COLUMN), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName)), 0);
						if (oGisDb.sqlQueryEof(0) == false)
						{
							while (oGisDb.sqlQueryEof(0) == false)
							{
								name = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_COLUMN_NAME), 0));
								type = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_DATA_TYPE), 0));

								// check if field type is valid numeric type
								if (
									((type == "smallint") || (type == "integer") || (type == "bigint") ||
									(type == "decimal") || (type == "numeric") || (type == "real") ||
									(type == "double precision") || (type == "smallserial") || (type == "serial") ||
									(type == "bigserial") || (type == "oid"))
								   )
								{
									columnGIDType = 2;
									nameColumnGID = name;

									break;
								}
								oGisDb.sqlQueryMoveNext(0);
							}
						}
						else
						{
							// 2. test if view
							oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_VIEW_INFO), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName)), 0);
							if (oGisDb.sqlQueryEof(0) == false)
							{
								isView = true;
								prim = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
								stype = VarToString(oGisDb.sqlQueryGetFieldById(1, 0));
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_PRIMARY_COLUMN), escapeLiteral(strCatalog), escapeLiteral(stype), escapeLiteral(prim)), 0);
								if (oGisDb.sqlQueryEof(0) == false)
								{
									nameColumnGID = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_COLUMN_NAME), 0));
									columnGIDType = 2;
								}
								else
								{
									oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_COLUMN_NAMES), escapeLiteral(strSchema), escapeLiteral(strName), l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_ORDINARY_COLUMNS)), 0);
									try
									{
										if (oGisDb.sqlQueryEof(0) == false)
										{
											nameColumnGID = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_COLUMN_NAME), 0));
											columnGIDType = 2;
										}
									}
									finally
									{
										oGisDb.sqlQueryClose(0);
									}
								}
							}

						}
					}

					// A Sequence parameter is taken as given; otherwise a sequence owned by the
					// table is searched for and quoted as "schema"."name".
					nameGidSequence = FSQLParameters.get_Values("Sequence");
					if (!IsStringEmpty(nameGidSequence))
					{
						hasGidSequence = true;
					}
					else
					{
						oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_FIND_GID), escapeLiteral(strSchema), escapeLiteral(strName)), 0);
						if (oGisDb.sqlQueryEof(0) == false)
						{
							hasGidSequence = true;
							nameGidSequence = Format("\"%s\".\"%s\"", escapeIdent(strSchema), escapeIdent(VarToString(oGisDb.sqlQueryGetFieldById(0, 0))));
						}
						else
							hasGidSequence = false;
						oGisDb.sqlQueryClose(0);
					}
				}
				catch (Exception exc4)
				{
				}

				// adjust some dialect variables

				// 1. WKB pattern
				if (l is DRAROVEL_LayerSqlPgisLibpq)
					l.updateDialectList("WKB", safeName(nameColumnGeometry));
				else
					l.updateDialectList("WKB", safeName(nameColumnGeometry));

				// For PostGIS 1.3.6 and older the ST_ prefix is emptied so templates call the
				// unprefixed functions; version 1.3.6 compares as 0 and 1.4.0 as 1.
				if (l.compareToPgisVersion(1, 3, 6) <= 0)
					l.updateDialectList("ST_", "");


				// 2. clear all if not pgis-libpq client
				if (!(l is DRAROVEL_LayerSqlPgisLibpq))
				{
					// Non-libpq engines pick the WKB_CAST function and suffix from
					// GeometryFieldCast; Auto and any unrecognised value use AsBinary.
					if (geometryFieldCast == UpperCase("Binary"))
					{
						if (l.compareToPgisVersion(1, 3, 6) > 0)
							l.updateDialectList("WKB_CAST", "ST_AsBinary");
						else
							l.updateDialectList("WKB_CAST", "asBinary");
						l.updateDialectList("WKB_CAST_TYPE", "");

					}
					else if (geometryFieldCast == UpperCase("EWKB"))
					{
						if (l.compareToPgisVersion(1, 3, 6) > 0)
							l.updateDialectList("WKB_CAST", "ST_AsEWKB");
						else
							l.updateDialectList("WKB_CAST", "asEWKB");
						l.updateDialectList("WKB_CAST_TYPE", "");
					}
					else if (geometryFieldCast == UpperCase("TWKB"))
					{
						l.updateDialectList("WKB_CAST", "ST_AsTWKB");
						l.updateDialectList("WKB_CAST_TYPE", "," + IntToStr(precisionXY));
					}
					else if (geometryFieldCast == UpperCase("Text"))
					{
						l.updateDialectList("WKB_CAST", "CAST");
						l.updateDialectList("WKB_CAST_TYPE", "AS text");
					}
					else if (geometryFieldCast == UpperCase("Native"))
					{
						l.updateDialectList("WKB_CAST", "");
						l.updateDialectList("WKB_CAST_TYPE", "::bytea");
					}
					else // (geometryFieldCast == UpperCase("Auto"))
					{
						// for non pgis-libpq engine always asBinary
						// because Bytea fetches incomplete data for unknown reasons
						if (l.compareToPgisVersion(1, 3, 6) > 0)
							l.updateDialectList("WKB_CAST", "ST_AsBinary");
						else
							l.updateDialectList("WKB_CAST", "asBinary");
						l.updateDialectList("WKB_CAST_TYPE", "");
					}
				}
				else
				{
					// libpq engines fetch the raw column unless TWKB is requested, and text
					// parameters are switched off.
					if (geometryFieldCast == UpperCase("TWKB"))
					{
						l.updateDialectList("WKB_CAST", "ST_AsTWKB");
						l.updateDialectList("WKB_CAST_TYPE", "," + IntToStr(precisionXY));
						isCompressed = true;
					}
					else
					{
						l.updateDialectList("WKB_CAST", "");
						l.updateDialectList("WKB_CAST_TYPE", "");
						isCompressed = false;
					}

					oGisDb.UseTextParameters = false;
				}

				// Rebuilt last so the templates see every dialect entry set above.
				l.prepareCommandList();
			}
			catch (Exception ex)
			{
				// The path is run through GetSafeSQLPath before it goes into the message; without
				// a path the table name is used.
				if (IsStringEmpty(l.Path))
					throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERSQLERROR), Format("%s; %s", l.Table, ex.Message), 0);
				throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERSQLERROR), Format("%s; %s", GetSafeSQLPath(l.Path), ex.Message), 0);
			}
		}

		protected internal override void macroDisconnect(
		)
		{
			int i;

			// Closes query cursors 0 and 1 and table slots 0 and 1, the fixed slots used
			// throughout this class, before disconnecting.
			for (i = 0; i <= 1; i++)
			{
				oGisDb.sqlQueryClose(i);
			}

			oGisDb.sqlTableClose(0);
			oGisDb.sqlTableClose(1);
			oGisDb.sqlDisconnect();
		}

		//---------------------------------------------------------------------------
		// MACRO ENGINE FOR UPDATE
		//---------------------------------------------------------------------------
		protected internal override void macroUpdateStart(
		)
		{
			// Resets the import counter and skipUid before opening the global update transaction;
			// importers set skipUid again afterwards.
			lastUid = -1;
			skipUid = false;

			oGisDb.sqlTransactGlobalUpdateStart();
		}

		protected internal override void macroUpdateEnd(
		)
		{
			// Closes both table slots, then commits the global update transaction opened by
			// macroUpdateStart; each start is paired with this end.
			oGisDb.sqlTableClose(0);
			oGisDb.sqlTableClose(1);

			oGisDb.sqlTransactGlobalUpdateCommit();
		}


		protected internal virtual
		void macroMasterCreate(
		)
		{
			var l = this;
			// Runs only when no PostGIS version was read, creating the geometry_columns and
			// spatial_ref_sys tables directly. Each CREATE may fail on its own, for example when
			// the table exists, without stopping the other.
			if (l.IsReadOnly) return;

			if (!IsStringEmpty(version))
				return;

			oGisDb.sqlTransactRestructStart();
			try
			{
				try
				{
					oGisDb.sqlExec(l.getCmd(PgisCommands.PGIS_COMMAND_MASTER_TABLE_CREATE));
				}
				catch (Exception ignore)
				{
				}
				try
				{
					oGisDb.sqlExec(l.getCmd(PgisCommands.PGIS_COMMAND_SPATIAL_REF_SYS_CREATE));
				}
				catch (Exception ignore)
				{
				}
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		protected internal override
		void macroMasterUpdate(
			DRAROVEL_Extent _extent,
			DRAROVEL_ShapeType _type,
			string _name,
			DRAROVEL_DimensionType _dim
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			// Closes query 0 and both table slots, records the layer's geometry type in
			// GEOMETRY_COLUMNS, mapping Arc to MULTILINESTRING and Polygon to MULTIPOLYGON, and
			// optionally runs VACUUM ANALYZE, whose failure is ignored.
			oGisDb.sqlQueryClose(0);
			oGisDb.sqlTableClose(0);
			oGisDb.sqlTableClose(1);

			string geomtype;

			switch (_type)
			{
				case DRAROVEL_ShapeType.Point: geomtype = "POINT"; break;
				case DRAROVEL_ShapeType.MultiPoint: geomtype = "MULTIPOINT"; break;
				case DRAROVEL_ShapeType.Arc: geomtype = "MULTILINESTRING"; break;
				case DRAROVEL_ShapeType.Polygon: geomtype = "MULTIPOLYGON"; break;
				default: geomtype = "GEOMETRY"; break;
			}

			oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_UPDATE_GEOMETRY), geomtype, escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName)));

			if (autoVacuumAnalyse == true)
				try
				{
					oGisDb.sqlExec(Format(
					  l.getCmd(PgisCommands.PGIS_COMMAND_UPDATE_ANALYZE), Table, ""));
				}
				catch (Exception e)
				{ }
		}

		protected internal virtual
		void macroTableCreate(
			DRAROVEL_Extent _extent,
			DRAROVEL_ShapeType _type,
			DRAROVEL_DimensionType _dim
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			oGisDb.sqlTransactRestructStart();
			try
			{
				int dim;
				string geom, name, ns;

				// Creates the table with its identifier column, adds the geometry column and
				// builds the spatial index inside one restructure transaction. With a Sequence
				// parameter that resolves, the identifier defaults to nextval of it; an unresolved
				// name falls back to SERIAL.
				name = resolveSequenceName(FSQLParameters.get_Values("Sequence"));
				ns = FSQLParameters.get_Values("IndexColumn");
				if (IsStringEmpty(ns))
					ns = getCmd(PgisCommands.PGIS_COMMAND_GEOUID);
				if (IsStringEmpty(name))
				{
					oGisDb.sqlExec(Format(getCmd(PgisCommands.PGIS_COMMAND_TABLE_CREATE), Table, ns, escapeIdent(strName), ns));
				}
				else
				{
					hasGidSequence = true;
					oGisDb.sqlExec(Format(getCmd(PgisCommands.PGIS_COMMAND_TABLE_CREATE_EX), Table, ns, QuotedStr(name), escapeIdent(strName), ns));
				}
				switch (_type)
				{
					case DRAROVEL_ShapeType.Point: geometryShapeType = "POINT"; break;
					case DRAROVEL_ShapeType.MultiPoint: geometryShapeType = "MULTIPOINT"; break;
					case DRAROVEL_ShapeType.Arc: geometryShapeType = "MULTILINESTRING"; break;
					case DRAROVEL_ShapeType.Polygon: geometryShapeType = "MULTIPOLYGON"; break;
					case DRAROVEL_ShapeType.Complex: geometryShapeType = "MULTIPOLYGON"; break;
					default: geometryShapeType = "GEOMETRY"; break;
				}

				// XYZ and XYM both give 3 coordinates, XYZM gives 4, and anything else 2.
				switch (_dim)
				{
					case DRAROVEL_DimensionType.XYZ: dim = 3; break;
					case DRAROVEL_DimensionType.XYM: dim = 3; break;
					case DRAROVEL_DimensionType.XYZM: dim = 4; break;
					default: dim = 2; break;
				}

				// Maps the layer's EPSG code to an SRID by matching auth_srid in spatial_ref_sys;
				// with no match srId keeps its current value.
				try
				{
					// test this layer
					oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_FIND_WITHOUT_FILTER), getCmd(PgisCommands.PGIS_COMMAND_TABLE_SPATIAL_REF_SYS), "AUTH_SRID", CS.EPSG), 0);
					if (oGisDb.sqlQueryEof(0) == false)
					{
						srId = VarToInt32(oGisDb.sqlQueryGetField("SRID", 0));
					}
				}
				catch (Exception ex)
				{
				}
				finally
				{
					oGisDb.sqlQueryClose(0);
				}

				// The GeometryColumn parameter names the new column, otherwise the default
				// geometry name.
				geom = FSQLParameters.get_Values("GeometryColumn");
				if (IsStringEmpty(geom))
					geom = getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY);

				// Errors from the short form are ignored too, which leaves the table without a
				// registered geometry column.
				try
				{
					oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(geom), IntToStr(srId), geometryShapeType, dim, "TRUE"));
				}
				catch (Exception ex)
				{
					try
					{
						oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_ADD_COLUMN_SHORT), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(geom), IntToStr(srId), geometryShapeType, dim));
					}
					catch (Exception exc3)
					{
					}
				}

				// Plain GIST index first, then the older form with an operator class; a failure of
				// both is ignored.
				try
				{
					oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL_EX), escapeIdent(strName), escapeIdent(geom), Table, geom));
				}
				catch (Exception exc4)
				{
					try
					{
						oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_TABLE_UPDATE_GIS_SPATIAL), escapeIdent(strName), escapeIdent(geom), Table, geom));
					}
					catch (Exception exc5)
					{
					}
				}
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		protected internal override
		void macroTableAlter(
			DRAROVEL_LayerVector _layer
		)

		{
			var l = this;
			if (l.IsReadOnly) return;

			// Brings the table's columns in line with _layer's fields inside one restructure
			// transaction. Temporary fields are skipped and deleted ones dropped; saved fields of
			// this layer may only change string width; the identifier is taken as it is; every
			// other field is added with a column type chosen from its field type.
			oGisDb.sqlQueryClose(0);
			oGisDb.sqlTableClose(0);
			int i, j;
			DRAROVEL_FieldInfo fi;
			string exportname;
			int namelen;
			int maxsql;
			try
			{
				// Name length limit from the dialect, 16 when it is missing or not a number.
				maxsql = StrToInt(l.getCmd(PgisCommands.PGIS_COMMAND_MAX_NAMELENGTH));
			}
			catch (Exception ex)
			{
				maxsql = 16;
			}

			_layer.PrepareExportFieldNames(maxsql, (this != _layer));

			string tblname;
			if (IsStringEmpty(nameTable))
				tblname = strName;
			else
				tblname = nameTable;
			tblname = Table;

			oGisDb.sqlTransactRestructStart();
			try
			{
				for (i = 0; i <= _layer.Fields.Count - 1; i++)
				{

					fi = _layer.FieldInfo(i);
					exportname = safeName(fi.Name);

					// if field is too long then cut its length

					// calc minimum required length for name
					namelen = Min(exportname.Length + 2, maxsql);

					if (fi.Temporary)
					{
						continue;
					}

					// remove deleted fields from _layer
					if (fi.Deleted)
					{
						try
						{
							oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DROP), tblname, exportname));
						}
						catch (Exception ex)
						{

						}
						continue;
					}

					// fields already stored in this table: only the string width can change
					if (fi.Saved && this == _layer)
					{
						// Saved columns are not renamed here: a pending rename is reverted.
						if (fi.NewName != fi.Name)
						{
							fi.NewName = fi.Name;
							fi.ExportName = fi.Name;
						}
						// A failed width change restores the old width so the field info matches
						// the column.
						if ((fi.FieldType == DRAROVEL_FieldType.String) && (fi.NewWidth != fi.Width))
						{
							try
							{
								oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_FORCE_VARCHAR), tblname, exportname, fi.NewWidth));
							}
							catch (Exception ex)
							{
								fi.NewWidth = fi.Width;
							}
						}
						continue;
					}

					// The identifier column gets no ALTER; its field info just takes the export
					// name and pending sizes, with Saved false.
					if (fi.IsUID && GetDequotedStr(exportname, '"') == nameColumnGID)
					{
						fi.Saved = false;
						fi.ExportName = exportname;
						fi.Name = fi.ExportName;
						fi.Width = fi.NewWidth;
						fi.Decimal = fi.NewDecimal;
						continue;
					}

					// Tries up to 256 names. After a failure, such as a name clash, the name is
					// cut to namelen-2 characters and two hex digits of j appended, so road is
					// retried as road00, then road01; a name at the length limit loses its last
					// two characters. At j 255 the error is rethrown.
					for (j = 0; j <= 255; j++)
						try
						{
							switch (fi.FieldType)
							{
								case DRAROVEL_FieldType.String:
									// Width 1999 selects the CLOB form instead of VARCHAR.
									if (fi.Width != 1999)
									{
										oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_VARCHAR), tblname, exportname, fi.NewWidth));
									}
									else
									{
										oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_CLOB), tblname, exportname));
									}
									break;

								case DRAROVEL_FieldType.Date:
									oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DATE), tblname, exportname));
									break;

								case DRAROVEL_FieldType.Boolean:
									oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_LOGICAL), tblname, exportname));
									break;

								case DRAROVEL_FieldType.Number:
									if (fi.NewDecimal == 0)
									{
										if (fi.Width <= 9)
										{
											oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_INTEGER), tblname, exportname));
										}
										else
										{
											oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_BIGINT), tblname, exportname));
										}
									}
									else
									{
										oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DOUBLE), tblname, exportname));
									}
									break;

								case DRAROVEL_FieldType.Float:
									oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_RESTRUCT_DOUBLE), tblname, exportname));
									break;
								default:
									throw new EGIS_Exception(_rsrc(GIS_RS_ERR_WRONGFIELD), "", 0);
							}
							break;
						}
						catch (Exception ex)
						{
							exportname = safeName(Format("%s%.2x", Copy(GetDequotedStr(exportname, '"'), 0, namelen - 2), j));

							if (j == 255)
								throw;
						}

					// Records the column as created under the name that finally worked.
					fi.Saved = true;

					fi.ExportName = GetDequotedStr(exportname, '"');
					fi.Name = fi.ExportName;
					fi.Width = fi.NewWidth;
					fi.Decimal = fi.NewDecimal;
				}
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		protected internal override
		void macroTableDrop(
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			// Reads the real table and geometry column names, calls DropGeometryColumn with and
			// then without catalog, falls back to deleting from GEOMETRY_COLUMNS, and drops the
			// table only if a table name was found, all in one restructure transaction.
			oGisDb.sqlTransactRestructStart();
			try
			{
				// get table variable
				try
				{
					oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), strGCFilter), 0);
					if (oGisDb.sqlQueryEof(0) == false)
					{
						nameTable = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_TABLE_NAME), 0));
						nameColumnGeometry = VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GIS_F_GEOMETRY_COLUMN), 0));
					}
					oGisDb.sqlQueryClose(0);
				}
				catch (Exception ex)
				{
					nameTable = "";
				}

				// Delete from geometry_columns
				try
				{
					try
					{
						// drop geometry_column
						oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(nameColumnGeometry)));
					}
					catch (Exception ex)
					{
						oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_GEOMETRY_DROP_COLUMN_SHORT), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(nameColumnGeometry)));
					}
				}
				catch (Exception ex)
				{
					// as above from table geometry_columns
					oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_DELETE_GEOMETRY), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName)));
				}

				// drop the table itself
				try
				{
					// A failed DROP is ignored.
					if (!IsStringEmpty(nameTable))
						oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_TABLE_DROP), Table));
				}
				catch (Exception ex)
				{ }
			}
			finally
			{
				oGisDb.sqlTransactRestructCommit();
			}
		}

		protected internal virtual
		void macroTableSetField(
			int _id,
			string _name,
			object _val
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			int fieldindex;

			// Sends one value to table slot _id under the field's export name, dequoted first when
			// GeometryFieldCast is empty. A name with no field, or a FileFormat field such as the
			// identifier, is sent dequoted with width 1. Engine errors are ignored here.
			fieldindex = FindField(_name);

			try
			{
				if ((fieldindex >= 0) && (!FieldInfo(fieldindex).FileFormat))
				{
					if (IsStringEmpty(geometryFieldCast))
						oGisDb.sqlTableSetField(_id,
							AnsiDequotedStr(FieldInfo(fieldindex).ExportName, '"'),
							_val, FieldInfo(fieldindex).NewWidth);
					else
						oGisDb.sqlTableSetField(_id,
							FieldInfo(fieldindex).ExportName,
							_val, FieldInfo(fieldindex).NewWidth);
				}
				else
					oGisDb.sqlTableSetField(_id, AnsiDequotedStr(_name, '"'), _val, 1);
			}
			catch (Exception exc)
			{
			}
		}

		protected internal virtual
		void macroShapeDelete(
			Int64 _uid
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			// Deletes by identifier column; errors are ignored, so a missing row is not reported.
			try
			{
				oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_DELETE), l.Table, safeName(nameColumnGID), _uid));
			}
			catch (Exception ex) { }
		}

		protected internal override
		void macroShapeUpdate(
			DRAROVEL_Shape _shp,
			bool _import
		)
		{
			var l = this;

			if (l.IsReadOnly) return;

			// Writes one shape in an update transaction. In import mode the uid is lastUid+1,
			// seeded from the table maximum when lastUid is negative, and a row is appended;
			// otherwise the row with the shape's uid is opened for writing. Up to 9 attempts are
			// made: after a failure it sleeps GetRandom(100) milliseconds, refreshes lastUid from
			// GetLastUid and retries, rethrowing the last error.
			oGisDb.sqlTransactUpdateStart();
			try
			{
				int i;

				DRAROVEL_FieldInfo fld, fld1;
				uint tries;
				object val;
				Int64 uid;
				string s;

				tries = 9;
				while (tries > 0)
				{
					try
					{
						if (_import)
						{
							if (lastUid < 0)
							{
								// try to look for
								lastUid = macroUidLast();
							}

							lastUid++;
							uid = lastUid;

							// The append slot is opened on the first attempt only; retries reuse
							// it with a new uid.
							if (tries == 9)
								sqlTableAppend(0, l.Table);
						}
						else
						{
							uid = _shp.Uid;

							sqlTableOpenWrite(0, l.Table, nameColumnGID, uid);
						}

						// fill up geoUid
						if (IsStringEmpty(nameColumnGID))
							macroTableSetField(0, l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID), uid);
						else
							macroTableSetField(0, nameColumnGID, uid);

						sqlTableSetGeometry(0, nameColumnGeometry, _shp);

						for (i = 0; i <= _shp.Layer.Fields.Count - 1; i++)
						{
							fld = _shp.Layer.FieldInfo(i);
							if ((1 & fld.Flags) == 0)
							{
								continue;
							}

							// The identifier field reads its value under nameColumnGID; other
							// fields use their pending NewName.
							if (fld.IsUID)
							{
								val = _shp.GetFieldEx(nameColumnGID);
							}
							else
							{
								val = _shp.GetFieldEx(fld.NewName);
							}

							fld1 = fld;
							switch (fld.FieldType)
							{
								case DRAROVEL_FieldType.String:
									// Null or empty string values pass unchanged; others are
									// converted to string.
									if ((VarIsNull(val)) || (VarIsEmpty(val)))
										macroTableSetField(0, fld1.NewName, val);
									else
									{
										s = VarToString(val);
										macroTableSetField(0, fld1.NewName, s);
									}
									break;

								case DRAROVEL_FieldType.Date:
									macroTableSetField(0, fld1.NewName, val);
									break;

								case DRAROVEL_FieldType.Boolean:
									macroTableSetField(0, fld1.NewName, val);
									break;

								case DRAROVEL_FieldType.Number:
									macroTableSetField(0, fld1.NewName, val);
									break;

								case DRAROVEL_FieldType.Float:
									macroTableSetField(0, fld1.NewName, val);
									break;

								default:
									throw new EGIS_Exception(_rsrc(GIS_RS_ERR_WRONGFIELD), "", 0);
							}
						}
						// Posting ends the attempt; setting tries to 0 leaves the loop.
						sqlTablePost(0);
						tries = 0;
					}
					catch (Exception ex)
					{
						tries--;
						if (tries <= 0)
							throw;

						Sleep(0 + GetRandom(100));
						lastUid = GetLastUid();
					}
				}
			}
			finally
			{
				oGisDb.sqlTransactUpdateCommit();
			}
		}

		// get Last Uid or -1 when table is empty
		protected internal virtual
		Int64 macroUidLast(
		)
		{
			var l = this;
			// Returns the largest identifier, MAX(ctid) for plain tables without one, or the row
			// count for views without one. A NULL result from an empty table, or any read failure,
			// gives 0.
			if (columnGIDType > 0)
				oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_MAX_GEOUID), safeName(nameColumnGID), l.Table), 0);
			else if (!isView)
				oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_MAX_GEOUID), "ctid", l.Table), 0);
			else
				oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_COUNT_GEOUID), '*', l.Table), 0);
			try
			{
				try
				{
					object value = oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID), 0);

					if (VarIsNull(value))
						return 0;

					return VarToInt64(value);
				}
				catch (Exception e)
				{
					return 0;
				}
			}
			finally
			{
				oGisDb.sqlQueryClose(0);
			}
		}

		// new uid method - returns maxUid + 1 or -1 (fail)
		protected internal
		Int64 macroUidNew(
			ref bool _guaranted
		)
		{
			var l = this;
			// Without a usable sequence the result is the table maximum plus one, so 41 gives 42,
			// and _guaranted stays false; with one the value comes from macroUidSequence, which
			// sets _guaranted when nextval answered.
			_guaranted = false;
			Int64 result;

			if (IsStringEmpty(nameGidSequence) || (!hasGidSequence))
				result = macroUidLast() + 1;
			else
				result = l.macroUidSequence(ref _guaranted);

			if (l.IsReadOnly)
				return result;

			return result;
		}

		protected internal virtual
		Int64 macroUidReserve(
		)
		{
			var l = this;
			bool guaranted = false;
			Int64 result = -1;
			int tries;
			Int64 uid;
			int i;
			bool oldsequence;
			DRAROVEL_FieldInfo fld;
			object val;
			DRAROVEL_Shape sd;

			// Reserves an identifier by inserting a placeholder row with empty geometry and field
			// defaults. The sequence flag is turned off for the insert, so uids come from
			// lastUid+1 or the table maximum plus one, and it is restored whether the post
			// succeeds or fails.
			if (l.IsReadOnly)
				return result;

			// start update session
			macroUpdateStart();
			try
			{
				uid = -1;
				oldsequence = hasGidSequence;
				hasGidSequence = false;
				PrepareExportFieldNames(StrToInt(l.getCmd(PgisCommands.PGIS_COMMAND_MAX_NAMELENGTH)));
				tries = 9;

				while (tries > 0)
				{
					try
					{
						uid = lastUid;
						if (uid < 0)
							uid = l.macroUidNew(ref guaranted);
						else
							uid = uid + 1;

						if (!guaranted)
							lastUid = uid;

						// The append slot is opened on the first attempt only.
						if (tries == 9)
							sqlTableAppend(0, l.Table);

						if (IsStringEmpty(nameColumnGID))
							macroTableSetField(0, l.getCmd(PgisCommands.PGIS_COMMAND_GEOUID), uid);
						else
							macroTableSetField(0, nameColumnGID, uid);

						if (IsStringEmpty(nameColumnGeometry))
							macroTableSetField(0, l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY), Unassigned());
						else
							macroTableSetField(0, nameColumnGeometry, Unassigned());

						// create dummy shape
						sd = new DRAROVEL_ShapePoint();
						try
						{
							// A throwaway point at 0,0 carries the default values to the
							// FOnBeforeUidReserve handler, whose changes are then written to the
							// row.
							sd.AddPart();
							sd.AddPoint(GisPoint(0, 0));
							sd.Layer = this;

							// fill up with default values
							// set the default values for all of them
							// to avoid SQL error when creating the record
							for (i = 0; i <= l.Fields.Count - 1; i++)
							{
								fld = FieldInfo(i);
								if ((2 & fld.Flags) == 0)
								{
									continue;
								}
								// Defaults are SQL expressions: each is evaluated with a SELECT,
								// so a default of now() is sent as select now(), and the evaluated
								// value is written; if evaluation fails, the raw default is
								// written instead.
								if (fld.Rules != null)
								{
									val = (fld.Rules as DRAROVEL_FieldRule).Values.DefaultValue;

									if (!(VarIsEmpty(val)))
									{
										try
										{
											oGisDb.sqlQueryOpen("select " + val, 0);
											try
											{
												val = oGisDb.sqlQueryGetFieldById(0, 0);
											}
											finally
											{
												oGisDb.sqlQueryClose(0);
											}
										}
										catch (Exception e)
										{ }

										macroTableSetField(0, fld.NewName, val);

										sd.SetField(fld.NewName, val);
									}
								}
							}

							if (FOnBeforeUidReserve != null)
							{
								FOnBeforeUidReserve(this, new DRAROVEL_ShapeEventArgs(sd));

								for (i = 0; i <= l.Fields.Count - 1; i++)
								{
									fld = FieldInfo(i);
									if ((2 & fld.Flags) == 0)
									{
										continue;
									}
									val = sd.GetFieldEx(fld.NewName);

									macroTableSetField(0, fld.NewName, val);
								}

							}

						}
						finally
						{
							sd = (DRAROVEL_Shape)freeObject(sd);
						}

						sqlTablePost(0);

						hasGidSequence = oldsequence;

						tries = 0;
					}
					catch (Exception ex)
					{
						// The sequence flag is restored; while guaranted is false the insert is
						// retried with a fresh uid from GetLastUid, at most 9 attempts in all.
						hasGidSequence = oldsequence;
						if (!guaranted)
						{
							tries--;
							if (tries <= 0)
								throw;

							Sleep(0 + GetRandom(100));

							lastUid = GetLastUid();
							uid = lastUid;
						}
						else break;
					}
				}
				// Returns the last uid tried; read-only layers return -1 earlier.
				result = uid;
			}
			finally
			{
				macroUpdateEnd();
			}

			return result;
		}


		// uid method using sequence
		// returns next sequence value or reserve (slow) - returns maxUid + 1 or -1 (fail)
		protected internal
		Int64 macroUidSequence(
			ref bool _guaranted
		)
		{
			var l = this;

			object r;
			Int64 result;

			// Draws nextval from the sequence. A NULL answer falls back to reserving a row; an
			// error disables the sequence for this layer and is rethrown, which GetNewUid catches
			// to fall back to macroUidReserve.
			try
			{
				oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_SEQUENCE_UID), nameGidSequence), 0);
				r = oGisDb.sqlQueryGetFieldById(0, 0);
				if (VarIsNull(r))
				{
					result = macroUidReserve();
				}
				else
				{
					result = VarToInt64(r);
					_guaranted = true;
				}
			}
			catch (Exception ex)
			{
				hasGidSequence = false;
				throw;
			}
			finally
			{
				oGisDb.sqlQueryClose(0);
			}

			return result;
		}


		protected internal
		void updateDialectList(
			string _name,
			string _value
		)

		{
			int i;
			// Sets or adds name=value in the dialect list; a value equal to the name removes the
			// entry instead.
			i = FSQLDialectList.IndexOfName(_name);
			if (i != -1)
			{
				if (_name != _value)
					FSQLDialectList[i] = _name + "=" + _value;
				else
					FSQLDialectList.Delete(i);
			}
			else if (_name != _value)
				FSQLDialectList.Add(_name + "=" + _value);
		}

		protected internal
		void parseConfigLayerName(
		)
		{
			// Splits FCurrTable on semicolons into name, schema and catalog, so roads;gis;maps
			// gives name roads, schema gis, catalog maps, and missing parts become empty. An empty
			// first part raises a bad-parameter error, and four or more parts leave the three
			// fields unchanged.
			DRAROVEL_Tokenizer layername = new DRAROVEL_Tokenizer();
			try
			{
				layername.ExecuteEx(FCurrTable, ';', ' ');
				if ((layername.Result.Count < 1) || (IsStringEmpty(layername.Result[0])))
					throw new EGIS_Exception(_rsrc(GIS_RS_ERR_BADPARAM), "Layer", 0);
				switch (layername.Result.Count)
				{
					case 1:
						strName = layername.Result[0];
						strSchema = "";
						strCatalog = "";
						break;
					case 2:
						strName = layername.Result[0];
						strSchema = layername.Result[1];
						strCatalog = "";
						break;
					case 3:
						strName = layername.Result[0];
						strSchema = layername.Result[1];
						strCatalog = layername.Result[2];
						break;
				}
			}
			finally
			{
				layername = (DRAROVEL_Tokenizer)freeObject(layername);
			}
		}


		protected internal
		void parseVersionLibNumber(
		)
		{
			var l = this;

			// Reads postgis_lib_version() and splits it on dots and spaces, so 2.5.3 sets 2, 5 and
			// 3; fewer than three parts leave the numbers as they were, and any error is absorbed
			// after closing query 0.
			try
			{
				oGisDb.sqlQueryOpen(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_VERSION), 0);
				try
				{
					version = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
				}
				finally
				{
					oGisDb.sqlQueryClose(0);
				}

				DRAROVEL_Tokenizer dots = new DRAROVEL_Tokenizer();
				try
				{
					dots.Execute(version, new char[] { '.', ' ' });
					if (dots.Result.Count >= 3)
					{
						version_major = StrToInt(dots.Result[0]);
						version_minor = StrToInt(dots.Result[1]);
						version_release = StrToInt(dots.Result[2]);
					}
				}
				finally
				{
					dots = (DRAROVEL_Tokenizer)freeObject(dots);
				}
			}
			catch (Exception e)
			{
				oGisDb.sqlQueryClose(0);
			}
		}

		protected internal
		int compareToPgisVersion(
		  int _major,
		  int _minor,
		  int _release
		)
		{
			int result;

			// Compares the server version with the given one part by part: 1 when newer, 0 when
			// equal, -1 when older. Server 2.0.0 against 1.3.6 gives 1 from the major part alone.
			result = compareNumbers(version_major, _major);
			if (result == 0)
			{
				result = compareNumbers(version_minor, _minor);
				if (result == 0)
				{
					result = compareNumbers(version_release, _release);
				}
			}

			return result;
		}

		/// <summary>
		///  "Adds" field data into virtual layer
		/// </summary>
		/// <param name="_uidname">
		///  unique ID field name
		/// </param>
		/// <param name="_name">
		///  name of field
		/// </param>
		/// <param name="_type">
		///  field type
		/// </param>
		/// <param name="_width">
		///  width of one field
		/// </param>
		/// <param name="_decimal">
		///  number of decimal places for float type
		/// </param>
		/// <param name="_saved">
		///  flag to indicate that field is already saved in database
		/// </param>
		/// <param name="_binary">
		///  binary type subtype if binary type; ignored otherwise
		/// </param>
		protected internal
		void macroAddField(
			string _uidname,
			string _name,
			DRAROVEL_FieldType _type,
			int _width, int _decimal, bool _saved = true, int _binary = 0
		)
		{
			var l = this;

			// Callback given to sqlQueryStructure for each result column. The identifier, matched
			// case-insensitively, becomes hidden, read-only, FileFormat and IsUID, so
			// prepareUpdateCommandEx skips it. A column missing from columnList, such as a
			// VirtualFields expression, becomes read-only and temporary, so macroTableAlter leaves
			// it out.
			AddFieldInternal(_name, _type, _width, _decimal, _saved, _binary);

			if ((CompareText(_name, _uidname) == 0) && (l.Fields.Count > 0))
			{
				DRAROVEL_FieldInfo fi = FieldInfo(l.Fields.Count - 1);
				fi.FileFormat = (true);
				fi.ReadOnly = (true);
				fi.Hidden = (true);
				fi.IsUID = true;
			}

			if ((columnList.IndexOf(_name) == -1) && (l.Fields.Count > 0))
			{
				DRAROVEL_FieldInfo fi = FieldInfo(l.Fields.Count - 1);
				fi.ReadOnly = (true);
				fi.Temporary = true;
			}
		}

		protected internal virtual
		bool macroFetchRecord(
		  Int64 _uid,
		  int _cursor
		)
		{
			var l = this;

			string where;
			string columns;
			string order;
			bool result = true;
			Int64 uid;
			int range;

			// Positions cursor _cursor on _uid: first the current row is checked, then it scans
			// forward while uids are below _uid; a match returns false, meaning no new query.
			// Otherwise the cursor is reopened on a window starting at _uid, 1000 to 1500 for uid
			// 1000, or 1000 to 1000 while binding fields or with a sequence, and true is returned.
			if (!(oGisDb.sqlQueryEof(_cursor)))
			{
				if ((columnGIDType > 0) && (columnGIDType != 3))
					uid = VarToInt64(sqlQueryGetGEOUID(_cursor));
				else if (columnGIDType == 3) // ctid or CTID
					uid = lastUid;
				else if (!isView)
					uid = VarToInt64(oGisDb.sqlQueryGetField("ctid", _cursor));
				else
					uid = VarToInt64(sqlQueryGetGEOUID(_cursor));
				if (uid == _uid)
				{
					result = false;
					return result;
				}
			}

			while (!(oGisDb.sqlQueryEof(_cursor)))
			{
				if ((columnGIDType > 0) && (columnGIDType != 3))
					uid = VarToInt64(sqlQueryGetGEOUID(_cursor));
				else if (columnGIDType == 3) // ctid or CTID
					uid = lastUid;
				else if (!isView)
					uid = VarToInt64(oGisDb.sqlQueryGetField("ctid", _cursor));
				else
					uid = VarToInt64(sqlQueryGetGEOUID(_cursor));

				if (uid == _uid)
				{
					result = false;
					return result;
				}

				// Stops once past _uid, since identifier rows are ordered ascending.
				if (uid > _uid)
					break;
				oGisDb.sqlQueryMoveNext(_cursor);

				if (columnGIDType == 3) // ctid or CTID
					lastUid++;
			}

			if (isBindingFields || hasGidSequence)
				range = 0;
			else
				range = 500;


			if ((columnGIDType > 0) && (columnGIDType != 3))
				where = Format(l.getCmd(PgisCommands.PGIS_COMMAND_BETWEEN_SEARCH), safeName(l.getCmdGEOUID(0)), _uid, safeName(l.getCmdGEOUID(0)), _uid + range);
			else if (columnGIDType == 3) // ctid
				where = "(1=1)";
			else if (!isView)
				where = Format("ctid='(%d,%d)'", _uid >> 16, _uid & 0xFFFF);
			else
				where = Format(l.getCmd(PgisCommands.PGIS_COMMAND_BETWEEN_SEARCH), safeName(l.getCmdGEOUID(0)), _uid, safeName(l.getCmdGEOUID(0)), _uid + range);

			columns = l.allColumnsNames(l.prepareColumnsNames(true, false));

			if ((columnGIDType > 0) && (columnGIDType != 3))
				order = " ORDER BY " + safeName(l.getCmdGEOUID(0));
			else
				order = "";

			// do not actually use lastUid to read Gids
			lastUid = 1;

			// The reopened query reuses the same slot, so the old position is lost.
			oGisDb.sqlQueryClose(_cursor);

			oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_FULL_WITH_FILTER),
			  "",
			  columns, l.Table, where, order),
			  _cursor);
			return result;
		}

		// Query structure
		protected internal
		void macroQueryStructure(
		)
		{
			var l = this;

			// Rebuilds the field list. A select that returns no rows, WHERE 1=0 or LIMIT 0 OFFSET
			// 0 when that fails or there is no identifier, lets sqlQueryStructure call
			// macroAddField per column. Nullability and defaults from information_schema then
			// become field rules, and ReadFieldRules runs last.
			l.Fields.Clear();

			columnsNames = ""; // prepare full names of columns

			// set null filter to query structure only
			try
			{
				if (columnGIDType > 0)
					try
					{
						oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITH_FILTER),
						  l.allColumnsNames(l.prepareColumnsNames(true, false)),
						  l.Table, "1=0"),
						  0);
					}
					catch (Exception ex)
					{
						// tests no longer working if custom architecture
						// with no identity field is used
						oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER),
						  l.allColumnsNames(l.prepareColumnsNames(true, false)),
						  l.Table) + Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_LIMIT), 0, 0),
						  0);
					}
				else
					oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SELECT_WITHOUT_FILTER),
					  l.allColumnsNames(l.prepareColumnsNames(true, false)),
					  l.Table) + Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_LIMIT), 0, 0),
					  0);
				oGisDb.sqlQueryStructure(l.Table,
				  nameColumnGID,
				   macroAddField);
			}
			finally
			{
				oGisDb.sqlQueryClose(0);
			}

			// query field properties
			// list of fields in table
			oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_COLUMN_INFO), escapeLiteral(strSchema), escapeLiteral(strName)), 0);
			try
			{
				while (oGisDb.sqlQueryEof(0) == false)
				{
					string name;
					bool isNullable;
					object val;

					name = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
					isNullable = VarToBoolean(oGisDb.sqlQueryGetFieldById(1, 0));
					val = oGisDb.sqlQueryGetFieldById(2, 0);

					int i = FindField(name);
					if ((i != -1) && (name != nameColumnGID))
					{
						DRAROVEL_FieldRule r = null;

						// A NOT NULL column gets a Required check on edit, and a column default
						// becomes the rule's default value; the identifier gets neither.
						if (!isNullable)
						{
							r = new DRAROVEL_FieldRule();
							r.ValueChecks.Checks.Add(new DRAROVEL_FieldValueCheck(DRAROVEL_FieldValueCheckMode.OnEdit,
								DRAROVEL_FieldValueCheckFormula.Required, "", "Cannot be null"));
						}
						if (!VarIsNull(val))
						{
							if (r == null) r = new DRAROVEL_FieldRule();
							r.Values.DefaultValue = val;
						}
						FieldInfo(i).Rules = r;
					}
					oGisDb.sqlQueryMoveNext(0);
				}
			}
			finally
			{
				oGisDb.sqlQueryClose(0);
			}
			// read rules afterwards - it will overwrite the database rules
			ReadFieldRules();
		}


		/// <summary>
		/// Get a layer extent.
		/// </summary>
		protected internal virtual
		void macroGetExtent(
		)
		{
			var l = this;

			string wkt;
			DRAROVEL_Extent new_extent = GisNoWorld();

			// Does nothing when the layer already has an extent.
			if (!(GisIsNoWorld(l.Extent)))
				return;

			DRAROVEL_Tokenizer tok1;
			try
			{
				// Tries the estimated extent first, using the old function name before PostGIS
				// 2.0.0. Its text, such as BOX(1 2,3 4), splits into BOX followed by xmin, ymin,
				// xmax and ymax. An empty answer aborts into the fallback, which computes the
				// exact extent over all geometries; if that fails too, the extent is cleared.
				try
				{
					// much faster if PostGIS estimated extent as WKT returned
					if (l.compareToPgisVersion(2, 0, 0) < 0)
						oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_ESTIMATED_EXTENT_OLD), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(nameColumnGeometry)), 0);
					else
						oGisDb.sqlQueryOpen(Format(getCmd(PgisCommands.PGIS_COMMAND_QUERY_ESTIMATED_EXTENT), escapeLiteral(strSchema), escapeLiteral(strName), escapeLiteral(nameColumnGeometry)), 0);

					wkt = VarToString(oGisDb.sqlQueryGetField("EXT", 0));

					if (IsStringEmpty(wkt))
						Abort();

					tok1 = new DRAROVEL_Tokenizer();
					try
					{
						tok1.Execute(wkt, '(', ' ', ')', ',');
						if (tok1.Result.Count >= 4)
						{
							new_extent.XMin = DotStrToFloat(tok1.Result[1]);
							new_extent.YMin = DotStrToFloat(tok1.Result[2]);
							new_extent.XMax = DotStrToFloat(tok1.Result[3]);
							new_extent.YMax = DotStrToFloat(tok1.Result[4]);
						}
					}
					finally
					{
						tok1 = (DRAROVEL_Tokenizer)freeObject(tok1);
					}

				}
				finally
				{
					oGisDb.sqlQueryClose(0);
				}
			}
			catch (Exception exc)
			{
				// query extent from all the shapes
				try
				{
					oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_EXTENT),
					  nameColumnGeometry, nameColumnGeometry, nameColumnGeometry, nameColumnGeometry, l.Table), 0);
					try
					{
						new_extent.XMin = VarToDouble(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_XMIN), 0));
						new_extent.XMax = VarToDouble(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_XMAX), 0));
						new_extent.YMin = VarToDouble(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_YMIN), 0));
						new_extent.YMax = VarToDouble(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_YMAX), 0));
					}
					finally
					{
						oGisDb.sqlQueryClose(0);
					}
				}
				catch (Exception ex)
				{
					oGisDb.sqlQueryClose(0);

					l.Extent = GisNoWorld();
				}
			}

			// A missing or all-zero extent is stored as no extent.
			if ((GisIsNoWorld(new_extent)) || (GisIsSameExtent(new_extent, GisExtent(0, 0, 0, 0))))
				l.Extent = GisNoWorld();
			else
				l.Extent = new_extent;
		}

		// Internal getFieldInternal
		protected internal override
		object getFieldInternal(
		  Int64 _uid,
		  string _name,
		  int _cursor
		)
		{
			var l = this;
			object result;

			l.lockThread();
			try
			{
				// Uid -1 has no record. Otherwise macroFetchRecord moves or requeries the cursor
				// onto the uid and the named column is read from the current row; a missing row or
				// column yields Unassigned. Runs under the layer lock.
				if (_uid == -1)
				{
					result = Unassigned();
					return result;
				}

				macroFetchRecord(_uid, _cursor);
				if (!oGisDb.sqlQueryEof(_cursor))
				{
					try
					{
						result = oGisDb.sqlQueryGetField(_name, _cursor);
					}
					catch (Exception e)
					{
						result = Unassigned();
					}
				}
				else
					result = Unassigned();
			}
			finally
			{
				l.unlockThread();
			}

			return result;
		}
		#endregion

		#region SetUp

		protected internal override
		void setUp(
		)
		{
			var l = this;

			// Enables enterprise mode and turns off the R-tree before the base setup, then
			// connects. Layers without an identifier column, types 0 and 3, become read-only. The
			// metadata row supplies dimension, default shape type and CS, and fewer than two
			// coordinates is rejected.
			EnableEnterprise(this);
			FUseRTree = false;

			base.setUp();

			macroConnect();
			if ((columnGIDType == 0) || (columnGIDType == 3))
			{
				FIsReadOnly = (true);
			}
			// check if scheme really defined

			oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), strGCFilter), 0);
			if (oGisDb.sqlQueryEof(0))
			{
				oGisDb.sqlQueryClose(0);
				// check if scheme really defined
				oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_TABLE_INFO_WITHOUT_SRS), escapeLiteral(strCatalog), escapeLiteral(strSchema), escapeLiteral(strName), strGCFilter), 0);
				if (oGisDb.sqlQueryEof(0))
				{
					oGisDb.sqlQueryClose(0);
					throw new EGIS_Exception(_rsrc(GIS_RS_ERR_LAYERNOEXIST), l.Table, 0);
				}
			}

			object val;

			int num = VarToInt32(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_COORD_DIMENSION), 0));
			if (num < 2) // this must be something strange if dimension is < 2
			{
				oGisDb.sqlQueryClose(0);
				throw new EGIS_Exception("Unsupported number of coordinates", "", 0);
			}
			else if (num == 2)
				l.DefaultDimension = DRAROVEL_DimensionType.XY;
			else if (num == 3)
				l.DefaultDimension = DRAROVEL_DimensionType.XYZ;
			else if (num == 4)
				l.DefaultDimension = DRAROVEL_DimensionType.XYZM;

			// shape type - instead of getting from field query to save time
			try
			{
				geometryShapeType = UpperCase(VarToString(oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_TYPE), 0)));
				// GEOMETRY maps to Point, and unknown types become POINT.
				if (geometryShapeType == "GEOMETRY") l.DefaultShapeType = DRAROVEL_ShapeType.Point;
				else if (geometryShapeType == "POINT") l.DefaultShapeType = DRAROVEL_ShapeType.Point;
				else if (geometryShapeType == "MULTIPOINT") l.DefaultShapeType = DRAROVEL_ShapeType.MultiPoint;
				else if (
					(geometryShapeType == "LINESTRING") ||
					(geometryShapeType == "MULTILINESTRING")) l.DefaultShapeType = DRAROVEL_ShapeType.Arc;
				else if (
					(geometryShapeType == "POLYGON") ||
					(geometryShapeType == "MULTIPOLYGON")) l.DefaultShapeType = DRAROVEL_ShapeType.Polygon;
				else
				{
					geometryShapeType = "POINT";
					l.DefaultShapeType = DRAROVEL_ShapeType.Point;
				}
			}
			catch (Exception ex)
			{
				geometryShapeType = "POINT";
				l.DefaultShapeType = DRAROVEL_ShapeType.Point;
			}

			val = oGisDb.sqlQueryGetField(l.getCmd(PgisCommands.PGIS_COMMAND_SRTEXT), 0);
			if ((!VarIsNull(val)) && (!(VarIsEmpty(val))))
			{
				SetCSByWKT(
				  VarToString(val)
				);
			}
			oGisDb.sqlQueryClose(0);

			// extent
			macroGetExtent();

			// For Text casting, the structure query fetches geometry as bytea and the text cast is
			// restored afterwards; each switch rebuilds the command list.
			if (geometryFieldCast == UpperCase("Text"))
			{
				l.updateDialectList("WKB_CAST", "");
				l.updateDialectList("WKB_CAST_TYPE", "::bytea");
				prepareCommandList();
			}

			// fields
			oGisDb.GeometryType = DRAROVEL_SubDataType.Native;

			l.macroQueryStructure();

			if (geometryFieldCast == UpperCase("Text"))
			{
				l.updateDialectList("WKB_CAST", "CAST");
				l.updateDialectList("WKB_CAST_TYPE", "AS text");
				prepareCommandList();
			}

			fixGEOUID = -1;
			isBindingFields = false;

			FFileInfo = "PostGIS SQL Vector Coverage (TTKLS)";
		}
		#endregion

		#region Cursor

		protected internal override
		int cursorOpen(
		)
		{
			var l = this;

			int result = -1;
			l.lockThread();

			try
			{
				// Extends cursorSql to cover the new cursor number and gives it fresh shape
				// holders. Database cursors 0 and 1 already exist, so only higher numbers are
				// opened on oGisDb.
				result = base.cursorOpen();

				if (result >= ((cursorSql != null) ? cursorSql.Length : 0))
				{
					Array.Resize(ref cursorSql, result + 1);
				}
				cursorSql[result].curInUse = true;

				cursorSql[result].currPoint = new DRAROVEL_ShapePoint(null, null, false, -1, null);
				cursorSql[result].currMultipoint = new DRAROVEL_ShapeMultiPoint(null, null, false, -1, null);
				cursorSql[result].currArc = new DRAROVEL_ShapeArc(null, null, false, -1, null);
				cursorSql[result].currPolygon = new DRAROVEL_ShapePolygon(null, null, false, -1, null);

				cursorSql[result].disableJoinPrimary = false;
				cursorSql[result].disableQuery = false;

				if (result > 1) // 0 and 1 is already open/ 1st for speed reason
					oGisDb.cursorOpen(result);
			}
			finally
			{
				l.unlockThread();
			}

			return result;
		}


		protected internal override
		void cursorClose(
		  int _cursor
		)
		{
			var l = this;
			l.lockThread();
			try
			{
				int i;

				cursorSql[_cursor].curInUse = (false);

				cursorSql[_cursor].currPoint = (DRAROVEL_ShapePoint)freeObject(cursorSql[_cursor].currPoint);
				cursorSql[_cursor].currMultipoint = (DRAROVEL_ShapeMultiPoint)freeObject(cursorSql[_cursor].currMultipoint);
				cursorSql[_cursor].currArc = (DRAROVEL_ShapeArc)freeObject(cursorSql[_cursor].currArc);
				cursorSql[_cursor].currPolygon = (DRAROVEL_ShapePolygon)freeObject(cursorSql[_cursor].currPolygon);

				// Trims unused slots from the end: with slots 0 to 3 and only 0 and 1 in use,
				// closing 3 also drops slot 2 and leaves 2 entries. Database cursor 0 is not
				// closed here.
				for (i = ((cursorSql != null) ? cursorSql.Length : 0) - 1; i >= 0; i--)
				{
					if (cursorSql[i].curInUse)
						break;

					Array.Resize(ref cursorSql, i);
				}

				if ((_cursor > 0) && (oGisDb != null))
					oGisDb.cursorClose(_cursor);

				base.cursorClose(_cursor);
			}
			finally
			{
				l.unlockThread();
			}
		}

		protected internal override
		void cursorFirst(
		  int _cursor,
		  bool _viewerCS,
		  DRAROVEL_Extent _extent,
		  string _query,
		  DRAROVEL_Shape _shape,
		  string _de9im,
		  bool _skipDeleted
		)
		{
			var l = this;

			l.lockThread();
			try
			{

				// we have to setup localized data for another one thread = cursor
				iCodePage = l.CodePage;
				iJoinCodePage = l.JoinCodePage;

				oGisDb.iCodePage = iCodePage;

				// Resets the row counter used for type 3; an extent marking no world ends the
				// cursor at once.
				lastUid = 0;

					cursorSql[_cursor].currShape = null;

				if (GisIsNoWorld(_extent))
				{
					cursorSql[_cursor].isEof = true;
					return;
				}

				try
				{

					// validation is being done by database level
					if (isDe9iOnServerSide)
					{
						// With server-side relations the base gets no shape or mask and its
						// candidate list is emptied, since ST_Relate in the SQL does that
						// filtering.
						base.cursorFirstInternal(_cursor, _viewerCS, _extent, _query, null, "", _skipDeleted);

						// if candidate list used then empty
						cursorState[_cursor].curCandidates.Clear();
					}
					else
					{
						base.cursorFirstInternal(_cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted);

						l.prepareCandidates(_cursor);
					}
					string exec, strgeom, strmask, strcols, orderby, query;
					int i;

					// columns
					strcols = l.allColumnsNames(l.prepareColumnsNames(true, false));

					// use extra query
					exec = ExpandSQLMacros(cursorState[_cursor].curQuery, FSQLDialectList);

					// The condition from GetShape is ANDed with any user filter.
					if ((cursorSql[_cursor].disableQuery) && (!IsStringEmpty(cursorSql[_cursor].disabledQuery)))
					{
						if (!IsStringEmpty(exec))
							exec = Format("(%s) AND (%s)", exec, cursorSql[_cursor].disabledQuery);
						else
							exec = cursorSql[_cursor].disabledQuery;
					}

					if (!IsStringEmpty(virtualFilter))
					{
						if (!IsStringEmpty(exec))
							exec = Format("(%s) AND (%s)", exec, virtualFilter);
						else
							exec = virtualFilter;
					}

					// Filters that mention any of these computed values cannot be answered in SQL;
					// fullSearch then runs the query without the filter and cursorNext tests each
					// shape with isInScope.
					cursorSql[_cursor].fullSearch = TestSQLTokens(
					  exec,
						"GIS_UID\r\n" +
						"GIS_SELECTED\r\n" +
						"GIS_HIDDEN\r\n" +
						"GIS_AREA\r\n" +
						"GIS_LENGTH\r\n" +
						"GIS_COORD_Z\r\n" +
						"GIS_COORD_M\r\n" +
						"GIS_NOW\r\n" +
						"GIS_MIN_X\r\n" +
						"GIS_MIN_Y\r\n" +
						"GIS_MIN_Z\r\n" +
						"GIS_MIN_M\r\n" +
						"GIS_MAX_X\r\n" +
						"GIS_MAX_Y\r\n" +
						"GIS_MAX_Z\r\n" +
						"GIS_MAX_M\r\n" +
						"GIS_CENTER_X\r\n" +
						"GIS_CENTER_Y\r\n" +
						"GIS_CENTER_Z\r\n" +
						"GIS_CENTER_M\r\n" +
						"GIS_CENTROID_X\r\n" +
						"GIS_CENTROID_Y\r\n" +
						"GIS_NUM_PARTS\r\n" +
						"GIS_NUM_POINTS\r\n" +
						"GIS_AGGREGATED_COUNT\r\n" +
						"GIS_AGGREGATED_VALUE\r\n" +
						"GIS_SHAPE_TYPE\r\n" +
						"GIS_VIEWER_SCALE\r\n" +
						"GIS_VIEWER_LEVEL");

					if (!IsStringEmpty(exec))
					{
						// GIS_UID becomes the quoted identifier column, and each known column name
						// is replaced with its safeName form.
						exec = ReplaceSQLToken(exec, "GIS_UID", safeName(l.getCmdGEOUID(0)));
						for (i = 0; i <= columnList.Count - 1; i++)
						{
							exec = ReplaceSQLToken(exec, columnList[i], safeName(columnList[i]));
						}
					}

					if (Pos("db.", exec) >= 0) cursorSql[_cursor].fullSearch = true;

					// orderly ? if so try to not allow to escape
					if (l.JoinPrimary == null)
						l.JoinPrimary = "";

					// ORDER BY precedence: VirtualOrder; none while painting with no join; the
					// identifier when the join key is missing, disabled or the identifier itself;
					// otherwise JoinPrimary.
					if (!IsStringEmpty(virtualOrder))
						orderby = " ORDER BY " + virtualOrder;
					else if (((l.Viewer != null) && (l.Viewer.Ref.InPaint))
					  && (IsStringEmpty(l.JoinPrimary))
					  && (!cursorSql[_cursor].disableJoinPrimary)
					)
						orderby = "";
					else if ((cursorSql[_cursor].disableJoinPrimary) ||
					  IsStringEmpty(l.JoinPrimary) ||
					  (CompareText(l.JoinPrimary, "GIS_UID") == 0) ||
					  (CompareText(l.JoinPrimary, l.getCmdGEOUID(0)) == 0) ||
					  (CompareText(l.JoinPrimary, l.getCmdGEOUID(1)) == 0)
					 )
						if ((columnGIDType > 0) && (columnGIDType != 3))
							orderby = " ORDER BY " + safeName(l.getCmdGEOUID(0));
						else
							orderby = "";
					else
						orderby = " ORDER BY " + l.JoinPrimary;

					// The DE-9IM mask is padded with * to nine characters, so T*F becomes
					// T*F******.
					if (isDe9iOnServerSide && (_shape != null) && (!IsStringEmpty(_de9im)))
					{
						strgeom = VarToString(l.writeGeometry(_shape, true));

						strmask = _de9im;
						for (i = 1; i <= 9 - _de9im.Length; i++)
						{
							strmask = strmask + "*";
						}
					}
					else
					{
						strgeom = "";
						strmask = "";
					}

					if (rowsetSize > 0)
						query = l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_ROWSET_CURSOR);
					else
						query = "";

					bool nonq;

					// A bounding-box query is used only when the query extent covers less than a
					// quarter of the layer area: for a 100x100 layer, a 40x40 view (1600 below
					// 2500) uses the box, and a 60x60 view (3600) reads everything.
					if (GisIsWholeWorld(cursorState[_cursor].curRawExtent) || GisIsNoWorld(cursorState[_cursor].curRawExtent))
						nonq = false;
					else
						nonq = (GisExtentArea(cursorState[_cursor].curExtent)
							< GisExtentArea(l.Extent) / 4);

					if ((GisIsWholeWorld(cursorState[_cursor].curRawExtent)) || (!nonq))
					{
						if ((IsStringEmpty(exec)) || (cursorSql[_cursor].fullSearch))
						{
							if ((!IsStringEmpty(strgeom)) && (!IsStringEmpty(strmask)))
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER_RELATE),
								  query, strcols, l.Table,
								  Format(l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_CAST), strgeom, srId), strmask, orderby), _cursor);
							}
							else
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_FULL_WITHOUT_FILTER),
								  query, strcols, l.Table, orderby), _cursor);
							}
						}
						else
						{
							if ((!IsStringEmpty(strgeom)) && (!IsStringEmpty(strmask)))
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_FULL_WITH_FILTER_RELATE),
								  query, strcols, l.Table, exec, Format(l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_CAST), strgeom, srId), strmask, orderby), _cursor);
							}
							else
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_FULL_WITH_FILTER),
								  query, strcols, l.Table, exec, orderby), _cursor);
							}
						}
					}
					else
					{
						DRAROVEL_Extent ext;

						// The box is clipped to plus or minus 1e37 before its coordinates are
						// formatted.
						ext = GisCommonExtent(cursorState[_cursor].curExtent, GisExtent(-1e+37, -1e+37, 1e+37, 1e+37));

						if ((IsStringEmpty(exec)) || (cursorSql[_cursor].fullSearch))
						{
							if ((!IsStringEmpty(strgeom)) && (!IsStringEmpty(strmask)))
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER_RELATE),
								  query, strcols, l.Table,
								  DotFloatToStr(ext.XMin), DotFloatToStr(ext.YMin),
								  DotFloatToStr(ext.XMax), DotFloatToStr(ext.YMax),
								  srId,
								  Format(l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_CAST), strgeom, srId), strmask, orderby), _cursor);
							}
							else
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITHOUT_FILTER),
								  query, strcols, l.Table,
								  DotFloatToStr(ext.XMin), DotFloatToStr(ext.YMin),
								  DotFloatToStr(ext.XMax), DotFloatToStr(ext.YMax),
								  srId, orderby), _cursor);
							}
						}
						else
						{
							if ((!IsStringEmpty(strgeom)) && (!IsStringEmpty(strmask)))
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER_RELATE),
								  query, strcols, l.Table, exec,
								  DotFloatToStr(ext.XMin), DotFloatToStr(ext.YMin),
								  DotFloatToStr(ext.XMax), DotFloatToStr(ext.YMax),
								  srId,
								  Format(l.getCmd(PgisCommands.PGIS_COMMAND_GEOMETRY_CAST), strgeom, srId), strmask, orderby), _cursor);
							}
							else
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_EXTENT_WITH_FILTER),
								  query, strcols, l.Table, exec,
								  DotFloatToStr(ext.XMin), DotFloatToStr(ext.YMin),
								  DotFloatToStr(ext.XMax), DotFloatToStr(ext.YMax),
								  srId, orderby), _cursor);
							}
						}
					}

					// cursorNext then loads the first row; isFirst keeps it from moving past that
					// row.
					cursorSql[_cursor].isEof = (false);
					cursorSql[_cursor].isFirst = true;

					cursorNext(_cursor);
				}
				catch (Exception exc)
				{
					// Any failure ends the cursor.
					cursorSql[_cursor].isEof = (true);
				}
			}
			finally
			{
				l.unlockThread();
			}
		}

		protected internal override
		void cursorNext(
		  int _cursor = 0
		)
		{
			var l = this;

			l.lockThread();
			try
			{
				int count;

				try
				{
					// Advances until a shape passes: moves to the next row except right after
					// cursorFirst, reads it, falls back to the candidate list when no row shape
					// exists, and skips deleted or out-of-scope shapes. Every 1000 loops
					// HourglassShake may cancel, leaving no current shape.
					count = 0;
					while (!(cursorEof(_cursor)))
					{
						count = count + 1;
						if (count % 1000 == 0)
						{
							if (l.HourglassShake())
							{
								cursorSql[_cursor].currShape = null;
								break;
							}
						}
						cursorSql[_cursor].currShape = null;
						if ((!oGisDb.sqlQueryEof(_cursor)) && (!cursorSql[_cursor].isFirst))
						{
							oGisDb.sqlQueryMoveNext(_cursor);
							if (columnGIDType == 3) // ctid or CTID
								lastUid = lastUid + 1;
						}
						cursorSql[_cursor].isFirst = false;

						if (!(oGisDb.sqlQueryEof(_cursor)))
							l.readShape(_cursor);

						if (cursorSql[_cursor].currShape == null)
						{
							cursorSql[_cursor].currShape = l.nextCandidate(_cursor);

							if (cursorSql[_cursor].currShape == null)
							{
								if (oGisDb.sqlQueryEof(_cursor))
								{
									cursorSql[_cursor].isEof = (true);
									return;
								}
								else continue;
							}
						}

						l.removeCandidate(_cursor, cursorSql[_cursor].currShape);

						if ((cursorState[_cursor].curSkipDeleted) && (cursorSql[_cursor].currShape.IsDeleted))
						{
							continue;
						}

						// isInScope is checked only when the SQL could not filter fully: editable
						// shapes, full search, client-side relations, or smart-sized shapes while
						// painting.
						if (((cursorSql[_cursor].currShape.IsEditable) || (cursorSql[_cursor].fullSearch)
						  || ((!isDe9iOnServerSide) && (cursorState[_cursor].curRelShape != null))
						  || ((l.Viewer != null) && (l.Viewer.Ref.InPaint) && (cursorSql[_cursor].currShape.SmartSize != 0)))
						  && (!isInScope(cursorSql[_cursor].currShape, _cursor))
						)
						{
							continue;
						}
						else
							return;
					}
				}
				catch (Exception exc)
				{
					cursorSql[_cursor].isEof = (true);
				}
			}
			finally
			{
				l.unlockThread();
			}
		}

		protected internal override
		bool cursorEof(
		  int _cursor = 0
		)
		{
			bool result = cursorSql[_cursor].isEof;

			return result;
		}

		protected internal override
		DRAROVEL_Shape cursorShape(
		  int _cursor = 0
		)
		{
			DRAROVEL_Shape result;

			// Falls back to the base class shape when no row shape is current.
			if (cursorSql[_cursor].currShape != null)
			{
				result = cursorSql[_cursor].currShape;
			}
			else
			{
				result = base.cursorShape(_cursor);
			}

			return result;
		}

		#endregion
		#region Dormant
		protected internal override
		void doDestroy(
		)
		{
			// Frees the column name list before the base teardown.
			columnList = (TStringList)freeObject(columnList);
			base.doDestroy();
		}

		#endregion
		#endregion

		/// <summary>
		/// DRAROVEL_LayerSqlPgisAbstract class constructor.
		/// </summary>
		public DRAROVEL_LayerSqlPgisAbstract(
		)
			: base()
		{


			// Marks the layer as enterprise and creates columnList; a rowsetSize of 0 means no
			// binary cursor.
			FSubType |= (int)DRAROVEL_LayerSubType.Enterprise;

			rowsetSize = 0;
			columnList = new TStringList();
		}


		/// <inheritdoc/>
		public override
		void Build(
			string _path,
			DRAROVEL_Extent _extent,
			DRAROVEL_ShapeType _type,
			DRAROVEL_DimensionType _dim
		)
		{
			var l = this;

			// The base build runs first, and a read-only layer stops there. With a path, a second
			// instance of the same runtime type is connected with copied parameters, CS, password
			// handler and SQL execute event, and drops any old table before creating it; without a
			// path this layer creates the table on its own connection without dropping.
			base.Build(_path, _extent, _type, _dim);
			if (l.IsReadOnly) return;

			if (!IsStringEmpty(_path))
			{
				DRAROVEL_LayerSqlPgisAbstract layer = Activator.CreateInstance(l.GetType()) as DRAROVEL_LayerSqlPgisAbstract;
				try
				{
					layer.FSQLParameters.Assign(FSQLParameters);
					layer.CS = l.CS;
					layer.FOnPassword = FOnPassword;
					// it must be global to have the connection
					layer.oGisDb.SQLExecuteEvent = oGisDb.SQLExecuteEvent;

					layer.Path = _path;
					layer.macroConnect();

					try
					{
						try
						{
							layer.macroMasterCreate();
						}
						catch (Exception e) { }
						try
						{
							layer.macroTableDrop();
						}
						catch (Exception e) { }
						layer.macroTableCreate(_extent, _type, _dim);
					}
					finally
					{
						layer.macroDisconnect();
					}
				}
				finally
				{
					layer = (DRAROVEL_LayerSqlPgisAbstract)freeObject(layer);
				}
			}
			else
			{
				macroConnect();

				try
				{
					try
					{
						macroMasterCreate();
					}
					catch (Exception e) { }
					macroTableCreate(_extent, _type, _dim);
				}
				finally
				{
					macroDisconnect();
				}
			}

		}

		/// <inheritdoc/>
		public override
		void ImportLayerEx(
			DRAROVEL_LayerVector _layer,
			DRAROVEL_Extent _extent,
			DRAROVEL_ShapeType _type,
			string _scope,
			DRAROVEL_Shape _shape,
			string _de9im,
			bool _truncated
		)
		{
			var l = this;
			if (l.IsReadOnly) return;

			if (_layer == null)
				return;

			int maxsql;
			DRAROVEL_Shape sl, sh;
			DRAROVEL_ShapeType mybt;
			bool firstExt;
			uint count;
			Int64 layerLastUid;
			bool aborted;
			count = 0;
			// Replaces the table with _layer's contents: drops it, builds it anew with the first
			// shape's dimension, copies and applies the structure, then inserts each matching
			// shape in import mode with sequential uids. Afterwards the metadata is updated, the
			// sequence moved past the highest uid, and the layer reopened with its original view
			// filter.
			layerLastUid = _layer.GetLastUid();
			aborted = false;

			l.Extent = _layer.Extent;

			mybt = _type;
			firstExt = true;

			l.RaiseBusyPrepare(_layer, Format(_rsrc(GIS_RS_BUSY_SAVE), l.Name));

			var OldFilter = FViewFeatures;

			try
			{
				// erase table
				try
				{
					macroConnect();
					macroTableDrop();
					macroDisconnect();
				}
				catch (Exception ex)
				{ }


				// determine dimension of _layer
				DRAROVEL_DimensionType dim = _layer.DefaultDimension;
				// Only the first shape is looked at to choose the dimension.
				foreach (DRAROVEL_Shape test in _layer.Loop(_extent, _scope, _shape, _de9im))
				{
					dim = test.Dimension;
					break;
				}


				l.ViewFeatures = ""; // disable table/view filter
				this.Build(l.Path, GisExtent(0, 0, 0, 0),
				  _type, dim);
				macroConnect(); // must be before query struct to fill up required fields

				l.ViewFeatures = ""; // disable table/view filter
				l.Fields.Clear();
				ImportStructure(_layer);
				// driver specific test
				try
				{
					maxsql = StrToInt(l.getCmd(PgisCommands.PGIS_COMMAND_MAX_NAMELENGTH));
				}
				catch (Exception ex)
				{
					maxsql = 16;
				}

				PrepareExportFieldNames(maxsql);

				macroTableAlter(this);
				ExportStructureToFLD();

				macroUpdateStart();
				macroBeginBatchMode();

				skipUid = true; // speedup insert

				try
				{
					foreach (DRAROVEL_Shape shp in _layer.Loop(_extent, _scope, _shape, _de9im))
					{
						sl = shp;
						sh = sl.PrepareExportShape(l.CS, _extent, _truncated, true);
						if (sh != null)
						{
							try
							{
								// Only non-deleted shapes of the requested type, or of any type
								// for Unknown, are written; the first sets the extent and later
								// ones widen it.
								if ((!sh.IsDeleted) && ((sh.ShapeType == mybt) || (mybt == DRAROVEL_ShapeType.Unknown)))
								{
									if (firstExt)
									{
										l.Extent = sh.Extent;
										firstExt = false;
									}
									else
										l.Extent = GisMaxExtent(l.Extent, sh.Extent);

									macroShapeUpdate(sh, true);
								}
							}
							finally
							{
								if (shp != sh)
									sh = (DRAROVEL_Shape)freeObject(sh);
							}
						}

						// Progress is reported at counts 1, 101, 201 and so on; a cancel stops the
						// loop, and the finally block still updates the metadata.
						if ((count % 100) == 1)
						{
							aborted = l.RaiseBusyShake(_layer, shp.Uid, layerLastUid);
							if (aborted) break;
						}

						count++;
					}
				}
				finally
				{
					// recalculate extent
					macroMasterUpdate(l.Extent, mybt, "", l.DefaultDimension);


					try
					{
						// If the sequence's last_value is below the table maximum, for example 5
						// against 120, it is restarted at 121 so later nextval calls do not return
						// identifiers already written.
						if (hasGidSequence && (!IsStringEmpty(nameGidSequence)))
						{
							Int64 guid;
							guid = 0;

							try
							{
								oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_SEQUENCE_LAST_VALUE), nameGidSequence), 0);
								if (oGisDb.sqlQueryEof(0) == false)
								{
									guid = VarToInt64(oGisDb.sqlQueryGetField("seq", 0));
								}
							}
							catch (Exception e) { }
							finally
							{
								oGisDb.sqlQueryClose(0);
							}

							lastUid = macroUidLast();
							if (guid < lastUid)
								oGisDb.sqlExec(Format(l.getCmd(PgisCommands.PGIS_COMMAND_ALTER_SEQUENCE_AFTER_IMPORT), nameGidSequence, lastUid + 1));
						}
					}
					catch (Exception e) { }

					macroUpdateEnd();

					macroEndBatchMode();

					FIsModified = false;
				}
			}
			finally
			{
				try
				{
					macroDisconnect();
					l.Items.Clear();
					l.Fields.Clear();

					FIsModified = false;
					FIsOpened = false;

					l.ViewFeatures = OldFilter;
					Open();
				}
				catch (Exception ex)
				{ }

				l.RaiseBusyRelease(_layer);
			}
		}

		/// <inheritdoc/>
		public override
		void MergeLayerEx(
			DRAROVEL_LayerVector _layer,
			DRAROVEL_Extent _extent,
			DRAROVEL_ShapeType _type,
			string _scope,
			DRAROVEL_Shape _shape,
			string _de9im,
			bool _truncated,
			bool _restrict
		)
		{
			var l = this;

			if (l.IsReadOnly) return;

			if (_layer == null)
				return;

			int maxsql;
			DRAROVEL_Shape sl, sh;
			DRAROVEL_ShapeType mybt;
			bool firstExt;
			uint count;
			Int64 lastUid;
			bool aborted;

			var OldFilter = FViewFeatures;

			// Appends _layer's shapes without dropping the table: the structure is merged and
			// shapes are inserted in import mode as in ImportLayerEx. The extent restarts from the
			// first shape only when the current one is the whole world, and the view filter is
			// restored at the end.
			macroConnect();

			lastUid = _layer.GetLastUid();

			l.Extent = l.Extent;
			if (GisIsWholeWorld(l.Extent)) firstExt = true; else firstExt = false;
			count = 0;

			mybt = _type;

			l.RaiseBusyPrepare(_layer, Format(_rsrc(GIS_RS_BUSY_SAVE), l.Name));
			aborted = false;

			try
			{
				// driver specific test
				try
				{
					maxsql = StrToInt(l.getCmd(PgisCommands.PGIS_COMMAND_MAX_NAMELENGTH));
				}
				catch (Exception ex)
				{
					maxsql = 16;
				}

				l.ViewFeatures = ""; // disable table/view filter
				PrepareExportFieldNames(maxsql);
				_layer.PrepareExportFieldNames(maxsql, (this != _layer));

				MergeStructure(_layer, _restrict, true);


				macroUpdateStart();
				macroBeginBatchMode();

				skipUid = true; // speedup insert
				try
				{
					foreach (DRAROVEL_Shape shp in _layer.Loop(_extent, _scope, _shape, _de9im))
					{
						sl = shp;
						sh = sl.PrepareExportShape(l.CS, _extent, _truncated, true);
						if (sh != null)
						{
							try
							{
								if ((!sh.IsDeleted) && ((sh.ShapeType == mybt) || (mybt == DRAROVEL_ShapeType.Unknown)))
								{
									if (firstExt)
									{
										l.Extent = sh.Extent;
										firstExt = false;
									}
									else
										l.Extent = GisMaxExtent(l.Extent, sh.Extent);

									macroShapeUpdate(sh, true);
								}
							}
							finally
							{
								if (shp != sh)
									sh = (DRAROVEL_Shape)freeObject(sh);
							}
						}

						if ((count % 100) == 1)
						{
							aborted = l.RaiseBusyShake(_layer, shp.Uid, lastUid);
							if (aborted) break;
						}

						count++;
					}
				}
				finally
				{
					// recalculate extent
					macroMasterUpdate(l.Extent, mybt, l.Table, l.DefaultDimension);

					macroUpdateEnd();

					macroEndBatchMode();

					FIsModified = false;
				}
			}
			finally
			{

				l.ViewFeatures = OldFilter;

				l.RaiseBusyRelease(_layer);
			}
		}

		/// <inheritdoc/>
		public override
		TList<DRAROVEL_LayerInfo> GetAvailableLayers(
		)
		{
			var l = this;

			string shptype, lname, sname, cname;
			DRAROVEL_ShapeType stype;

			TList<DRAROVEL_LayerInfo> result = new TList<DRAROVEL_LayerInfo>();

			try
			{
				// Lists each registered geometry column as name;schema;catalog, leaving out empty
				// parts, with the shape type mapped from the type text; other types such as
				// GEOMETRY stay Unknown. Query errors end the list early; connection errors are
				// logged and the list gathered so far is returned.
				macroConnect();
				try
				{
					oGisDb.sqlQueryOpen(l.getCmd(PgisCommands.PGIS_COMMAND_QUERY_LAYERS_INFO), 0);
					while (oGisDb.sqlQueryEof(0) == false)
					{
						lname = VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
						sname = VarToString(oGisDb.sqlQueryGetFieldById(1, 0));
						cname = VarToString(oGisDb.sqlQueryGetFieldById(2, 0));

						if (!IsStringEmpty(sname)) lname = lname + ";" + sname;
						if (!IsStringEmpty(cname)) lname = lname + ";" + cname;

						stype = DRAROVEL_ShapeType.Unknown;
						shptype = VarToString(oGisDb.sqlQueryGetFieldById(3, 0));
						if (shptype == "POINT") stype = DRAROVEL_ShapeType.Point;
						else if (shptype == "MULTIPOINT") stype = DRAROVEL_ShapeType.MultiPoint;
						else if (
							(shptype == "LINESTRING") ||
							(shptype == "MULTILINESTRING")) stype = DRAROVEL_ShapeType.Arc;
						else if (
							(shptype == "POLYGON") ||
							(shptype == "MULTIPOLYGON")) stype = DRAROVEL_ShapeType.Polygon;

						result.Add(new DRAROVEL_LayerInfo(lname, DRAROVEL_RegisteredLayerType.Vector, stype));

						oGisDb.sqlQueryMoveNext(0);
					}
				}
				catch (Exception e) { }
				finally
				{
					oGisDb.sqlQueryClose(0);
					macroDisconnect();
				}
			}
			catch (EGIS_Exception ex)
			{
				DRAROVEL_Logger.AsError(__Global.GetClassName(this), ex.Message);
			}

			return result;
		}


		/// <inheritdoc/>
		public override
		void RevertShapes(
		)
		{
			int i;
			// After the base revert, the current shape of cursors 0 and 1 is cleared so
			// cursorShape falls back to the base class.
			base.RevertShapes();
			for (i = 0; i <= 1; i++)
			{
				cursorSql[i].currShape = null;
			}
		}

		/// <inheritdoc/>
		public override
		DRAROVEL_Shape GetShape(
		  Int64 _uid,
		  int _cursor
		)
		{
			string query;
			DRAROVEL_Shape result;

			// Searches in steps: base cache, the cursor's current shape, a forward scan while uids
			// stay below the target, then a fresh query. That query uses a 500-wide identifier
			// window, all rows for type 3, or for plain tables a ctid match passed through
			// disabledQuery. The join and disabled-filter flags are reset afterwards, and null is
			// returned when nothing matches.
			this.lockThread();
			try
			{
				result = base.GetShape(_uid, _cursor);
				if (result != null)
				{
					return result;
				}

				if ((cursorShape(_cursor) != null) &&
				  (cursorShape(_cursor).Uid == _uid)
				   )
				{
					result = cursorShapeEx(_cursor);
					return result;
				}

				while (!cursorEof(_cursor))
				{
					cursorNext(_cursor);
					if (cursorShape(_cursor) != null)
					{
						if (cursorShape(_cursor).Uid == _uid)
						{
							result = cursorShapeEx(_cursor);
							return result;
						}
						if (cursorShape(_cursor).Uid > _uid)
							break;
					}
					else
						break;
				}


				cursorSql[_cursor].disableJoinPrimary = (true);
				cursorSql[_cursor].disableQuery = (false);
				try
				{

					if (columnGIDType > 0)
					{
						if (columnGIDType == 3) // ctid or CTID
							query = "(1=1)";
						else
							query = Format(this.getCmd(PgisCommands.PGIS_COMMAND_BETWEEN_SEARCH), safeName(getCmdGEOUID(0)), _uid, safeName(getCmdGEOUID(0)), _uid + 500);
					}
					else if (!isView)
					{
						query = "";

						cursorSql[_cursor].disabledQuery = Format("ctid='(%d,%d)'", _uid >> 16, _uid & 0xFFFF);
						cursorSql[_cursor].disableQuery = true;
					}
					else
						query = Format(this.getCmd(PgisCommands.PGIS_COMMAND_BETWEEN_SEARCH), safeName(getCmdGEOUID(0)), _uid, safeName(getCmdGEOUID(0)), _uid + 500);

					// this method allow to get correct field values at expense of slightly decreased speed
					this.cursorFirst(_cursor,
					  false,
					  GisWholeWorld(),
					  query,
					  null, // no distance filter
					  "", // no de9im
					  true);
				}
				finally
				{
					cursorSql[_cursor].disableJoinPrimary = (false);
					cursorSql[_cursor].disableQuery = (false);
				}

				if ((cursorShape(_cursor) != null) &&
				  (cursorShape(_cursor).Uid == _uid)
				   )
				{
					result = cursorShapeEx(_cursor);
					return result;
				}
			}
			finally
			{
				this.unlockThread();
			}

			return result;
		}

		/// <inheritdoc/>
		public override
		Int64 GetLastUid(
		)
		{
			var l = this;

			Int64 mlu, slu;

			// Takes the larger of the table maximum and the base class value, under the layer
			// lock.
			l.lockThread();
			try
			{
				mlu = macroUidLast();
				slu = base.GetLastUid();
				if (mlu > slu) slu = mlu;

				return slu;
			}
			finally
			{
				l.unlockThread();
			}
		}

		/// <inheritdoc/>
		public override
		Int64 GetNewUid(
		)
		{
			var l = this;

			bool guaranted = false;

			// Without a sequence a row is reserved through macroUidReserve; with one nextval is
			// used, falling back to reserving when it throws.
			l.lockThread();
			try
			{
				if (IsStringEmpty(nameGidSequence) || (!hasGidSequence))
				{
					return macroUidReserve();
				}
				else
				{
					try
					{
						return l.macroUidNew(ref guaranted);
					}
					catch (Exception e)
					{
						return macroUidReserve();
					}
				}
			}
			finally
			{
				l.unlockThread();
			}
		}


		/// <inheritdoc/>
		public override
		void SaveData(
		)
		{
			var l = this;

			// Field rules are saved even for read-only layers. Then the table is altered, and each
			// modified shape is deleted or written inside one update transaction; unless
			// cancelled, metadata and extent are updated, and the structure and cursors are
			// reloaded in all cases.
			SaveFieldRules();

			if (l.IsReadOnly)
				return;

			iCodePage = l.CodePage;
			iJoinCodePage = l.JoinCodePage;

			DRAROVEL_Shape sh;
			bool firstExt;
			uint count;
			int tot;
			bool abort, started;
			int oldcs;

			oldcs = l.CS.EPSG;

			count = 0;
			tot = l.Items.Count;
			abort = false;

			l.RaiseBusyPrepare(this, Format(_rsrc(GIS_RS_BUSY_SAVE), l.Name));
			try
			{
				macroConnect();
				macroTableAlter(this);

				firstExt = true;
				ExportStructureToFLD();

				started = false;
				macroUpdateStart();
				try
				{
					for (var i = 0; i <= l.Items.Count - 1; i++)
					{
						sh = l.Items[i];
						if (!(sh.IsModified))
							continue;

						if ((sh.IsDeleted))
						{
							macroShapeDelete(sh.Uid);
							continue;
						}
						else
						{
							if (firstExt)
							{
								if ((GisIsNoWorld(l.Extent)) || (GisIsWholeWorld(l.Extent)))
								{
									l.Extent = sh.Extent;
								}
								firstExt = false; // to calculate up model extent
							}
							l.Extent = GisMaxExtent(l.Extent, sh.Extent);

							if (IsStringEmpty(nameGidSequence) || (!hasGidSequence))
							{
								// not supported sequence, so do full search

								macroShapeUpdate(sh, false);
							}
							else
							{
								// supported sequence
								// for import just start from -1 and -1+1
								// for edit test if shape IsReallyDeleted = check if no UID

								if (sh.IsNewShape)
									lastUid = sh.Uid - 1;

								// With a sequence, a new shape is written in import mode with
								// lastUid one below its uid, so the increment in macroShapeUpdate
								// writes uid 42 for a shape whose Uid is 42.
								macroShapeUpdate(sh, (sh.IsNewShape));
							}
							count++;

							if ((count % 100) == 1)
							{
								abort = l.RaiseBusyShake(this, i + 1, tot);
								if (abort) { break; }
							}
						}
					}
					// A cancel skips the metadata update and keeps Items.
					started = !abort;

				}
				finally
				{
					if (started)
					{
						if (!firstExt)
						{
							macroMasterUpdate(l.Extent, l.DefaultShapeType, l.Table, l.DefaultDimension);
						}
						l.Items.Clear();
					}
					macroUpdateEnd();

					l.macroQueryStructure();
					FIsModified = false;

					// close all the queries
					for (var i = 0; i <= 1; i++)
					{
						// Cursors 0 and 1 are reset because their open queries may point at rows
						// that have changed.
						l.prepareCandidates(i);
						cursorSql[i].currShape = null;
						oGisDb.sqlQueryClose(i);
					}

					// set internal CS if not set
					if ((oldcs != 0) && (!(l.CS.EPSG == oldcs)))
						SetCSByEPSG(oldcs);

				}
			}
			finally
			{
				l.RaiseBusyRelease(this);
			}

			base.SaveData();
		}

		/// <inheritdoc/>
		public override
		int DormantGain(
		)
		{
			var l = this;
			int result;

			// Reports 0 when dormancy is off, 1 otherwise.
			switch (l.DormantMode)
			{
				case DRAROVEL_LayerDormantMode.Off:
					result = 0;
					return result;
				default: break;
			}

			result = 1;
			return result;
		}

		/// <inheritdoc/>
		public override
		void Dormant(
		)
		{
			var l = this;
			// Beyond the base work, dormancy closes query 0 and both table slots.
			if (l.DormantMode == DRAROVEL_LayerDormantMode.Off) return;

			base.Dormant();

			oGisDb.sqlQueryClose(0);
			oGisDb.sqlTableClose(0);
			oGisDb.sqlTableClose(1);
		}

		/// <inheritdoc/>
		public override
		void RecalcExtent(
		)
		{
			var l = this;
			// Closes query 0 after the base recalculation.
			base.RecalcExtent();

			oGisDb.sqlQueryClose(0);
		}
		public string TableMaster
		{
			get
			{ var l = this; return l.fget_TableMaster(); }
		}

		public new class MetaClass : DRAROVEL_LayerVectorSqlAbstract.MetaClass
		{
			public static readonly DRAROVEL_LayerSqlPgisAbstract.MetaClass Instance = new DRAROVEL_LayerSqlPgisAbstract.MetaClass();

			protected internal MetaClass()
			{
			}

			public override Type ActualType()
			{
				return typeof(DRAROVEL_LayerSqlPgisAbstract);
			}

			public override object @new() { throw new Exception("abstract method"); }
		}
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSqlPgisAbstract.MetaClass.Instance;
		}
		internal
		string resolveSequenceName(
			string _name
		)
		{
			// Splits a sequence name on dots into schema and name, with public when no schema is
			// given, and returns the catalog's quoted "schema"."name" form, or empty when it is
			// not found. Three or more parts give empty without any query.
			DRAROVEL_LayerSqlPgisAbstract l = this;
			string sc, nm;
			DRAROVEL_Tokenizer prev;

			string result;

			if (IsStringEmpty(_name))
			{
				result = "";
				return result;
			}

			prev = new DRAROVEL_Tokenizer();
			try
			{
				prev.ExecuteEx(_name, '.', '"');
				if (prev.Result.Count == 1)
				{
					sc = "public"; nm = prev.Result[0];
				}
				else if (prev.Result.Count == 2)
				{
					sc = prev.Result[0];
					nm = prev.Result[1];
				}
				else
				{
					result = "";
					return result;
				}
			}
			finally
			{
				prev = (DRAROVEL_Tokenizer)freeObject(prev);
			}

			result = "";
			oGisDb.sqlQueryOpen(Format(l.getCmd(PgisCommands.PGIS_COMMAND_GET_SEQUENCE), escapeLiteral(nm), escapeLiteral(sc)), 0);
			try
			{
				if (oGisDb.sqlQueryEof(0) == false)
				{
					result = VarToString(oGisDb.sqlQueryGetField("seq", 0));
				}
			}
			finally
			{
				oGisDb.sqlQueryClose(0);
			}
			return result;
		}
	}
}
