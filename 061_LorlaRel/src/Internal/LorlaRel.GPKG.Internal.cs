/*
 * Reads the binary geometry blobs stored in GeoPackage tables and holds the SQL text used to
 * create, fill and query such a package. GpkgHeader.Parse decodes the flag byte, the SRS id and
 * the optional envelope, and records where the header ends. Gpkg.Parse builds on that: it splits
 * off a four-byte extension code when the header is flagged as extended and passes the rest to
 * Copy as WKB. ParseExtent and ParseShape add shape creation on top of these parsers. Both parsers
 * are structs that keep their results in their own fields, so each call overwrites the last result
 * and must be made on a variable, not on a copy. GpkgConst pairs each SQL template with a
 * consecutive integer id; templates carry printf-style %s and %d slots and <#...#> tokens that
 * have to be filled before the text is run.
 */
namespace Internal
{
  using System;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;

  #region GpkgHeader

  /// <summary>
  /// Decoded fixed part of one geometry blob; every field is overwritten by Parse, so a single
  /// instance describes only the most recently parsed buffer.
  /// </summary>
  internal struct GpkgHeader // GisGpkg_Header
  {
   /// <summary>
   /// Spatial reference id read as a 32-bit integer from bytes 4 to 7.
   /// </summary>
   internal int SrsId;
   /// <summary>
   /// Bounding box; only the axes that the envelope type carries come from the blob, and the rest
   /// keep the values from GisNoWorld3D.
   /// </summary>
   internal LorlaRel.RENNORIX.DRAROVEL_Extent3D Extent;
   /// <summary>
   /// Not set by Parse; only Gpkg.ParseExtent fills it, and only when it has to decode the WKB
   /// because the header holds no envelope.
   /// </summary>
   internal LorlaRel.RENNORIX.DRAROVEL_ShapeType ShapeType;
   /// <summary>
   /// Taken from bit 4 (mask 0x10) of the flag byte.
   /// </summary>
   internal bool IsEmpty;
   /// <summary>
   /// Taken from bit 5 (mask 0x20) of the flag byte; when true, Gpkg.Parse expects four extension
   /// bytes right after the header.
   /// </summary>
   internal bool IsExtended;
   /// <summary>
   /// Envelope layout code from bits 1 to 3 of the flag byte: 0 means none, 1 means xy, 2 means
   /// xyz, 3 means xym and 4 means xyzm, as the branches in Parse read them.
   /// </summary>
   internal int EnvelopeType;
   /// <summary>
   /// Byte index in the buffer where the data after the header starts; set only on success.
   /// </summary>
   internal int Offset;

    // ***********************************************************
    // Parse the header of a GPKG bytearray
    //
    // Parameters:
    //   buf : GPKG bytearray
    // Returns:
    //   True if successful.
    //
    // Note: Assigned 'Offset' will point to the first byte after the header
    // ***********************************************************
    public bool Parse( byte[] buf )
    {        
        // Holds the flag byte first, then serves as the running read position; as a byte it stays
        // small here because the largest position reached is 72.
        byte cur ;
      bool result ; 
        result = false;
        if( buf == null )
          return result;
        // Only the length is tested against 4 here, yet the SRS id and envelope reads below index
        // further into the buffer.
        if( buf.Length < 4 )
          return result;
        // The first two bytes must equal the fixed values 71 and 80; any other prefix is rejected
        // before any field is changed.
        if( ( buf[ 0 ] != 71 ) || ( buf[ 1 ] != 80 ) )
          return result;

        cur = buf[3];
       IsEmpty      = ( cur & 0x10 ) == 0x10; // 0001 0000
       IsExtended   = ( cur & 0x20 ) == 0x20; // 0010 0000
       // Masking with 0xE keeps bits 1 to 3 and the shift moves them down; for example a flag byte
       // of 0x05 gives 0x05 & 0x0E = 0x04, then 0x04 >> 1 = 2, which is an xyz envelope.
       EnvelopeType = ( ( cur & 0xE ) >> 1 );
       SrsId                = BitConverter.ToInt32( buf, 4 );
        // Resets the extent before the envelope is read, so axes the envelope lacks never keep
        // values from an earlier buffer.
        Extent         = LorlaRel.RENNORIX.__Global.GisNoWorld3D();

        // The envelope starts after the four fixed bytes and the four-byte SRS id.
        cur = 8;
        // Every envelope type from 1 upward starts with the four xy doubles in the order xmin,
        // xmax, ymin, ymax, so this block runs before the z or m pairs.
        if( EnvelopeType >= 1 )
        { // xmin, xmax, ymin, ymax
         Extent.XMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8); 
         Extent.XMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.YMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.YMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
        }
        // After the xy block the position is 40; a z or m pair moves it to 56, and type 4 reads z
        // then m and moves it to 72.
        if( EnvelopeType == 2 )
        { // zmin, zmax
         Extent.ZMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.ZMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
        }
        else    
        if( EnvelopeType == 3 )
        { // mmin, mmax
         Extent.MMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.MMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
        }
        else    
        if( EnvelopeType == 4 )
        {
         Extent.ZMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.ZMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.MMin = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
         Extent.MMax = BitConverter.ToDouble( buf, cur );
          cur = (byte)(cur + 8);
        }

        // For example, envelope type 1 gives Offset 8 + 4 * 8 = 40, and type 0 gives 8.
        Offset = cur;

        result = true;
        return result;
    }
  }
  #endregion // GpkgHeader

  #region Gpkg

  /// <summary>
  /// One parsed geometry blob: the header, the optional extension code and the WKB body, filled by
  /// the methods below.
  /// </summary>
  internal struct Gpkg // GisGPKG
  {
    /// <summary>
    /// Mutated in place by Header.Parse because it is a field of a struct; changing it into a
    /// property would make each call parse into a temporary copy.
    /// </summary>
    internal GpkgHeader Header;
    /// <summary>
    /// Left untouched when the header is not extended, so it may still hold the bytes of an earlier
    /// buffer.
    /// </summary>
    internal byte[] ExtensionCode;
    /// <summary>
    /// Set by Parse, and by ParseExtent when the header has no envelope; set to null when Parse
    /// fails.
    /// </summary>
    internal byte[] Wkb;

    // ***********************************************************
    // Parse GPKG bytearray to header and WKB
    //
    // Parameters:
    //   buf : GPKG bytearray
    // Returns:
    //   True if successful.
    // ***********************************************************
    public bool Parse( byte[] buf )
    {
        // Starts at the end of the header and moves past the extension code when there is one.
        int offset;
        bool result ;
        // The header has to be parsed first, because both the extended flag and the start offset
        // come from it.
        result = ParseHeader( buf );
        if (result)
        {
          offset = Header.Offset;
          if( Header.IsExtended )
          {
                // Resize allocates the array when it is null and leaves a four-byte array at four
                // bytes, so repeated calls reuse the same size.
                System.Array.Resize( ref ExtensionCode, 4 );
                Buffer.BlockCopy( buf, offset, ExtensionCode, 0, 4 );
                // The WKB body therefore starts four bytes later for extended blobs; for example,
                // an xy envelope gives WKB from byte 44 instead of 40.
                offset = offset + 4;
          }
          // Everything from the offset to the end of the buffer is treated as WKB.
          Wkb = LorlaRel.RTL.__Global.Copy( buf, offset, buf.Length - offset );
        }
        else
          Wkb = null;
        return result;
    }

    // ***********************************************************
    // Parse the header of a GPKG bytearray
    //
    // Parameters:
    //   buf : GPKG bytearray
    // Returns:
    //   True if successful.
    // ***********************************************************
    public bool ParseHeader( byte[] buf )
    {
        bool result ;
        // Delegates to GpkgHeader.Parse on the Header field, so the result lands in this struct's
        // own header.
        result = Header.Parse( buf );
        return result;
    }

    // ***********************************************************
    // Get extent and shape type
    //
    // Parameters:
    //   buf : GPKG bytearray
    // Returns:
    //   True if successful.
    // ***********************************************************
    public bool ParseExtent( byte[] buf )
    {
        // Assigned only when the header has no envelope; the early return below leaves it unused.
        LorlaRel.RENNORIX.DRAROVEL_Shape shape;
        bool result ;
        result = ParseHeader( buf );
        if( ! result )
          return result;

        // When the blob carries an envelope, the extent is already filled in by the header parse
        // and no shape is built; ShapeType is not updated on this path.
        if( Header.EnvelopeType != 0 ) // extent already in header
        {
          result = true;
          return result;
        }

        // no extended info, decode geometry
        Wkb = LorlaRel.RTL.__Global.Copy( buf, Header.Offset, buf.Length - Header.Offset );

        // Building a shape is the only way to get an extent and type when the header has no
        // envelope.
        shape = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( Wkb );

        try
        {
          // A missing or empty shape counts as a failure, and the header then keeps the extent it
          // got from GisNoWorld3D.
          if( ( shape == null ) || ( shape.IsEmpty ) )
            result = false;
          else
          {
            Header.Extent      = shape.Extent3D;
            Header.ShapeType   = shape.ShapeType;
            result = true;
          }
        }
        finally
        {
          // The ref parameter of FreeObject is typed object, and a ref argument must match that
          // type exactly, so the shape goes into an object variable first.
          object obj = shape;
          // Runs in the finally block, so the shape is passed to FreeObject even when reading
          // Extent3D or ShapeType throws.
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }

        return result;
    }

    // ***********************************************************
    // Parse GPKG bytearray and return shape
    //
    // Parameters:
    //   buf : GPKG bytearray
    // Returns:
    //   Shape or null if unsuccessful.
    // ***********************************************************
    public LorlaRel.RENNORIX.DRAROVEL_Shape ParseShape( byte[] buf )
    {
        LorlaRel.RENNORIX.DRAROVEL_Shape result;
        // Parse fills Header, ExtensionCode and Wkb before the factory reads Wkb, so the shape is
        // built from the body that follows any extension code.
        if( Parse( buf ) )
        {
        // The factory result is returned as it comes, and releasing it is left to the caller.
        result = LorlaRel.RENNORIX.DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( Wkb );
        }
        else
          result = null;
        return result;
    }
  }
  #endregion // Gpkg

  #region GpkgConst

  /// <summary>
  /// SQL templates for GeoPackage work, each paired with an integer id; the ids run from 0 without
  /// gaps, and ID_END and ID_COUNT both equal the number of templates.
  /// </summary>
  internal class GpkgConst // __Const_GPKG
  {
     /// <summary>
     /// Plain numeric limits; nothing in this class uses them.
     /// </summary>
     public const Int32  LIMIT_99  =  99;
     public const Int32  LIMIT_100  =  100;
     public const Int32  LIMIT_500  =  500;
     public const Int32  ID_SET_APPLICATION_ID  =  0;

     /// <summary>
     /// Sets the SQLite application_id header field to a fixed number, which identifies the
     /// database file type.
     /// </summary>
     public const string SET_APPLICATION_ID  =  "PRAGMA application_id = 1196437808";
     public const Int32  ID_CREATE_SPATIAL_REF_SYS  =  1;
     /// <summary>
     /// This table has to exist before the contents and geometry columns tables, because their
     /// foreign keys reference srs_id here.
     /// </summary>
     public const string CREATE_SPATIAL_REF_SYS  =  "CREATE TABLE gpkg_spatial_ref_sys (" +
                                  "  srs_name TEXT NOT NULL," +
                                  "  srs_id INTEGER NOT NULL PRIMARY KEY," +
                                  "  organization TEXT NOT NULL," +
                                  "  organization_coordsys_id INTEGER NOT NULL," +
                                  "  definition  TEXT NOT NULL," +
                                  "  description TEXT) ;" ;
     public const Int32  ID_INSERT_SRS_CARTESIAN  =   2;
     /// <summary>
     /// Adds the srs_id -1 row for undefined Cartesian coordinates.
     /// </summary>
     public const string INSERT_SRS_CARTESIAN  = "INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, organization, " +
                                  "organization_coordsys_id, definition) VALUES ('Undefined Cartesian', -1, 'NONE', -1, 'Undefined')" ;
     public const Int32  ID_INSERT_SRS_GEOGRAPHIC  =  3;
     /// <summary>
     /// Adds the srs_id 0 row for undefined geographic coordinates.
     /// </summary>
     public const string INSERT_SRS_GEOGRAPHIC  =  "INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, organization, organization_coordsys_id, " +
                                  "definition)  VALUES ('Undefined Geographic', 0, 'NONE', 0, 'Undefined')" ;
     public const Int32  ID_INSERT_SRS_WGS84  =  4;
     /// <summary>
     /// Adds the WGS 84 row with srs_id 4326 and its full WKT definition.
     /// </summary>
     public const string INSERT_SRS_WGS84  =  "INSERT INTO gpkg_spatial_ref_sys ( srs_name, srs_id, organization, organization_coordsys_id, " +
                                  "definition)  VALUES ('WGS84', 4326, 'epsg', 4326, " +
                                  " 'GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\", 6378137,298.257223563,AUTHORITY[\"EPSG\","+
                                  "\"7030\"]],AUTHORITY[\"EPSG\", \"6326\"]],PRIMEM[\"Greenwich\",0,AUTHORITY[\"EPSG\",\"8901\"]],UNIT "+
                                  "[\"degree\",0.0174532925199433,AUTHORITY[\"EPSG\",\"9122\"]],AUTHORITY [\"EPSG\",\"4326\"]]')" ;
     public const Int32  ID_CREATE_CONTENTS  =  5;
     /// <summary>
     /// Has no placeholders and uses single % signs inside strftime, so it must run as written;
     /// passing it through the %s/%d formatter would treat those signs as directives.
     /// </summary>
     public const string CREATE_CONTENTS  =  "CREATE TABLE gpkg_contents (" +
                                  "   table_name TEXT NOT NULL PRIMARY KEY," +
                                  "   data_type TEXT NOT NULL," +
                                  "   identifier TEXT UNIQUE," +
                                  "   description TEXT DEFAULT ''," +
                                  "   last_change DATETIME" +
                                  " NOT NULL DEFAULT (strftime('%Y-%m-%dT%H:%M:%fZ','now'))," +
                                  "   min_x DOUBLE," +
                                  "   min_y DOUBLE," +
                                  "   max_x DOUBLE," +
                                  "   max_y DOUBLE," +
                                  "   srs_id INTEGER," +
                                  "   CONSTRAINT fk_gc_r_srs_id FOREIGN KEY (srs_id)" +
                                  " REFERENCES gpkg_spatial_ref_sys(srs_id)" +
                                  " ) ;" ;
     public const Int32  ID_CREATE_GEOMETRY_COLUMNS  =  6;
     /// <summary>
     /// UNIQUE(table_name) allows only one geometry column per table, which is why
     /// UPDATE_GEOMETRY_COLUMNS and DELETE_GEOMETRY_COLUMNS match on table_name alone.
     /// </summary>
     public const string CREATE_GEOMETRY_COLUMNS  =  "CREATE TABLE gpkg_geometry_columns (" +
                                  "   table_name TEXT NOT NULL," +
                                  "   column_name TEXT NOT NULL," +
                                  "   geometry_type_name TEXT NOT NULL," +
                                  "   srs_id INTEGER NOT NULL," +
                                  "   z TINYINT NOT NULL," +
                                  "   m TINYINT NOT NULL," +
                                  "   CONSTRAINT pk_geom_cols PRIMARY KEY (table_name, column_name)," +
                                  "   CONSTRAINT uk_gc_table_name UNIQUE (table_name)," +
                                  "   CONSTRAINT fk_gc_tn FOREIGN KEY (table_name)" +
                                  " REFERENCES gpkg_contents(table_name)," +
                    "   CONSTRAINT fk_gc_srs FOREIGN KEY (srs_id)" +
                                  " REFERENCES gpkg_spatial_ref_sys (srs_id)" +
                                  " ) ;" ;
     public const Int32  ID_CREATE_EXTENSIONS  =   7;
     /// <summary>
     /// The UNIQUE constraint over table, column and extension name makes a second identical
     /// registration fail, such as INSERT_RTREE_EXTENSION run twice.
     /// </summary>
     public const string CREATE_EXTENSIONS  = "CREATE TABLE gpkg_extensions (" +
                                  "   table_name TEXT," +
                                  "   column_name TEXT," +
                                  "   extension_name TEXT NOT NULL," +
                                  "   definition TEXT NOT NULL," +
                                  "   scope TEXT NOT NULL," +
                                  "   CONSTRAINT ge_tce UNIQUE (table_name, column_name, extension_name)" +
                                  " ) ;" ;
    public const Int32  ID_CREATE_DATA_COLUMNS   =  8;
    /// <summary>
    /// Holds one row per table and column pair; the foreign key ties each row to a table registered
    /// in gpkg_contents.
    /// </summary>
    public const string CREATE_DATA_COLUMNS   = "CREATE TABLE gpkg_data_columns (" +
                                  "   table_name TEXT NOT NULL," +
                                  "   column_name TEXT NOT NULL," +
                                  "   name TEXT," +
                                  "   title TEXT," +
                                  "   description TEXT," +
                                  "   mime_type TEXT," +
                                  "   constraint_name TEXT," +
                                  "   CONSTRAINT pk_gdc PRIMARY KEY (table_name, column_name)," +
                                  "   CONSTRAINT fk_gdc_tn FOREIGN KEY (table_name)" +
                                  " REFERENCES gpkg_contents(table_name)" +
                                  " ) ;" ;
     public const Int32  ID_CREATE_DATA_COLUMN_CONSTRAINTS  =  9;
     /// <summary>
     /// Rows are unique per name, type and value, so a range or enum constraint may have several
     /// value rows under one name.
     /// </summary>
     public const string CREATE_DATA_COLUMN_CONSTRAINTS  =  "CREATE TABLE gpkg_data_column_constraints (" +
                                  "   constraint_name TEXT NOT NULL," +
                                  "   constraint_type TEXT NOT NULL," +
                                  "   value TEXT," +
                                  "   min NUMERIC," +
                                  "   minIsInclusive BOOLEAN," +
                                  "   max NUMERIC," +
                                  "   maxIsInclusive BOOLEAN," +
                                  "   Description TEXT," +
                                  "   CONSTRAINT gdcc_ntv UNIQUE (constraint_name, constraint_type, value)" +
                                  " ) ;" ;
     public const Int32  ID_CREATE_METADATA  =  10;
     /// <summary>
     /// id is an INTEGER PRIMARY KEY, so SQLite assigns it when an insert leaves it out.
     /// </summary>
     public const string CREATE_METADATA  =  "CREATE TABLE gpkg_metadata (" +
                                  "   id INTEGER CONSTRAINT m_pk PRIMARY KEY ASC NOT NULL," +
                                  "   md_scope TEXT NOT NULL DEFAULT 'dataset'," +
                                  "   md_standard_uri TEXT NOT NULL," +
                                  "   mime_type TEXT NOT NULL DEFAULT 'text/xml'," +
                                  "   metadata TEXT NOT NULL" +
                                  " ) ;" ;
     public const Int32  ID_CREATE_METADATA_REFERENCE  =  11;
     /// <summary>
     /// md_file_id must point at a gpkg_metadata row; md_parent_id is optional but has to match one
     /// too when it is set.
     /// </summary>
     public const string CREATE_METADATA_REFERENCE  =  "CREATE TABLE gpkg_metadata_reference (" +
                                  "   reference_scope TEXT NOT NULL," +
                                  "   table_name TEXT," +
                                  "   column_name TEXT," +
                                  "   row_id_value INTEGER," +
                                  "   timestamp DATETIME NOT NULL DEFAULT" +
                                  " (strftime('%Y-%m-%dT%H:%M:%fZ','now'))," +
                                  "   md_file_id INTEGER NOT NULL," +
                                  "   md_parent_id INTEGER," +
                                  "   CONSTRAINT crmr_mfi_fk FOREIGN KEY (md_file_id)" +
                                  " REFERENCES gpkg_metadata(id)," +
                                  "   CONSTRAINT crmr_mpi_fk FOREIGN KEY (md_parent_id)" +
                                  " REFERENCES gpkg_metadata(id)" +
                                  " ) ;" ;
     public const Int32  ID_TRIGGER_MD_SCOPE_INSERT  =  12;
     /// <summary>
     /// RAISE(ABORT) cancels the whole inserting statement when md_scope is not one of the listed
     /// words; the update trigger below applies the same list.
     /// </summary>
     public const string TRIGGER_MD_SCOPE_INSERT  =  "CREATE TRIGGER 'gpkg_metadata_md_scope_insert'\r\n"+
                                  "BEFORE INSERT ON 'gpkg_metadata'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata violates\r\n"+
                                  "constraint: md_scope must be one of undefined | fieldSession |\r\n"+
                                  "collectionSession | series | dataset | featureType | feature |\r\n"+
                                  "attributeType | attribute | tile | model | catalog | schema |\r\n"+
                                  "taxonomy software | service | collectionHardware |\r\n"+
                                  "nonGeographicDataset | dimensionGroup')\r\n"+
                                  "WHERE NOT(NEW.md_scope IN\r\n"+
                         "('undefined','fieldSession','collectionSession','series','dataset',\r\n"+
                         "'featureType','feature','attributeType','attribute','tile','model',\r\n"+
                         "'catalog','schema','taxonomy','software','service',\r\n"+
                         "'collectionHardware','nonGeographicDataset','dimensionGroup'));\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_MD_SCOPE_UPDATE  =  13;
     public const string TRIGGER_MD_SCOPE_UPDATE  =  "CREATE TRIGGER 'gpkg_metadata_md_scope_update'\r\n"+
                                  "BEFORE UPDATE OF 'md_scope' ON 'gpkg_metadata'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata violates\r\n"+
                                  "constraint: md_scope must be one of undefined | fieldSession |\r\n"+
                                  "collectionSession | series | dataset | featureType | feature |\r\n"+
                                  "attributeType | attribute | tile | model | catalog | schema |\r\n"+
                                  "taxonomy software | service | collectionHardware |\r\n"+
                                  "nonGeographicDataset | dimensionGroup')\r\n"+
                                  "WHERE NOT(NEW.md_scope IN\r\n"+
                         "('undefined','fieldSession','collectionSession','series','dataset',\r\n"+
                         "'featureType','feature','attributeType','attribute','tile','model',\r\n"+
                         "'catalog','schema','taxonomy','software','service',\r\n"+
                         "'collectionHardware','nonGeographicDataset','dimensionGroup'));\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_REFERENCE_SCOPE_INSERT  =  14;
     /// <summary>
     /// Limits reference_scope to the five listed values on insert; the update trigger below
     /// repeats the test.
     /// </summary>
     public const string TRIGGER_REFERENCE_SCOPE_INSERT  =  "CREATE TRIGGER 'gpkg_metadata_reference_reference_scope_insert'\r\n"+
                                  "BEFORE INSERT ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: reference_scope must be one of \"geopackage\",\r\n"+
                                  "table\", \"column\", \"row\", \"row/col\"')\r\n"+
                                  "WHERE NOT NEW.reference_scope IN\r\n"+
                                  "('geopackage','table','column','row','row/col');\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_REFERENCE_SCOPE_UPDATE  =  15;
     public const string TRIGGER_REFERENCE_SCOPE_UPDATE  =  "CREATE TRIGGER 'gpkg_metadata_reference_reference_scope_update'\r\n"+
                                  "BEFORE UPDATE OF 'reference_scope' ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: referrence_scope must be one of \"geopackage\",\r\n"+
                                  "\"table\", \"column\", \"row\", \"row/col\"')\r\n"+
                                  "WHERE NOT NEW.reference_scope IN\r\n"+
                                  "('geopackage','table','column','row','row/col');\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_COLUMN_NAME_INSERT  =  16;
     /// <summary>
     /// Two checks run in turn: column_name must be NULL for geopackage, table and row scopes, and
     /// for column and row/col scopes the name must appear inside the CREATE text stored in
     /// SQLITE_MASTER for the table.
     /// </summary>
     public const string TRIGGER_COLUMN_NAME_INSERT  =  "CREATE TRIGGER 'gpkg_metadata_reference_column_name_insert'\r\n"+
                                  "BEFORE INSERT ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: column name must be NULL when reference_scope\r\n"+
                                  "is \"geopackage\", \"table\" or \"row\"')\r\n"+
                                  "WHERE (NEW.reference_scope IN ('geopackage','table','row')\r\n"+
                                  "AND NEW.column_name IS NOT NULL);\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: column name must be defined for the specified\r\n"+
                                  "table when reference_scope is \"column\" or \"row/col\"')\r\n"+
                                  "WHERE (NEW.reference_scope IN ('column','row/col')\r\n"+
                                  "AND NOT NEW.table_name IN (\r\n"+
                                  "SELECT name FROM SQLITE_MASTER WHERE type = 'table'\r\n"+
                                  "AND name = NEW.table_name\r\n"+
                                  "AND sql LIKE ('%' || NEW.column_name || '%')));\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_COLUMN_NAME_UPDATE  =  17;
     /// <summary>
     /// Applies the same two column_name rules when column_name changes.
     /// </summary>
     public const string TRIGGER_COLUMN_NAME_UPDATE  =  "CREATE TRIGGER 'gpkg_metadata_reference_column_name_update'\r\n"+
                                  "BEFORE UPDATE OF column_name ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: column name must be NULL when reference_scope\r\n"+
                                  "is \"geopackage\", \"table\" or \"row\"')\r\n"+
                                  "WHERE (NEW.reference_scope IN ('geopackage','table','row')\r\n"+
                                  "AND NEW.column_name IS NOT NULL);\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: column name must be defined for the specified\r\n"+
                                  "table when reference_scope is \"column\" or \"row/col\"')\r\n"+
                                  "WHERE (NEW.reference_scope IN ('column','row/col')\r\n"+
                                  "AND NOT NEW.table_name IN (\r\n"+
                                  "SELECT name FROM SQLITE_MASTER WHERE type = 'table'\r\n"+
                                  "AND name = NEW.table_name\r\n"+
                                  "AND sql LIKE ('%' || NEW.column_name || '%')));\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_ROW_ID_VALUE_INSERT  =  18;
     /// <summary>
     /// For example, a row with scope table and row_id_value 7 is rejected, while scope row with
     /// the same value is accepted.
     /// </summary>
     public const string TRIGGER_ROW_ID_VALUE_INSERT  =  "CREATE TRIGGER 'gpkg_metadata_reference_row_id_value_insert'\r\n"+
                                  "BEFORE INSERT ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: row_id_value must be NULL when reference_scope\r\n"+
                                  "is \"geopackage\", \"table\" or \"column\"')\r\n"+
                                  "WHERE NEW.reference_scope IN ('geopackage','table','column')\r\n"+
                                  "AND NEW.row_id_value IS NOT NULL;\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_ROW_ID_VALUE_UPDATE  =  19;
     public const string TRIGGER_ROW_ID_VALUE_UPDATE  =  "CREATE TRIGGER 'gpkg_metadata_reference_row_id_value_update'\r\n"+
                                  "BEFORE UPDATE OF 'row_id_value' ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: row_id_value must be NULL when reference_scope\r\n"+
                                  "is \"geopackage\", \"table\" or \"column\"')\r\n"+
                                  "WHERE NEW.reference_scope IN ('geopackage','table','column')\r\n"+
                                  "AND NEW.row_id_value IS NOT NULL;\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_TIMESTAMP_INSERT  =  20;
     /// <summary>
     /// GLOB checks only the character shape, where '.' is a literal dot; strftime('%s', ...)
     /// returning NULL then catches a value that has the shape but no real date, such as month 19.
     /// </summary>
     public const string TRIGGER_TIMESTAMP_INSERT  =  "CREATE TRIGGER 'gpkg_metadata_reference_timestamp_insert'\r\n"+
                                  "BEFORE INSERT ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'insert on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: timestamp must be a valid time in ISO 8601\r\n"+
                                  "\"yyyy-mm-ddThh:mm:ss.cccZ\" form')\r\n"+
                                  "WHERE NOT (NEW.timestamp GLOB\r\n"+
                                  "'[1-2][0-9][0-9][0-9]-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0-9]:[0-5][0-9].[0-9][0-9][0-9]Z'\r\n"+
                                  "AND strftime('%s',NEW.timestamp) NOT NULL);\r\n"+
                                  "END" ;
     public const Int32  ID_TRIGGER_TIMESTAMP_UPDATE  =  21;
     /// <summary>
     /// Applies the same two-part timestamp check when the timestamp column changes.
     /// </summary>
     public const string TRIGGER_TIMESTAMP_UPDATE  =  "CREATE TRIGGER 'gpkg_metadata_reference_timestamp_update'\r\n"+
                                  "BEFORE UPDATE OF 'timestamp' ON 'gpkg_metadata_reference'\r\n"+
                                  "FOR EACH ROW BEGIN\r\n"+
                                  "SELECT RAISE(ABORT, 'update on table gpkg_metadata_reference\r\n"+
                                  "violates constraint: timestamp must be a valid time in ISO 8601\r\n"+
                                  "\"yyyy-mm-ddThh:mm:ss.cccZ\" form')\r\n"+
                                  "WHERE NOT (NEW.timestamp GLOB\r\n"+
                                  "'[1-2][0-9][0-9][0-9]-[0-1][0-9]-[0-3][0-9]T[0-2][0-9]:[0-5][0-9]:[0-5][0-9].[0-9][0-9][0-9]Z'\r\n"+
                                  "AND strftime('%s',NEW.timestamp) NOT NULL);\r\n"+
                                  "END" ;
     public const Int32  ID_CREATE_RTREE  =  22;
     /// <summary>
     /// Two slots give the index name rtree_&lt;table&gt;_&lt;column&gt;; the rtree holds an id and
     /// the x and y bounds, with no z or m.
     /// </summary>
     public const string CREATE_RTREE  =  @"CREATE VIRTUAL TABLE ""rtree_%s_%s"" USING rtree(id, minx, maxx, miny, maxy)" ;
     public const Int32  ID_FILL_RTREE  =  23;
     /// <summary>
     /// Eight %s slots: two for the index name, then the id column, the geometry column four times
     /// and the source table; INSERT OR REPLACE lets the fill run again without duplicate ids.
     /// </summary>
     public const string FILL_RTREE  =  @"INSERT OR REPLACE INTO ""rtree_%s_%s""" +
                                  @"   SELECT %s, ST_MinX(%s), ST_MaxX(%s), ST_MinY(%s), ST_MaxY(%s) FROM ""%s"" ;" ;
     public const Int32  ID_TRIGGER_RTREE_INSERT  =  24;
     /// <summary>
     /// Twelve %s slots in order. The trigger fires only for a non-null, non-empty geometry, and
     /// ST_MinX, ST_IsEmpty and similar are not built-in SQLite functions, so every connection that
     /// writes to the table needs them registered.
     /// </summary>
     public const string TRIGGER_RTREE_INSERT  =  @"CREATE TRIGGER ""rtree_%s_%s_insert"" AFTER INSERT ON ""%s""" +
                                  @"   WHEN (new.%s NOT NULL AND NOT ST_IsEmpty(NEW.%s)) BEGIN" +
                                  @"   INSERT OR REPLACE INTO ""rtree_%s_%s"" VALUES (" +
                                  @"     NEW.%s," +
                                  @"     ST_MinX(NEW.%s), ST_MaxX(NEW.%s)," +
                                  @"     ST_MinY(NEW.%s), ST_MaxY(NEW.%s)" +
                                  @"   ) ; end ;" ;
     public const Int32  ID_TRIGGER_RTREE_UPDATE1  =  25;
     /// <summary>
     /// Fifteen %s slots. Fires when the id is unchanged and the new geometry is present, and
     /// replaces that id's box.
     /// </summary>
     public const string TRIGGER_RTREE_UPDATE1  =  @"CREATE TRIGGER ""rtree_%s_%s_update1"" AFTER UPDATE OF %s ON ""%s""" +
                                  @"   WHEN OLD.%s = NEW.%s AND" +
                                  @"        (NEW.%s NOTNULL AND NOT ST_IsEmpty(NEW.%s)) BEGIN" +
                                  @"   INSERT OR REPLACE INTO ""rtree_%s_%s"" VALUES (" +
                                  @"     NEW.%s," +
                                  @"     ST_MinX(NEW.%s), ST_MaxX(NEW.%s)," +
                                  @"     ST_MinY(NEW.%s), ST_MaxY(NEW.%s)" +
                                  @"   ) ; end ;" ;
     public const Int32  ID_TRIGGER_RTREE_UPDATE2  =  26;
     /// <summary>
     /// Eleven %s slots. Fires when the id is unchanged but the new geometry is NULL or empty, and
     /// removes that id from the index.
     /// </summary>
     public const string TRIGGER_RTREE_UPDATE2  =  @"CREATE TRIGGER ""rtree_%s_%s_update2"" AFTER UPDATE OF %s ON ""%s""" +
                                  @"   WHEN OLD.%s = NEW.%s AND" +
                                  @"        (NEW.%s ISNULL OR ST_IsEmpty(NEW.%s)) BEGIN" +
                                  @"   DELETE FROM ""rtree_%s_%s"" WHERE id = OLD.%s ; end ;" ;
     public const Int32  ID_TRIGGER_RTREE_UPDATE3  =  27;
     /// <summary>
     /// Eighteen %s slots. Fires when the id changes and the new geometry is present: it deletes
     /// the old id's entry and then inserts the new id's box.
     /// </summary>
     public const string TRIGGER_RTREE_UPDATE3  =  @"CREATE TRIGGER ""rtree_%s_%s_update3"" AFTER UPDATE OF %s ON ""%s""" +
                                  @"   WHEN OLD.%s != NEW.%s AND" +
                                  @"        (NEW.%s NOTNULL AND NOT ST_IsEmpty(NEW.%s)) " +
                                  @" BEGIN" +
                                  @"    DELETE FROM ""rtree_%s_%s"" WHERE id = OLD.%s ;" +
                                  @"    INSERT OR REPLACE INTO ""rtree_%s_%s"" VALUES (" +
                                  @"      NEW.%s," +
                                  @"      ST_MinX(NEW.%s), ST_MaxX(NEW.%s)," +
                                  @"      ST_MinY(NEW.%s), ST_MaxY(NEW.%s)" +
                                  @"    ) ;" +
                                  @"  end ;";
     public const Int32  ID_TRIGGER_RTREE_UPDATE4  =  28;
     /// <summary>
     /// Eleven %s slots. Unlike the other update triggers it watches any column; when the id
     /// changes and the geometry is NULL or empty, it deletes both the old and the new id.
     /// </summary>
     public const string TRIGGER_RTREE_UPDATE4  =  @"CREATE TRIGGER ""rtree_%s_%s_update4"" AFTER UPDATE ON ""%s""" +
                                  @"    WHEN OLD.%s != NEW.%s AND" +
                                  @"         (NEW.%s ISNULL OR ST_IsEmpty(NEW.%s)) " +
                                  @" BEGIN" +
                                  @"    DELETE FROM ""rtree_%s_%s"" WHERE id IN (OLD.%s, NEW.%s) ;" +
                                  @"  end ;";
     public const Int32  ID_TRIGGER_RTREE_DELETE  =  29;
     /// <summary>
     /// Seven %s slots. The WHEN clause tests the id column of the deleted row before removing its
     /// index entry.
     /// </summary>
     public const string TRIGGER_RTREE_DELETE  =  @"CREATE TRIGGER ""rtree_%s_%s_delete"" AFTER DELETE ON ""%s""" +
                                  @"    WHEN old.%s NOT NULL" +
                                  @"  BEGIN" +
                                  @"    DELETE FROM ""rtree_%s_%s"" WHERE id = OLD.%s ;" +
                                  @"  end ;" ;
     public const Int32  ID_INSERT_EXTENSION  =  30;
     /// <summary>
     /// The five values go in unquoted, so each argument must already be a SQL literal, such as a
     /// quoted string or NULL.
     /// </summary>
     public const string INSERT_EXTENSION  = "INSERT INTO gpkg_extensions ( " +
                                 " table_name,column_name,extension_name,definition,scope) " +
                                 "  VALUES (%s, %s, %s, %s, %s)" ;
     public const Int32  ID_INSERT_RTREE_EXTENSION  =  31;
     /// <summary>
     /// Registers the rtree extension for one table and column; the two %s slots are placed inside
     /// quotes.
     /// </summary>
     public const string INSERT_RTREE_EXTENSION  = "INSERT INTO gpkg_extensions ( " +
                                 " table_name,column_name,extension_name,definition,scope) "+
                                 "  VALUES ('%s', '%s', 'gpkg_rtree_index', " +
                                 "  'GeoPackage 1.0 Specification Annex L', 'write-only')" ;
     public const Int32  ID_SELECT_RTREE_EXTENSION =   32;
     public const string SELECT_RTREE_EXTENSION  = "SELECT * FROM gpkg_extensions WHERE table_name='%s' AND column_name='%s' AND extension_name='gpkg_rtree_index' " ;
     public const Int32  ID_CREATE_TABLE  =  33;
     /// <summary>
     /// &lt;#UID#&gt; becomes an autoincrement integer key and &lt;#GEOM#&gt; takes its column type
     /// from the second %s; both tokens have to be replaced before the text reaches SQLite.
     /// </summary>
     public const string CREATE_TABLE  = "CREATE TABLE %s ( "+
                                 "   <#UID#> INTEGER PRIMARY KEY AUTOINCREMENT, "+
                                 "   <#GEOM#> %s " +
                                 " ) ;" ;
     public const Int32  ID_DROP_TABLE  =  34;
     public const string DROP_TABLE  =  "DROP TABLE <#IF_EXISTS#> %s" ;
     public const Int32  ID_SELECT_MAX_UID  =  35;
     public const string SELECT_MAX_UID  =  "SELECT <#MAX#>(<#UID#>) <#AS#> <#MAX_UID#> FROM %s" ;
     public const Int32  ID_MAX_UID  =  36;
     public const string MAX_UID  =  "<#MAX_UID#>" ;
     public const Int32  ID_DELETE_SHAPE  =  37;
     public const string DELETE_SHAPE  =  "DELETE FROM %S WHERE <#UID#>=%d" ;
     public const Int32  ID_DELETE_EXTENSION  =  38;
     /// <summary>
     /// There is no operator between each column and its %s, so the argument brings its own
     /// comparison, for example "= 'roads'" or "IS NULL".
     /// </summary>
     public const string DELETE_EXTENSION  =  "DELETE FROM gpkg_extensions WHERE table_name %s AND column_name %s AND extension_name='%s'" ;
     public const Int32  ID_DELETE_RTREE_EXTENSION  =  39;
     public const string DELETE_RTREE_EXTENSION  =  @"DELETE FROM gpkg_extensions WHERE table_name='%s' AND column_name='%s' AND extension_name='gpkg_rtree_index'" ;
     public const Int32  ID_DELETE_GEOMETRY_COLUMNS  =  40;
     public const string DELETE_GEOMETRY_COLUMNS  =  @"DELETE FROM gpkg_geometry_columns WHERE table_name = '%s'" ;
     public const Int32  ID_DELETE_CONTENTS  =  41;
     public const string DELETE_CONTENTS  =  @"DELETE FROM gpkg_contents WHERE table_name = '%s'" ;
     public const Int32  ID_INSERT_CONTENTS  =  42;
     /// <summary>
     /// Each %% becomes a single % after formatting, so strftime receives its normal %Y-style
     /// directives.
     /// </summary>
     public const string INSERT_CONTENTS  =  @"INSERT INTO gpkg_contents (table_name,data_type,identifier," +
                                  @"description,last_change,srs_id) VALUES('%s','%s','%s','%s'," +
                                  @"strftime('%%Y-%%m-%%dT%%H:%%M:%%fZ',CURRENT_TIMESTAMP),%d)" ;
     public const Int32  ID_SELECT_CONTENTS  =  43;
     /// <summary>
     /// Returns the extent and srs_id of one table only when its data_type is exactly 'features'.
     /// </summary>
     public const string SELECT_CONTENTS  =  "SELECT table_name, data_type, identifier, description, "+
                                  "min_x, min_y, max_x, max_y, srs_id "+
                                  "FROM gpkg_contents WHERE "+
                                  "table_name = '%s' and data_type = 'features'" ;
     public const Int32  ID_UPDATE_CONTENTS  =  44;
     /// <summary>
     /// The four bounds go in unquoted as %s, so they must already be SQL numbers or NULL;
     /// data_type is compared case-insensitively here.
     /// </summary>
     public const string UPDATE_CONTENTS  =  "UPDATE gpkg_contents SET identifier='%s', " +
                                  "description='%s', min_x = %s, min_y = %s, max_x = %s, "+
                                  "max_y = %s WHERE table_name = '%s' AND "+
                                  "Lower(data_type) = 'features'" ;
     public const Int32  ID_INSERT_GEOMETRY_COLUMNS  =  45;
     public const string INSERT_GEOMETRY_COLUMNS  =  @"INSERT INTO gpkg_geometry_columns (table_name,column_name," +
                                  @"geometry_type_name,srs_id,z,m) VALUES ('%s','%s','%s',%d,%d,%d)" ;
     public const Int32  ID_UPDATE_GEOMETRY_COLUMNS  =  46;
     public const string UPDATE_GEOMETRY_COLUMNS  =  "UPDATE gpkg_geometry_columns " +
                                  "SET geometry_type_name='%s', z=%d, m=%d " +
                                  "WHERE table_name='%s'" ;
     public const Int32  ID_SELECT_GEOMETRY_COLUMNS  =  47;
     public const string SELECT_GEOMETRY_COLUMNS  =  "SELECT table_name, column_name, geometry_type_name, srs_id, z "+
                                  "FROM gpkg_geometry_columns WHERE table_name = '%s'";
     public const Int32  ID_SRS_FIND_ID  =  48;
     /// <summary>
     /// upper() on both sides makes the organization match case-insensitive, which fits SRS_INSERT
     /// storing the organization upper-cased.
     /// </summary>
     public const string SRS_FIND_ID  =  "SELECT srs_id, definition " +
                                  "FROM gpkg_spatial_ref_sys WHERE upper(organization) = upper('%s') AND organization_coordsys_id = %d" ; //ST_SRS_FindId ;
     public const Int32  ID_SRS_MAX_ID  =  49;
     public const string SRS_MAX_ID  =  "SELECT MAX(srs_id) as MAX_SRID FROM gpkg_spatial_ref_sys"; //ST_SRS_MaxId ;
     public const Int32  ID_SRS_INSERT  =  50;
     /// <summary>
     /// The %d slots take the new srs_id and the organization's own code.
     /// </summary>
     public const string SRS_INSERT  =  "INSERT INTO gpkg_spatial_ref_sys "+
                                  "(srs_name,srs_id,organization,organization_coordsys_id,definition) " +
                                  "VALUES ('%s', %d, upper('%s'), %d, '%s')" ; //ST_SRS_Insert ;
     public const Int32  ID_INSERT_DATA_COLUMNS  =  51;
     /// <summary>
     /// The four %s slots are unquoted, so the caller supplies quoted literals; description, mime
     /// type and constraint name are always stored as NULL.
     /// </summary>
     public const string INSERT_DATA_COLUMNS  =  "INSERT INTO gpkg_data_columns " +
                    "(table_name, column_name, name, title, description, mime_type, "+
                                  "constraint_name) VALUES(%s,%s,%s,%s,NULL,NULL,NULL)" ;
     public const Int32  ID_UPDATE_DATA_COLUMNS  =  52;
     public const string UPDATE_DATA_COLUMNS  =  "UPDATE gpkg_data_columns SET name=%s, title=%s " +
                                  "where table_name=%s and column_name=%s" ;
     public const Int32  ID_DELETE_DATA_COLUMNS  =  53;
     public const string DELETE_DATA_COLUMNS  =  "DELETE FROM gpkg_data_columns where table_name='%s'" ;
     public const Int32  ID_DELETE_DATA_COLUMN  =  54;
     public const string DELETE_DATA_COLUMN  =  "DELETE FROM gpkg_data_columns where table_name=%s and column_name=%s" ;
     public const Int32  ID_UPDATE_GEOMETRY  =  55;
     /// <summary>
     /// Binds the geometry column to a named parameter that has the same name as the column.
     /// </summary>
     public const string UPDATE_GEOMETRY  =  "<#GEOM#>=:<#GEOM#> " ;
     public const Int32  ID_TABLE_INFO  =  56;
     public const string TABLE_INFO  = "pragma table_info('%s')" ;
     public const Int32  ID_SELECT_WHERE  =  57;
     /// <summary>
     /// The first %s sits directly before *, with no space between them.
     /// </summary>
     public const string SELECT_WHERE  =  @"SELECT %s* FROM %s WHERE %s" ;
     public const Int32  ID_UPDATE_WHERE  =  58;
     /// <summary>
     /// The key column is compared to a named parameter with its own name, and the last %s is
     /// appended after the WHERE test.
     /// </summary>
     public const string UPDATE_WHERE  =  @"UPDATE %s SET %s WHERE %s=:%s %s" ;
     public const Int32  ID_INSERT_FIELDS  =  59;
     /// <summary>
     /// Field list and parameter list share one order, so INSERT pairs &lt;#UID#&gt; and
     /// &lt;#GEOM#&gt; with their parameters in place.
     /// </summary>
     public const string INSERT_FIELDS  =  @"<#UID#>,<#GEOM#>" ;
     public const Int32  ID_INSERT_PARAMS  =  60;
     public const string INSERT_PARAMS  =  @":<#UID#>,:<#GEOM#>";
     public const Int32  ID_INSERT  =  61;
     public const string INSERT  =  @"INSERT INTO %s ( %s ) VALUES ( %s )" ;
     public const Int32  ID_INSERT_DEFAULT  =  62;
     /// <summary>
     /// Inserts a row where every column takes its default, so the autoincrement key gets the next
     /// value.
     /// </summary>
     public const string INSERT_DEFAULT  =  @"INSERT INTO %s DEFAULT VALUES " ;
     public const Int32  ID_DROP_COLUMN  =  63;
     /// <summary>
     /// The quote tokens wrap the column name in whatever quoting is substituted for them.
     /// </summary>
     public const string DROP_COLUMN  =  @"ALTER TABLE %s <#DROP COLUMN#> <#QUOTE LEFT#>%s<#QUOTE RIGHT#>" ;
     public const Int32  ID_ADD_VARCHAR  =  64;
     public const string ADD_VARCHAR  =  "ALTER TABLE %s ADD %s <#VARCHAR#>(%d<#VARCHAR_TYPE#>)";
     public const Int32  ID_ADD_TEXT  =  65;
     public const string ADD_TEXT  =  "ALTER TABLE %s ADD %s <#TEXT#>" ;
     public const Int32  ID_ALTER_VARCHAR  =  66;
     public const string ALTER_VARCHAR  =  "ALTER TABLE %s <#ALTER#> %s <#VARCHAR_LEN#> <#VARCHAR#>(%d)" ;
     public const Int32  ID_ADD_DATE  =  67;
     public const string ADD_DATE  =  "ALTER TABLE %s ADD %s <#DATE#>";
     public const Int32  ID_ADD_BOOLEAN  =  68;
     public const string ADD_BOOLEAN  =  "ALTER TABLE %s ADD %s <#BOOLEAN#>";
     public const Int32  ID_ADD_INTEGER  =  69;
     public const string ADD_INTEGER  =  "ALTER TABLE %s ADD %s <#INTEGER#>";
     public const Int32  ID_ADD_BIGINT  =  70;
     public const string ADD_BIGINT  =  "ALTER TABLE %s ADD %s <#BIGINT#>";
     public const Int32  ID_ADD_DOUBLE  =  71;
     public const string ADD_DOUBLE  =  "ALTER TABLE %s ADD %s <#DOUBLE#>";
     public const Int32  ID_FILTER_UID  =  72;
     /// <summary>
     /// Produces a single equality test, for example "fid=12".
     /// </summary>
     public const string FILTER_UID  =  @"%s=%d" ;
     public const Int32  ID_FILTER_UID_RANGE  =  73;
     /// <summary>
     /// Both ends are inclusive: 5 and 9 keep the ids 5, 6, 7, 8 and 9.
     /// </summary>
     public const string FILTER_UID_RANGE  =  @"(%s>=%d) and (%s<=%d)" ;
     public const Int32 ID_MAX_NAMELENGTH   =  74;
     public const string MAX_NAMELENGTH  =  "<#MAX_NAMELENGTH#>" ;
     public const Int32 ID_MAX_TEXTLENGTH   =  75;
     public const string MAX_TEXTLENGTH  =  "<#MAX_TEXTLENGTH#>" ;
     public const Int32 ID_UID =    76;
     public const string UID  =  "<#UID#>" ;
     public const Int32  ID_GEOM  =  77;
     public const string GEOM  =  "<#GEOM#>" ;
     public const Int32  ID_GEO  =  78;
     public const string GEO  =  "<#GEO#>" ;
     public const Int32  ID_TABLE_EXISTS  =  79;
     /// <summary>
     /// Returns one row when a table with that exact name exists and none when it does not.
     /// </summary>
     public const string TABLE_EXISTS  =  "select * from sqlite_master where type='table' and name='%s'" ;
     public const Int32  ID_SELECT_ALL  =  80;
     public const string SELECT_ALL  =  @"SELECT %s* FROM %s <#GEO#> " ;
     public const Int32  ID_SELECT_FILTER  =  81;
     public const string SELECT_FILTER  =  @"SELECT %s* FROM %s <#GEO#> WHERE (%s) " ;
     public const Int32  ID_SELECT_RTREE  =  82;
     /// <summary>
     /// Strict comparisons keep only overlapping boxes: with a query xmin of 10, a row whose maxx
     /// is exactly 10 fails maxx&gt;10 and is left out. The four slots take xmin, xmax, ymin and
     /// ymax in that order.
     /// </summary>
     public const string SELECT_RTREE  =  @"SELECT %s* FROM %s <#GEO#> WHERE <#GEO#>.<#UID#> IN "+
                                  "( SELECT id FROM %s WHERE "+
                                  " maxx>%s AND minx<%s AND maxy>%s AND miny<%s )" ;
     public const Int32  ID_SELECT_FILTER_RTREE  =  83;
     /// <summary>
     /// Same box test as SELECT_RTREE, combined by AND with a bracketed attribute filter.
     /// </summary>
     public const string SELECT_FILTER_RTREE  =  @"SELECT %s* FROM %s <#GEO#> WHERE (%s) AND <#GEO#>.<#UID#> IN "+
                                  "( SELECT id FROM %s WHERE "+
                                  " maxx>%s AND minx<%s AND maxy>%s AND miny<%s)" ;
     public const Int32  ID_SELECT_ENVELOPE  =  84;
     /// <summary>
     /// Uses ST_EnvelopesIntersects with the geometry column and four bounds instead of an rtree,
     /// so that function has to be available on the connection.
     /// </summary>
     public const string SELECT_ENVELOPE  =  @"SELECT %s* FROM %s <#GEO#> WHERE ST_EnvelopesIntersects(%s, %s, %s, %s, %s)" ;
     public const Int32  ID_SELECT_FILTER_ENVELOPE  =  85;
     public const string SELECT_FILTER_ENVELOPE  =  @"SELECT %s* FROM %s <#GEO#> WHERE (%s) AND ST_EnvelopesIntersects(%s, %s, %s, %s, %s)" ;
     public const Int32  ID_SELECT_GEOMETRY_TABLES  =  86;
     /// <summary>
     /// Lists every geometry table with its geometry type, with no filter.
     /// </summary>
     public const string SELECT_GEOMETRY_TABLES  =  "SELECT table_name, geometry_type_name FROM gpkg_geometry_columns " ;
    /// <summary>
    /// One past the highest template id, which makes it usable as an exclusive upper bound when
    /// walking the ids.
    /// </summary>
    public const Int32  ID_END =    87;
    public const Int32  ID_COUNT =    87;
  }
  #endregion // GpkgConst
}
//==================================== end of file =============================
