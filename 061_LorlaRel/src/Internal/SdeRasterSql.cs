/*
 * Collects the SQL text templates and numeric codes for raster catalogue queries. Each ID_
 * constant pairs with the SQL_ string next to it. The strings carry printf-style %s and %d slots
 * and <#...#> tokens, so none is runnable SQL until these are filled. The table-name templates
 * produce names that go into the query templates, and the cst codes are plain integer values.
 */
namespace Internal
{
    internal class SdeRasterSql
    {
        public const int ID_SYSOBJECTS = 0;
        public const string SQL_SYSOBJECTS = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";
        public const int ID_RASTER_COLUMNS_WHERE = 1;
        /// <summary>
        /// The first %s takes an optional prefix clause such as SQL_DATABASE_NAME, whose trailing
        /// AND joins it to OWNER. Filled with database D, it reads WHERE DATABASE_NAME='D' AND
        /// OWNER=...
        /// </summary>
        public const string SQL_RASTER_COLUMNS_WHERE = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC WHERE %s OWNER='%s' AND TABLE_NAME='%s' ";
        public const int ID_RASTER_COLUMNS = 2;
        public const string SQL_RASTER_COLUMNS = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC ";
        public const int ID_RASTER_BAND = 3;
        /// <summary>
        /// Both %s slots take table names built from SQL_RAS_TABLE and SQL_BND_TABLE, and %d takes
        /// the raster id.
        /// </summary>
        public const string SQL_RASTER_BAND = "SELECT * FROM %s RAS, %s BND WHERE RAS.RASTER_ID = %d AND RAS.RASTER_ID = BND.RASTER_ID";
        public const int ID_RASTER = 4;
        public const string SQL_RASTER = "SELECT * FROM %s RAS";
        public const int ID_AUX = 5;
        public const string SQL_AUX = "SELECT * FROM %s AUX WHERE AUX.RASTERBAND_ID = %d ";
        public const int ID_BLOCK_DATA = 6;
        /// <summary>
        /// Placeholders are filled in order: block table, band id, RRD factor, row number, column
        /// number.
        /// </summary>
        public const string SQL_BLOCK_DATA = "SELECT BLOCK_DATA FROM %s BLK WHERE BLK.RASTERBAND_ID = %d AND BLK.RRD_FACTOR = %d AND BLK.ROW_NBR = %d and BLK.COL_NBR = %d";
        public const int ID_SPATIAL_REFERENCES = 7;
        public const string SQL_SPATIAL_REFERENCES = "SELECT * FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SSR#>.<#SRID#> = %d";
        public const int ID_SELECT_TABLE = 8;
        public const string SQL_SELECT_TABLE = "SELECT * FROM %s.%s %s";
        public const int ID_DATABASE_NAME = 9;
        public const string SQL_DATABASE_NAME = "DATABASE_NAME='%s' AND";
        public const int ID_DATABASE_NAME_AUX = 10;
        public const string SQL_DATABASE_NAME_AUX = "DATABASE_NAME='%s' AND";
        public const int ID_RAS_TABLE = 11;
        /// <summary>
        /// Filled with owner O and number 7, this gives O.SDE_RAS_7; the BND, BLK and AUX templates
        /// below follow the same pattern.
        /// </summary>
        public const string SQL_RAS_TABLE = "%s.SDE_RAS_%d";
        public const int ID_BND_TABLE = 12;
        public const string SQL_BND_TABLE = "%s.SDE_BND_%d";
        public const int ID_BLK_TABLE = 13;
        public const string SQL_BLK_TABLE = "%s.SDE_BLK_%d";
        public const int ID_AUX_TABLE = 14;
        public const string SQL_AUX_TABLE = "%s.SDE_AUX_%d";
        public const int ID_SQL_END = 15;
        public const int ID_SDE_SYSTEM_TABLES = 15;
        /// <summary>
        /// Three table names, each followed by CRLF, including the last.
        /// </summary>
        public const string SQL_SDE_SYSTEM_TABLES = "SDE.SDE_LAYERS\r\nSDE.SDE_SPATIAL_REFERENCES\r\nSDE.SDE_RASTER_COLUMNS\r\n";

        public const int cstAlpha = 8;
        public const int cstQueryDatabase = 32;
        /// <summary>
        /// The query codes are built from bits: 65 is 64 plus 1, 129 is 128 plus 1, and 257 and 258
        /// are 256 plus 1 and 2.
        /// </summary>
        public const int cstQueryMask = 64;
        public const int cstQueryUser = 65;
        public const int cstQueryURLFrom = 128;
        public const int cstQueryURLTo = 129;
        public const int cstQueryWhere = 256;
        public const int cstQueryWhereDatabase = 257;
        public const int cstQueryWhereUser = 258;
        public const int cstStatistics = 512;
        public const int cstEXBlob = 0;
        public const int cstEXBlock = 1;
        public const int cstEXFile = 2;
        public const int cstEXInternal = 3;
        public const int cstSingleBand = 0;
        public const int cstMultiBand = 1;
        public const int cstContinuous = 0;
        public const int cstDiscrete = 1;
        public const int cstRaster = 2;
        public const int cstRGB = 2;
        public const int cstSingle = 3;
        public const int cstYUV = 4;
    }
}
