/*
 * SdeRasterConstants holds shared integer and string constants for raster access. Each SQL
 * template is paired with an integer ID, and the templates leave printf-style %s and %d slots plus
 * <#...#> markers to be filled before a query runs. The other groups give codes for pixel type,
 * compression, interleave and resampling.
 */
namespace Internal
{
	internal class SdeRasterConstants
	{
		public const int ID_TABLE_EXISTS = 0;

		public const string SQL_TABLE_EXISTS = "SELECT * FROM DBO.SYSOBJECTS WHERE ID = object_id(N'%s') AND OBJECTPROPERTY(id, N'IsUserTable') = 1";

		public const int ID_SELECT_RASTER_COLUMNS_FILTERED = 1;

		/// <summary>
		/// The first %s takes an optional prefix such as SQL_DATABASE_NAME_FILTER. That prefix ends
		/// in AND, so it joins straight onto the OWNER test.
		/// </summary>
		public const string SQL_SELECT_RASTER_COLUMNS_FILTERED = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC WHERE %s OWNER='%s' AND TABLE_NAME='%s' ";

		public const int ID_SELECT_RASTER_COLUMNS = 2;

		public const string SQL_SELECT_RASTER_COLUMNS = "SELECT * FROM <#SDE.#><#SDE_#>RASTER_COLUMNS SRC ";

		public const int ID_SELECT_RASTER_BANDS = 3;

		/// <summary>
		/// Both %s slots take per-column table names built from SQL_RASTER_TABLE and
		/// SQL_BAND_TABLE. The rasters and bands for one RASTER_ID are joined on that id.
		/// </summary>
		public const string SQL_SELECT_RASTER_BANDS = "SELECT * FROM %s RAS, %s BND WHERE RAS.RASTER_ID = %d AND RAS.RASTER_ID = BND.RASTER_ID";

		public const int ID_SELECT_RASTERS = 4;

		public const string SQL_SELECT_RASTERS = "SELECT * FROM %s RAS";

		public const int ID_SELECT_AUX = 5;

		public const string SQL_SELECT_AUX = "SELECT * FROM %s AUX WHERE AUX.RASTERBAND_ID = %d ";

		public const int ID_SELECT_BLOCK = 6;

		/// <summary>
		/// Picks out a single block by band id, RRD_FACTOR level, row number and column number.
		/// </summary>
		public const string SQL_SELECT_BLOCK = "SELECT BLOCK_DATA FROM %s BLK WHERE BLK.RASTERBAND_ID = %d AND BLK.RRD_FACTOR = %d AND BLK.ROW_NBR = %d and BLK.COL_NBR = %d";

		public const int ID_SELECT_SPATIAL_REFERENCE = 7;

		public const string SQL_SELECT_SPATIAL_REFERENCE = "SELECT * FROM <#SDE.#><#SDE_#>SPATIAL_REFERENCES <#SSR#> WHERE <#SSR#>.<#SRID#> = %d";

		public const int ID_SELECT_TABLE = 8;

		public const string SQL_SELECT_TABLE = "SELECT * FROM %s.%s %s";

		public const int ID_DATABASE_NAME_FILTER = 9;

		public const string SQL_DATABASE_NAME_FILTER = "DATABASE_NAME='%s' AND";

		public const int ID_DATABASE_NAME_FILTER_ALT = 10;

		public const string SQL_DATABASE_NAME_FILTER_ALT = "DATABASE_NAME='%s' AND";

		public const int ID_RASTER_TABLE = 11;

		/// <summary>
		/// These name patterns join an owner with a number. For example, owner X and number 5 give
		/// X.SDE_RAS_5.
		/// </summary>
		public const string SQL_RASTER_TABLE = "%s.SDE_RAS_%d";

		public const int ID_BAND_TABLE = 12;

		public const string SQL_BAND_TABLE = "%s.SDE_BND_%d";

		public const int ID_BLOCK_TABLE = 13;

		public const string SQL_BLOCK_TABLE = "%s.SDE_BLK_%d";

		public const int ID_AUX_TABLE = 14;

		public const string SQL_AUX_TABLE = "%s.SDE_AUX_%d";

		/// <summary>
		/// The template IDs run from 0 to 14, so ID_LAST and SQL_COMMAND_COUNT are both 15, one
		/// past the highest ID.
		/// </summary>
		public const int ID_LAST = 15;

		public const int SQL_COMMAND_COUNT = 15;

		/// <summary>
		/// Each name is followed by CRLF, including the last one.
		/// </summary>
		public const string SDE_SYSTEM_TABLES = "SDE.SDE_LAYERS\r\nSDE.SDE_SPATIAL_REFERENCES\r\nSDE.SDE_RASTER_COLUMNS\r\n";

		/// <summary>
		/// Each signed integer type is its unsigned counterpart plus one, for example 64 and 65.
		/// </summary>
		public const int PIXEL_TYPE_1BIT = 8;

		public const int PIXEL_TYPE_4BIT = 32;

		public const int PIXEL_TYPE_8BIT_U = 64;

		public const int PIXEL_TYPE_8BIT_S = 65;

		public const int PIXEL_TYPE_16BIT_U = 128;

		public const int PIXEL_TYPE_16BIT_S = 129;

		public const int PIXEL_TYPE_32BIT_U = 256;

		public const int PIXEL_TYPE_32BIT_S = 257;

		public const int PIXEL_TYPE_32BIT_REAL = 258;

		public const int PIXEL_TYPE_64BIT_REAL = 512;

		public const int COMPRESSION_NONE = 0;

		public const int COMPRESSION_LZ77 = 1;

		public const int COMPRESSION_JPEG = 2;

		public const int COMPRESSION_JPEG2000 = 3;

		public const int INTERLEAVE_BAND = 0;

		public const int INTERLEAVE_PIXEL = 1;

		public const int RESAMPLE_NEAREST = 0;

		public const int RESAMPLE_BILINEAR = 1;

		public const int RESAMPLE_BICUBIC = 2;

		public const int KIND_2 = 2;

		public const int KIND_3 = 3;

		public const int KIND_4 = 4;

		public SdeRasterConstants()
		{
		}
	}
}
