namespace Internal
{   
    
    /// <summary>
    /// Definition of common names used in DRAROVEL_PixelStore* classes.
    /// </summary>
    internal class PixelStoreSql
    {
        /// <summary>
        /// Identifier of main table definition.
        /// </summary>
        public const int ID_CREATE_MAIN_TABLE = 0;
        
        /// <summary>
        /// Main table definition.
        /// </summary>
        public const System.String CREATE_MAIN_TABLE = "CREATE TABLE %s<#ttkGISPixelStore2#> ( <#NAME#> <#VARCHAR#>(64),<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,<#PIXELSIZE#> <#DOUBLE#>, <#IMAGETYPE#> <#SMALLINT#>,<#NCOMPRESS#> <#SMALLINT#>, <#NLEVEL#> <#SMALLINT#>,<#SRTEXT#> <#VARCHAR(2048)#>)";
            
        /// <summary>
        /// Identifier of data table definition.
        /// </summary>
        public const int ID_CREATE_DATA_TABLE = 0;
        
        /// <summary>
        /// Data table definition.
        /// </summary>
        public const System.String CREATE_DATA_TABLE = "CREATE TABLE %s (<#NLEVEL#> <#INTEGER#>, <#NROW#> <#INTEGER#>, <#NCOL#> <#INTEGER#>,<#CELL#> <#BLOB#> )";
            
        /// <summary>
        /// Identifier of table drop.
        /// </summary>
        public const int ID_DROP_TABLE = 1;
        
        /// <summary>
        /// Table drop definition.
        /// </summary>
        public const System.String DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s";

        /// <summary>
        /// Identifier of main table index on NAME.
        /// </summary>
        public const int ID_CREATE_MAIN_INDEX = 2;

        /// <summary>
        /// Table index UNIQUE NAME definition.
        /// </summary>
        public const System.String CREATE_MAIN_INDEX = "CREATE UNIQUE INDEX <#ttkGISPixelStore2#><#_IDX_#><#NAME#> ON %s<#ttkGISPixelStore2#> (<#NAME#>)";
        
        /// <summary>
        /// Identifier of primary key index.
        /// </summary>
        public const int ID_CREATE_INDEX_PK = 3;
        
        /// <summary>
        /// Table index PRIMARY KEY definition.
        /// </summary>
        public const System.String CREATE_INDEX_PK = "CREATE UNIQUE INDEX %s<#_IDX_#><#PK#> ON %s (<#NLEVEL#>,<#NROW#>,<#NCOL#>)";
            
        /// <summary>
        /// Identifier of NLEVEL index.
        /// </summary>
        public const int ID_CREATE_INDEX_NLEVEL = 4;
        
        /// <summary>
        /// Table index NLEVEL definition.
        /// </summary>
        public const System.String CREATE_INDEX_NLEVEL = "CREATE INDEX %s<#_IDX_#><#NLEVEL#> ON %s (<#NLEVEL#>)";
            
        /// <summary>
        /// Identifier of NROW index.
        /// </summary>
        public const int ID_CREATE_INDEX_NROW = 5;
        
        /// <summary>
        /// Table index NROW definition.
        /// </summary>
        public const System.String CREATE_INDEX_NROW = "CREATE INDEX %s<#_IDX_#><#NROW#> ON %s (<#NROW#>)";
            
        /// <summary>
        /// Identifier of NCOL index.
        /// </summary>
        public const int ID_CREATE_INDEX_NCOL = 6;
        
        /// <summary>
        /// Table index NCOL definition.
        /// </summary>
        public const System.String CREATE_INDEX_NCOL = "CREATE INDEX %s<#_IDX_#><#NCOL#> ON %s (<#NCOL#>)";
            
        /// <summary>
        /// Identifier of main table insert.
        /// </summary>
        public const int ID_INSERT_MAIN = 7;
        
        /// <summary>
        /// Insert definition.
        /// </summary>
        public const System.String INSERT_MAIN = "INSERT INTO %s<#ttkGISPixelStore2#> VALUES('%s',%s,%s,%s,%s,%s,%d,%d,%d,'%s')";
            
        /// <summary>
        /// Identifier of main table update.
        /// </summary>
        public const int ID_UPDATE_MAIN_LEVEL = 8;
        
        /// <summary>
        /// Update row definition.
        /// </summary>
        public const System.String UPDATE_MAIN_LEVEL = "UPDATE %s<#ttkGISPixelStore2#> SET <#NLEVEL#>=%D WHERE <#NAME#>='%s'";
            
        /// <summary>
        /// Identifier of main table select.
        /// </summary>
        public const int ID_SELECT_MAIN = 9;
        
        /// <summary>
        /// Select row definition.
        /// </summary>
        public const System.String SELECT_MAIN = "SELECT * FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'";
            
        /// <summary>
        /// Identifier of main table names select.
        /// </summary>
        public const int ID_SELECT_MAIN_NAMES = 10;
        
        /// <summary>
        /// SELECT name FROM ttkGISPixelStore2 definition.
        /// </summary>
        public const System.String SELECT_MAIN_NAMES = "SELECT <#NAME#> FROM %s<#ttkGISPixelStore2#> ";

        /// <summary>
        /// Identifier of main table delete.
        /// </summary>
        public const int ID_DELETE_MAIN = 11;
        
        /// <summary>
        /// Delete row definition.
        /// </summary>
        public const System.String DELETE_MAIN = "DELETE FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'";
            
        /// <summary>
        /// Identifier of full table select.
        /// </summary>
        public const int ID_SELECT_ALL = 12;
        
        /// <summary>
        /// Select row definition.
        /// </summary>
        public const System.String SELECT_ALL = "SELECT * FROM %s";

        /// <summary>
        /// Identifier of columns select.
        /// </summary>
        public const int ID_SELECT_COLUMNS = 13;
        
        /// <summary>
        /// Select columns definition.
        /// </summary>
        public const System.String SELECT_COLUMNS = "SELECT %s FROM %s";

        /// <summary>
        /// Identifier of filtered select.
        /// </summary>
        public const int ID_SELECT_ALL_WHERE = 14;
        
        /// <summary>
        /// Select where with parameters definition.
        /// </summary>
        public const System.String SELECT_ALL_WHERE = "SELECT * FROM %s WHERE %s";

        /// <summary>
        /// Identifier of filtered columns select.
        /// </summary>
        public const int ID_SELECT_COLUMNS_WHERE = 15;
        
        /// <summary>
        /// Select columns where with parameters definition.
        /// </summary>
        public const System.String SELECT_COLUMNS_WHERE = "SELECT %s FROM %s WHERE %s";

        /// <summary>
        /// Identifier of cell columns list.
        /// </summary>
        public const int ID_CELL_COLUMNS = 16;
        
        /// <summary>
        /// Prepare filter <#NLEVEL#>,<#NROW#>,<#NCOL#>,<#CELL#>.
        /// </summary>
        public const System.String CELL_COLUMNS = "<#NLEVEL#>,<#NROW#>,<#NCOL#>,<#CELL#>";

        /// <summary>
        /// Identifier of cell parameters list.
        /// </summary>
        public const int ID_CELL_PARAMS = 17;
        
        /// <summary>
        /// Prepare filter ,:<#NLEVEL#>,:<#NROW#>,:<#NCOL#>,<#:CELL#>.
        /// </summary>
        public const System.String CELL_PARAMS = ":<#NLEVEL#>,:<#NROW#>,:<#NCOL#>,<#:CELL#>";

        /// <summary>
        /// Identifier of parameter insert.
        /// </summary>
        public const int ID_INSERT_PARAMS = 18;
        
        /// <summary>
        /// Parameter INSERT definition.
        /// </summary>
        public const System.String INSERT_PARAMS = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";

        /// <summary>
        /// Identifier of connection account query.
        /// </summary>
        public const int ID_CONNECTION_ACCOUNT = 19;
        
        /// <summary>
        /// ConnAccount definition.
        /// </summary>
        public const System.String CONNECTION_ACCOUNT = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";

        /// <summary>
        /// Identifier of named parameters update list.
        /// </summary>
        public const int ID_UPDATE_NAMED_PARAMS = 20;
        
        /// <summary>
        /// Prepare filter <#NLEVEL#>=:<#NLEVEL#>,<#NROW#>=:<#NROW#>,<#NCOL#>=:<#NCOL#>,<#CELL#>=:<#CELL#>.
        /// </summary>
        public const System.String UPDATE_NAMED_PARAMS = "<#NLEVEL#>=:<#NLEVEL#>,<#NROW#>=:<#NROW#>,<#NCOL#>=:<#NCOL#>,<#CELL#>=:<#CELL#>";

        /// <summary>
        /// Identifier of numbered parameters update list.
        /// </summary>
        public const int ID_UPDATE_NUMBERED_PARAMS = 21;
        
        /// <summary>
        /// Prepare filter <#NLEVEL#>=$1,<#NROW#>=$2,<#NCOL#>=$3,<#CELL#>=$4.
        /// </summary>
        public const System.String UPDATE_NUMBERED_PARAMS = "<#NLEVEL#>=$1,<#NROW#>=$2,<#NCOL#>=$3,<#CELL#>=$4";

        /// <summary>
        /// Identifier of returning clause.
        /// </summary>
        public const int ID_RETURNING_CELL = 22;
        
        /// <summary>
        /// Prepare filter returning <#CELL#> into :<#CELL#>.
        /// </summary>
        public const System.String RETURNING_CELL = "returning <#CELL#> into :<#CELL#>";

        /// <summary>
        /// Identifier of filtered update.
        /// </summary>
        public const int ID_UPDATE_WHERE = 23;
        
        /// <summary>
        /// UPDATE:[cols] WHERE:[filter].
        /// </summary>
        public const System.String UPDATE_WHERE = "UPDATE %s SET %s WHERE %s";

        /// <summary>
        /// Identifier of cell filter.
        /// </summary>
        public const int ID_FILTER_CELL = 24;
        
        /// <summary>
        /// Filter cell.
        /// </summary>
        public const System.String FILTER_CELL = "(<#NLEVEL#>=%d) AND (<#NROW#>=%d) AND (<#NCOL#>=%d)";

        /// <summary>
        /// Identifier of default system table name.
        /// </summary>
        public const int ID_MAIN_TABLE_NAME = 25;
            
        /// <summary>
        /// Default system table name.
        /// </summary>
        public const System.String MAIN_TABLE_NAME = "<#ttkGISPixelStore2#>";

        /// <summary>
        /// Identifier of name column.
        /// </summary>
        public const int ID_COL_NAME = 26;
        
        /// <summary>
        /// Default name column.
        /// </summary>
        public const System.String COL_NAME = "<#NAME#>";

        /// <summary>
        /// Identifier of XMIN column.
        /// </summary>
        public const int ID_COL_XMIN = 27;
        
        /// <summary>
        /// XMIN column.
        /// </summary>
        public const System.String COL_XMIN = "<#XMIN#>";

        /// <summary>
        /// Identifier of XMAX column.
        /// </summary>
        public const int ID_COL_XMAX = 28;
        
        /// <summary>
        /// XMAX column.
        /// </summary>
        public const System.String COL_XMAX = "<#XMAX#>";

        /// <summary>
        /// Identifier of YMIN column.
        /// </summary>
        public const int ID_COL_YMIN = 29;
        
        /// <summary>
        /// YMIN column.
        /// </summary>
        public const System.String COL_YMIN = "<#YMIN#>";

        /// <summary>
        /// Identifier of YMAX column.
        /// </summary>
        public const int ID_COL_YMAX = 30;
        
        /// <summary>
        /// YMAX column.
        /// </summary>
        public const System.String COL_YMAX = "<#YMAX#>";

        /// <summary>
        /// Identifier of PIXELSIZE column.
        /// </summary>
        public const int ID_COL_PIXELSIZE = 31;
        
        /// <summary>
        /// PIXELSIZE column.
        /// </summary>
        public const System.String COL_PIXELSIZE = "<#PIXELSIZE#>";

        /// <summary>
        /// Identifier of IMAGETYPE column.
        /// </summary>
        public const int ID_COL_IMAGETYPE = 32;
        
        /// <summary>
        /// IMAGETYPE column.
        /// </summary>
        public const System.String COL_IMAGETYPE = "<#IMAGETYPE#>";

        /// <summary>
        /// Identifier of NCOMPRESS column.
        /// </summary>
        public const int ID_COL_NCOMPRESS = 33;
        
        /// <summary>
        /// NCOMPRESS column.
        /// </summary>
        public const System.String COL_NCOMPRESS = "<#NCOMPRESS#>";

        /// <summary>
        /// Identifier of NLEVEL column.
        /// </summary>
        public const int ID_COL_NLEVEL = 34;
        
        /// <summary>
        /// NLEVEL column.
        /// </summary>
        public const System.String COL_NLEVEL = "<#NLEVEL#>";

        /// <summary>
        /// Identifier of SRTEXT column.
        /// </summary>
        public const int ID_COL_SRTEXT = 35;
        
        /// <summary>
        /// SRTEXT column.
        /// </summary>
        public const System.String COL_SRTEXT = "<#SRTEXT#>";

        /// <summary>
        /// Identifier of NCOL column.
        /// </summary>
        public const int ID_COL_NCOL = 36;
        
        /// <summary>
        /// NCOL column.
        /// </summary>
        public const System.String COL_NCOL = "<#NCOL#>";

        /// <summary>
        /// Identifier of NROW column.
        /// </summary>
        public const int ID_COL_NROW = 37;
        
        /// <summary>
        /// NROW column.
        /// </summary>
        public const System.String COL_NROW = "<#NROW#>";

        /// <summary>
        /// Identifier of CELL column.
        /// </summary>
        public const int ID_COL_CELL = 38;
        
        /// <summary>
        /// CELL column.
        /// </summary>
        public const System.String COL_CELL = "<#CELL#>";

        /// <summary>
        /// End of identifiers.
        /// </summary>
        public const int ID_END = 39;

        /// <summary>
        /// Number of identifiers.
        /// </summary>
        public const int ID_COUNT = 39;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        public PixelStoreSql()
        {
        }
    }
}
