/*
 * Holds SQL text templates, each paired with an Int32 ID, for a master table of named entries and
 * for tile tables keyed by level, row and column with a blob cell. Slots for names and values are
 * printf-style %s and %d markers, while column names, column types and some keywords appear only
 * as <#...#> tokens, never as literal SQL. The table-wide templates such as INSERT, UPDATE and
 * SELECT_FIELDS_WHERE are built from slots that the field lists, parameter lists and filters
 * further down can fill.
 */
namespace Internal
{
   using System ;

   using LorlaRel.RTL ;
   using LorlaRel.RENNORIX ;

   /// <summary>
   ///   Generic SQL strings
   /// </summary>
   internal class PixelStoreSql
   {
      public const Int32 ID_CREATE_MASTER_TABLE = 0 ;
      /// <summary>
      /// The %s right before the master table token is joined to it with no separator, so a prefix
      /// X gives a table named X followed by the token; NAME is the only text key and
      /// CREATE_MASTER_INDEX makes it unique.
      /// </summary>
      public const String CREATE_MASTER_TABLE =
         "CREATE TABLE %s<#ttkGISPixelStore2#> ( <#NAME#> <#VARCHAR#>(64)," +
               "<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>," +
               "<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>," +
               "<#PIXELSIZE#> <#DOUBLE#>, <#IMAGETYPE#> <#SMALLINT#>," +
               "<#NCOMPRESS#> <#SMALLINT#>, <#NLEVEL#> <#SMALLINT#>," +
               "<#SRTEXT#> <#VARCHAR(2048)#>)";
      public const Int32 ID_CREATE_TILE_TABLE = 0 ;
      /// <summary>
      /// Here %s is the whole table name; each tile row holds level, row and column integers plus
      /// the blob, and CREATE_TILE_INDEX makes that triple unique.
      /// </summary>
      public const String CREATE_TILE_TABLE =
          "CREATE TABLE %s (" +
              "<#NLEVEL#> <#INTEGER#>, " +
              "<#NROW#> <#INTEGER#>, " +
              "<#NCOL#> <#INTEGER#>," +
              "<#CELL#> <#BLOB#> )";
      public const Int32 ID_DROP_TABLE = 1 ;
      public const String DROP_TABLE = "DROP TABLE <#IF_EXISTS#> %s" ;
      public const Int32 ID_CREATE_MASTER_INDEX = 2 ;
      public const String CREATE_MASTER_INDEX =
         "CREATE UNIQUE INDEX <#ttkGISPixelStore2#><#_IDX_#><#NAME#> ON %s<#ttkGISPixelStore2#> (<#NAME#>)";
      public const Int32 ID_CREATE_TILE_INDEX = 3 ;
      /// <summary>
      /// The first %s is joined to the index-name tokens and the second names the table, so a table
      /// name T passed to both gives an index named T followed by the _IDX_ and PK tokens, built on
      /// table T.
      /// </summary>
      public const String CREATE_TILE_INDEX =
         "CREATE UNIQUE INDEX %s<#_IDX_#><#PK#> ON %s (<#NLEVEL#>,<#NROW#>,<#NCOL#>)" ;
      public const Int32 ID_CREATE_LEVEL_INDEX = 4 ;
      /// <summary>
      /// Level, row and column each get their own non-unique index, named like the tile index but
      /// with the column token in place of PK.
      /// </summary>
      public const String CREATE_LEVEL_INDEX =
         "CREATE INDEX %s<#_IDX_#><#NLEVEL#> ON %s (<#NLEVEL#>)" ;
      public const Int32 ID_CREATE_ROW_INDEX = 5 ;
      public const String CREATE_ROW_INDEX =
         "CREATE INDEX %s<#_IDX_#><#NROW#> ON %s (<#NROW#>)" ;
      public const Int32 ID_CREATE_COL_INDEX = 6 ;
      public const String CREATE_COL_INDEX =
         "CREATE INDEX %s<#_IDX_#><#NCOL#> ON %s (<#NCOL#>)" ;
      public const Int32 ID_INSERT_MASTER = 7 ;
      /// <summary>
      /// No column list is given, so the ten values must follow CREATE_MASTER_TABLE's column order:
      /// quoted name, five %s for XMIN, XMAX, YMIN, YMAX and PIXELSIZE, three %d for IMAGETYPE,
      /// NCOMPRESS and NLEVEL, then quoted SRTEXT. The floating values go in as already formatted
      /// text through %s.
      /// </summary>
      public const String INSERT_MASTER =
         "INSERT INTO %s<#ttkGISPixelStore2#> " +
         "VALUES('%s',%s,%s,%s,%s,%s,%d,%d,%d,'%s')" ;
      public const Int32 ID_UPDATE_MASTER_LEVEL = 8 ;
      public const String UPDATE_MASTER_LEVEL =
         "UPDATE %s<#ttkGISPixelStore2#> SET <#NLEVEL#>=%D " +
         "WHERE <#NAME#>='%s'";
      public const Int32 ID_SELECT_MASTER = 9 ;
      public const String SELECT_MASTER =
         "SELECT * FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'" ;
      public const Int32 ID_SELECT_MASTER_NAMES = 10 ;
      public const String SELECT_MASTER_NAMES =
         "SELECT <#NAME#> FROM %s<#ttkGISPixelStore2#> " ;
      public const Int32 ID_DELETE_MASTER = 11 ;
      public const String DELETE_MASTER =
         "DELETE FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'" ;
      public const Int32 ID_SELECT_ALL = 12 ;
      public const String SELECT_ALL =
         "SELECT * FROM %s" ;
      public const Int32 ID_SELECT_FIELDS = 13 ;
      public const String SELECT_FIELDS =
         "SELECT %s FROM %s" ;
      public const Int32 ID_SELECT_ALL_WHERE = 14 ;
      public const String SELECT_ALL_WHERE =
         "SELECT * FROM %s WHERE %s" ;
      public const Int32 ID_SELECT_FIELDS_WHERE = 15 ;
      public const String SELECT_FIELDS_WHERE =
         "SELECT %s FROM %s WHERE %s" ;
      public const Int32 ID_TILE_FIELDS = 16 ;
      /// <summary>
      /// TILE_FIELDS and TILE_PARAMS list the same four columns in the same order, fitting the
      /// column and value slots of INSERT; TILE_UPDATE sets them by named parameters and
      /// TILE_UPDATE_NUMBERED by positions $1 to $4 in that same order.
      /// </summary>
      public const String TILE_FIELDS =
         "<#NLEVEL#>,<#NROW#>,<#NCOL#>,<#CELL#>" ;
      public const Int32 ID_TILE_PARAMS = 17 ;
      public const String TILE_PARAMS =
         ":<#NLEVEL#>,:<#NROW#>,:<#NCOL#>,<#:CELL#>" ;
      public const Int32 ID_INSERT = 18 ;
      /// <summary>
      /// The fourth %s comes after the VALUES list, so it can hold a trailing clause such as
      /// RETURNING_CELL.
      /// </summary>
      public const String INSERT =
         "INSERT INTO %s ( %s ) VALUES ( %s ) %s" ;
      public const Int32 ID_SELECT_CATALOG = 19 ;
      public const String SELECT_CATALOG =
         "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>" ;
      public const Int32 ID_TILE_UPDATE = 20 ;
      public const String TILE_UPDATE =
         "<#NLEVEL#>=:<#NLEVEL#>,<#NROW#>=:<#NROW#>,<#NCOL#>=:<#NCOL#>,<#CELL#>=:<#CELL#>";
      public const Int32 ID_TILE_UPDATE_NUMBERED = 21 ;
      public const String TILE_UPDATE_NUMBERED =
         "<#NLEVEL#>=$1,<#NROW#>=$2,<#NCOL#>=$3,<#CELL#>=$4" ;
      public const Int32 ID_RETURNING_CELL = 22 ;
      public const String RETURNING_CELL =
         "returning <#CELL#> into :<#CELL#>" ;
      public const Int32 ID_UPDATE = 23 ;
      public const String UPDATE =
         "UPDATE %s SET %s WHERE %s" ;
      public const Int32 ID_TILE_FILTER = 24 ;
      /// <summary>
      /// The three %d fill level, row and column in that order, the same triple as the unique tile
      /// index; level 2, row 5, column 7 gives (&lt;#NLEVEL#&gt;=2) AND (&lt;#NROW#&gt;=5) AND
      /// (&lt;#NCOL#&gt;=7).
      /// </summary>
      public const String TILE_FILTER =
         "(<#NLEVEL#>=%d) AND (<#NROW#>=%d) AND (<#NCOL#>=%d)" ;
      public const Int32 ID_TABLE_MASTER = 25 ;
      /// <summary>
      /// The table and field constants hold bare tokens, the same ones used inside the statements
      /// above.
      /// </summary>
      public const String TABLE_MASTER = "<#ttkGISPixelStore2#>" ;
      public const Int32 ID_FIELD_NAME = 26 ;
      public const String FIELD_NAME = "<#NAME#>" ;
      public const Int32 ID_FIELD_XMIN = 27 ;
      public const String FIELD_XMIN = "<#XMIN#>" ;
      public const Int32 ID_FIELD_XMAX = 28 ;
      public const String FIELD_XMAX = "<#XMAX#>" ;
      public const Int32 ID_FIELD_YMIN = 29 ;
      public const String FIELD_YMIN = "<#YMIN#>" ;
      public const Int32 ID_FIELD_YMAX = 30 ;
      public const String FIELD_YMAX = "<#YMAX#>" ;
      public const Int32 ID_FIELD_PIXELSIZE = 31 ;
      public const String FIELD_PIXELSIZE = "<#PIXELSIZE#>" ;
      public const Int32 ID_FIELD_IMAGETYPE = 32 ;
      public const String FIELD_IMAGETYPE = "<#IMAGETYPE#>" ;
      public const Int32 ID_FIELD_NCOMPRESS = 33 ;
      public const String FIELD_NCOMPRESS = "<#NCOMPRESS#>" ;
      public const Int32 ID_FIELD_NLEVEL = 34 ;
      public const String FIELD_NLEVEL = "<#NLEVEL#>" ;
      public const Int32 ID_FIELD_SRTEXT = 35 ;
      public const String FIELD_SRTEXT = "<#SRTEXT#>" ;
      public const Int32 ID_FIELD_NCOL = 36 ;
      public const String FIELD_NCOL = "<#NCOL#>" ;
      public const Int32 ID_FIELD_NROW = 37 ;
      public const String FIELD_NROW = "<#NROW#>" ;
      public const Int32 ID_FIELD_CELL = 38 ;
      public const String FIELD_CELL = "<#CELL#>" ;
      public const Int32 ID_END = 39 ;
      /// <summary>
      /// ID_END is one past 38, the highest ID given to a string.
      /// </summary>
      public const Int32 ID_LAST = ID_END ; // the last
   }
}
