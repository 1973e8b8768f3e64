using System.Runtime;
using System.Diagnostics.CodeAnalysis;


namespace LorlaRel.RENNORIX
{
    /// 
    /// SQL command fragments
    /// 
    internal class T_SQLN
    {
        #region constructor

        

        #endregion constructor
        #region properties
        
        /// 
        /// Retry command #times
        /// 
        public const int RETRY_COUNT = 99;
        
        /// 
        /// Retry command interval
        /// 
        public const int RETRY_INTERVAL = 100;
        
        /// 
        /// GetNextShape fetches automatically next 500 records
        /// 
        public const int GETSHAPE_FETCHED_LIMIT = 500;
        
        /// 
        /// Begin section
        /// 
        public const int ID_BEGIN = 0;
        
        /// 
        /// Create master table: "CREATE TABLE <#ttkGISLayerSQL#> ( <#NAME#> <#VARCHAR#>(64),<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#SHAPETYPE#> <#SMALLINT#>, <#SRTEXT#> <#VARCHAR(2048)#>)"
        /// 
        public const string CREATEMASTER = 
            "CREATE TABLE <#ttkGISLayerSQL#> ( "+
            "<#NAME#> <#VARCHAR#>(64),"+
            "<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,"+
            "<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,"+
            "<#SHAPETYPE#> <#SMALLINT#>, <#SRTEXT#> <#VARCHAR(2048)#>)"
        ;
        
        /// 
        /// Create master table
        /// 
        public const int ID_CREATEMASTER = 0;
        
        /// <summary>
        /// Bounds are NOT NULL, so every geometry row needs an extent before insert. UID is the key
        /// shared with the feature table and the R-tree.
        /// </summary>
        public const string CREATETABLE_GEO = 
            "CREATE TABLE %s ("+
            "<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,"+
            "<#XMIN#> <#DOUBLE#> NOT NULL, <#XMAX#> <#DOUBLE#> NOT NULL,"+
            "<#YMIN#> <#DOUBLE#> NOT NULL, <#YMAX#> <#DOUBLE#> NOT NULL,"+
            "<#SHAPETYPE#> <#SMALLINT#>,<#GEOMETRY#> <#BLOB#>)"
        ;
        
        /// 
        /// "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>,<#XMIN#> <#DOUBLE#> NOT NULL, <#XMAX#> <#DOUBLE#> NOT NULL,<#YMIN#> <#DOUBLE#> NOT NULL, <#YMAX#> <#DOUBLE#> NOT NULL,<#SHAPETYPE#> <#SMALLINT#>,<#GEOMETRY#> <#BLOB#>)"
        /// 
        public const int ID_CREATETABLE_GEO = 1;
        
        /// <summary>
        /// The feature table starts with UID only. Attribute columns are added later through the
        /// ALTER templates.
        /// </summary>
        public const string CREATETABLE_FEA = 
            "CREATE TABLE %s ("+
            "<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>"+
            ")"
        ;
        
        /// 
        /// "CREATE TABLE %s (<#UID#> <#INTEGER#> <#NOT NULL PRIMARY KEY#>)"
        /// 
        public const int ID_CREATETABLE_FEA = 2;
        
        public const string DROPTABLE = 
            "DROP TABLE <#IF_EXISTS#> %s"
        ;
        
        /// 
        /// "DROP TABLE <#IF_EXISTS#> %s"
        /// 
        public const int ID_DROPTABLE = 3;
        
        /// <summary>
        /// The unique index on NAME allows one registry row per layer name, so a second
        /// INSERTMASTER with the same name fails.
        /// </summary>
        public const string CREATEINDEX_NAME = 
            "CREATE UNIQUE INDEX <#ttkGISLayerSQL#><#_IDX_#><#NAME#> "+
            "ON <#ttkGISLayerSQL#> (<#NAME#>)"
        ;
        
        /// 
        /// "CREATE UNIQUE INDEX <#ttkGISLayerSQL#><#_IDX_#><#NAME#> ON <#ttkGISLayerSQL#> (<#NAME#>)"
        /// 
        public const int ID_CREATEINDEX_NAME = 4;
        
        /// <summary>
        /// UID is unique per geometry table. The DESC tokens set the sort direction of the index.
        /// </summary>
        public const string CREATEINDEX_UID = 
            "CREATE UNIQUE <#DESC_IB#> INDEX %s<#_IDX_#><#UID#> "+
            "ON %s (<#UID#> <#DESC#>)"
        ;
        
        /// 
        /// "CREATE UNIQUE <#DESC_IB#> INDEX %s<#_IDX_#><#UID#> ON %s (<#UID#> <#DESC#>)"
        /// 
        public const int ID_CREATEINDEX_UID = 5;
        
        public const string CREATEINDEX_XMIN = 
            "CREATE INDEX %s<#_IDX_#><#XMIN#> "+
            "ON %s (<#XMIN#>)"
        ;
        
        /// 
        /// "CREATE INDEX %s<#_IDX_#><#XMIN#> ON %s (<#XMIN#>)"
        /// 
        public const int ID_CREATEINDEX_XMIN = 6;
        
        public const string CREATEINDEX_XMAX = 
            "CREATE INDEX %s<#_IDX_#><#XMAX#> "+
            "ON %s (<#XMAX#>)"
        ;
        
        /// 
        /// "CREATE INDEX %s<#_IDX_#><#XMAX#> ON %s (<#XMAX#>)"
        /// 
        public const int ID_CREATEINDEX_XMAX = 7;
        
        public const string CREATEINDEX_YMIN = 
            "CREATE INDEX %s<#_IDX_#><#YMIN#> "+
            "ON %s (<#YMIN#>)"
        ;
        
        /// 
        /// "CREATE INDEX %s<#_IDX_#><#YMIN#> ON %s (<#YMIN#>)"
        /// 
        public const int ID_CREATEINDEX_YMIN = 8;
        
        public const string CREATEINDEX_YMAX = 
            "CREATE INDEX %s<#_IDX_#><#YMAX#> "+
            "ON %s (<#YMAX#>)"
        ;
        
        /// 
        /// "CREATE INDEX %s<#_IDX_#><#YMAX#> ON %s (<#YMAX#>)"
        /// 
        public const int ID_CREATEINDEX_YMAX = 9;
        
        /// <summary>
        /// Field order must match CREATEMASTER: name, xmin, xmax, ymin, ymax, shape type, SRTEXT.
        /// Name and SRTEXT sit inside quotes, so a quote inside either value ends the literal
        /// early. The bounds are %s and must already be formatted as SQL number text.
        /// </summary>
        public const string INSERTMASTER = 
            "INSERT INTO <#ttkGISLayerSQL#> VALUES('%s',%s,%s,%s,%s,%d,'%s')"
        ;
        
        /// 
        /// "INSERT INTO <#ttkGISLayerSQL#> VALUES('%s',%s,%s,%s,%s,%d,'%s')"
        /// 
        public const int ID_INSERTMASTER = 10;
        
        /// <summary>
        /// Six values, without SRTEXT, into the six named columns, so SRTEXT is left empty.
        /// </summary>
        public const string INSERTMASTER_OLD = 
            "INSERT INTO <#ttkGISLayerSQL#> (<#NAME#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>) VALUES('%s',%s,%s,%s,%s,%d)"
        ;
        
        /// 
        /// "INSERT INTO <#ttkGISLayerSQL#> (<#NAME#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>) VALUES('%s',%s,%s,%s,%s,%d)"
        /// 
        public const int ID_INSERTMASTER_OLD = 11;
        
        /// <summary>
        /// Values come in the order bounds, shape type, SRTEXT, then the layer name last for the
        /// WHERE.
        /// </summary>
        public const string UPDATEMASTER = 
            "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,"+
            "      <#YMAX#>=%s,<#SHAPETYPE#>=%d, <#SRTEXT#>='%s' WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d, <#SRTEXT#>='%s' WHERE <#NAME#>='%s'"
        /// 
        public const int ID_UPDATEMASTER = 12;
        
        /// <summary>
        /// As UPDATEMASTER but without SRTEXT, for registry tables without that column.
        /// </summary>
        public const string UPDATEMASTER_OLD = 
            "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,"+
            "      <#YMAX#>=%s,<#SHAPETYPE#>=%d WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "UPDATE <#ttkGISLayerSQL#> SET <#XMIN#>=%s,<#XMAX#>=%s,<#YMIN#>=%s,      <#YMAX#>=%s,<#SHAPETYPE#>=%d WHERE <#NAME#>='%s'"
        /// 
        public const int ID_UPDATEMASTER_OLD = 13;
        
        public const string SELECTMASTER = 
            "SELECT * FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "SELECT * FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'"
        /// 
        public const int ID_SELECTMASTER = 14;
        
        public const string SELECTMASTERALL = 
            "SELECT <#NAME#>, <#SHAPETYPE#> FROM <#ttkGISLayerSQL#>"
        ;
        
        /// 
        /// "SELECT <#NAME#>, <#SHAPETYPE#> FROM <#ttkGISLayerSQL#>"
        /// 
        public const int ID_SELECTMASTERALL = 15;
        
        public const string SELECTTABLEALL = 
            "SELECT * FROM %s"
        ;
        
        /// 
        /// "SELECT * FROM %s"
        /// 
        public const int ID_SELECTTABLEALL = 16;
        
        public const string SELECTTABLEALL_EX = 
            "SELECT %s FROM %s"
        ;
        
        /// 
        /// "SELECT %s FROM %s"
        /// 
        public const int ID_SELECTTABLEALL_EX = 17;
        
        public const string SELECTTABLEWHERE = 
            "SELECT * FROM %s WHERE %s"
        ;
        
        /// 
        /// "SELECT * FROM %s WHERE %s"
        /// 
        public const int ID_SELECTTABLEWHERE = 18;
        
        public const string SELECTTABLEWHERE_EX = 
            "SELECT %s FROM %s WHERE %s"
        ;
        
        /// 
        /// "SELECT %s FROM %s WHERE %s"
        /// 
        public const int ID_SELECTTABLEWHERE_EX = 19;
        
        /// <summary>
        /// Fetches one shape by joining on UID. %d must be an integer.
        /// </summary>
        public const string SELECTJOIN_UID = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE (<#GEO#>.<#UID#>=%d) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (<#GEO#>.<#UID#>=%d) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_UID = 20;
        
        /// <summary>
        /// Extent query without an R-tree. A shape is kept when its box overlaps the window
        /// xmin..xmax, ymin..ymax. Bounds go in as text, in the order window xmin, window xmax,
        /// window ymin, window ymax. The %s that follows YMIN must be empty or begin with AND.
        /// </summary>
        public const string SELECTJOIN = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE   <#XMAX#>>%s AND <#XMIN#><%s AND"+
            "  <#YMAX#>>%s AND <#YMIN#><%s %s AND "+
            "(<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE   <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN = 21;
        
        /// <summary>
        /// Same overlap test, with a caller filter wrapped in brackets ahead of it.
        /// </summary>
        public const string SELECTJOIN_EX = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE  (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND"+
            "     <#YMAX#>>%s AND <#YMIN#><%s %s AND "+
            "(<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE  (%s) AND <#XMAX#>>%s AND <#XMIN#><%s AND     <#YMAX#>>%s AND <#YMIN#><%s %s AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_EX = 22;
        
        /// <summary>
        /// The %s before the join condition must be empty or end in AND, because nothing joins it
        /// to the bracket that follows.
        /// </summary>
        public const string SELECTJOIN_NOEXT = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE %s    (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE %s    (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_NOEXT = 23;
        
        /// <summary>
        /// The second %s sits between the filter and AND, so it must be empty or a complete "AND
        /// ..." clause.
        /// </summary>
        public const string SELECTJOIN_NOEXT_EX = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE (%s) %s AND"+
            "  (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) %s AND  (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_NOEXT_EX = 24;
        
        /// <summary>
        /// Aliased so the result can be read by the name in MAX_UID. On an empty table MAX returns
        /// NULL.
        /// </summary>
        public const string SELECT_MAX_UID = 
            "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s"
        ;
        
        /// 
        /// "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s"
        /// 
        public const int ID_SELECT_MAX_UID = 25;
        
        public const string MAX_UID = 
            "<#MAX_UID#>"
        ;
        
        /// 
        /// "<#MAX_UID#>"
        /// 
        public const int ID_MAX_UID = 26;
        
        public const string DELETESHAPE = 
            "DELETE FROM %S WHERE <#UID#>=%d"
        ;
        
        /// 
        /// "DELETE FROM %S WHERE <#UID#>=%d"
        /// 
        public const int ID_DELETESHAPE = 27;
        
        public const string DELETETABLE = 
            "DELETE FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "DELETE FROM <#ttkGISLayerSQL#> WHERE <#NAME#>='%s'"
        /// 
        public const int ID_DELETETABLE = 28;
        
        /// <summary>
        /// SET list for the parameter-bound update. Every column binds to a named parameter of the
        /// same name. The geometry parameter is a separate token, so its binding form can differ
        /// from the others.
        /// </summary>
        public const string UPDATE_DBX_GEO = 
            "<#XMIN#>=:<#XMIN#>,<#XMAX#>=:<#XMAX#>,"+
            "<#YMIN#>=:<#YMIN#>,<#YMAX#>=:<#YMAX#>,"+
            "<#SHAPETYPE#>=:<#SHAPETYPE#>,<#GEOMETRY#>=<#:GEOMETRY#> "
        ;
        
        /// 
        /// "<#XMIN#>=:<#XMIN#>,<#XMAX#>=:<#XMAX#>,<#YMIN#>=:<#YMIN#>,<#YMAX#>=:<#YMAX#>,<#SHAPETYPE#>=:<#SHAPETYPE#>,<#GEOMETRY#>=<#:GEOMETRY#> "
        /// 
        public const int ID_UPDATE_DBX_GEO = 29;
        
        public const string UPDATE = 
            "UPDATE %s SET %s WHERE %s=%s"
        ;
        
        /// 
        /// "UPDATE %s SET %s WHERE %s=%s"
        /// 
        public const int ID_UPDATE = 30;
        
        /// <summary>
        /// The trailing %s takes an optional suffix such as the returning clause below. Pass it
        /// empty when no suffix is used.
        /// </summary>
        public const string UPDATE_DBX = 
            "UPDATE %s SET %s WHERE %s=:%s %s"
        ;
        
        /// 
        /// "UPDATE %s SET %s WHERE %s=:%s %s"
        /// 
        public const int ID_UPDATE_DBX = 31;
        
        public const string UPDATE_EX = 
            "UPDATE %s SET %s WHERE %s"
        ;
        
        /// 
        /// "UPDATE %s SET %s WHERE %s"
        /// 
        public const int ID_UPDATE_EX = 32;
        
        public const string INSERT_DBX_UID_VALUE = 
            "<#UID#>"
        ;
        
        /// 
        /// "<#UID#>"
        /// 
        public const int ID_INSERT_DBX_UID_VALUE = 33;
        
        public const string INSERT_DBX_UID_PARAM = 
            ":<#UID#>"
        ;
        
        /// 
        /// ":<#UID#>"
        /// 
        public const int ID_INSERT_DBX_UID_PARAM = 34;
        
        /// <summary>
        /// Column list for INSERT_DBX. Position for position it must match INSERT_DBX_GEO_PARAM.
        /// </summary>
        public const string INSERT_DBX_GEO_VALUE = 
            "<#UID#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>,<#GEOMETRY#>"
        ;
        
        /// 
        /// "<#UID#>,<#XMIN#>,<#XMAX#>,<#YMIN#>,<#YMAX#>,<#SHAPETYPE#>,<#GEOMETRY#>"
        /// 
        public const int ID_INSERT_DBX_GEO_VALUE = 35;
        
        /// <summary>
        /// Parameter list paired with INSERT_DBX_GEO_VALUE. Reordering one of them without the
        /// other binds values to the wrong columns.
        /// </summary>
        public const string INSERT_DBX_GEO_PARAM = 
            ":<#UID#>,:<#XMIN#>,:<#XMAX#>,:<#YMIN#>,:<#YMAX#>,:<#SHAPETYPE#>,<#:GEOMETRY#>"
        ;
        
        /// 
        /// ":<#UID#>,:<#XMIN#>,:<#XMAX#>,:<#YMIN#>,:<#YMAX#>,:<#SHAPETYPE#>,<#:GEOMETRY#>"
        /// 
        public const int ID_INSERT_DBX_GEO_PARAM = 36;
        
        public const string INSERT = 
            "INSERT INTO %s ( %s ) VALUES ( %s )"
        ;
        
        /// 
        /// "INSERT INTO %s ( %s ) VALUES ( %s )"
        /// 
        public const int ID_INSERT = 37;
        
        /// <summary>
        /// Same trailing suffix slot as UPDATE_DBX.
        /// </summary>
        public const string INSERT_DBX = 
            "INSERT INTO %s ( %s ) VALUES ( %s ) %s"
        ;
        
        /// 
        /// "INSERT INTO %s ( %s ) VALUES ( %s ) %s"
        /// 
        public const int ID_INSERT_DBX = 38;
        
        /// <summary>
        /// Appended to INSERT_DBX or UPDATE_DBX so the geometry column is handed back through an
        /// output parameter.
        /// </summary>
        public const string UPDATE_DBX_ORA = 
            "returning <#GEOMETRY#> into :<#GEOMETRY#>"
        ;
        
        /// 
        /// "returning <#GEOMETRY#> into :<#GEOMETRY#>"
        /// 
        public const int ID_UPDATE_DBX_ORA = 39;
        
        public const string ALTER_DROP_COLUMN = 
            "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>"
        ;
        
        /// 
        /// "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>"
        /// 
        public const int ID_ALTER_DROP_COLUMN = 40;
        
        /// <summary>
        /// The length goes in %d. The token after it may add a unit qualifier for the string
        /// length.
        /// </summary>
        public const string ALTER_ADD_STRING = 
            "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)"
        /// 
        public const int ID_ALTER_ADD_STRING = 41;
        
        public const string ALTER_ADD_MEMO = 
            "ALTER TABLE %s ADD %s <#CLOB#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#CLOB#>"
        /// 
        public const int ID_ALTER_ADD_MEMO = 42;
        
        /// <summary>
        /// Changes the length of an existing text column. Values longer than the new length may be
        /// rejected or cut, depending on the database.
        /// </summary>
        public const string ALTER_ALTER_STRING = 
            "ALTER TABLE %s <#ALTER#> %s"+
            " <#VARCHAR_LEN#> <#VARCHAR#>(%d)"
        ;
        
        /// 
        /// "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)"
        /// 
        public const int ID_ALTER_ALTER_STRING = 43;
        
        public const string ALTER_ADD_DATE = 
            "ALTER TABLE %s ADD %s <#DATE#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#DATE#>"
        /// 
        public const int ID_ALTER_ADD_DATE = 44;
        
        public const string ALTER_ADD_BOOLEAN = 
            "ALTER TABLE %s ADD %s <#LOGICAL#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#LOGICAL#>"
        /// 
        public const int ID_ALTER_ADD_BOOLEAN = 45;
        
        public const string ALTER_ADD_INTEGER = 
            "ALTER TABLE %s ADD %s <#INTEGER#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#INTEGER#>"
        /// 
        public const int ID_ALTER_ADD_INTEGER = 46;
        
        public const string ALTER_ADD_BIGINT = 
            "ALTER TABLE %s ADD %s <#BIGINT#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#BIGINT#>"
        /// 
        public const int ID_ALTER_ADD_BIGINT = 47;
        
        public const string ALTER_ADD_FLOAT = 
            "ALTER TABLE %s ADD %s <#DOUBLE#>"
        ;
        
        /// 
        /// "ALTER TABLE %s ADD %s <#DOUBLE#>"
        /// 
        public const int ID_ALTER_ADD_FLOAT = 48;
        
        public const string FILTER_UID = 
            "%s=%d"
        ;
        
        /// 
        /// "%s=%d"
        /// 
        public const int ID_FILTER_UID = 49;
        
        /// <summary>
        /// UID range filter, inclusive at both ends. The column name is passed twice, for example
        /// "(UID&gt;=10) and (UID&lt;=20)".
        /// </summary>
        public const string FILTER_UID_WEAK = 
            "(%s>=%d) and (%s<=%d)"
        ;
        
        /// 
        /// "(%s>=%d) and (%s<=%d)"
        /// 
        public const int ID_FILTER_UID_WEAK = 50;
        
        public const string FILTER_TABLE = 
            "<#NAME#>='%s'"
        ;
        
        /// 
        /// "<#NAME#>='%s'"
        /// 
        public const int ID_FILTER_TABLE = 51;
        
        public const string MAX_NAMELENGTH = 
            "<#MAX_NAMELENGTH#>"
        ;
        
        /// 
        /// "<#MAX_NAMELENGTH#>"
        /// 
        public const int ID_MAX_NAMELENGTH = 52;
        
        public const string MAX_TEXTLENGTH = 
            "<#MAX_TEXTLENGTH#>"
        ;
        
        /// 
        /// "<#MAX_TEXTLENGTH#>"
        /// 
        public const int ID_MAX_TEXTLENGTH = 53;
        
        public const string MASTERLAYER = 
            "<#ttkGISLayerSQL#>"
        ;
        
        /// 
        /// "<#ttkGISLayerSQL#>"
        /// 
        public const int ID_MASTERLAYER = 54;
        
        public const string NAME = 
            "<#NAME#>"
        ;
        
        /// 
        /// "<#NAME#>"
        /// 
        public const int ID_NAME = 55;
        
        public const string XMIN = 
            "<#XMIN#>"
        ;
        
        /// 
        /// "<#XMIN#>"
        /// 
        public const int ID_XMIN = 56;
        
        public const string XMAX = 
            "<#XMAX#>"
        ;
        
        /// 
        /// "<#XMAX#>"
        /// 
        public const int ID_XMAX = 57;
        
        public const string YMIN = 
            "<#YMIN#>"
        ;
        
        /// 
        /// "<#YMIN#>"
        /// 
        public const int ID_YMIN = 58;
        
        public const string YMAX = 
            "<#YMAX#>"
        ;
        
        /// 
        /// "<#YMAX#>"
        /// 
        public const int ID_YMAX = 59;
        
        public const string SHAPETYPE = 
            "<#SHAPETYPE#>"
        ;
        
        /// 
        /// "<#SHAPETYPE#>"
        /// 
        public const int ID_SHAPETYPE = 60;
        
        public const string SRTEXT = 
            "<#SRTEXT#>"
        ;
        
        /// 
        /// "<#SRTEXT#>"
        /// 
        public const int ID_SRTEXT = 61;
        
        public const string UID = 
            "<#UID#>"
        ;
        
        /// 
        /// "<#UID#>"
        /// 
        public const int ID_UID = 62;
        
        public const string GEOMETRY = 
            "<#GEOMETRY#>"
        ;
        
        /// 
        /// "<#GEOMETRY#>"
        /// 
        public const int ID_GEOMETRY = 63;
        
        public const string GEOMETRY_EX = 
            "<#:GEOMETRY#>"
        ;
        
        /// 
        /// "<#:GEOMETRY#>"
        /// 
        public const int ID_GEOMETRY_EX = 64;
        
        /// <summary>
        /// Wraps a hex string as binary for databases with DECODE(..., 'hex'). The text must
        /// contain hex digits only.
        /// </summary>
        public const string GEOMETRY_DECODE = 
            "DECODE('%s', 'hex')"
        ;
        
        /// 
        /// "DECODE('%s', 'hex')"
        /// 
        public const int ID_GEOMETRY_DECODE = 65;
        
        /// <summary>
        /// Same job as GEOMETRY_DECODE, in x'..' literal syntax.
        /// </summary>
        public const string GEOMETRY_BLOB = 
            "BLOB(x'%s')"
        ;
        
        /// 
        /// "BLOB(x'%s')"
        /// 
        public const int ID_GEOMETRY_BLOB = 66;
        
        /// <summary>
        /// One "key=" entry per geometry column, each ending with a #13#10 marker.
        /// </summary>
        public const string GEO_TABLE_PARAMS = 
            "<#UID#>=#13#10<#XMIN#>=#13#10<#XMAX#>=#13#10<#YMIN#>=#13#10"+
            "<#YMAX#>=#13#10<#SHAPETYPE#>=#13#10<#GEOMETRY#>=#13#10"
        ;
        
        /// 
        /// "<#UID#>=#13#10<#XMIN#>=#13#10<#XMAX#>=#13#10<#YMIN#>=#13#10<#YMAX#>=#13#10<#SHAPETYPE#>=#13#10<#GEOMETRY#>=#13#10"
        /// 
        public const int ID_GEO_TABLE_PARAMS = 67;
        
        public const string GEO = 
            "<#GEO#>"
        ;
        
        /// 
        /// "<#GEO#>"
        /// 
        public const int ID_GEO = 68;
        
        public const string FEA = 
            "<#FEA#>"
        ;
        
        /// 
        /// "<#FEA#>"
        /// 
        public const int ID_FEA = 69;
        
        public const string IDX = 
            "<#IDX#>"
        ;
        
        /// 
        /// "<#IDX#>"
        /// 
        public const int ID_IDX = 70;
        
        public const string LOG = 
            "<#LOG#>"
        ;
        
        /// 
        /// "<#LOG#>"
        /// 
        public const int ID_LOG = 71;
        
        /// <summary>
        /// Lists attribute columns in table order and leaves out the column named by the WKB token.
        /// </summary>
        public const string SELECT_COLUMNS_NAME_IN_TABLE = 
            "SELECT column_name FROM information_schema.columns "+
            "WHERE table_schema='%s' and table_name='%s' "+
            "AND column_name NOT LIKE '<#WKB#>' "+
            "ORDER BY ordinal_position"
        ;
        
        /// 
        /// "SELECT column_name FROM information_schema.columns WHERE table_schema='%s' and table_name='%s' AND column_name NOT LIKE '<#WKB#>' ORDER BY ordinal_position"
        /// 
        public const int ID_SELECT_COLUMNS_NAME_IN_TABLE = 72;
        
        public const string COLUMN_NAME = 
            "<#COLUMN_NAME#>"
        ;
        
        /// 
        /// "<#COLUMN_NAME#>"
        /// 
        public const int ID_COLUMN_NAME = 73;
        
        /// <summary>
        /// Returns the current catalog and schema. Both are needed for the column query above.
        /// </summary>
        public const string SELECT_DB_AND_CURRENT_USER_NAME = 
            "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>"
        ;
        
        /// 
        /// "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>"
        /// 
        public const int ID_SELECT_DB_AND_CURRENT_USER_NAME = 74;
        
        /// <summary>
        /// Used to test whether the R-tree table for a layer exists. An empty result means the
        /// tables must be created and filled first.
        /// </summary>
        public const string CHECK_RTREE = 
            "select * from sqlite_master where type='table' "+
            "and name='%s'"
        ;
        
        /// 
        /// "select * from sqlite_master where type='table' and name='%s'"
        /// 
        public const int ID_CHECK_RTREE = 75;
        
        /// <summary>
        /// The subquery filters on the R-tree table, third %s, and keeps only UIDs whose box
        /// overlaps the window. The comparisons are strict, so boxes that only touch the window
        /// edge are not returned. The %s after YMIN takes an extra condition and must start with
        /// its own AND or be empty.
        /// </summary>
        public const string SELECTJOIN_RTREE = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE <#GEO#>.<#UID#> IN ("+
            " SELECT <#UID#> FROM %s WHERE "+
            " <#XMAX#>>%s AND <#XMIN#><%s AND "+
            " <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID)"+
            " AND "+
            "(<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_RTREE = 76;
        
        /// <summary>
        /// Like SELECTJOIN_RTREE with an extra bracketed filter first. Arguments run in this order:
        /// feature table, geometry table, filter, R-tree table, four bounds, extra condition.
        /// </summary>
        public const string SELECTJOIN_RTREE_EX = 
            "SELECT * FROM %s <#FEA#>, %s <#GEO#> "+
            "WHERE (%s) AND "+
            "<#GEO#>.<#UID#> IN ("+
            " SELECT <#UID#> FROM %s WHERE "+
            " <#XMAX#>>%s AND <#XMIN#><%s AND "+
            " <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID)"+
            " AND "+
            "(<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        ;
        
        /// 
        /// "SELECT * FROM %s <#FEA#>, %s <#GEO#> WHERE (%s) AND <#GEO#>.<#UID#> IN ( SELECT <#UID#> FROM %s WHERE  <#XMAX#>>%s AND <#XMIN#><%s AND  <#YMAX#>>%s AND <#YMIN#><%s %s ORDER BY UID) AND (<#GEO#>.<#UID#>=<#FEA#>.<#UID#>)"
        /// 
        public const int ID_SELECTJOIN_RTREE_EX = 77;
        
        /// <summary>
        /// SQLite rtree virtual table. The columns must come in the order id, then min/max pairs,
        /// as rtree requires.
        /// </summary>
        public const string CREATE_RTREE_INDEX = 
            "CREATE VIRTUAL TABLE %s USING rtree( "+
            "<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> )"
        ;
        
        /// 
        /// "CREATE VIRTUAL TABLE %s USING rtree( <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> )"
        /// 
        public const int ID_CREATE_RTREE_INDEX = 78;
        
        /// <summary>
        /// OR IGNORE skips UIDs already present, so running this on a partly filled index only adds
        /// the missing rows.
        /// </summary>
        public const string BUILD_RTREE_INDEX = 
            "INSERT OR IGNORE INTO %s ("+
            "<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> ) SELECT "+
            "<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> FROM %s"
        ;
        
        /// 
        /// "INSERT OR IGNORE INTO %s (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> ) SELECT <#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#> FROM %s"
        /// 
        public const int ID_BUILD_RTREE_INDEX = 79;
        
        /// <summary>
        /// Removes the matching R-tree row when a shape row is deleted. The first %s only names the
        /// trigger, the second is the watched table, the third is the R-tree table.
        /// </summary>
        public const string CREATE_TRIGGER_GEO_AFTER_DELETE = 
            "CREATE TRIGGER IF NOT EXISTS \"tad_%s\" "+
            "AFTER DELETE ON \"%s\" FOR EACH ROW "+
            "BEGIN "+
            "  DELETE FROM \"%s\" WHERE <#UID#> = OLD.\"<#UID#>\"; "+
            "END "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tad_%s\" AFTER DELETE ON \"%s\" FOR EACH ROW BEGIN   DELETE FROM \"%s\" WHERE <#UID#> = OLD.\"<#UID#>\"; END "
        /// 
        public const int ID_CREATE_TRIGGER_GEO_AFTER_DELETE = 80;
        
        /// <summary>
        /// Fires only when both the X and the Y minimum exceed their maximum, the shape of an unset
        /// extent. The R-tree row then gets XMIN and YMIN for both bounds, so the stored box has
        /// zero size at that corner instead of min above max. Its partner tai2 covers rows where
        /// both pairs are ordered. A row with only one inverted pair matches neither trigger and
        /// gets no R-tree row.
        /// </summary>
        public const string CREATE_TRIGGER_GEO_AFTER_INSERT1 = 
            "CREATE TRIGGER IF NOT EXISTS \"tai1_%s\" "+
            "AFTER INSERT ON \"%s\" FOR EACH ROW "+
            "WHEN "+
            " (NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\") AND "+
            "(NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\") BEGIN   "+
            "INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, "+
            "<#YMAX#>)  "+
            " VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMIN#>\", "+
            "NEW.\"<#YMIN#>\", "+
            "NEW.\"<#YMIN#>\");"+
            "END "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tai1_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMIN#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMIN#>\");END "
        /// 
        public const int ID_CREATE_TRIGGER_GEO_AFTER_INSERT1 = 81;
        
        /// <summary>
        /// Complement of tai1. Together the two triggers give every inserted shape with both pairs
        /// ordered, or both inverted, exactly one R-tree row. Changing either WHEN clause without
        /// the other can leave shapes out of the spatial index or insert them twice.
        /// </summary>
        public const string CREATE_TRIGGER_GEO_AFTER_INSERT2 = 
            "CREATE TRIGGER IF NOT EXISTS \"tai2_%s\" "+
            "AFTER INSERT ON \"%s\" FOR EACH ROW "+
            "WHEN "+
            " (NEW.\"<#XMIN#>\" <= NEW.\"<#XMAX#>\") AND "+
            "(NEW.\"<#YMIN#>\" <= NEW.\"<#YMAX#>\") BEGIN   "+
            "INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, "+
            "<#YMAX#>)  "+
            " VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMAX#>\", "+
            "NEW.\"<#YMIN#>\", "+
            "NEW.\"<#YMAX#>\");"+
            "END "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tai2_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN  (NEW.\"<#XMIN#>\" <= NEW.\"<#XMAX#>\") AND (NEW.\"<#YMIN#>\" <= NEW.\"<#YMAX#>\") BEGIN   INSERT INTO \"%s\" (<#UID#>, <#XMIN#>, <#XMAX#>, <#YMIN#>, <#YMAX#>)   VALUES (NEW.\"<#UID#>\", NEW.\"<#XMIN#>\", NEW.\"<#XMAX#>\", NEW.\"<#YMIN#>\", NEW.\"<#YMAX#>\");END "
        /// 
        public const int ID_CREATE_TRIGGER_GEO_AFTER_INSERT2 = 82;
        
        /// <summary>
        /// Keeps the R-tree box in step with the geometry table after an update. A max below its
        /// min is raised to the min, and it touches only the row whose UID matches the new UID.
        /// </summary>
        public const string CREATE_TRIGGER_GEO_AFTER_UPDATE = 
            "CREATE TRIGGER IF NOT EXISTS \"tau_%s\" AFTER UPDATE ON "+
            "\"%s\" FOR EACH ROW "+
            "BEGIN "+
            "  UPDATE \"%s\" SET \"<#XMIN#>\" = NEW.\"<#XMIN#>\", "+
            "\"<#XMAX#>\" = "+
            "CASE WHEN NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\" THEN NEW.\"<#XMIN#>\" ELSE NEW.\"<#XMAX#>\" END, \"<#YMIN#>\" = NEW.\"<#YMIN#>\", "+
            "\"<#YMAX#>\" = "+
            "CASE WHEN NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\" THEN NEW.\"<#YMIN#>\" ELSE NEW.\"<#YMAX#>\" END WHERE \"<#UID#>\" = NEW.\"<#UID#>\"; "+
            "END "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tau_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW BEGIN   UPDATE \"%s\" SET \"<#XMIN#>\" = NEW.\"<#XMIN#>\", \"<#XMAX#>\" = CASE WHEN NEW.\"<#XMIN#>\" > NEW.\"<#XMAX#>\" THEN NEW.\"<#XMIN#>\" ELSE NEW.\"<#XMAX#>\" END, \"<#YMIN#>\" = NEW.\"<#YMIN#>\", \"<#YMAX#>\" = CASE WHEN NEW.\"<#YMIN#>\" > NEW.\"<#YMAX#>\" THEN NEW.\"<#YMIN#>\" ELSE NEW.\"<#YMAX#>\" END WHERE \"<#UID#>\" = NEW.\"<#UID#>\"; END "
        /// 
        public const int ID_CREATE_TRIGGER_GEO_AFTER_UPDATE = 83;
        
        /// <summary>
        /// ACTION_TYPE holds 'I', 'U' or 'D', as written by the triggers below. STATUS starts at 0
        /// through its default, and the triggers never set it.
        /// </summary>
        public const string CREATE_TABLE_LOG = 
            "CREATE TABLE %s ( "+
            "ID INTEGER PRIMARY KEY ASC AUTOINCREMENT NOT NULL,"+
            "  ACTION_TYPE CHAR(1), "+
            " ACTION_DATE DATETIME, "+
            " SHAPE_UID <#INTEGER#>, "+
            " STATUS <#INTEGER#> DEFAULT (0) )"
        ;
        
        /// 
        /// "CREATE TABLE %s ( ID INTEGER PRIMARY KEY ASC AUTOINCREMENT NOT NULL,  ACTION_TYPE CHAR(1),  ACTION_DATE DATETIME,  SHAPE_UID <#INTEGER#>,  STATUS <#INTEGER#> DEFAULT (0) )"
        /// 
        public const int ID_CREATE_TABLE_LOG = 84;
        
        /// <summary>
        /// This unique pair is what makes the log triggers collapse repeats. Each shape keeps at
        /// most one I, one U and one D row. Dropping this index turns the INSERT OR IGNORE
        /// statements into plain appends.
        /// </summary>
        public const string CREATE_TABLE_LOG_INDEX = 
            "CREATE UNIQUE INDEX %s<#_IDX_#> "+
            "ON %s (ACTION_TYPE,SHAPE_UID)"
        ;
        
        /// 
        /// "CREATE UNIQUE INDEX %s<#_IDX_#> ON %s (ACTION_TYPE,SHAPE_UID)"
        /// 
        public const int ID_CREATE_TABLE_LOG_INDEX = 85;
        
        public const string CREATE_TABLE_LOG_MANAGER = 
            "CREATE TABLE <#ttkGISLayerLOG#> (  "+
            "<#NAME#> <#VARCHAR#>(64) PRIMARY KEY NOT NULL UNIQUE,  "+
            "ENABLED BOOLEAN DEFAULT (1) )"
        ;
        
        /// 
        /// "CREATE TABLE <#ttkGISLayerLOG#> (  <#NAME#> <#VARCHAR#>(64) PRIMARY KEY NOT NULL UNIQUE,  ENABLED BOOLEAN DEFAULT (1) )"
        /// 
        public const int ID_CREATE_TABLE_LOG_MANAGER = 86;
        
        /// <summary>
        /// One log-manager row per layer name. A second INSERT_MASTER_LOG for the same name fails.
        /// </summary>
        public const string CREATE_TABLE_LOG_MANAGER_INDEX = 
            "CREATE UNIQUE INDEX <#ttkGISLayerLOG#><#_IDX_#><#NAME#> "+
            "ON <#ttkGISLayerLOG#> (<#NAME#>)"
        ;
        
        /// 
        /// "CREATE UNIQUE INDEX <#ttkGISLayerLOG#><#_IDX_#><#NAME#> ON <#ttkGISLayerLOG#> (<#NAME#>)"
        /// 
        public const int ID_CREATE_TABLE_LOG_MANAGER_INDEX = 87;
        
        public const string DELETE_LOG_MANAGER = 
            "DELETE FROM <#ttkGISLayerLOG#> WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "DELETE FROM <#ttkGISLayerLOG#> WHERE <#NAME#>='%s'"
        /// 
        public const int ID_DELETE_LOG_MANAGER = 88;
        
        /// <summary>
        /// The second value fills ENABLED.
        /// </summary>
        public const string INSERT_MASTER_LOG = 
            "INSERT INTO <#ttkGISLayerLOG#> VALUES('%s','%s')"
        ;
        
        /// 
        /// "INSERT INTO <#ttkGISLayerLOG#> VALUES('%s','%s')"
        /// 
        public const int ID_INSERT_MASTER_LOG = 89;
        
        /// <summary>
        /// ENABLED is %s without quotes, so it must be a literal the database reads as a boolean.
        /// </summary>
        public const string UPDATE_MASTER_LOG = 
            "UPDATE <#ttkGISLayerLOG#> SET ENABLED=%s "+
            "WHERE <#NAME#>='%s'"
        ;
        
        /// 
        /// "UPDATE <#ttkGISLayerLOG#> SET ENABLED=%s WHERE <#NAME#>='%s'"
        /// 
        public const int ID_UPDATE_MASTER_LOG = 90;
        
        /// <summary>
        /// Logs at most one 'U' row per shape. INSERT OR IGNORE relies on the unique index on
        /// (ACTION_TYPE, SHAPE_UID). When that insert is ignored, changes() returns 0, so the
        /// following UPDATE refreshes ACTION_DATE on the existing row. When the insert succeeds,
        /// changes() is 1 and the UPDATE does nothing. Keep the two statements in this order. The
        /// WHEN clause reads ENABLED for the layer's NAME, so logging stops when that flag is false
        /// and also when the layer has no row in the log manager.
        /// </summary>
        public const string CREATE_TRIGGER_GEO_AFTER_UPDATE_LOG = 
            "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON "+
            "\"%s\" FOR EACH ROW "+
            "WHEN "+
            "(SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN "+
            " INSERT OR IGNORE "+
            "INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID ) "+
            " VALUES( 'U', datetime('now'), NEW.UID  ); "+
            "  UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()"+
            "=0 AND "+
            "ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ;"
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID  );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ;"
        /// 
        public const int ID_CREATE_TRIGGER_GEO_AFTER_UPDATE_LOG = 91;
        
        /// <summary>
        /// Same insert-or-refresh pattern as the geometry update trigger, but attached to the
        /// feature table. Both share the trigger name prefix "tau_log_", so the two %s names must
        /// differ or IF NOT EXISTS silently skips the second trigger.
        /// </summary>
        public const string CREATE_TRIGGER_FEA_AFTER_UPDATE_LOG = 
            "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE "+
            "ON \"%s\" FOR EACH ROW "+
            "WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> "+
            "WHERE NAME='%s') BEGIN  INSERT OR IGNORE "+
            "INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', "+
            "datetime('now'), "+
            "NEW.UID );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE "+
            " "+
            "changes()=0 AND ACTION_TYPE='U' AND "+
            "SHAPE_UID=NEW.UID; end ; "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tau_log_%s\" AFTER UPDATE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'U', datetime('now'), NEW.UID );   UPDATE %s SET ACTION_DATE=datetime('now') WHERE  changes()=0 AND ACTION_TYPE='U' AND SHAPE_UID=NEW.UID; end ; "
        /// 
        public const int ID_CREATE_TRIGGER_FEA_AFTER_UPDATE_LOG = 92;
        
        /// <summary>
        /// A second insert of the same UID keeps the first 'I' row and its date, because the unique
        /// index makes INSERT OR IGNORE drop the duplicate and no refresh follows.
        /// </summary>
        public const string CREATE_TRIGGER_FEA_AFTER_INSERT_LOG = 
            "CREATE TRIGGER IF NOT EXISTS \"tai_log_%s\" AFTER INSERT "+
            "ON "+
            "\"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#>"+
            " WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( "+
            "ACTION_TYPE, ACTION_DATE, SHAPE_UID )  "+
            "VALUES( 'I', datetime('now'), NEW.uid ); end ;"
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tai_log_%s\" AFTER INSERT ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'I', datetime('now'), NEW.uid ); end ;"
        /// 
        public const int ID_CREATE_TRIGGER_FEA_AFTER_INSERT_LOG = 93;
        
        /// <summary>
        /// Runs BEFORE DELETE so OLD.UID is logged while the row still exists. It uses INSERT OR
        /// IGNORE, so a second 'D' for the same UID keeps the existing row and the delete goes ahead.
        /// </summary>
        public const string CREATE_TRIGGER_FEA_BEFORE_DELETE_LOG = 
            "CREATE TRIGGER IF NOT EXISTS \"tbd_log_%s\" BEFORE DELETE ON "+
            "\"%s\" FOR "+
            "EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE "+
            "NAME='%s') "+
            "BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID ) "+
            " VALUES( 'D', datetime('now'), OLD.UID ); end ; "
        ;
        
        /// 
        /// "CREATE TRIGGER IF NOT EXISTS \"tbd_log_%s\" BEFORE DELETE ON \"%s\" FOR EACH ROW WHEN (SELECT ENABLED FROM <#ttkGISLayerLOG#> WHERE NAME='%s') BEGIN  INSERT OR IGNORE INTO %s( ACTION_TYPE, ACTION_DATE, SHAPE_UID )  VALUES( 'D', datetime('now'), OLD.UID ); end ; "
        /// 
        public const int ID_CREATE_TRIGGER_FEA_BEFORE_DELETE_LOG = 94;
        
        public const string SELECT_TABLE_LOG = 
            "SELECT SHAPE_UID, "+
            "MAX(CASE(ACTION_TYPE) WHEN 'I' THEN 'T' ELSE 'F' END) AS "+
            "INSERTED, "+
            "MAX(CASE(ACTION_TYPE) WHEN 'U' THEN 'T' ELSE 'F' END) AS "+
            "UPDATED, "+
            "MAX(CASE(ACTION_TYPE) WHEN 'D' THEN 'T' ELSE 'F' END) AS "+
            "DELETED, "+
            "MAX(ACTION_DATE) AS DATE_ACTION, "+
            "MAX(STATUS) as STATUS "+
            "FROM %s "+
            "GROUP BY SHAPE_UID"
        ;
        
        /// 
        /// "SELECT SHAPE_UID, MAX(CASE(ACTION_TYPE) WHEN 'I' THEN 'T' ELSE 'F' END) AS INSERTED, MAX(CASE(ACTION_TYPE) WHEN 'U' THEN 'T' ELSE 'F' END) AS UPDATED, MAX(CASE(ACTION_TYPE) WHEN 'D' THEN 'T' ELSE 'F' END) AS DELETED, MAX(ACTION_DATE) AS DATE_ACTION, MAX(STATUS) as STATUS FROM %s GROUP BY SHAPE_UID"
        /// 
        public const int ID_SELECT_TABLE_LOG = 95;
        
        /// 
        /// End section
        /// 
        public const int ID_END = 95;
        #endregion properties


    }
}
