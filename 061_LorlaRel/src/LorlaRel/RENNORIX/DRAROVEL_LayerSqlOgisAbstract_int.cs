/*
 * Holds the SQL command table and the helpers that turn it into statements for the OGIS layer,
 * plus the geometry reader and writer and the macro procedures behind connecting, creating,
 * altering, dropping, fetching and uid allocation. prepareCommandList fills FSQLCommands with
 * templates that take Format placeholders and <#...#> tokens, and getCmd(n) returns them;
 * macroConnect rebuilds the list once the geometry column name is known, so that <#GID#> refers to
 * that column. Geometry is stored in one of three ways chosen by parseConfigLayerName: WKB blob,
 * WKT text, or normalized rows of up to 16 X/Y pairs. Every builder and reader branches on isBlob
 * and isWkt in that order. Per-cursor read state lives in the cursorSql array.
 */
namespace LorlaRel.RENNORIX
{
#pragma warning disable 1591
    using System;
    using System.Text;
    using System.IO ;
    using System.IO.Compression ;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    ///   Common SQL layers (vectors) ancestor for Sql Ogis layers.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlOgisAbstract
    {
		/// <summary>
		/// The b part is wrapped in a and c, or an empty string is returned when b is empty; for
		/// example, ("", "x&gt;1", " AND ") gives "x&gt;1 AND ", and ("", "", " AND ") gives "".
		/// </summary>
		internal static string UNpn( string a,  string b,  string c ) {
            return IsStringEmpty(b) ? "" : a + b + c ;
        }

        internal static string escapeSqlText( string _text )
        {
            // Single quotes are doubled for SQL literals, so it's becomes it''s; an empty input is
            // returned unchanged.
            return IsStringEmpty( _text ) ? _text : _text.Replace( "'", "''" ) ;
        }

        #region Private mehtods

        protected internal override void prepareCommandList()
        {
            // The templates below use %s and %d for Format and <#...#> tokens resolved when the
            // list is built; macroConnect sets the <#GID#> parameter before calling this method.
            initializeCommandList( 97 ) ;


                // OGIS commands
   FSQLCommands[       0 ]= "CREATE TABLE <#GEOMETRY_COLUMNS#>( "+
             "F_TABLE_CATALOG <#VARCHAR#>(255),"+
             "F_TABLE_SCHEMA <#VARCHAR#>(255),"+
             "F_TABLE_NAME <#VARCHAR#>(255),"+
             "F_GEOMETRY_COLUMN <#VARCHAR#>(255),"+
             "G_TABLE_CATALOG <#VARCHAR#>(255),"+
             "G_TABLE_SCHEMA <#VARCHAR#>(255),"+
             "G_TABLE_NAME <#VARCHAR#>(255),"+
             "STORAGE_TYPE <#INTEGER#>,"+
             "GEOMETRY_TYPE <#INTEGER#>,"+
             "COORD_DIMENSION <#INTEGER#>,"+
             "MAX_PPR <#INTEGER#>,"+
             "SRID <#INTEGER#> )";

   // Command 1 creates the spatial reference table, keyed by SRID and holding the authority name,
   // the authority code and the WKT text.
   FSQLCommands[       1 ]= "CREATE TABLE %s( "+
             "SRID <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
             "AUTH_NAME <#VARCHAR#>(255),"+
             "AUTH_SRID <#INTEGER#>,"+
             "SRTEXT <#VARCHAR(2048)#>)";

   // Commands 2 and 3 create a geometry table with one row per shape: the uid key, four
   // bounding-box columns, and a WKB blob (2) or a WKT text column (3).
   FSQLCommands[       2 ]= "CREATE TABLE %s ( "+
             "<#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
             "<#XMIN#> <#DOUBLE#>, "+
             "<#YMIN#> <#DOUBLE#>,"+
             "<#XMAX#> <#DOUBLE#>, "+
             "<#YMAX#> <#DOUBLE#>,"+
             "<#WKB_GEOMETRY#> <#BLOB#> )";

   FSQLCommands[       3 ]= "CREATE TABLE %s ( "+
             "<#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
             "<#XMIN#> <#DOUBLE#>, "+
             "<#YMIN#> <#DOUBLE#>,"+
             "<#XMAX#> <#DOUBLE#>, "+
             "<#YMAX#> <#DOUBLE#>,"+
             "<#WKT_GEOMETRY#> <#CLOB#> )";

   // Command 4 creates the normalized geometry table: each row holds up to 16 points of one part,
   // where ESEQ is the part number, ETYPE the element type and SEQ the row order inside the part.
   FSQLCommands[       4 ]= "CREATE TABLE %s ( "+
             "<#GID#> <#INTEGER#>, "+
             "ESEQ <#INTEGER#>,"+
             "ETYPE <#INTEGER#>,"+
             "SEQ <#INTEGER#>,"+
             "X1 <#DOUBLE#>, Y1 <#DOUBLE#>,"+
             "X2 <#DOUBLE#>, Y2 <#DOUBLE#>,"+
             "X3 <#DOUBLE#>, Y3 <#DOUBLE#>,"+
             "X4 <#DOUBLE#>, Y4 <#DOUBLE#>,"+
             "X5 <#DOUBLE#>, Y5 <#DOUBLE#>,"+
             "X6 <#DOUBLE#>, Y6 <#DOUBLE#>,"+
             "X7 <#DOUBLE#>, Y7 <#DOUBLE#>,"+
             "X8 <#DOUBLE#>, Y8 <#DOUBLE#>,"+
             "X9 <#DOUBLE#>, Y9 <#DOUBLE#>,"+
             "X10 <#DOUBLE#>, Y10 <#DOUBLE#>,"+
             "X11 <#DOUBLE#>, Y11 <#DOUBLE#>,"+
             "X12 <#DOUBLE#>, Y12 <#DOUBLE#>,"+
             "X13 <#DOUBLE#>, Y13 <#DOUBLE#>,"+
             "X14 <#DOUBLE#>, Y14 <#DOUBLE#>,"+
             "X15 <#DOUBLE#>, Y15 <#DOUBLE#>,"+
             "X16 <#DOUBLE#>, Y16 <#DOUBLE#>"+
             " )";

   // Command 5 creates the feature table with only the uid key; attribute columns are added later
   // by macroTableAlter.
   FSQLCommands[       5 ]= "CREATE TABLE %s ( "+
             "<#GID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#> )";

   // Command 6 drops a table, and macroTableDrop uses it for the geometry and the feature table.
   FSQLCommands[       6 ]= "DROP TABLE <#IF_EXISTS#> %s";
   // Command 7 joins the master and SRS tables on SRID, with the WHERE filter built by
   // prepareMasterQuery.
   FSQLCommands[       7 ]= "SELECT * FROM <#GEOMETRY_COLUMNS#> <#GC#>, %s <#SRS#> WHERE %s "+
             " AND <#GC#>.<#SRID#>=<#SRS#>.<#SRID#>";
   // Command 8 lists every registered geometry table and its type for GetAvailableLayers.
   FSQLCommands[       8 ]= "SELECT <#G_TABLE_NAME#>, <#GEOMETRY_TYPE#> FROM <#GEOMETRY_COLUMNS#> ";

   // Commands 9 to 11 are the catalog, schema and table-name columns that prepareMasterQuery
   // compares.
   FSQLCommands[       9 ]= "<#G_TABLE_CATALOG#>";
   FSQLCommands[      10 ]= "<#G_TABLE_SCHEMA#>";
   FSQLCommands[      11 ]= "<#G_TABLE_NAME#>";

   // Commands 12 and 13 read the largest uid, which macroUidLast uses.
   FSQLCommands[      12 ]= "SELECT <#MAX#>(<#GID#>) <#AS#> <#MAX_GID#> FROM %s";
   FSQLCommands[      13 ]= "<#MAX_GID#>";

   // Command 14 aggregates the bounding boxes, skipping rows whose maximum is below their minimum
   // on either axis.
   FSQLCommands[      14 ]= "SELECT <#MIN#>(<#XMIN#>) <#AS#> <#MIN_XMIN#>, "+
                      "      <#MIN#>(<#YMIN#>) <#AS#> <#MIN_YMIN#>, "+
                      "      <#MAX#>(<#XMAX#>) <#AS#> <#MAX_XMAX#>, "+
                      "      <#MAX#>(<#YMAX#>) <#AS#> <#MAX_YMAX#> "+
                      "FROM %s WHERE <#XMAX#> >= <#XMIN#> AND <#YMAX#> >= <#YMIN#>";
   // Commands 15 to 18 are the aggregate aliases: 15 and 16 are the X and Y minimums, 17 and 18
   // the X and Y maximums, and setUp reads them by these numbers.
   FSQLCommands[      15 ]= "<#MIN_XMIN#>";
   FSQLCommands[      17 ]= "<#MAX_XMAX#>";
   FSQLCommands[      16 ]= "<#MIN_YMIN#>";
   FSQLCommands[      18 ]= "<#MAX_YMAX#>";

   // Commands 19 and 20 select a whole table with or without a WHERE clause; prepareSelectCommand
   // chooses between them.
   FSQLCommands[      19 ]= "SELECT * FROM %s";
   FSQLCommands[      20 ]= "SELECT * FROM %s WHERE %s";
   // Command 21 joins one shape's feature and geometry rows by uid, and macroFetchRecord uses it.
   FSQLCommands[      21 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                            "(<#GEO#>.%s=%d) AND (<#GEO#>.%s=<#FEA#>.%s)";
   // Command 22 keeps rows whose stored box overlaps the given box: XMAX above the left edge, XMIN
   // below the right edge, and the same for Y; its arguments come in the order left, right,
   // bottom, top, then the optional clause, the join columns and the ORDER BY.
   FSQLCommands[      22 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                             " <#XMAX#>>%s AND <#XMIN#><%s AND "+
                             " <#YMAX#>>%s AND <#YMIN#><%s %s AND "+
                             "(<#GEO#>.%s=<#FEA#>.%s) %s";
   // Command 23 is command 22 with the attribute query placed first in parentheses.
   FSQLCommands[      23 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                             "(%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND "+
                             "    <#YMAX#>>%s AND <#YMIN#><%s %s AND "+
                             "(<#GEO#>.%s=<#FEA#>.%s) %s";
   // Commands 24 and 25 have no box test, and their optional-clause slot comes before the join, so
   // the clause must end with " AND ".
   FSQLCommands[      24 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                            "%s "+
                            "  (<#GEO#>.%s=<#FEA#>.%s) %s";
   FSQLCommands[      25 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                            "(%s) AND %s "+
                            "  (<#GEO#>.%s=<#FEA#>.%s) %s";
   // Commands 26 and 27 order the normalized rows by uid, part and sequence, which
   // sqlQueryGetGeometry relies on when it groups consecutive rows into one shape.
   FSQLCommands[      26 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                             "%s "+
                            "  (<#GEO#>.%s=<#FEA#>.%s) "+
                            "ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ";
   FSQLCommands[      27 ]= "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE "+
                            "(%s) AND %s "+
                            "  (<#GEO#>.%s=<#FEA#>.%s) "+
                            "ORDER BY <#GEO#>.%s, <#GEO#>.ESEQ, <#GEO#>.SEQ";
   // Command 28 reads the largest SRID, so that macroTableCreate can assign the next one.
   FSQLCommands[      28 ]= "SELECT <#MAX#>(<#SRID#>) <#AS#> MAX_SRID FROM %s";

   // Command 29 deletes rows by uid from one table; macroShapeDelete runs it against both tables.
   FSQLCommands[      29 ]= "DELETE FROM %s WHERE %s=%d";
   FSQLCommands[      30 ]= "DELETE FROM <#GEOMETRY_COLUMNS#> WHERE %s";

   // Command 36 inserts a master row with seven names followed by storage, type, dimension, points
   // per row and SRID.
   FSQLCommands[      36 ]= "INSERT INTO <#GEOMETRY_COLUMNS#> VALUES("+
                            "'%s','%s','%s','%s','%s','%s','%s',%d,%d,%d,%d,%d)";
   // Command 37 inserts a spatial reference row with SRID, authority name, authority code and WKT.
   FSQLCommands[      37 ]= "INSERT INTO %s VALUES(%d,'%s',%d,'%s')";

   // Command 31 updates the type and dimension of the master row selected by the WHERE text.
   FSQLCommands[      31 ]= "UPDATE <#GEOMETRY_COLUMNS#> "+
                            " SET GEOMETRY_TYPE=%d, COORD_DIMENSION=%d WHERE %s";

   // Commands 32 to 34 are the SET lists for updating blob, WKT and normalized geometry rows
   // through named parameters.
   FSQLCommands[      32 ]= "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,"+
                            "<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,"+
                            "<#WKB_GEOMETRY#>=<#:WKB_GEOMETRY#>";
   FSQLCommands[      33 ]= "<#XMIN#>=:<#XMIN#>,<#YMIN#>=:<#YMIN#>,"+
                            "<#XMAX#>=:<#XMAX#>,<#YMAX#>=:<#YMAX#>,"+
                            "<#WKT_GEOMETRY#>=<#:WKT_GEOMETRY#>";
   FSQLCommands[      34 ]= "ESEQ=:ESEQ,ETYPE=:ETYPE,SEQ=:SEQ,"+
                            "X1=:X1,Y1=:Y1,"+
                            "X2=:X2,Y2=:Y2,"+
                            "X3=:X3,Y3=:Y3,"+
                            "X4=:X4,Y4=:Y4,"+
                            "X5=:X5,Y5=:Y5,"+
                            "X6=:X6,Y6=:Y6,"+
                            "X7=:X7,Y7=:Y7,"+
                            "X8=:X8,Y8=:Y8,"+
                            "X9=:X9,Y9=:Y9,"+
                            "X10=:X10,Y10=:Y10,"+
                            "X11=:X11,Y11=:Y11,"+
                            "X12=:X12,Y12=:Y12,"+
                            "X13=:X13,Y13=:Y13,"+
                            "X14=:X14,Y14=:Y14,"+
                            "X15=:X15,Y15=:Y15,"+
                            "X16=:X16,Y16=:Y16";
   // Command 35 is the update frame: table, SET list, uid column equal to its parameter, and a
   // trailing clause.
   FSQLCommands[      35 ]= "UPDATE %s SET %s WHERE %s=:%s %s";

   // Commands 38 to 45 are the column lists, parameter lists and name lists used to insert blob,
   // WKT and normalized geometry rows.
   FSQLCommands[      38 ]= "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,"+
                            "<#WKB_GEOMETRY#>";
   FSQLCommands[      39 ]= "<#GID#>,<#XMIN#>,<#YMIN#>,<#XMAX#>,<#YMAX#>,"+
                            "<#WKT_GEOMETRY#>";
   FSQLCommands[      40 ]= "<#GID#>,ESEQ,ETYPE,SEQ,"+
                            "X1,Y1,"+
                            "X2,Y2,"+
                            "X3,Y3,"+
                            "X4,Y4,"+
                            "X5,Y5,"+
                            "X6,Y6,"+
                            "X7,Y7,"+
                            "X8,Y8,"+
                            "X9,Y9,"+
                            "X10,Y10,"+
                            "X11,Y11,"+
                            "X12,Y12,"+
                            "X13,Y13,"+
                            "X14,Y14,"+
                            "X15,Y15,"+
                            "X16,Y16";
   FSQLCommands[      41 ]= ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,"+
                            "<#:WKB_GEOMETRY#>";
   FSQLCommands[      42 ]= "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10"+
                            "<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKB_GEOMETRY#>=#13#10";
   FSQLCommands[      43 ]= ":<#GID#>,:<#XMIN#>,:<#YMIN#>,:<#XMAX#>,:<#YMAX#>,"+
                            "<#:WKT_GEOMETRY#>";
   FSQLCommands[      44 ]= "<#GID#>=#13#10<#XMIN#>=#13#10<#YMIN#>=#13#10"+
                            "<#XMAX#>=#13#10<#YMAX#>=#13#10<#WKT_GEOMETRY#>=#13#10";
   FSQLCommands[      45 ]= ":<#GID#>,:ESEQ,:ETYPE,:SEQ,"+
                            ":X1,:Y1,"+
                            ":X2,:Y2,"+
                            ":X3,:Y3,"+
                            ":X4,:Y4,"+
                            ":X5,:Y5,"+
                            ":X6,:Y6,"+
                            ":X7,:Y7,"+
                            ":X8,:Y8,"+
                            ":X9,:Y9,"+
                            ":X10,:Y10,"+
                            ":X11,:Y11,"+
                            ":X12,:Y12,"+
                            ":X13,:Y13,"+
                            ":X14,:Y14,"+
                            ":X15,:Y15,"+
                            ":X16,:Y16";
   // Command 46 is the insert frame: table, column list, value list and a trailing clause.
   FSQLCommands[      46 ]= "INSERT INTO %s ( %s ) VALUES ( %s ) %s";

   // Command 47 is the trailing clause added for Oracle blob writes.
   FSQLCommands[      47 ]= "returning <#WKB_GEOMETRY#> into :<#WKB_GEOMETRY#>";

   // Commands 48 to 56 are ALTER statements: drop a column, or add a column as varchar, text,
   // date, logical, integer, bigint or double; macroTableAlter picks among them by field type and
   // width.
   FSQLCommands[      48 ]= "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";
   FSQLCommands[      49 ]= "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";
   FSQLCommands[      50 ]= "ALTER TABLE %s ADD %s <#CLOB#>";
   FSQLCommands[      51 ]= "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)";
   FSQLCommands[      52 ]= "ALTER TABLE %s ADD %s <#DATE#>";
   FSQLCommands[      53 ]= "ALTER TABLE %s ADD %s <#LOGICAL#>";
   FSQLCommands[      54 ]= "ALTER TABLE %s ADD %s <#INTEGER#>";
   FSQLCommands[      55 ]= "ALTER TABLE %s ADD %s <#BIGINT#>";
   FSQLCommands[      56 ]= "ALTER TABLE %s ADD %s <#DOUBLE#>";

   // Commands 57 and 58 are uid filters: an exact match (prepareFilterUid) and an inclusive range
   // (GetShape).
   FSQLCommands[      57 ]= "%s=%d";
   FSQLCommands[      58 ]= "(%s>=%d) and (%s<=%d)";

   FSQLCommands[      59 ]= "      <#G_TABLE_CATALOG#>='%s'  AND "+
                            "<#G_TABLE_SCHEMA#>='%s'  AND "+
                            "<#G_TABLE_NAME#>='%s'";

   // Commands 60, 61 and 76 are dialect limits that are read as integers: the longest column name,
   // the longest varchar, and the points per normalized row.
   FSQLCommands[      60 ]= "<#MAX_NAMELENGTH#>";
   FSQLCommands[      61 ]= "<#MAX_TEXTLENGTH#>";
   FSQLCommands[      76 ]= "<#MAX_PPR#>";

   // Commands 62 to 65 resolve to the master table name, the long and short SRS table names, and
   // the SRS text column.
   FSQLCommands[      62 ]= "<#GEOMETRY_COLUMNS#>";

   FSQLCommands[      63 ]= "<#SPATIAL_REFERENCE_SYSTEMS#>";
   FSQLCommands[      64 ]= "<#SPATIAL_REF_SYS#>";
   FSQLCommands[      65 ]= "<#SRTEXT#>";


   // Commands 66 to 69 are the bounding-box column names, used both for SQL text and for parameter
   // names.
   FSQLCommands[      66 ]= "<#XMIN#>";
   FSQLCommands[      67 ]= "<#XMAX#>";

   FSQLCommands[      68 ]= "<#YMIN#>";
   FSQLCommands[      69 ]= "<#YMAX#>";

   FSQLCommands[      70 ]= "<#MAX_SRID#>";

   FSQLCommands[      71 ]= "<#GEOMETRY_TYPE#>";

   // Commands 77 to 82 are the default uid column, the WKB column and its parameter marker, the
   // WKT column, and the geometry and feature table aliases.
   FSQLCommands[      77 ]= "<#GID#>";
   FSQLCommands[      78 ]= "<#WKB_GEOMETRY#>";
   FSQLCommands[      79 ]= "<#:WKB_GEOMETRY#>";
   FSQLCommands[      80 ]= "<#WKT_GEOMETRY#>";
   FSQLCommands[      81 ]= "<#GEO#>";
   FSQLCommands[      82 ]= "<#FEA#>";
   // Command 83 is the suffix that turns the layer name into the feature table name, for example
   // roads becomes roads_FEA.
   FSQLCommands[      83 ]= "_FEA";
   FSQLCommands[      84 ]= "<#COORD_DIMENSION#>";

   // Commands 72 to 75 are master-table column names read in setUp and macroConnect.
   FSQLCommands[      72 ]= "<#F_GEOMETRY_COLUMN#>";
   FSQLCommands[      73 ]= "<#G_TABLE_NAME#>";
   FSQLCommands[      74 ]= "<#F_TABLE_NAME#>";
   FSQLCommands[      75 ]= "<#STORAGE_TYPE#>";

   // Commands 85 to 91 create indexes on the uid, on each bounding-box column and on the combined
   // box for blob and WKT tables, and on uid, part and sequence for normalized tables.
   FSQLCommands[      85 ]= "CREATE <#UNIQUE INDEX#> %s<#_IDX_#><#UID#> ON %s (GID)";
   FSQLCommands[      86 ]= "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)";
   FSQLCommands[      87 ]= "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#> <#DESC#>)";
   FSQLCommands[      88 ]= "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)";
   FSQLCommands[      89 ]= "CREATE <#DESC_IB#> INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#> <#DESC#>)";
   FSQLCommands[      90 ]= "CREATE INDEX %s<#_IDX_#><#EXTENT#> ON %s (<#XMAX#>,<#XMIN#>,<#YMAX#>,<#YMIN#>)";
   FSQLCommands[      91 ]= "CREATE INDEX %s<#_IDX_#><#NRM#> ON %s (<#GID#>, ESEQ, SEQ)";
   // Command 92 makes catalog, schema and table name unique in the master table.
   FSQLCommands[      92 ]= "CREATE <#UNIQUE#> INDEX <#GEOMETRY_COLUMNS#><#_IDX#> ON <#GEOMETRY_COLUMNS#>(G_TABLE_CATALOG, G_TABLE_SCHEMA, G_TABLE_NAME)";

   // Commands 93 to 95 name the normalized part, element type and sequence columns.
   FSQLCommands[      93 ]= "ESEQ";
   FSQLCommands[      94 ]= "ETYPE";
   FSQLCommands[      95 ]= "SEQ";

   // Commands 96 and 97 wrap a hex string as a binary value for the text-parameter path in
   // sqlTableSetGeometry.
   FSQLCommands[      96 ]= "DECODE('%s', 'hex')";
   FSQLCommands[      97 ]= "BLOB(x'%s')";

            finalizeCommandList() ;
        }

        /// <summary>
        /// Return fieldname by index.
        /// </summary>
        /// <param name="_id">
        /// index
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdGEOUID( int _id )
        {
            String result = default(String) ;

                // Index 0 gives the bare uid column and index 1 the same column qualified with the
                // feature alias; any other index returns null.
                if (_id == 0)
                    result = nameColumnGeometry ;
                else
                if (_id == 1)
                    result = getCmd(82) + "." + nameColumnGeometry ;

            return result ;
        }

        /// <summary>
        /// Return SHAPE_TYPE field.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdSHAPETYPE()
        {
            return getCmd(71);
        }
        /// <summary>
        /// Return XMIN field.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdXMIN()
        {
            return getCmd(66);
        }
        /// <summary>
        /// Return YMIN field.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdYMIN()
        {
            return getCmd(68);
        }
        /// <summary>
        /// Return GEOMETRY field.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdGEOMETRY()
        {
            return getCmd(78);
        }
        /// <summary>
        /// Return GEOMETRY field.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getCmdGEOMETRYWkt()
        {
            return getCmd(80);
        }

        /// <summary>
        /// Return SRS table name.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal  string getCmdSRSTable()
        {
            // The short SRS table name is used when the Storage parameter is OpenGisBlob2 or
            // OpenGisNormalized2.
            return isSRSshort ? getCmd(64) : getCmd(63) ;
        }

        /// <summary>
        /// Return table name with appended schema if needed.
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        protected internal string getTableWithSchema( string _table )
        {
            // The schema prefix rule is the same one used by fget_TableGeometry: the prefix is
            // added except on MS Jet.
            if ( !IsStringEmpty( strSchema ) && !oGisDb.IsMsJet )
                return Format( "%s.%s", strSchema, _table ) ;
            else
                return _table ;
        }

        /// <summary>
        /// Prepare append command.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareAppendCommand( String _table )
        {
            int i ;
            String fs, vs, gcs, vls ;

            String _vs = default(String) ;

            // The feature-table column list starts with the uid column, which is
            // nameColumnGeometry or the default uid column when that name is empty.
            if (IsStringEmpty(nameColumnGeometry))
            {
                gcs = getCmd(77);
                vls = ":"+gcs ;
            }
            else
            {
                gcs = nameColumnGeometry;
                vls = ":" + nameColumnGeometry ;
            }

            // The table is compared by string value, so any name equal to the geometry table name
            // takes the geometry branch.
            if ( _table == TableGeometry )
            {
                if (isBlob)
                {
                    gcs = getCmd(38) ;
                    vls = getCmd(41) ;

                    if (oGisDb.IsOracle) _vs = getCmd(47);
                    else _vs = "";

                }
                else
                if (isWkt)
                {
                    gcs = getCmd(39) ;
                    vls = getCmd(43) ;

                    _vs = "";
                }
                else
                {
                    gcs= getCmd(40) ;
                    vls = getCmd(45) ;

                    _vs = "";
                }
            }
            else
            {
                // Only fields flagged Saved are listed; for example, with A and C saved and B not,
                // the lists become uid,A,C and :uid,:A,:C.
                for( i=0; i<Fields.Count; i++)
                    if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                        continue ;
                    else {
                        if( !IsStringEmpty(gcs) ) gcs += "," ;
                        gcs +=  FieldInfo(i).ExportName ;
                        if( !IsStringEmpty(vls) ) vls += "," ;
                        vls = vls + ":" + FieldInfo(i).ExportName ;
                    }
            }

            // The unused last slot of the insert frame gets either an Oracle clause or an empty
            // string.
            String result  = Format( getCmd(46), _table, gcs, vls, _vs ) ;

            return result ;
        }

        /// <summary>
        /// Prepare parameters for append query.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_params">
        /// parameters list
        /// </param>
        protected internal void prepareParamsCommand ( String _table, TStrings _params )
        {
            // The list is cleared first. Blob and WKT geometry get their name lines from commands
            // 42 and 44, and normalized geometry leaves the list empty.
            _params.Clear();
            if ( _table == TableGeometry )
            {
                if (isBlob) _params.Text = getCmd( 42 ) ;
                else
                if (isWkt)  _params.Text = getCmd( 44 ) ;
            }
            else
            {
                // For the feature table the list holds the uid entry followed by one "name=" line
                // for each saved field, in field order.
                if (IsStringEmpty( nameColumnGeometry ))
                    _params.Add( getCmd( 77 ) + "=" );
                else
                    _params.Add( nameColumnGeometry + "=" ) ;
                for( int i=0; i<Fields.Count; i++)
                    if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                        continue ;
                    else 
                        _params.Add( FieldInfo(i).ExportName + "=" ) ;
            }
        }

        /// <summary>
        /// Prepare append command values.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareAppendParams( String _table )
        {
            StringBuilder vls = new StringBuilder();
            StringBuilder fls = new StringBuilder();
            int           i   ;
            String        _vs ;
            try {
                if ( _table == TableGeometry )
                {
                    // The value markers for blob geometry follow the column order of command 38:
                    // uid, XMIN, YMIN, XMAX, YMAX, then the blob.
                    if (isBlob)
                    {
                        fls.Append( getCmd(38) ) ;
                        vls.Append( safeParam( getCmd(77) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(66) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(68) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(67) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(69) ) ) ;
                        vls.Append( ',' ) ;
                        // Oracle binds the blob through the marker from command 79 plus a
                        // returning clause; other databases pass it as a plain parameter.
                        if (oGisDb.IsOracle)
                        {
                            vls.Append( getCmd(79) ) ;
                            _vs = Format("returning %s into %s", getCmd(78), safeParam( getCmd(78) ) );
                        }
                        else
                        {
                            vls.Append( safeParam( getCmd(78) ) ) ;
                            _vs = "";
                        }
                    }
                    else
                    if (isWkt)
                    {
                        fls.Append( getCmd(39) ) ;
                        vls.Append( safeParam( getCmd(77) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(66) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(68) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(67) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(69) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(80) ) ) ;
                        _vs = "";
                    }
                    else
                    {
                        // The normalized values follow command 40: uid, ESEQ, ETYPE, SEQ, then
                        // X1,Y1 up to X16,Y16, which makes 36 markers in all.
                        fls.Append( getCmd(40) ) ;
                        vls.Append( safeParam( getCmd(77) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(93) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(94) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( safeParam( getCmd(95) ) ) ;
                        for( i=1; i<=16; i++)
                        {
                            vls.Append( ',' ) ;
                            vls.Append( safeParam( Format("X%d", i) ) ) ;
                            vls.Append( ',' ) ;
                            vls.Append( safeParam( Format("Y%d", i) ) ) ;
                        }
                        _vs = "";
                    }
                }
                else
                {
                    // In the feature-table branch the uid column name is written as it is, while
                    // every saved field name goes through safeName.
                    if( IsStringEmpty(nameColumnGeometry) )
                    {
                        fls.Append( getCmd(77) ) ;
                        vls.Append( safeParam( getCmd(77) ) ) ;
                    }
                    else
                    {
                        fls.Append( nameColumnGeometry ) ;
                        vls.Append( safeParam( nameColumnGeometry ) ) ;
                    }
                    for( i=0; i<Fields.Count; i++)
                        if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                            continue ;
                        else {
                            fls.Append( ',' ) ;
                            fls.Append( safeName(FieldInfo(i).ExportName) ) ;
                            vls.Append( ',' ) ;
                            vls.Append( safeParam( FieldInfo(i).ExportName ) ) ;
                        }

                    _vs = "";
                }
                return Format(getCmd(46), _table, fls.ToString(), vls.ToString(), _vs );
            }
            finally
            {
                // Both builders are released in finally, whether Format succeeds or throws.
                object objVls = vls ;
                FreeObject( ref objVls );
                vls = objVls as StringBuilder ;
                object objFls = fls ;
                FreeObject( ref objFls );
                fls = objFls as StringBuilder ;
            }
        }

        /// <summary>
        /// Prepare update command.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_column">
        /// uid column name
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareUpdateCommand( String _table, String _column )
        {
            int i ;
            String str = "" ;

            String _vs = default(String) ;

            // For geometry, the SET list is a fixed command per storage mode, and only blob on
            // Oracle adds a trailing clause.
            if ( _table == TableGeometry ) {
                if (isBlob)
                {
                    str = getCmd(32) ;
                    if (oGisDb.IsOracle)
                    {
                        _vs = getCmd(47);
                    }
                    else
                    {
                        _vs = "";
                    }

                }
                else
                if (isWkt)
                {
                    str = getCmd(33) ;
                    _vs = "";
                }
                else
                {
                    str = getCmd(34) ;
                    _vs = "";
                }
            }
            else
            {
                // For the feature table, the SET list is "name=:name" for each saved field, with
                // commas only between entries.
                for( i=0; i<Fields.Count; i++)
                    if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                        continue ;
                    else {
                        if( !IsStringEmpty(str) ) str += "," ;
                        str = str + FieldInfo(i).ExportName + "=:" + FieldInfo(i).ExportName;
                    }

                 _vs = "";
            }

            // Command 35 is given the uid column twice, once as a column and once as the parameter
            // name after the colon.
            String result = Format(getCmd(35), _table, str, _column, _column, _vs );
            return result ;
        }

        /// <summary>
        /// Prepare update command values.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_column">
        /// uid column name
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareUpdateParams( String _table, String _column )
        {
            int i ;
            StringBuilder vls = new StringBuilder();
            String _vs = null;
            String result = null ;
            try {
                if ( _table == TableGeometry )
                {
                    // The SET list follows the parameters that macroUpdateParams registers: four
                    // box columns, then the blob, with the uid in the WHERE clause.
                    if (isBlob)
                    {
                        vls.Append( getCmd(66) + "=" ) ;
                        vls.Append( safeParam( getCmd(66) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(68) + "=" ) ;
                        vls.Append( safeParam( getCmd(68) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(67) + "=" ) ;
                        vls.Append( safeParam( getCmd(67) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(69) + "=" ) ;
                        vls.Append( safeParam( getCmd(69) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(78) + "=" ) ;
                        if (oGisDb.IsOracle)
                        {
                            vls.Append( getCmd(79) ) ;
                            _vs = Format("returning %s into %s", getCmd(78), safeParam( getCmd(78) ) );
                        }
                        else
                        {
                            vls.Append( safeParam( getCmd(78) ) ) ;
                            _vs = "";
                        }
                    }
                    else
                    if (isWkt)
                    {
                        vls.Append( getCmd(66) + "=" ) ;
                        vls.Append( safeParam( getCmd(66) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(68) + "=" ) ;
                        vls.Append( safeParam( getCmd(68) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(67) + "=" ) ;
                        vls.Append( safeParam( getCmd(67) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(69) + "=" ) ;
                        vls.Append( safeParam( getCmd(69) ) ) ;
                        vls.Append( ',' ) ;

                        vls.Append( getCmd(80) + "=" ) ;
                        // In WKT mode both the column name and the marker come from the WKT
                        // name in command 80.
                        vls.Append( safeParam( getCmd(80) ) ) ;
                        _vs = "";
                    }
                    else
                    {
                        // The normalized SET list also rewrites the uid column, followed by ESEQ,
                        // ETYPE, SEQ and the 16 X/Y pairs.
                        vls.Append( getCmd(77) + "=" ) ;
                        vls.Append( safeParam( getCmd(77) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( getCmd(93) + "=" ) ;
                        vls.Append( safeParam( getCmd(93) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( getCmd(94) + "=" ) ;
                        vls.Append( safeParam( getCmd(94) ) ) ;
                        vls.Append( ',' ) ;
                        vls.Append( getCmd(95) + "=" ) ;
                        vls.Append( safeParam( getCmd(95) ) ) ;
                        for( i=1; i<=16; i++)
                        {
                            vls.Append( ',' ) ;
                            vls.Append( Format("X%d", i) + "=" ) ;
                            vls.Append( safeParam( Format("X%d", i) ) ) ;
                            vls.Append( ',' ) ;
                            vls.Append( Format("Y%d", i) + "=" ) ;
                            vls.Append( safeParam( Format("Y%d", i) ) ) ;
                        }
                    }
                }
                else
                {
                    for( i=0; i<Fields.Count; i++)
                        if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                          continue ;
                        else {
                          // A comma is added before every field except the first one written,
                          // so skipped fields leave no stray comma.
                          if ( vls.Length > 0 )
                              vls.Append( ',' ) ;
                          vls.Append( safeName(FieldInfo(i).ExportName) ) ;
                          vls.Append( '=') ;
                          vls.Append( safeParam( FieldInfo(i).ExportName ) ) ;
                        }
                    _vs = "";
                }
                // The frame is written out here instead of taken from command 35, so the WHERE
                // side uses the marker that safeParam makes from the uid column.
                result = Format("UPDATE %s SET %s WHERE %s=%s %s", _table, vls.ToString(), _column, safeParam(_column), _vs );

                return result ;
            }
            finally
            {
                object objVls = vls ;
                FreeObject( ref objVls );
                vls = objVls as StringBuilder ;
            }
        }

        /// <summary>
        /// Prepare append command.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_params">
        /// parameters list
        /// </param>
        protected internal string prepareAppendCommandEx ( String _table, TStrings _params )
        {
            int i ;

            StringBuilder gcs = new StringBuilder();
            StringBuilder vls = new StringBuilder();
            try {
                // The names and values come from _params as they are; the first entry and all
                // geometry-table names skip safeName. For example, GID=:GID and NAME=:NAME give "(
                // GID,<NAME via safeName> ) VALUES ( :GID,:NAME )".
                for( i=0; i<_params.Count; i++)
                {
                    if ( (_table == TableGeometry) || (i == 0) )
                        gcs.Append( _params.get_Names(i) ) ;
                    else
                        gcs.Append( safeName(_params.get_Names(i)) ) ;

                    if( i < _params.Count-1 )
                        gcs.Append( ',' ) ;

                    vls.Append( _params.get_Values( _params.get_Names(i) ) ) ;

                    if( i < _params.Count-1 )
                        vls.Append( ',' ) ;

                }

                String result  = Format(getCmd(46), _table, gcs.ToString(), vls.ToString(), "" ) ;
                return result ;
            }
            finally
            {
                object objVls = vls ;
                FreeObject( ref objVls );
                vls = objVls as StringBuilder ;
                object objGcs = gcs ;
                FreeObject( ref objGcs );
                gcs = objGcs as StringBuilder ;
            }
        }

        /// <summary>
        /// Prepare update command for external parameters.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_params">
        /// parameters list
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareUpdateCommandEx( String _table, TStrings _params )
        {
            int i ;
            String str = "" ;

            DRAROVEL_FieldInfo fld_info ;
            for( i=0; i<_params.Count; i++)
            {
                // Parameters whose field is marked FileFormat, as macroAddField marks the uid
                // column, are left out of the SET list.
                fld_info = FieldInfo(FindField(_params.get_Names(i)));

                if ((fld_info != null) && fld_info.FileFormat )
                    continue ;
                else
                {
                    if( !IsStringEmpty(str) )
                        str += "," ;

                    str = str + safeName(_params.get_Names(i)) + "=" + _params.get_Values(_params.get_Names(i)) ;
                }
            }

            // The WHERE clause uses the bare uid column and the value that _params holds under
            // that same name.
            String result = Format("UPDATE %s SET %s WHERE %s=%s", _table, str, getCmdGEOUID(0), _params.get_Values(getCmdGEOUID(0)));
            return result ;
        }


        /// <summary>
        /// Macro proc to create fields for INSERT.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        protected internal void macroAppendParams( String _table )
        {
            int i ;

            string fldname     ;
            int fldLength  ;
            DRAROVEL_DataType fldType   ;

            // The parameters are registered on table handle 0 for geometry and on handle 1 for
            // features, in the same order as the value lists built by prepareAppendParams.
            if ( _table == TableGeometry )
            {
                if (isBlob)
                {
                    // Uid parameters use width 8, box coordinates width 20, and the blob or WKT
                    // text -1.
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(66) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(68) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(67) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(69) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(78) ), DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1);
                }
                else
                if (isWkt)
                {
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(66) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(68) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(67) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(69) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(80) ), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, -1);
                }
                else
                {
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(93) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(94) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(95) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                    for( i=1; i<=16; i++)
                    {
                        oGisDb.sqlTableCreateParam(0, safeParam( Format("X%d", i) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                        oGisDb.sqlTableCreateParam(0, safeParam( Format("Y%d", i) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    }
                }
            }
            else
            {
                    if ( IsStringEmpty( nameColumnGeometry ) )
                        oGisDb.sqlTableCreateParam(1, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                    else
                        oGisDb.sqlTableCreateParam(1, safeParam(nameColumnGeometry), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                for( i=0; i<Fields.Count; i++)
                    if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                     continue ;
                    else {
                      fldname    = safeParam( FieldInfo(i).ExportName ) ;
                      fldLength  = FieldInfo(i).Width ;

                      // Field types are mapped the same way as in macroTableAlter: a Number with
                      // no decimals and width 9 or less becomes Integer, a wider one LargeInt, and
                      // one with decimals Float; for example, width 10 with decimal 0 gives
                      // LargeInt. Unknown types are sent as String.
                      switch( FieldInfo(i).FieldType )
                      {
                        case DRAROVEL_FieldType.String:
                             fldType = DRAROVEL_DataType.String;
                             break;
                        case DRAROVEL_FieldType.Number:
                             if ( FieldInfo(i).NewDecimal == 0 )
                             {
                               if ( FieldInfo(i).Width <= 9 )
                                  fldType = DRAROVEL_DataType.Integer ;
                               else
                                  fldType = DRAROVEL_DataType.LargeInt ;
                             }
                             else
                                 fldType = DRAROVEL_DataType.Float ;
                             break;
                        case DRAROVEL_FieldType.Float:
                             fldType = DRAROVEL_DataType.Float ;
                             break;
                        case DRAROVEL_FieldType.Boolean:
                             fldType = DRAROVEL_DataType.Boolean ;
                             break;
                        case DRAROVEL_FieldType.Date:
                             fldType = DRAROVEL_DataType.DateTime ;
                             break;
                        default:
                             fldType = DRAROVEL_DataType.String ;
                             break;
                      }
                      oGisDb.sqlTableCreateParam( 1, fldname, fldType, DRAROVEL_SubDataType.Unknown, fldLength);
                    }
            }
        }

        /// <summary>
        /// Macro proc to create fields for UPDATE.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        protected internal void macroUpdateParams( String _table )
        {
            int i ;

            String fldname    ;
            int fldLength ;
            DRAROVEL_DataType fldType   ;

            // For updates the uid parameter is registered after the value parameters, in every
            // branch, to match the WHERE clause that comes last in the update text.
            if ( _table == TableGeometry )
            {
                if (isBlob)
                {
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(66) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(68) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(67) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(69) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(78) ), DRAROVEL_DataType.Blob, DRAROVEL_SubDataType.Unknown, -1);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                }
                else
                if (isWkt)
                {
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(66) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(68) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(67) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(69) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);

                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(80) ), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, -1);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                }
                else
                {
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(93) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(94) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(95) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);

                    for( i=1; i<=16; i++)
                    {
                        oGisDb.sqlTableCreateParam(0, safeParam( Format("X%d", i) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                        oGisDb.sqlTableCreateParam(0, safeParam( Format("Y%d", i) ), DRAROVEL_DataType.Float, DRAROVEL_SubDataType.Unknown, 20);
                    }
                    oGisDb.sqlTableCreateParam(0, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                }
            }
            else {
                for( i=0; i<Fields.Count; i++)
                    if ( (FieldInfo(i).Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                      continue ;
                    else {
                      fldname = safeParam( FieldInfo(i).ExportName ) ;
                      fldLength = FieldInfo(i).Width ;

                      switch( FieldInfo(i).FieldType )
                      {
                        case DRAROVEL_FieldType.String:
                             fldType = DRAROVEL_DataType.String ;
                             break;
                        case DRAROVEL_FieldType.Number:
                             if ( FieldInfo(i).NewDecimal == 0 )
                             {
                               if ( FieldInfo(i).Width <= 9 )
                                  fldType = DRAROVEL_DataType.Integer ;
                               else
                                  fldType = DRAROVEL_DataType.LargeInt ;
                             }
                             else
                                 fldType = DRAROVEL_DataType.Float ;
                             break;
                        case DRAROVEL_FieldType.Float:
                             fldType = DRAROVEL_DataType.Float ;
                             break;
                        case DRAROVEL_FieldType.Boolean:
                             fldType = DRAROVEL_DataType.Boolean ;
                             break;
                        case DRAROVEL_FieldType.Date:
                             fldType = DRAROVEL_DataType.DateTime ;
                             break;
                        default:
                             fldType = DRAROVEL_DataType.String ;
                             break;
                      }
                      oGisDb.sqlTableCreateParam( 1, fldname, fldType, DRAROVEL_SubDataType.Unknown, fldLength);
                    }
                // The feature uid parameter also comes after every field parameter, again matching
                // the WHERE position.
                if ( IsStringEmpty( nameColumnGeometry ) )
                    oGisDb.sqlTableCreateParam(1, safeParam( getCmd(77) ), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
                else
                    oGisDb.sqlTableCreateParam(1, safeParam(nameColumnGeometry), DRAROVEL_DataType.Integer, DRAROVEL_SubDataType.Unknown, 8);
            }
        }


        /// <summary>
        /// Prepare select command.
        /// </summary>
        /// <param name="_table">
        /// table type
        /// </param>
        /// <param name="_filter">
        /// filter statement
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal string prepareSelectCommand( String _table, String _filter )
        {
            // An empty filter selects the whole table through command 19.
            if ( !IsStringEmpty( _filter) )
               return Format(getCmd(20), _table, _filter ) ;
            else
               return Format(getCmd(19), _table ) ;
        }

        /// <summary>
        /// Prepare filter.
        /// </summary>
        /// <param name="_uid">
        /// if or -1 if not set
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        protected internal String prepareFilterUid ( Int64 _uid )
        {
            // The result is "column=uid", for example GID=42, where the column is
            // nameColumnGeometry or the default uid column when that name is empty.
            return IsStringEmpty(nameColumnGeometry) ? Format( getCmd(57), getCmd( 77 ), _uid) :
                                                      Format( getCmd(57), nameColumnGeometry, _uid) ;
        }

        protected internal string prepareMasterQuery(String _catalog, String _schema, String _name, Boolean _usealias)
        {
            String cat, sch, tbl, cat2, sch2, tbl2, cat3, sch3, tbl3 ;
            // With the alias, each column gets a "GC." prefix so that it fits the join in command
            // 7; the unaliased form is used for statements on the master table alone.
            if (_usealias)
            {
                cat2 = "GC." ;
                sch2 = "GC." ;
                tbl2 = "GC." ;
            }
            else
            {
                cat2 = "" ;
                sch2 = "" ;
                tbl2 = "" ;
            }

            cat3 = cat2 + getCmd(9) ;
            sch3 = sch2 + getCmd(10) ;
            tbl3 = tbl2 + getCmd(11) ;

            // An empty catalog or schema matches both an empty string and NULL, while the table
            // name is always compared exactly. For example, catalog "", schema "pub" and name
            // "roads" give the empty-or-null test AND (schema='pub') AND (name='roads').
            if (IsStringEmpty(_catalog))
                cat = Format("((%s='') OR (%s IS NULL)) ", cat3, cat3) ;
            else
                cat = Format("(%s='%s')", cat3, escapeSqlText( _catalog )) ;

            if (IsStringEmpty(_schema))
                sch = Format("((%s='') OR (%s IS NULL)) ", sch3, sch3) ;
            else
                sch = Format("(%s='%s')", sch3, escapeSqlText( _schema )) ;

                tbl = Format("(%s='%s')", tbl3, escapeSqlText( _name )) ;

            return Format("%s AND %s AND %s", cat, sch, tbl) ;
        }

        protected internal void sqlQueryOpen (string _query, int _cursor)
        {
            oGisDb.sqlQueryOpen(_query, _cursor);

            // The cached position of the X1 column is reset, because a new result can have a
            // different column order.
            fldX1offset = -1;
        }

        protected internal void sqlQueryGetGeometry( Int64 _uid, DRAROVEL_ShapeType _shapetype, int _cursor)
        {
            int i, j, seq, count, uidCurr ;
            double f3, f4 ;
            Object f1, f2, f3o, f4o, v ;

            f3o =  null ;
            f4o =  null ;

            // currShape is cleared first, so every early return below leaves the cursor without a
            // shape.
            cursorSql[_cursor].currShape = null ;

            bool doDestroy;

            if (isBlob)
            {
                // PostgreSQL always reads the blob as text; other databases follow
                // UseTextParameters.
                bool txt = oGisDb.IsPostgreSql ? true : oGisDb.UseTextParameters ;
                v = oGisDb.sqlQueryGetGeomVAR(getCmdGEOMETRY(), "", _cursor, txt);
                try {
                    // A blob that fails to parse as WKB gives a null shape, and the method then
                    // returns early.
                    cursorSql[_cursor].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB(v, null, null, false, 0, null) ;
                }
                catch (System.Exception) {
                    cursorSql[_cursor].currShape = null;
                }
                doDestroy = cursorSql[_cursor].currShape == null ;
            }
            else
            if (isWkt)
            {
                v = oGisDb.sqlQueryGetField(getCmdGEOMETRYWkt(), _cursor);
                try {
                    cursorSql[_cursor].currShape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKT(VarToString(v), null, null, false, 0, null) ;
                }
                catch (System.Exception) {
                    cursorSql[_cursor].currShape =  null;
                }
                doDestroy = cursorSql[_cursor].currShape == null ;
            }
            else
            {
                // Normalized reading needs a positive points-per-row limit and an X1 column;
                // without either, no shape is built.
                if (valueMaxPPR <= 0)// empty limit
                    return;

                if (fldX1offset < 0)
                    fldX1offset = oGisDb.sqlQueryGetFieldIndex("X1", _cursor);

                if (fldX1offset < 0)// empty limit
                    return;

                // ETYPE 1, 2 and 3 give point, arc and polygon; any other value gives a polygon
                // that is marked for Reset after reading.
                switch ( StrToInt( VarToString ( oGisDb.sqlQueryGetField( "ETYPE", _cursor ) ) ) )
                {
                    case 1 :  cursorSql[_cursor].currShape = new DRAROVEL_ShapePoint( null, null, false, _uid, this,
                            DefaultDimension
                            ) ;
                              break ;
                    case 2 :  cursorSql[_cursor].currShape = new DRAROVEL_ShapeArc( null, null, false, _uid, this,
                            DefaultDimension
                            ) ;
                              break ;
                    case 3 :  cursorSql[_cursor].currShape = new DRAROVEL_ShapePolygon( null, null, false, _uid, this,
                            DefaultDimension
                            ) ;
                              break ;
                }

                doDestroy = cursorSql[_cursor].currShape == null ;
                if ( doDestroy )  // at least polygon for post which lack the 5th field
                    cursorSql[_cursor].currShape = new DRAROVEL_ShapePolygon( null, null, false, _uid, this,
                            DefaultDimension
                            ) ;

                // Field values are copied within the new shape from each field's Name to its
                // NewName, starting at field index 1.
                for( i=1; i<Fields.Count; i++)
                {
                  cursorSql[_cursor].currShape.SetField( FieldInfo(i).NewName , cursorSql[_cursor].currShape.GetFieldEx( FieldInfo(i).Name ) );
                }

                // The shape is locked while points are added and unlocked after the last row of
                // this uid.
                cursorSql[_cursor].currShape.Lock(DRAROVEL_Lock.Internal);

                count = VarToInt32(oGisDb.sqlQueryGetField( sqlQueryNameGEOUID(_cursor), _cursor ));
                uidCurr = count ;

                seq = 0;
                // The step between points is 3 columns for XYZ and XYM, 4 for XYZM, and 2
                // otherwise, and the inner loop reads that many columns for each point.
                switch (this.DefaultDimension)
                {
	                case DRAROVEL_DimensionType.XYZ  : i = 3 ; break;
	                case DRAROVEL_DimensionType.XYM  : i = 3 ; break;
	                case DRAROVEL_DimensionType.XYZM : i = 4 ; break;
                    default                      : i = 2 ; break;
                }

                // Rows are read while the uid stays the same; the first row's ESEQ differs from
                // the starting seq of 0, so it opens the first part, and each later change of ESEQ
                // adds another part.
                while ( !oGisDb.sqlQueryEof( _cursor ) && ( uidCurr == count ) )
                {
                    j  = VarToInt32( oGisDb.sqlQueryGetField( "ESEQ", _cursor ) );
                    if (seq != j)
                    {
                        cursorSql[_cursor].currShape.AddPart();
                    }
                    seq = j;

                    // j runs from 0 to (valueMaxPPR-1)*step; for example, 16 points with step 2
                    // gives column offsets 0 to 30. Reading stops at the first null X or Y.
                    for( j=0; j<=(valueMaxPPR-1)*i; j+=i)
                    {
                        f1 = oGisDb.sqlQueryGetFieldById(fldX1offset + j    , _cursor )  ;
                        f2 = oGisDb.sqlQueryGetFieldById(fldX1offset + j + 1, _cursor )  ;
                        if (i > 2)
                            f3o = oGisDb.sqlQueryGetFieldById(fldX1offset + j + 2, _cursor )  ;
                        if (i > 3)
                            f4o = oGisDb.sqlQueryGetFieldById(fldX1offset + j + 3, _cursor )  ;

                        if ( !VarIsNull( f1 ) && !VarIsNull( f2 ) )
                        {
                            var f1x = VarToDouble( f1 );
                            var f2x = VarToDouble( f2 );
                            if ((i > 2) && !VarIsNull( f3o ))
                                f3 = VarToDouble( f3o ) ;
                            else
                                f3 = 0 ;

                            if ((i > 3) && !VarIsNull( f4o )) {
                                f4 = VarToDouble( f4o ) ;
                            }
                            else
                                f4 = 0 ;

                            if (i == 2)
                                cursorSql[_cursor].currShape.AddPoint( __Global.GisPoint( f1x, f2x ) ) ;
                            else
                            if (i > 2)
                                cursorSql[_cursor].currShape.AddPoint3D( __Global.GisPoint3D( f1x, f2x, f3, f4 ) ) ;
                        }
                        else break ;
                    }

                    // The query is moved past every row of this shape, so it ends on the first row
                    // of the next shape, which is why cursorNext does not move normalized queries
                    // itself.
                    oGisDb.sqlQueryMoveNext(_cursor);
                    if (!oGisDb.sqlQueryEof(_cursor))
                    {
                        uidCurr = VarToInt32( oGisDb.sqlQueryGetField( sqlQueryNameGEOUID(_cursor), _cursor ) ) ;
                    }

                }

                cursorSql[_cursor].currShape.Unlock() ;
            }

            if (cursorSql[_cursor].currShape == null)
                return ;

            // A shape built as the fallback polygon is reset to empty before it is copied.
            if (doDestroy)
                cursorSql[_cursor].currShape.Reset();

            object oldShape ;

            // create optimized versions of shape
            switch(cursorSql[_cursor].currShape.ShapeType)
            {
                // The parsed shape is copied into the cursor's reusable object of the same type
                // and then freed, so currShape always points to a cursor-owned object that the
                // next read overwrites; a type not listed here gives a null shape.
                case DRAROVEL_ShapeType.Point :
                                           cursorSql[_cursor].currPoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this,
                                           DefaultDimension
                                                             );
                                           oldShape = cursorSql[_cursor].currShape ;
                                           FreeObject(ref oldShape) ;
                                           cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                                           break;
                case DRAROVEL_ShapeType.MultiPoint :
                                           cursorSql[_cursor].currMultipoint.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this,
                                           DefaultDimension
                                                             );
                                           oldShape = cursorSql[_cursor].currShape ;
                                           FreeObject(ref oldShape) ;
                                           cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
                                           break;
                case DRAROVEL_ShapeType.Arc :
                                           cursorSql[_cursor].currArc.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this,
                                           DefaultDimension
                                                             );
                                           oldShape = cursorSql[_cursor].currShape ;
                                           FreeObject(ref oldShape) ;
                                           cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                                           break;
                case DRAROVEL_ShapeType.Polygon :
                                           cursorSql[_cursor].currPolygon.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this,
                                           DefaultDimension
                                                             );
                                           oldShape = cursorSql[_cursor].currShape ;
                                           FreeObject(ref oldShape) ;
                                           cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                                           break;
                case DRAROVEL_ShapeType.Complex :
                                           cursorSql[_cursor].currComplex.Recreate( cursorSql[_cursor].currShape, null, false, _uid, this,
                                           DefaultDimension
                                                        );
                                           oldShape = cursorSql[_cursor].currShape ;
                                           FreeObject(ref oldShape) ;
                                           cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
                                           break;

                default:
                                           cursorSql[_cursor].currShape = null ;
                                           break;
            }
        }

        // Read current record of the query into the cursor shape
        protected internal void readShape( int _cursor )
        {
            // The uid comes from the abstract sqlQueryGetGEOUID, and getEdited may swap the shape
            // for its edited in-memory version.
            int uid = VarToInt32( sqlQueryGetGEOUID( _cursor ) ) ;
            sqlQueryGetGeometry( uid, DRAROVEL_ShapeType.Unknown, _cursor ) ;
            cursorSql[_cursor].currShape = getEdited( cursorSql[_cursor].currShape ) ;
        }

		// Write all parameters to database pointed by Id
        protected internal virtual void sqlTablePost (int _id)
        {
            oGisDb.sqlTablePost (_id);
        }


        // Write shape to database
        protected internal void sqlTableSetGeometry (int _id, string _name, DRAROVEL_Shape _shp)
        {
                int i, j, seq, count, etype ;
                DRAROVEL_Point ptg3d ;
                object v ;

                if (isBlob)
                {
                    Byte[]  byteArray  ;
                    Object om = null ;

                    // The shape exports itself as WKB into an object, and the code below uses that
                    // object as a byte array.
                    _shp.ExportToWKB(ref om);

                    v = om;
                    // With text parameters, every byte becomes two hex digits, so bytes 01 0A give
                    // "010A", and the hex string goes through the wrapper command; otherwise the
                    // raw bytes are passed.
                    if (oGisDb.UseTextParameters)
                    {
	                    string _fmt;
        	            if (oGisDb.UseTextParameters)
	                        _fmt = getCmd(96) ;
	                    else
	                        _fmt = getCmd(97) ;

                        var _hv = "";
                        for (i = 0; i <= VarArrayHighBound(v, 1); i++)
                        {
                            byteArray = v as Byte[];

                            string _h = IntToHex( byteArray[i], 2);
                            _hv = _hv + _h;
                        }
                        oGisDb.sqlTableSetGeometry( _id, _name, Format(_fmt, _hv), null ) ;
                    }
                    else
                    {
                       oGisDb.sqlTableSetGeometry( _id, _name, v, null ) ;
                    }
                    v = LorlaRel.RTL.__Global.Unassigned();

                }
                else
                if (isWkt)
                {
                    String wkt = _shp.ExportToWKT();
                    oGisDb.sqlTableSetField(_id, _name, wkt, wkt == null ? 0 : wkt.Length);
                    v = LorlaRel.RTL.__Global.Unassigned();
                }
                else
                {
                    j = 0 ;
                    seq=0 ;
                    // The normalized writer reads the uid already set on the current row of handle
                    // 0 and writes it again on every row it fills.
                    count =  VarToInt32( oGisDb.sqlTableGetField( _id, "GID" ) );

                    // Each part starts at SEQ 1, and points go into slots 1 to 16; slot k -
                    // k/16*16 is k mod 16, with 0 sent to slot 16.
                    for( i=0; i<_shp.GetNumParts(); i++)
                    {
                        seq = 1;
                        for( int k=1; k<=_shp.GetPartSize(i); k++)
                        {
                            j ++;
                            ptg3d = _shp.GetPoint( i, k-1 ) ;

                            oGisDb.sqlTableSetField(_id, "GID", (Object)count, 1 );
                            oGisDb.sqlTableSetField(_id, "ESEQ", (Object)(i+1), 1 );

                            // ETYPE is 1 for point and multipoint, 2 for arc, 3 for polygon and 0
                            // otherwise, which matches the values that sqlQueryGetGeometry reads
                            // back.
                            switch ( _shp.ShapeType )
                            {
                                case DRAROVEL_ShapeType.Point      : etype = 1 ;
                                                                 break;
                                case DRAROVEL_ShapeType.MultiPoint : etype = 1 ;
                                                                 break;
                                case DRAROVEL_ShapeType.Arc        : etype = 2 ;
                                                                 break;
                                case DRAROVEL_ShapeType.Polygon    : etype = 3 ;
                                                                 break;
                                default                        : etype = 0 ;
                                                                 break;
                            }
                            oGisDb.sqlTableSetField(_id, "ETYPE", (Object)etype, 1 );
                            oGisDb.sqlTableSetField(_id, "SEQ", (Object)seq, 1 );

                            if ( k - k / 16 * 16 == 0 )
                            {
                                oGisDb.sqlTableSetField(_id, "X16", (Object)ptg3d.X, 1);
                                oGisDb.sqlTableSetField(_id, "Y16", (Object)ptg3d.Y, 1);
                            }
                            else
                            {
                                oGisDb.sqlTableSetField(_id, "X" + IntToStr(k - k / 16 * 16), (Object)ptg3d.X, 1);
                                oGisDb.sqlTableSetField(_id, "Y" + IntToStr(k - k / 16 * 16), (Object)ptg3d.Y, 1);
                            }

                            // A full row of 16 is posted, and a new row is appended only when
                            // points remain; for example, a 20-point part fills one row with 16
                            // points and continues on a row with SEQ 2 holding 4.
                            if ( k % 16 == 0 )
                            {
                                sqlTablePost(0) ;

                                if ( j < _shp.GetNumPoints() )  // don't append if eof
                                    oGisDb.sqlTableAppend(0, strName);
                                seq++;
                            }
                        }
                        // A part that ends part-way through a row is posted here only when later
                        // parts follow; the final row is posted by the caller, macroShapeUpdate.
                        if ( ( _shp.GetPartSize(i) % 16 != 0 ) && ( j < _shp.GetNumPoints() ) )
                        {
                            sqlTablePost(0) ;
                            oGisDb.sqlTableAppend(0, strName);
                        }
                    }
                }
        }

        #endregion

        #region Abstract
        /// <summary>
        /// Gives the name of the uid column in the current query result, used by the normalized
        /// reader and getFieldInternal.
        /// </summary>
        protected internal abstract string sqlQueryNameGEOUID( int _cursor );

        /// <summary>
        /// Gives the uid value of the current row on a query cursor, used by readShape and
        /// macroFetchRecord.
        /// </summary>
        protected internal abstract Object sqlQueryGetGEOUID( int _cursor );

        /// <summary>
        /// Starts a new row on table handle _id; macroShapeUpdate and macroUidReserve call it only
        /// on their first attempt.
        /// </summary>
        protected internal abstract void sqlTableAppend (int _id, string _table);

        /// <summary>
        /// Opens the row whose _uidCol equals _uidVal for writing on table handle _id.
        /// </summary>
        protected internal abstract void sqlTableOpenWrite(int _id, string _table, string _uidCol, Int64 _uidVal);

        #endregion

        #region Internal

        /// <summary>
        /// Per-cursor read state, stored at the same index as the base cursor state.
        /// </summary>
        public struct T_cursorSql_LayerSqlOgis
        {
            /// <summary>
            /// curInUse decides how far cursorClose can shrink the array.
            /// </summary>
            public bool curInUse ;

            /// <summary>
            /// isFirst makes the first blob or WKT read use the row cursorFirst opened instead of
            /// moving past it.
            /// </summary>
            public bool isFirst ;
            public bool isEof ;

            /// <summary>
            /// GetShape sets disableJoinPrimary for one requery, so rows come ordered by uid.
            /// </summary>
            public bool disableJoinPrimary ;
            /// <summary>
            /// fullSearch means the attribute query was not sent to SQL and every shape is tested
            /// with isInScope.
            /// </summary>
            public bool fullSearch ;

            /// <summary>
            /// currShape usually points to one of the reusable objects below, so callers must not
            /// keep it after the cursor moves.
            /// </summary>
            public DRAROVEL_Shape      currShape ;
            public DRAROVEL_ShapePoint  currPoint ;
            public DRAROVEL_ShapeArc    currArc ;
            public DRAROVEL_ShapePolygon   currPolygon ;
            public DRAROVEL_ShapeMultiPoint currMultipoint ;
            public DRAROVEL_ShapeComplex   currComplex ;
        }

        /// <summary>
        /// The array is indexed by cursor number, grown by cursorOpen and trimmed by cursorClose.
        /// </summary>
        protected internal T_cursorSql_LayerSqlOgis [] cursorSql ;

        /// <summary>
        /// nameColumnGeometry is the uid column named in the master row, and it serves as the join
        /// key between the feature and geometry tables.
        /// </summary>
        protected internal String nameColumnGeometry   ;
        protected internal String nameTableFeatures    ;
        protected internal String nameTableGeometry    ;

        /// <summary>
        /// valueMaxPPR is the points-per-row limit from the master row, used by the normalized
        /// reader.
        /// </summary>
        protected internal int valueMaxPPR  ;
        protected internal int fixGEOUID    ;

        /// <summary>
        /// isBlob and isWkt are set by parseConfigLayerName, and when neither is true the storage
        /// is normalized.
        /// </summary>
        protected internal Boolean isBlob       ;
        protected internal Boolean isWkt        ;
        protected internal Boolean isSRSshort   ;
        /// <summary>
        /// lastUid is the import uid counter; macroUpdateStart resets it to -1.
        /// </summary>
        protected internal Int64   lastUid      ;
        /// <summary>
        /// lastNewUid is the single-user counter behind GetLastUid and GetNewUid.
        /// </summary>
        protected internal Int64   lastNewUid   ;

        /// <summary>
        /// strCatalog, strSchema and strName are parsed from the layer name and identify the master
        /// row.
        /// </summary>
        protected internal string   strCatalog       ;
        protected internal string   strSchema        ;
        protected internal string   strName          ;
        protected internal Int32    SridId           ;

        /// <summary>
        /// fldX1offset is the cached index of X1 in the current result; -1 means it has not been
        /// looked up.
        /// </summary>
        protected internal int      fldX1offset ;

        /// <summary>
        /// canSkipField lets macroShapeUpdate leave unmodified fields out of attribute writes,
        /// though not on PostgreSQL.
        /// </summary>
        protected internal Boolean  canSkipField ;

        /// <summary>
        /// layerstp is the shape type read in setUp, which decides whether the smart-size clause is
        /// added.
        /// </summary>
        protected internal DRAROVEL_ShapeType layerstp ;

        #region macroProc

        /// <summary>
        /// Initialize database connectivity.
        /// </summary>
        protected internal override void macroConnect()
        {
            initializeConnect(true);

            // The PostgreSQL flag is cleared before connecting.
            oGisDb.IsPostgreSql = false;


            // The layer name and Storage parameters are parsed before any command runs, because
            // the master query and getCmdSRSTable depend on them.
            parseConfigLayerName() ;

            try {
            oGisDb.sqlConnect( oGisDb.sqlBaseFolder(this), FSQLParameters ) ;

                try {
                try {
                sqlQueryOpen(
                             Format(getCmd(7),
                                    getCmdSRSTable(),
                                    prepareMasterQuery( strCatalog, strSchema, strName, true )
                                   ),
                             0
                            ) ;

                    if ( !oGisDb.sqlQueryEof( 0 ))
                    {
                        nameColumnGeometry   = VarToString( oGisDb.sqlQueryGetField(getCmd(72), 0 ) );

                        // Once the uid column is known, the command list is rebuilt with <#GID#>
                        // set to that column, and the temporary parameter is then removed again.
                        if ( !IsStringEmpty( nameColumnGeometry ) )
                        {
                            FSQLParameters.set_Values("<#GID#>", nameColumnGeometry );
                            prepareCommandList() ;
                            FSQLParameters.Delete( FSQLParameters.IndexOfName("<#GID#>" ) );
                        }
                        nameTableGeometry    = VarToString( oGisDb.sqlQueryGetField(getCmd(73), 0 ) );
                        nameTableFeatures    = VarToString( oGisDb.sqlQueryGetField(getCmd(74), 0 ) );
                    }



                }
                finally {
                    oGisDb.sqlQueryClose(0) ;
                }
                }
                catch (System.Exception) {}
            }
            catch (System.Exception ex)
            {
                // A failure to connect is rethrown as a layer SQL error, naming the table when
                // there is no path and the path through GetSafeSQLPath otherwise.
                if (IsStringEmpty(Path))
                    throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                            Format("%s; %s",
                            Table , ex.Message ), 0 ) ;
                else
                    throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERSQLERROR ),
                            Format("%s; %s",
                            GetSafeSQLPath( Path ), ex.Message ), 0 ) ;
            }
        }

        /// <summary>
        /// Close database connection.
        /// </summary>
        protected internal override void macroDisconnect()
        {
            int i = 1;

            // Query cursors 0 and 1 and both table handles are closed before disconnecting.
            for ( i = 0; i <= 1; i++ )
            {
                oGisDb.sqlQueryClose( i ) ;
            }

            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;

            oGisDb.sqlDisconnect() ;

        }


        /// <summary>
        /// Initialize update procedure.
        /// </summary>
        protected internal override void macroUpdateStart()
        {
            // lastUid is reset so that the next import asks macroUidNew for its first uid.
            lastUid = -1;
            oGisDb.sqlTransactGlobalUpdateStart();
        }

        /// <summary>
        /// Finalize update procedure.
        /// </summary>
        protected internal override void macroUpdateEnd()
        {
            // Both table handles are closed before the global commit.
            oGisDb.sqlTableClose(0) ;
            oGisDb.sqlTableClose(1) ;

            oGisDb.sqlTransactGlobalUpdateCommit();
        }


        /// <summary>
        /// Create master table (if implemented).
        /// </summary>
        protected internal virtual void macroMasterCreate()
        {
            if (IsReadOnly) return ;

            oGisDb.sqlTransactRestructStart();
            try {
            // CREATE GEOMETRY_COLUMNS
            try {
                // Failures to create the master table or its unique index are ignored.
                oGisDb.sqlExec( getCmd(0) ) ;
            }
            catch ( System.Exception )  {
            }
            try {
                oGisDb.sqlExec( getCmd(92) ) ;
            }
            catch ( System.Exception )  {
            }
            }
            finally {
                oGisDb.sqlTransactRestructCommit();
            }

            try {
            // CREATE SPATIAL_REF_SYS
            try {
                oGisDb.sqlExec( Format( getCmd(1), getCmdSRSTable() ) ) ;
            }
            catch ( System.Exception ) {
            }
            }
            finally {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        /// Type is written as Point 1, MultiPoint 7, Arc 9, Polygon 11 and 0 otherwise; dimension
        /// as XY 2, XYZ and XYM 3, XYZM 4 and 2 otherwise.
        /// </summary>
        protected internal override void macroMasterUpdate(DRAROVEL_Extent _extent,
                                      DRAROVEL_ShapeType         _type,
                                      string        _name     ,
                                      DRAROVEL_DimensionType _dim)
        {
           int    type ;

           if (IsReadOnly)
              return ;

            // Open queries and table handles are closed before the UPDATE statement runs.
            oGisDb.sqlQueryClose( 0 ) ;

            oGisDb.sqlTableClose( 0 ) ;
            oGisDb.sqlTableClose( 1 ) ;
            switch( _type )
             {
                case DRAROVEL_ShapeType.Point : type = 1  ;
                                            break;
                case DRAROVEL_ShapeType.MultiPoint : type = 7  ;
                                                 break;
                case DRAROVEL_ShapeType.Arc   : type = 9  ;
                                            break;
                case DRAROVEL_ShapeType.Polygon : type = 11;
                                            break;
                default                 : type = 0  ;
                                            break;
             }

           int tps ;
           switch ( _dim )
           {
               case DRAROVEL_DimensionType.XY   : tps = 2 ;
                   break ;
               case DRAROVEL_DimensionType.XYZ  : tps = 3 ;
                   break ;
               case DRAROVEL_DimensionType.XYM  : tps = 3 ;
                   break ;
               case DRAROVEL_DimensionType.XYZM : tps = 4 ;
                   break ;
               default                      : tps = 2 ;
                   break ;
           }



             oGisDb.sqlExec(Format(getCmd(31), type, tps, prepareMasterQuery(strCatalog, strSchema, strName, false)));
        }

        /// <summary>
        /// Create geometry and feature tables.
        /// </summary>
        /// <param name="_extent">
        /// initial extent
        /// </param>
        /// <param name="_type">
        /// type of shapes
        /// </param>
        /// <param name="_dim">
        /// dimension of shapes
        /// </param>
        protected internal virtual void macroTableCreate(  DRAROVEL_Extent _extent,
                                          DRAROVEL_ShapeType         _type,
                                          DRAROVEL_DimensionType      _dim
                                         )
        {
            int type ;
            Int16 storage ;
            int ndims ;
            int maxPPR ;

            if (IsReadOnly)
               return ;

            oGisDb.sqlTransactRestructStart();
               try {
            // Blob and WKT tables are stored as type 1 and 2, with no points-per-row limit, and
            // get the uid index plus the box indexes; a failure of the uid index is ignored.
            if (isBlob || isWkt)
            {
                storage = 1 ;
                if (isBlob)
                {
                    oGisDb.sqlExec( Format(getCmd(2), getTableWithSchema(strName)) ) ;
                }
                else
                if (isWkt)
                {
                    oGisDb.sqlExec( Format(getCmd(3), getTableWithSchema(strName)) ) ;
                    storage = 2 ;
                }

                try {
                    oGisDb.sqlExec( Format( getCmd(85), strName, getTableWithSchema(strName) ) ) ;
                }
                catch ( System.Exception ) {
                }
                oGisDb.sqlExec( Format(getCmd(86), strName, getTableWithSchema(strName) ) ) ;
                oGisDb.sqlExec( Format(getCmd(87), strName, getTableWithSchema(strName) ) ) ;
                oGisDb.sqlExec( Format(getCmd(88), strName, getTableWithSchema(strName) ) ) ;
                oGisDb.sqlExec( Format(getCmd(89), strName, getTableWithSchema(strName) ) ) ;
                oGisDb.sqlExec( Format(getCmd(90), strName, getTableWithSchema(strName) ) ) ;

                maxPPR = 0 ;
            }
            else
            {
                // Normalized tables are stored as type 0 with 16 points per row, which matches the
                // 16 X/Y pairs in command 4.
                oGisDb.sqlExec( Format(getCmd(4), getTableWithSchema(strName)) ) ;
                oGisDb.sqlExec( Format(getCmd(91), strName, getTableWithSchema(strName) ) ) ;
                storage= 0;
                maxPPR = 16 ;
            }

            // The feature table is the layer name plus the suffix from command 83, together with
            // its own uid index.
            oGisDb.sqlExec( Format(getCmd(5), getTableWithSchema(strName) + getCmd(83)) ) ;

            try {
                oGisDb.sqlExec( Format( getCmd(85), strName + getCmd(83), getTableWithSchema(strName) + getCmd(83)) ) ;
            }
            catch ( System.Exception ) {
            }


            try {
                switch ( _type )
                {
                    case DRAROVEL_ShapeType.Point: type  = 1 ;
                        break;
                    case DRAROVEL_ShapeType.MultiPoint: type  = 7 ;
                        break;
                    case DRAROVEL_ShapeType.Arc: type  = 9 ;
                        break;
                    case DRAROVEL_ShapeType.Polygon: type  = 11 ;
                        break;
                    default: type  = 0 ;
                        break;
                }


                // The dimension is written as 2, 3 or 4; XYM and every other value count as 2
                // here.
                switch ( _dim )
                {
                    case DRAROVEL_DimensionType.XY   : ndims = 2 ;
                        break ;
                    case DRAROVEL_DimensionType.XYZ  : ndims = 3 ;
                        break ;
                    case DRAROVEL_DimensionType.XYZM : ndims = 4 ;
                        break ;
                    default                      : ndims = 2 ;
                        break ;
                }



                // An existing spatial reference row whose AUTH_SRID equals the layer's EPSG code
                // is reused.
                sqlQueryOpen(  Format (getCmd(20), getCmdSRSTable(), "AUTH_SRID=" + IntToStr( CS.EPSG) ), 0 ) ;

                if ( !oGisDb.sqlQueryEof (0) )
                {
                     SridId = VarToInt32( oGisDb.sqlQueryGetField ( "SRID", 0) ) ;
                     oGisDb.sqlQueryClose( 0 );
                }
                else
                {
                    oGisDb.sqlQueryClose(0) ;
                    // Otherwise a new SRID one above the largest is inserted; if the largest
                    // cannot be read, SRID 1 is used.
                    sqlQueryOpen( Format (getCmd(28), getCmdSRSTable() ), 0) ;
                    try {
                    try {
                            SridId =  VarToInt32( oGisDb.sqlQueryGetField ( "MAX_SRID", 0) ) ;
                        }
                        catch (System.Exception) {
                            SridId = 0 ;
                        }
                        SridId ++ ;
                    }
                    finally {
                        oGisDb.sqlQueryClose( 0 );
                    }

                     oGisDb.sqlExec( Format(getCmd(37), getCmdSRSTable(), SridId, "EPSG", CS.EPSG, escapeSqlText( CS.FullWKT )) ) ;
                }

                 // The master row records the feature table, the uid column, the geometry table,
                 // the storage type, the shape type, the dimension, the points per row and the
                 // SRID.
                 oGisDb.sqlExec( Format(getCmd(36), escapeSqlText( strCatalog ), escapeSqlText( strSchema ), escapeSqlText( strName + getCmd(83) ), getCmd(77),
                          escapeSqlText( strCatalog ), escapeSqlText( strSchema ), escapeSqlText( strName ), storage, type, ndims, maxPPR, SridId ) ) ;
            }
            catch (System.Exception) {
                // If any step of the registration fails, an update of the existing master row's
                // type and dimension is tried instead.
                macroMasterUpdate(_extent, _type, "", DefaultDimension);
            }
               }
               finally {
                   oGisDb.sqlTransactRestructCommit();
               }
        }

        /// <summary>
        /// Prepare fields from memory extension.
        /// </summary>
        protected internal override void macroTableAlter(DRAROVEL_LayerVector _layer)
        {
           DRAROVEL_FieldInfo fli;
           string newName ;
           int i ;
           int nmlen ;
           int tlen ;

           if (IsReadOnly) return ;

           try {
              // The name length defaults to 16 and the varchar limit to 1999 when the dialect
              // values are missing or not integers.
              tlen = StrToInt( getCmd( 60 ) ) ;
           }
           catch (System.Exception) { tlen = 16 ; }

           int fw ;
           try {
               if ( !IsStringEmpty( getCmd( 61 ) ) )
                   fw = StrToInt( getCmd( 61 ) ) ;
               else
                   fw = 1999 ;
           }
           catch (System.Exception) { fw = 1999 ;}

           oGisDb.sqlQueryClose(0) ;

           oGisDb.sqlTableClose(0);
           // Export names are prepared to fit the length limit before any column is added.
           _layer.PrepareExportFieldNames(tlen, this != _layer, false);

            oGisDb.sqlTransactRestructStart();
            try {
                for (i = 0; i <= _layer.Fields.Count-1; i++)
                {
                   fli = _layer.FieldInfo(i);
                   newName = fli.ExportName ;
                   nmlen = Min(( newName == null ? 0 : newName.Length ) + 2, tlen) ;

                   // Temporary fields are skipped, deleted ones are dropped with errors ignored,
                   // and unsaved fields, or every field of another layer, are added as new
                   // columns.
                   if (fli.Temporary)
                       continue;

                   if (fli.Deleted )
                   {
                      try {
                        oGisDb.sqlExec(Format(getCmd(48), TableFeatures, newName));
                      }
                      catch (System.Exception) {}
                   }
                   else
                   if (!fli.Saved || (this != _layer))
                   {

                       // field is recognised as uid not by the name GID, but by columnGeometryname
                       if (fli.IsUID && ( CompareText(newName, nameColumnGeometry) == 0 ))
                       {
                         fli.Saved      = false ;
                         fli.ExportName = newName ;
                         fli.Name       = fli.ExportName;
                         fli.Width      = fli.NewWidth ;
                         fli.Decimal    = fli.NewDecimal ;
                       }
                       else
                       {
                       // A failed ADD is retried with a new name: the name is shortened to nmlen-2
                       // characters and the attempt number j is appended as two hex digits, for
                       // example 0A for j = 10. After attempt 255 fails, the error is rethrown.
                       for (int j = 0; j <= 255; j++)
                       {
                          try {
                             switch ( fli.FieldType )
                             {
                                case DRAROVEL_FieldType.String:
                                      if (fli.NewWidth <= fw)
                                          oGisDb.sqlExec(Format(getCmd(49), TableFeatures, safeName(newName), fli.NewWidth));
                                      else
                                          oGisDb.sqlExec(Format(getCmd(50), TableFeatures, safeName(newName)));
                                      break;

                                case DRAROVEL_FieldType.Date:
                                      oGisDb.sqlExec(Format(getCmd(52), TableFeatures, safeName(newName)));
                                      break;

                                case DRAROVEL_FieldType.Boolean:
                                      oGisDb.sqlExec(Format(getCmd(53), TableFeatures, safeName(newName)));
                                      break;

                                case DRAROVEL_FieldType.Number:
                                      if (fli.NewDecimal == 0)
                                      {
                                          if (fli.Width <= 9)
                                              oGisDb.sqlExec(Format(getCmd(54), TableFeatures, safeName(newName)));
                                          else
                                              oGisDb.sqlExec(Format(getCmd(55), TableFeatures, safeName(newName)));
                                      }
                                      else
                                          oGisDb.sqlExec(Format(getCmd(56), TableFeatures, safeName(newName)));
                                      break;

                                case DRAROVEL_FieldType.Float:
                                      oGisDb.sqlExec(Format(getCmd(56), TableFeatures, safeName(newName)));
                                      break;

                                default:
                                   throw new EGIS_Exception(_rsrc(GIS_RS_ERR_WRONGFIELD), "", 0);
                             }
                             break;
                          }
                          catch (System.Exception) {
                             newName = Format("%s%.2x", Copy(newName, 0, nmlen-2), j);
                             if (j == 255)
                                throw;
                          }
                       }

                       // Once a column has been added, the field is marked saved and its name and
                       // sizes are updated to the values that were used.
                       fli.Saved       = true        ;
                       fli.ExportName  = newName ;
                       fli.Name        = fli.ExportName;
                       fli.Width       = fli.NewWidth ;
                       fli.Decimal     = fli.NewDecimal ;
                       }
                   }

                   // field is mapped no need to readd it to table
                   else {

                       // For a field that is already saved, the pending rename is discarded, and a
                       // new width is applied only to strings not created at width 1999; if that
                       // fails, NewWidth reverts.
                       if (fli.NewName != fli.Name) {
                            fli.NewName = fli.Name;
                            fli.ExportName = fli.Name;
                       }

                       if ( (fli.FieldType == DRAROVEL_FieldType.String) &&
                            (fli.Width != 1999) &&
                            (fli.NewWidth != fli.Width))
                       {
                          try {
                                oGisDb.sqlExec(Format(getCmd(51), TableFeatures, safeName(newName), fli.NewWidth));
                          }
                          catch (System.Exception)
                          {
                              fli.NewWidth  = fli.Width ;
                          }
                       }
                   }


                }
            }
            finally {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        protected internal override void macroTableDrop()
        {
            // delete the tables
            if (IsReadOnly) return ;

            oGisDb.sqlTransactRestructStart();
            try {

            try {
                // The table names are read again from the master row, so the drops hit the
                // registered tables even when they differ from the cached names.
                sqlQueryOpen(
                             Format(getCmd(7),
                                    getCmdSRSTable(),
                                    prepareMasterQuery( strCatalog, strSchema, strName, true )
                                   ),
                             0
                            ) ;
                 try {
                     if (!oGisDb.sqlQueryEof( 0 )) {
                         nameTableGeometry    = VarToString( oGisDb.sqlQueryGetField(getCmd(73), 0 ) );
                         nameTableFeatures    = VarToString( oGisDb.sqlQueryGetField(getCmd(74), 0 ) );
                     }
                 }
                 finally {
                    oGisDb.sqlQueryClose(0) ;
                }
            }
            catch (System.Exception) {
                nameTableGeometry = "" ;
            }


            // Each drop and the removal of the master row run separately, with errors ignored, so
            // one missing table does not stop the rest.
            try {
                if (!IsStringEmpty(nameTableGeometry))
                    oGisDb.sqlExec(Format(getCmd(6), TableGeometry));
            }
            catch (System.Exception) {

            }
            try {
                if (!IsStringEmpty(nameTableFeatures ))
                    oGisDb.sqlExec(Format(getCmd(6), TableFeatures));
            }
            catch (System.Exception) {

            }

            try {
                oGisDb.sqlExec( Format( getCmd(30), prepareMasterQuery( strCatalog, strSchema, strName, false ) ) ) ;
            }
            catch (System.Exception) {

            }
            }
            finally {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        protected internal virtual void macroTableSetField( int _id, string _name, Object _val, Boolean _force )
        {
            if (IsReadOnly) return ;

            int i = FindField(_name);

            try {
                // A known, non-FileFormat field is written under its export name and width; forced
                // writes and unknown names use the given name with width 1.
                if ( !_force && (i >= 0) && !FieldInfo(i).FileFormat)
                {
                    oGisDb.sqlTableSetField(  _id, FieldInfo(i).ExportName, _val, FieldInfo(i).NewWidth );
                }
                else
                {
                    oGisDb.sqlTableSetField(  _id, _name, _val, 1 );
                }
            }
            catch (System.Exception) { throw; }
        }

        /// <summary>
        /// Macro to create query structure.
        /// </summary>
        /// <param name="_uidname">
        /// uid column name
        /// </param>
        /// <param name="_name">
        /// name of new field or empty if field is a property
        /// </param>
        /// <param name="_type">
        /// type of field defined DRAROVEL_DRAROVEL_FieldType, FIELD_PROPERTY_UID, FIELD_PROPERTY_SHAPE_TYPE,
        /// FIELD_PROPERTY_XMIN, FIELD_PROPERTY_YMIN
        /// </param>
        /// <param name="_width">
        /// field with or 1 for properties
        /// </param>
        /// <param name="_decimal">
        /// decimal number if type==FIELD_TYPE_NUMBER or 0 for properties
        /// </param>
        /// <param name="_saved">
        /// true if exists as field; false if need to be created;
        /// </param>
        /// <param name="_binary">
        /// true if field contains binary data
        /// </param>
        protected internal void macroAddField(  String _uidname, String _name, DRAROVEL_FieldType _type, Int32 _width, Int32 _decimal)
        {
               // The shorter overloads default to saved = true and binary = 0.
               macroAddField(  _uidname,  _name,  _type,_width,  _decimal, true, 0);
        }
        protected internal void macroAddField(  String _uidname, String _name, DRAROVEL_FieldType _type, Int32 _width, Int32 _decimal, Boolean    _saved)
        {
               macroAddField(  _uidname,  _name,  _type,_width,  _decimal,_saved, 0);
        }
        protected internal void macroAddField(  String _uidname, String _name, DRAROVEL_FieldType _type, Int32 _width, Int32 _decimal, Boolean    _saved, int _binary)
        {
            AddFieldInternal(  _name,  _type,_width,  _decimal, _saved, _binary );

            // A field named like the uid column becomes a hidden, read-only uid field, and
            // prepareUpdateCommandEx skips it because it is flagged FileFormat.
            if ( ( CompareText( _name, _uidname) == 0 ) && ( Fields.Count > 0 ) )
            {
                DRAROVEL_FieldInfo fli = FieldInfo(Fields.Count-1);
                fli.FileFormat = true ;
                fli.ReadOnly   = true ;
                fli.Hidden     = true ;
                fli.IsUID      = true ;
            }
        }

        /// <summary>
        /// Query structure.
        /// </summary>
        protected internal virtual void macroQueryStructure()
        {
            Fields.Clear() ;
            // The "1=0" filter returns no rows, only the column structure; sqlQueryStructure then
            // adds each column through macroAddField.
            sqlQueryOpen( Format(getCmd(20),
                                   TableFeatures,
                                   "1=0"
                          ), 0 ) ;

            try {
                oGisDb.sqlQueryStructure(TableFeatures, nameColumnGeometry, macroAddField);
            }
            finally {
                oGisDb.sqlQueryClose(0) ;
            }

            ReadFieldRules( ) ;

        }

        /// <summary>
        /// Delete shape from geometry and feature tables.
        /// </summary>
        /// <param name="_uid">
        /// uid of the shape to be deleted
        /// </param>
        protected internal virtual void macroShapeDelete(Int64 _uid)
        {

            if (IsReadOnly) return ;

            // Rows are deleted from both tables independently, and failures are ignored.
            try { oGisDb.sqlExec(Format(getCmd(29), TableGeometry, nameColumnGeometry, _uid)); }
            catch (System.Exception) {}

            try { oGisDb.sqlExec(Format(getCmd(29), TableFeatures, nameColumnGeometry, _uid)); }
            catch (System.Exception) {}
        }

        /// <summary>
        /// Update shape.
        /// </summary>
        /// <param name="_shp">
        /// shape to be written; after shape is updated the same
        /// object will have new GIS_UID that will be in sync with
        /// the database engine
        /// </param>
        /// <param name="_import">
        /// true if import procedure (file dteermines uid)
        /// </param>
        protected internal override void macroShapeUpdate(DRAROVEL_Shape _shp, Boolean _import)
        {
            int i              ;
            DRAROVEL_FieldInfo fld ;
            Int64  uid          ;
            string val_s       ;
            object val         ;
            bool repeat ;
            bool guaranted = false ;
            int repeatCounter = 9;

            if (IsReadOnly) return ;

            // The geometry write runs in one update transaction, which is committed in finally
            // whether it succeeds or fails.
            oGisDb.sqlTransactUpdateStart();
            try {
            uid = -1;
            while (repeatCounter > 0) {
               try {
                   repeat = false;
                   // An import assigns uids in sequence: the first one comes from macroUidNew
                   // (largest GID + 1), and each later one adds 1; for example, a table whose
                   // largest uid is 41 gets 42, 43 and so on.
                   if (_import)
                   {
                       uid = lastUid ;

                        if ( uid < 0 )
                            uid = macroUidNew(ref guaranted) ;
                        else
                            uid ++ ;

                        if (!guaranted)
                            lastUid = uid ;

                        // A new geometry row is appended only on the first attempt; retries reuse
                        // the row.
                        if (repeatCounter == 9)
                            sqlTableAppend(0, TableGeometry);

                        if ( IsStringEmpty( nameColumnGeometry ) )
                            macroTableSetField(0, getCmd( 77 ), uid, true) ;
                        else
                            macroTableSetField(0, nameColumnGeometry, uid, true) ;
                   }
                   else
                   {
                        uid = _shp.Uid ;
                        // In single-user mode a new shape keeps its own uid and gets a new row.
                        // Otherwise the existing row is opened, unless the geometry is unchanged
                        // and the shape is not new, in which case repeat is set and the geometry
                        // write is skipped.
                        if (MultiUserMode == DRAROVEL_MultiUser.SingleUser && _shp.IsNewShape)
                        {
                            sqlTableAppend(0, TableGeometry);
                            if ( IsStringEmpty( nameColumnGeometry ) )
                                macroTableSetField(0, getCmd( 77 ), uid, true);
                            else
                                macroTableSetField(0, nameColumnGeometry, uid, true);
                        }
                        else
                        {
                            repeat = !_shp.GeometryChanged && !_shp.IsNewShape ;
                            if (!repeat) sqlTableOpenWrite(0, TableGeometry, nameColumnGeometry, uid);
                        }
                    }

                   if (isBlob || isWkt)
                   {
                        if (!repeat)
                        {
                            macroTableSetField(0, getCmd( 66 ), _shp.Extent.XMin, true);
                            macroTableSetField(0, getCmd( 67 ), _shp.Extent.XMax, true);
                            macroTableSetField(0, getCmd( 68 ), _shp.Extent.YMin, true);
                            macroTableSetField(0, getCmd( 69 ), _shp.Extent.YMax, true);

                            if (isBlob)
                                sqlTableSetGeometry(0, getCmdGEOMETRY(), _shp);
                            else
                                sqlTableSetGeometry(0, getCmdGEOMETRYWkt(), _shp);
                        }
                   }
                   else if (!repeat)
                       sqlTableSetGeometry(0, "", _shp);

                   if (!repeat)sqlTablePost(0) ;
                   repeatCounter = 0;
               }
               catch (System.Exception) {
                    // On failure, up to 9 attempts are made in all: each waits a random delay from
                    // GetRandom(100) and refreshes lastUid before trying again. After the last
                    // attempt the error is rethrown, and when macroUidNew reported a guaranteed
                    // uid the loop simply stops.
                    if (!guaranted) {
                        repeatCounter--;
                        if (repeatCounter <= 0)
                            throw;
                        LorlaRel.RTL.__Global.Sleep(LorlaRel.RTL.__Global.GetRandom(100));
                        lastUid = GetLastUid() ;
                    }
                    else
                        break;
               }
            }
            }
            finally {
                oGisDb.sqlTransactUpdateCommit();
            }

            // write to view so that all information are in orginal format
            Boolean skipfld ;
            // Attributes are written only when the view is the feature table itself.
            if ( !(ViewFeatures != TableFeatures) )
            {
                // For a new shape, unmodified fields can be skipped when canSkipField is set and
                // the database is not PostgreSQL.
                skipfld = canSkipField && !oGisDb.IsPostgreSql && _shp.IsNewShape;

                if (!_import && !_shp.IsNewShape)
                {
                    // An existing shape with no field change needs no attribute write, and the
                    // method returns here.
                    if (!_shp.FieldChanged) return ;

                    skipfld = canSkipField && !oGisDb.IsPostgreSql;
                    sqlTableOpenWrite(1, TableFeatures, nameColumnGeometry, uid);
                }
                else
                {
                    sqlTableAppend(1, TableFeatures);
                    if ( IsStringEmpty( nameColumnGeometry ) )
                        macroTableSetField(1, getCmd( 77 ), uid, true) ;
                    else
                        macroTableSetField(1, nameColumnGeometry, uid, true) ;
                }

                for (i = 0; i <= Fields.Count-1; i++)
                {
                   fld = FieldInfo(i);

                   if ( (fld.Flags & DRAROVEL_FieldInfoFlags.Saved) == 0 )
                     continue ;

                   if (skipfld)
                   {
                       // When the shape's own layer has the same field at index i, the modified
                       // flag is checked by index; otherwise it is checked by name.
                       if (_shp.Layer.FieldInfo(i).NewName == fld.NewName)
                       {
                           if( !_shp.IsFieldModifiedEx(i))
                               continue ;
                       }
                       else
                       {
                           if( !_shp.IsFieldModified(fld.NewName) )
                               continue ;
                       }
                   }

                   // The uid field takes its value from the shape's uid column, and every other
                   // field from its NewName.
                   if (fld.IsUID)
                       val = _shp.GetFieldEx(nameColumnGeometry) ;
                   else
                       val = _shp.GetFieldEx(fld.NewName) ;

                   switch( fld.FieldType )
                   {
                      case DRAROVEL_FieldType.String:
                         if (VarIsNull(val))
                             macroTableSetField(1, fld.NewName, val, false);
                         else
                         {
                            val_s = VarToString( val ) ;
                              macroTableSetField(1, fld.NewName, val_s, false);
                         }
                         break;

                      case DRAROVEL_FieldType.Date:
                         macroTableSetField(1, fld.NewName, val, false);
                         break;

                      case DRAROVEL_FieldType.Boolean:
                         macroTableSetField(1, fld.NewName, val, false);
                         break;

                      case DRAROVEL_FieldType.Number:
                         macroTableSetField(1, fld.NewName, val, false);
                         break;

                      case DRAROVEL_FieldType.Float:
                         macroTableSetField(1, fld.NewName, val, false);
                         break;

                      default:
                         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFIELD ), "", 0 );
                   }

             }
             // The attribute row is posted once, after all its fields have been set.
             sqlTablePost(1);

          }


        }

        /// <summary>
        /// Get last uid in geometry table.
        /// </summary>
        /// <returns>
        /// last uid in GEOMETRY table
        /// </returns>
        protected internal virtual Int64 macroUidLast()
        {
            Object val ;

            sqlQueryOpen(
                         Format(getCmd(12),
                                TableGeometry
                               ),
                         0);
            try {
              try {
              // A null maximum, as from an empty table, or a failed read gives 0, so the first new
              // uid is 1.
              val = oGisDb.sqlQueryGetField(getCmd(13), 0);
              if ( VarIsNull(val) ) return 0 ;
              return VarToInt64(val);
              }
              catch (System.Exception) {
                return 0;
              }
            }
            finally {
              oGisDb.sqlQueryClose(0);
            }
        }

        protected internal virtual Int64 macroUidReserve()
        {
            Int32 repeatCounter = 9;
            Int64 uid           ;
            bool guaranted ;

            Int64 result = -1 ;

            // A read-only layer reserves nothing and returns -1.
            if (IsReadOnly)
               return result   ;

            guaranted = false;

            macroUpdateStart();
            try {
         uid = -1 ;
         while (repeatCounter > 0) {
            try {
                   if (uid < 0)
                       uid = macroUidNew(ref guaranted) ;
                   else
                       uid ++ ;

                   if (repeatCounter == 9)
                       sqlTableAppend(0, TableGeometry);

                   // The placeholder row carries only the uid, together with a no-world box for
                   // blob and WKT storage or zero part, type and sequence values for normalized
                   // storage.
                   macroTableSetField(0, getCmd( 77 ), uid, true) ;
                   if (isBlob || isWkt)
                   {
                       macroTableSetField(0, getCmd( 66 ), __Global.GisNoWorld().XMin, true);
                       macroTableSetField(0, getCmd( 67 ), __Global.GisNoWorld().XMax, true);
                       macroTableSetField(0, getCmd( 68 ), __Global.GisNoWorld().YMin, true);
                       macroTableSetField(0, getCmd( 69 ), __Global.GisNoWorld().YMax, true);
                   }
                   else
                   {
                       macroTableSetField(0, getCmd( 93 ), 0, true) ;
                       macroTableSetField(0, getCmd( 94 ), 0, true) ;
                       macroTableSetField(0, getCmd( 95 ), 0, true) ;
                   }

                   sqlTablePost(0) ;
                   repeatCounter = 0;
            }
            catch (System.Exception) {
               // Retries follow macroShapeUpdate: up to 9 attempts with a random delay, restarting
               // from the refreshed last uid + 1.
               if (!guaranted) {
                   repeatCounter--;
                   if (repeatCounter <= 0)
                       throw;

                   LorlaRel.RTL.__Global.Sleep(LorlaRel.RTL.__Global.GetRandom(100));
                   lastUid = GetLastUid() ;
                   uid     = lastUid ;
               }
               else
                   break;
            }

         }
         result = uid;
            }
            finally {
                macroUpdateEnd();
            }

            return result ;

        }

        protected internal virtual Int64 macroUidNew(ref Boolean _guaranted)
        {
             Int64 uid ;

             _guaranted = false ;

             // The next uid is the largest stored uid + 1, and it is never reported as guaranteed.
             uid = macroUidLast() + 1 ;

             return uid ;
        }

        protected internal virtual Boolean macroFetchRecord (Int64 _uid, Int32 _cursor)
        {
            Boolean result = true;

            // If the query is already on the requested uid, nothing is reopened; for normalized
            // storage a cached current shape with that uid also counts.
            if (!oGisDb.sqlQueryEof(_cursor) &&
                 (VarToInt32( sqlQueryGetGEOUID(_cursor) ) == _uid) )
               result = false;

            if (!isBlob && !isWkt)
            {
               if ((cursorSql[_cursor].currShape != null) &&
                  (cursorSql[_cursor].currShape.Uid == _uid))
                  result = false;
            }


            // Otherwise the cursor's query is reopened with command 21 for that single uid, and
            // true is returned.
            if (result)
            {
               oGisDb.sqlQueryClose(_cursor) ;
               sqlQueryOpen (Format(getCmd( 21 ),
                                          ViewFeatures,
                                          TableGeometry,
                                          nameColumnGeometry,
                                          _uid,
                                          nameColumnGeometry,
                                          nameColumnGeometry
                                ), _cursor) ;
            }

            return result ;
        }

        protected internal void parseConfigLayerName()
        {
            // Any Storage value other than OpenGisNormalized, OpenGisNormalized2 or OpenGisWkt
            // means blob storage, for example OpenGisBlob; the values ending in 2 select the short
            // SRS table name.
            if (!IsStringEmpty(FSQLParameters.get_Values("Storage")))
            {
                isBlob  = (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisNormalized")  != 0) &&
                          (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisNormalized2") != 0) &&
                          (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisWkt") != 0) ;
                isWkt =   (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisWkt") == 0);
                isSRSshort =  (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisBlob2") == 0) ||
                              (CompareText(FSQLParameters.get_Values("Storage"), "OpenGisNormalized2") == 0) ;
            }
            else
            {
                // Without Storage, blob storage is on only when the OpenGIS parameter is exactly
                // "1"; isWkt is not changed in this branch.
                isBlob       = (FSQLParameters.get_Values("OpenGIS") == new string('1', 1));
                isSRSshort   =  false;
            }

            DRAROVEL_Tokenizer lst = new DRAROVEL_Tokenizer() ;
            try
            {
                // The table name is split on ';' into name, schema and catalog; for example,
                // "roads;public" gives name roads, schema public and an empty catalog. More than
                // three parts leave the previous values in place.
                lst.ExecuteEx(Table, ';', ' ');
                if (lst.Result.Count == 0 || IsStringEmpty(lst.Result[0]))
                {
                     throw new  EGIS_Exception( _rsrc( GIS_RS_ERR_BADPARAM ), "Layer", 0 );
                }

                switch(lst.Result.Count)
                {
                    case 1 :
                             strName      = lst.Result[0]   ;
                             strSchema    = "";
                             strCatalog   = "";
                             break;
                    case 2 :
                             strName      = lst.Result[0] ;
                             strSchema    = lst.Result[1] ;
                             strCatalog   = ""            ;
                             break;
                    case 3 :
                             strName      = lst.Result[0] ;
                             strSchema    = lst.Result[1] ;
                             strCatalog   = lst.Result[2] ;
                             break;
                }
            }
            finally
            {
                object objLst = lst ;
                FreeObject( ref objLst ) ;
                lst = objLst as DRAROVEL_Tokenizer ;
            }
        }
        
        /// <summary>
        /// The base hook does nothing; Build calls it so that the temporary layer can share this
        /// layer's connection.
        /// </summary>
        protected internal virtual void macroSetSharedConnection(DRAROVEL_LayerVector _ll)
        {}

        /// <summary>
        /// Returns value of field by name.
        /// </summary>
        /// <param name="_name">
        /// field name
        /// </param>
        /// <param name="_uid">
        /// uid of shape
        /// </param>
        /// <param name="_cursor">
        /// associate cursor ID
        /// </param>
        /// <returns>
        /// Value of the field
        /// </returns>
        protected internal override object getFieldInternal(Int64 _uid,
                             String _name, Int32 _cursor)
        {
            lockThread();
            try{
            // A negative uid has no record and returns Unassigned.
            if (_uid < 0)
            {
                return Unassigned() ;
            }

            macroFetchRecord(_uid, _cursor);

            if (!oGisDb.sqlQueryEof(_cursor))
            {
                try {
                    // The uid field name is mapped to the query's own uid column, and every other
                    // name is read as it is; a read failure or an empty result gives Unassigned.
                    if ( _name == getCmdGEOUID(0) )
                        return oGisDb.sqlQueryGetField(sqlQueryNameGEOUID(_cursor), _cursor) ;
                    else
                        return oGisDb.sqlQueryGetField(_name, _cursor) ;
                }
                catch (System.Exception)
                {
                    return Unassigned() ;
                }
            }
            else
            {
                return Unassigned() ;
            }
            }
            finally {
                unlockThread();
            }
        }

        #endregion

        #endregion

    }
}
