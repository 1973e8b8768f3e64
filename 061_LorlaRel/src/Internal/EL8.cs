/*
 * Holds SQL statement templates for a spatial database. Each string is paired with an integer
 * constant that numbers it from 0 to 76 in declaration order. The templates use printf-style %s,
 * %d and %.9f placeholders, which .NET composite formatting does not recognise, so string.Format
 * would leave them untouched. Tokens between <# and #> are not SQL syntax and have to be rewritten
 * before a statement can run. The templates cover creating tables and reference systems, reading
 * catalog metadata, selecting features by rectangle or condition, and inserting, updating,
 * deleting or altering columns, with lone tokens reused as result column aliases.
 */
using System;

namespace Internal
{
/// <summary>
/// Every member is a compile-time constant, so callers use them through the type name without
/// creating an instance.
/// </summary>
internal class EL8
{
    /// <summary>
    /// Define key words used for ADO sources.
    /// </summary>
    public const int  wNuc  = 9          ;
    public const int  JNuI  = 100        ;
    public const int  yNuY  = 100        ;
    public const int  YNu1  = 0          ;

    // ADO
    public const string VNuB = "CREATE TABLE %s (<#RECORD_NUMBER#> <#INTEGER#> <#NOT NULL#>,GEOMETRY <#ST_GEOMETRY#>%s,PRIMARY KEY(<#RECORD_NUMBER#>))";

    /// <summary>
    /// From here each index rises by one per template, ending at 76.
    /// </summary>
    public const int  BNuJ  = 0          ;
    /// <summary>
    /// Both %d placeholders take separate arguments. The reference system name created here is the
    /// same one the lookup at index 11 searches for.
    /// </summary>
    public const string DNum = "CREATE SPATIAL REFERENCE SYSTEM \"Default (unbounded)\" IDENTIFIED BY %d ORGANIZATION 'Sybase' IDENTIFIED BY %d TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED SNAP TO GRID 0.000001 TOLERANCE 0.000001";

    public const int  INuZ  = 1          ;
    public const string bNuj = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d TYPE PLANAR COORDINATE X UNBOUNDED COORDINATE Y UNBOUNDED SNAP TO GRID 0.00001 TOLERANCE 0.00001 DEFINITION '%s'";

    public const int  bNu2  = 2          ;
    /// <summary>
    /// %.9f writes the semi-major axis and inverse flattening with nine decimal places.
    /// </summary>
    public const string ENuP = "CREATE SPATIAL REFERENCE SYSTEM \"%s\" IDENTIFIED BY %d ORGANIZATION '%s' IDENTIFIED BY %d TYPE ROUND EARTH ELLIPSOID SEMI MAJOR AXIS %.9f INVERSE FLATTENING %.9f COORDINATE LATITUDE UNBOUNDED COORDINATE LONGITUDE UNBOUNDED ANGULAR UNIT OF MEASURE \"%s\" DEFINITION '%s'";

    public const int  DNuL  = 3          ;
    public const string zNu5 = "DROP TABLE <#IF_EXISTS#> %s";

    public const int  xNuv  = 4          ;
    public const string iNuU = "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND table_name='%s'";

    public const int  LNuO  = 5          ;
    /// <summary>
    /// Differs from index 4 only by pkey='Y', so it returns the primary key columns instead of
    /// every column.
    /// </summary>
    public const string xNuz = "SELECT column_name FROM systable, syscolumn WHERE systable.table_id=syscolumn.table_id AND pkey='Y' AND table_name='%s'";

    public const int  wNCd  = 6          ;
    /// <summary>
    /// The first %s runs straight into the schema condition, so it must be empty or end in AND, as
    /// the catalog filter at index 53 does.
    /// </summary>
    public const string SNCi = "SELECT * FROM <#ST_GEOMETRY_COLUMNS#> <#GC#>, <#ST_SPATIAL_REFERENCE_SYSTEMS#> <#SR#> WHERE %s <#TABLE_SCHEMA#>='%s' AND <#TABLE_NAME#>='%s' AND <#GC#>.<#SRS_ID#>=<#SR#>.<#SRS_ID#>";

    public const int  wNCt  = 7          ;
    /// <summary>
    /// TOP 1 reads the geometry type from a single row only. The first %s is the geometry column
    /// and the second is the table.
    /// </summary>
    public const string qNCW = "SELECT TOP 1 %s.ST_GeometryType() <#GEOMETRY_TYPE#> FROM %s";

    public const int  uNCN  = 8          ;
    public const string lNCA = "SELECT <#TABLE_SCHEMA#>,<#TABLE_NAME#>,<#GEOMETRY_TYPE_NAME#> FROM <#ST_GEOMETRY_COLUMNS#>";

    public const int  aNCg  = 9          ;
    public const string pNCb = "SELECT CURRENT DATABASE <#TABLE_CATALOG#>, CURRENT_USER <#TABLE_SCHEMA#>";

    public const int  qNCV  = 10         ;
    public const string xNCQ = "SELECT * FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE <#SRS_ID#>=%d";

    public const int  ONCe  = 11         ;
    public const string eNCX = "SELECT <#SRS_ID#> FROM <#ST_SPATIAL_REFERENCE_SYSTEMS#> WHERE SRS_NAME='Default (unbounded)'";

    public const int  GNC3  = 12         ;
    /// <summary>
    /// The alias token at index 13 is the same text, so it can name the result column.
    /// </summary>
    public const string iNCK = "SELECT <#MAX#>(<#RECORD_NUMBER#>) <#AS#> <#MAX_RECORD_NUMBERD#> FROM %s";

    public const int  zNC0  = 13         ;
    public const string sNC6 = "<#MAX_RECORD_NUMBERD#>";

    public const int  oNCl  = 14         ;
    /// <summary>
    /// The four aliases match the tokens at indices 15 to 18, but those indices run XMIN, YMIN,
    /// XMAX, YMAX rather than in select order.
    /// </summary>
    public const string lNCT = "SELECT <#MIN#>(<#GEOMETRY#>.ST_Xmin()) <#XMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Xmax()) <#XMAX#>,<#MIN#>(<#GEOMETRY#>.ST_Ymin()) <#YMIN#>,<#MAX#>(<#GEOMETRY#>.ST_Ymax()) <#YMAX#> FROM %s";

    public const int  QNC9  = 15         ;
    public const string UNCM = "<#XMIN#>";

    public const int  eNCs  = 16         ;
    public const string dNCH = "<#YMIN#>";

    public const int  rNCp  = 17         ;
    public const string ANC7 = "<#XMAX#>";

    public const int  SNCx  = 18         ;
    public const string qNCy = "<#YMAX#>";

    public const int  TNCk  = 19         ;
    public const string ANCq = "SELECT * FROM %s";

    public const int  oNCw  = 20         ;
    public const string KNCE = "SELECT * FROM %s WHERE %s";

    public const int  ANCu  = 21         ;
    /// <summary>
    /// The arguments are the table, then the column and the integer compared with it.
    /// </summary>
    public const string KNCC = "SELECT * FROM %s <#GEO#> WHERE (<#GEO#>.%s=%d)";

    public const int  ANCh  = 22         ;
    /// <summary>
    /// The first %s is spliced between the record number and geometry tokens with no separator.
    /// Next come the table, then two points of x, y as strings plus an integer SRID, then one extra
    /// condition.
    /// </summary>
    public const string RNCG = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s ORDER BY <#RECORD_NUMBER#>";

    public const int  wNCo  = 23         ;
    public const string RNCR = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 ORDER BY <#RECORD_NUMBER#>";

    public const int  ENCn  = 24         ;
    /// <summary>
    /// Indices 22 to 25 differ only in the trailing filter: an unparenthesised condition, none,
    /// both forms, or only a parenthesised one.
    /// </summary>
    public const string mNC8 = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND %s AND (%s) ORDER BY <#RECORD_NUMBER#>";

    public const int  YNCa  = 25         ;
    public const string gNCD = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE <#GEO#>.<#GEOMETRY#>.ST_IntersectsRect(NEW ST_Point(%s,%s,%d),NEW ST_Point(%s,%s,%d))=1 AND (%s) ORDER BY <#RECORD_NUMBER#>";

    public const int  ENCF  = 26         ;
    /// <summary>
    /// Indices 26 to 29 repeat the same column layout without the rectangle test. Index 29 has the
    /// same text as index 26.
    /// </summary>
    public const string rNCr = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";

    public const int  rNCS  = 27         ;
    public const string fNC4 = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> ORDER BY <#RECORD_NUMBER#>";

    public const int  BNCf  = 28         ;
    public const string ANCc = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s AND (%s) ORDER BY <#RECORD_NUMBER#>";

    public const int  INCI  = 29         ;
    public const string lNCY = "SELECT <#RECORD_NUMBER#>%s<#GEOMETRY#>.<#ST_AsBinary()#> <#GEOMETRY#> FROM %s <#GEO#> WHERE %s ORDER BY <#RECORD_NUMBER#>";

    public const int  HNC1  = 30         ;
    /// <summary>
    /// The length query and the substr query at index 31 share the cast width argument. The substr
    /// form adds a start and a count before the alias, table and record number.
    /// </summary>
    public const string mNCB = "SELECT length(cast(ST_AsText(%s) as lvarchar(%d))) %s FROM %s WHERE <#RECORD_NUMBER#>=%d";

    public const int  JNCJ  = 31         ;
    public const string tNCm = "SELECT substr(cast(ST_AsText(%s) as lvarchar(%d)),%d,%d) %s FROM %s WHERE <#RECORD_NUMBER#>=%d";

    public const int  ONCZ  = 32         ;
    public const string fNCj = "DELETE FROM %s WHERE %s=%d";

    public const int  gNC2  = 33         ;
    /// <summary>
    /// The geometry parameter uses its own token &lt;#:GEOMETRY#&gt; rather than a colon before the
    /// geometry token.
    /// </summary>
    public const string ANCP = "<#RECORD_NUMBER#>=:<#RECORD_NUMBER#>,<#GEOMETRY#>=<#:GEOMETRY#>";

    public const int  CNCL  = 34         ;
    public const string vNC5 = "UPDATE %s SET %s WHERE %s=%s";

    public const int  oNCv  = 35         ;
    /// <summary>
    /// Unlike index 34, the last placeholder follows a colon, so it names a bind parameter instead
    /// of holding a literal value.
    /// </summary>
    public const string cNCU = "UPDATE %s SET %s WHERE %s=:%s";

    public const int  UNCO  = 36         ;
    /// <summary>
    /// The column list here and the parameter list at index 37 fill the two %s slots of the INSERT
    /// at index 38 in matching order.
    /// </summary>
    public const string hNCz = "<#RECORD_NUMBER#>,<#GEOMETRY#>";

    public const int  SNhd  = 37         ;
    public const string oNhi = ":<#RECORD_NUMBER#>,:<#GEOMETRY#>";

    public const int  rNht  = 38         ;
    public const string eNhW = "INSERT INTO %s (%s) VALUES (%s)";

    public const int  YNhN  = 39         ;
    /// <summary>
    /// The column name is wrapped in quote tokens so that names the database would otherwise reject
    /// can still be used.
    /// </summary>
    public const string xNhA = "ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>";

    public const int  VNhg  = 40         ;
    /// <summary>
    /// %d is the VARCHAR length.
    /// </summary>
    public const string wNhb = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR#>(%d)";

    public const int  jNhV  = 41         ;
    public const string vNhQ = "ALTER TABLE %s <#ALTER#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#VARCHAR_LEN#> <#VARCHAR#>(%d)";

    public const int  JNhe  = 42         ;
    public const string DNhX = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DATE#>";

    public const int  ENh3  = 43         ;
    public const string sNhK = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#LOGICAL#>";

    public const int  yNh0  = 44         ;
    public const string nNh6 = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#INTEGER#>";

    public const int  XNhl  = 45         ;
    public const string QNhT = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#BIGINT#>";

    public const int  xNh9  = 46         ;
    public const string ANhM = "ALTER TABLE %s ADD <#QUOTE LEFT#>%s<#QUOTE RIGHT#> <#DOUBLE#>";

    public const int  kNhs  = 47         ;
    public const string sNhH = "%s=%d";

    public const int  ONhp  = 48         ;
    /// <summary>
    /// Both bounds are inclusive, and the column is passed twice. For example, ID, 10, ID, 20 gives
    /// "(ID&gt;=10) and (ID&lt;=20)".
    /// </summary>
    public const string pNh7 = "(%s>=%d) and (%s<=%d)";

    public const int  kNhx  = 49         ;
    /// <summary>
    /// The leading spaces and absent trailing AND make this a complete condition, unlike index 53.
    /// </summary>
    public const string qNhy = "      <#TABLE_CATALOG#>='%s'  AND <#TABLE_SCHEMA#>='%s'  AND <#TABLE_NAME#>='%s'";

    public const int  bNhk  = 50         ;
    public const string dNhq = "<#MAX_NAMELENGTH#>";

    public const int  NNhw  = 51         ;
    public const string bNhE = "<#ST_GEOMETRY_COLUMNS#>";

    public const int  GNhu  = 52         ;
    public const string aNhC = "<#ST_SPATIAL_REFERENCE_SYSTEMS#>";

    public const int  INhh  = 53         ;
    public const string zNhG = "<#TABLE_CATALOG#>='%s' AND";

    public const int  yNho  = 54         ;
    public const string JNhR = "<#GEOMETRY_TYPE#>";

    public const int  rNhn  = 55         ;
    public const string kNh8 = "<#COLUMN_NAME#>";

    public const int  hNha  = 56         ;
    public const string WNhD = "<#TABLE_CATALOG#>";

    public const int  oNhF  = 57         ;
    public const string nNhr = "<#TABLE_SCHEMA#>";

    public const int  gNhS  = 58         ;
    public const string BNh4 = "<#TABLE_NAME#>";

    public const int  aNhf  = 59         ;
    public const string JNhc = "<#GEOMETRY_TYPE_NAME#>";

    public const int  pNhI  = 60         ;
    public const string INhY = "<#DEFINITION#>";

    public const int  aNh1  = 61         ;
    public const string DNhB = "<#RECORD_NUMBER#>";

    public const int  iNhJ  = 62         ;
    public const string mNhm = "<#GEOMETRY#>";

    public const int  ONhZ  = 63         ;
    /// <summary>
    /// The text argument sits inside single quotes, and the integer SRID follows it.
    /// </summary>
    public const string DNhj = "<#ST_GeomFromText#>('%s',%d)";

    public const int  hNh2  = 64         ;
    /// <summary>
    /// Holds two name= lines, each ending with CRLF.
    /// </summary>
    public const string SNhP = "<#RECORD_NUMBER#>=\r\n<#GEOMETRY#>=\r\n";

    public const int  QNhL  = 65         ;
    public const string YNh5 = "<#GEO#>";

    public const int  rNhv  = 66         ;
    public const string LNhU = "<#ST_POINT#>";

    public const int  BNhO  = 67         ;
    public const string KNhz = "<#ST_MULTIPOINT#>";

    public const int  RNGd  = 68         ;
    public const string SNGi = "<#ST_LINESTRING#>";

    public const int  HNGt  = 69         ;
    public const string pNGW = "<#ST_MULTILINESTRING#>";

    public const int  RNGN  = 70         ;
    public const string ANGA = "<#ST_POLYGON#>";

    public const int  yNGg  = 71         ;
    public const string hNGb = "<#ST_MULTIPOLYGON#>";

    public const int  SNGV  = 72         ;
    public const string iNGQ = "<#ST_GEOMETRY#>";

    public const int  zNGe  = 73         ;
    public const string bNGX = "<#SRS_ID#>";

    public const int  tNG3  = 74         ;
    public const string qNGK = "(SRID=%d)";

    public const int  uNG0  = 75         ;
    /// <summary>
    /// The arguments are the index name, the table and the column list. Index 76 adds UNIQUE.
    /// </summary>
    public const string uNG6 = "CREATE INDEX %s ON %s (%s)";

    public const int  uNGl  = 76         ;
    public const string qNGT = "CREATE UNIQUE INDEX %s ON %s (%s)";

    /// <summary>
    /// Both values are one past the last template index, which equals the 77 templates numbered 0
    /// to 76.
    /// </summary>
    public const int  WNG9  = 77         ;
    public const int  oNGM  = 77         ;
}
}
