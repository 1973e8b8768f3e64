/*
 * Stores a raster or grid as a pyramid of 512-pixel tiles in SQL tables. One master table holds a
 * row per layer with its extent, pixel size, image type, compression, highest level and spatial
 * reference text. Each layer also has a data table keyed by level, row and column, with the
 * encoded tile in a blob. macroConnect merges connection parameters from Path, builds the dialect
 * list and expands the command templates in prepareCommandList; every later getCmd call indexes
 * those by the N_ constants, so it must run before any SQL is built. Reading goes SetScope or
 * setScopeQuad, then MoveFirst and MoveNext until Eof, with readCell loading each tile into the
 * shared bitmap or grid. Writing goes through AddCell, AddCellEx or AddCellGrid into WriteCell,
 * optionally between InitializeWrite and FinalizeWrite, which turn on batch mode and defer the
 * master level update.
 */
using System.IO;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using System;

namespace LorlaRel.RENNORIX {
    /// <summary>
    ///   Encapsulation of PixelStore2 data source.
    /// </summary>
    public abstract class DRAROVEL_FilePixelStoreAbstract : DRAROVEL_FilePixel
    {
        #region Constants

        /// <summary>
        /// Indexes into FSQLCommands: prepareCommandList assigns one template per constant and
        /// getCmd reads it back by the same number, so a new command needs a new constant here, a
        /// matching assignment there and a raised N_LAST.
        /// </summary>
        private const int N_MASTER_CREATE             = 0;
        private const int N_TABLE_CREATE              = 1;
        private const int N_TABLE_DROP                = 2;
        private const int N_MASTER_INDEX              = 3;
        private const int N_TABLE_INDEX_PRIMARY       = 4;
        private const int N_TABLE_INDEX_NLEVEL        = 5;
        private const int N_TABLE_INDEX_NROW          = 6;
        private const int N_TABLE_INDEX_NCOL          = 7;
        private const int N_MASTER_INSERT             = 8;
        private const int N_MASTER_UPDATE             = 9;
        private const int N_MASTER_QUERY_LAYER        = 10;
        private const int N_MASTER_SELECT             = 11;
        private const int N_MASTER_DELETE             = 12;
        private const int N_SELECT_TABLE              = 13;
        private const int N_SELECT_FIELD_TABLE        = 14;
        private const int N_SELECT_TABLE_FILTER       = 15;
        private const int N_SELECT_FIELD_TABLE_FILTER = 16;
        private const int N_FIELDS_STORAGE            = 17;
        private const int N_INSERT_PARAMS             = 18;
        private const int N_INSERT_INTO               = 19;
        private const int N_IDSS                      = 20;
        private const int N_UPDATE_PARAMS             = 21;
        private const int N_UPDATE_PARAMS_PSQL        = 22;
        private const int N_LATE_INSERT               = 23;
        private const int N_UPDATE_INTO               = 24;
        private const int N_QUERY_CELL                = 25;
        private const int N_TABLE_MASTER              = 26;
        private const int N_FIELD_NAME                = 27;
        private const int N_FIELD_XMIN                = 28;
        private const int N_FIELD_XMAX                = 29;
        private const int N_FIELD_YMIN                = 30;
        private const int N_FIELD_YMAX                = 31;
        private const int N_FIELD_PIXELSIZE           = 32;
        private const int N_FIELD_IMAGETYPE           = 33;
        private const int N_FIELD_NCOMPRESS           = 34;
        private const int N_FIELD_NLEVEL              = 35;
        private const int N_FIELD_SRTEXT              = 36;
        private const int N_FIELD_NCOL                = 37;
        private const int N_FIELD_NROW                = 38;
        private const int N_FIELD_CELL                = 39;
        /// <summary>
        /// Highest index in use; prepareCommandList adds N_LAST + 1 empty slots (40 here, indexes 0
        /// to 39) before assigning templates, so a constant above this value has no slot to read.
        /// </summary>
        private const int N_LAST                      = 39;

        #endregion

        #region Private

        /// <summary>
        ///   Connect to the database.
        /// </summary>
        protected internal virtual void macroConnect(
           )
        {
            // The steps below run in a fixed order: parameters from Path are merged into
            // FSQLParameters, template tokens are expanded, the dialect and command lists are
            // built, and only then is the database connected. Reordering them changes which values
            // the command templates see.
            oGisDb.InitializeProvider();
            TStringList lst = new TStringList();
            try
            {
                // Parses the parameters carried in Path into name=value pairs held temporarily in
                // lst.
                __Global.ReadSQLParamsFromPath(
                    Path,
                    lst
                );

                // Only parameters that are still empty are taken from Path, so a value set earlier
                // through the SQLParameter indexer wins: with Layer=a already set and Layer=b in
                // Path, Layer stays a.
                for ( int i = 0; i <= lst.Count - 1; i++ )
                {
                    string name = lst.get_Names( i );
                    if ( IsStringEmpty( FSQLParameters.get_Values( name ) ) )
                        FSQLParameters.set_Values( name, lst.get_Values( name ) );
                }

            }
            finally
            {
                // lst is released even when parsing throws; FSQLParameters keeps whatever values
                // were copied before the failure.
                FreeObject( ref lst );
            }

            // Expands tokens in the whole parameter text with no value list and passwordCallBack
            // as the callback, so every token TemplateProducer hands to the callback is replaced
            // by what passwordCallBack returns.
            FSQLParameters.Text = __Global.TemplateProducer(
                FSQLParameters.Text,
                null,
                passwordCallBack,
                false
                );

            // The Dialect parameter is upper-cased both for choosing the dialect list and for
            // oGisDb.CurrentSQLDialect, so sqlite and SQLITE select the same dialect.
            FSQLDialectList.Text = __Global.GetSQLDialect( UpperCase( FSQLParameters.get_Values( "Dialect" ) ) );
            oGisDb.CurrentSQLDialect = UpperCase( FSQLParameters.get_Values( "Dialect" ) );

            // Layer names the data table; when oGisDb.IsPostgreSql is true, parseConfigLayerName
            // later splits it into name, schema and catalog and writes the bare name back.
            FTable = FSQLParameters.get_Values( "Layer" );

            // ReadOnly defaults to false when absent. When it is true, the create, drop and
            // cell-writing methods below return without touching the database.
            isReadOnly = __Global.ParamBoolean( FSQLParameters.get_Values( "ReadOnly" ), false );

            // When oGisDb.IsPostgreSql is true, the four data-table column tokens are mapped to
            // lower-case names. updateDialectList stores entries such as NLEVEL=nlevel, and
            // prepareCommandList passes them to TemplateProducer together with the parameters.
            if ( oGisDb.IsPostgreSql )
            {
                updateDialectList( "NLEVEL", "nlevel" );
                updateDialectList( "NROW", "nrow" );
                updateDialectList( "NCOL", "ncol" );
                updateDialectList( "CELL", "cell" );
            }

            // For DriverID=Ora the :WKB_GEOMETRY, :GEOMETRY and :CELL dialect entries are set to
            // empty values before the templates are expanded. The <#:CELL#> token appears in the
            // N_INSERT_PARAMS template.
            if ( FSQLParameters.get_Values( "DriverID" ) == "Ora" )
            {
                FSQLDialectList.set_Values( ":WKB_GEOMETRY", "" );
                FSQLDialectList.set_Values( ":GEOMETRY", "" );

                FSQLDialectList.set_Values( ":CELL", "" );
            }
            
            // Templates are built only once per instance. A later dialect change does not rebuild
            // them unless FSQLCommands has been emptied first.
            if ( FSQLCommands.Count == 0 )
                prepareCommandList();

            // Hands the final parameter and dialect lists to the database layer before connecting.
            oGisDb.sqlInitialize( FSQLParameters, FSQLDialectList );

            try
            {
                // The folder argument is the folder of Path when no layer is attached, and
                // otherwise the folder oGisDb.sqlBaseFolder returns for GIS_Layer.
                if ( GIS_Layer == null )
                    oGisDb.sqlConnect( __Global.GetFileDir( Path ), FSQLParameters );
                else
                    oGisDb.sqlConnect( oGisDb.sqlBaseFolder( GIS_Layer ), FSQLParameters );

                // Runs after the connection exists because it may query the server for the current
                // catalog.
                if ( oGisDb.IsPostgreSql )
                    parseConfigLayerName();

                // Merges this instance's passwords into the global list that passwordCallBack
                // consults.
                __Global.GisPasswordList().Merge( oPasswordList );

            }
            catch ( Exception e )
            {
                // Any failure while connecting or parsing the layer name is rethrown as a layer
                // SQL error. The detail names Table when Path is empty and the GetSafeSQLPath form
                // of Path otherwise, followed by the original message.
                if ( IsStringEmpty( Path ) )
                    throw new EGIS_Exception(
                        __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), Format( "%s; %s", Table, e.Message ), 0
                        );
                else
                    throw new EGIS_Exception(
                        __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ), Format( "%s; %s", __Global.GetSafeSQLPath( Path ), e.Message ), 0
                        );
            }
        }

        /// <summary>
        ///   Disconnect from the database.
        /// </summary>
        protected internal virtual void macroDisconnect(
           )
        {
            // Closes query slots 0 and 1 and table slots 0 and 1 before disconnecting, so any
            // cursor still open in those slots is released first.
            for ( int i = 0; i <= 1; i++ )
                oGisDb.sqlQueryClose( i );

            oGisDb.sqlTableClose( 0 );
            oGisDb.sqlTableClose( 1 );

            oGisDb.sqlDisconnect();
        }

        /// <summary>
        ///   Internal callback for database new.
        /// </summary>
        protected internal virtual void macroMasterCreate(
           )
        {
            // Read-only layers never create tables.
            if ( isReadOnly )
                return;

            // Both statements run in one restructure transaction, committed in finally even when
            // creation fails. An exception still reaches the caller; macroCreate ignores it.
            oGisDb.sqlTransactRestructStart();

            try
            {
                // The %s placeholder receives getSchemaPrefix() in front of the master table
                // token, e.g. gis. when the schema is gis.
                oGisDb.sqlExec( Format( getCmd( N_MASTER_CREATE ), getSchemaPrefix() ) );
                oGisDb.sqlExec( Format( getCmd( N_MASTER_INDEX ), getSchemaPrefix() ) );
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        ///   Internal callback for database new.
        /// </summary>
        protected internal virtual void macroTableCreate(
             DRAROVEL_Extent        _extent,
             DRAROVEL_PixelStoreType _type,
             int                 _compression,
             double              _pixelsize,
             string              _srtext
           )
        {
            if ( isReadOnly )
                return;

            // Creates the data table and its indexes, then registers the layer in the master
            // table, all inside one restructure transaction committed in finally.
            oGisDb.sqlTransactRestructStart();

            try
            {
                // Columns are level, row, column and the tile blob; the unique index created next
                // on level, row and column allows one tile per position.
                oGisDb.sqlExec( Format( getCmd( N_TABLE_CREATE ), Table ) );
                // Index templates take FTable first, to build the index name, and Table second as
                // the indexed table, so a schema-qualified Table appears only after ON.
                oGisDb.sqlExec( Format( getCmd( N_TABLE_INDEX_PRIMARY ), FTable, Table ) );
                oGisDb.sqlExec( Format( getCmd( N_TABLE_INDEX_NLEVEL ), FTable, Table ) );
                oGisDb.sqlExec( Format( getCmd( N_TABLE_INDEX_NROW ), FTable, Table ) );
                oGisDb.sqlExec( Format( getCmd( N_TABLE_INDEX_NCOL ), FTable, Table ) );
                // Master row values follow the template order: quoted name, XMin, XMax, YMin,
                // YMax, pixel size, image type as its integer value, compression, starting level 1
                // and quoted spatial text. Name and text have single quotes doubled by
                // escapeLiteral, so a table named o'x is stored as 'o''x'.
                oGisDb.sqlExec( Format( getCmd( N_MASTER_INSERT ), getSchemaPrefix(), escapeLiteral( Table ),
                                DotFloatToStr( _extent.XMin ),
                                DotFloatToStr( _extent.XMax ),
                                DotFloatToStr( _extent.YMin ),
                                DotFloatToStr( _extent.YMax ),
                                DotFloatToStr( _pixelsize ),
                                (int)_type,
                                _compression,
                                1,
                                escapeLiteral( _srtext ) ) );
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        ///   Internal callback for database new.
        /// </summary>
        protected internal virtual void macroTableDrop(
           )
        {
            if ( isReadOnly )
                return;

            // Dropping the data table and deleting its master row are tried separately, and each
            // error is swallowed. A missing table still lets the master row be removed, and the
            // reverse. The transaction is committed in finally.
            oGisDb.sqlTransactRestructStart();

            try
            {

                try
                {
                    oGisDb.sqlExec( Format( getCmd( N_TABLE_DROP ), Table ) );
                } catch ( Exception )
                {
                }

                try
                {
                    oGisDb.sqlExec( Format( getCmd( N_MASTER_DELETE ), getSchemaPrefix(), escapeLiteral( Table ) ) );
                } catch ( Exception )
                {
                }
            }
            finally
            {
                oGisDb.sqlTransactRestructCommit();
            }
        }

        /// <summary>
        ///   Parse schema and catalog from layer name.
        /// </summary>
        protected internal void parseConfigLayerName()
        {
            var tkn = new DRAROVEL_Tokenizer();

            try
            {
                // Tokens are read by position as name, schema and catalog. For the two tokens
                // tiles and gis the result is strName=tiles, strSchema=gis and an empty
                // strCatalog.
                tkn.ExecuteEx( FTable, ';', ' ' );

                // An empty Layer value, or an empty first token, is rejected as a bad Layer
                // parameter. The finally block still runs and changes FTable only if strName holds
                // a value.
                if ( ( tkn.Result.Count == 0 ) || ( IsStringEmpty( tkn.Result[0] ) ) )
                    throw new EGIS_Exception(
                        __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
                        "Layer",
                        0
                        );

                // With more than three tokens no case matches, and name, schema and catalog keep
                // their previous values.
                switch ( tkn.Result.Count )
                {
                    case 1: strName = tkn.Result[0]; strSchema = ""; strCatalog = ""; break;
                    case 2: strName = tkn.Result[0]; strSchema = tkn.Result[1]; strCatalog = ""; break;
                    case 3: strName = tkn.Result[0]; strSchema = tkn.Result[1]; strCatalog = tkn.Result[2]; break;
                }

                // A missing schema becomes public, the default PostgreSQL schema, so the table
                // name is always schema-qualified on this path.
                if ( IsStringEmpty( strSchema ) )
                    strSchema = "public";

                // After that default only an empty catalog can trigger this branch. The query
                // reads the server's current database as field 0 and current schema as field 1,
                // both upper-cased.
                if ( ( IsStringEmpty( strCatalog ) ) || ( IsStringEmpty( strSchema ) ) )
                {
                    oGisDb.sqlQueryOpen( getCmd( N_IDSS ), 0 );

                    try
                    {

                        if ( IsStringEmpty( strCatalog ) )
                            strCatalog = UpperCase( VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) ) );

                        if ( IsStringEmpty( strSchema ) )
                            strSchema = UpperCase( VarToString( oGisDb.sqlQueryGetFieldById( 1, 0 ) ) );
                    }
                    finally
                    {
                        // The catalog query's slot is closed even when reading a field throws.
                        oGisDb.sqlQueryClose( 0 );
                    }
                }
            } finally
            {
                // FTable is reduced to the bare name so fget_Table can rebuild the qualified one;
                // tokens tiles and gis end as FTable=tiles and Table=gis.tiles.
                if ( !IsStringEmpty( strName ) )
                    FTable = strName;
                FreeObject( ref tkn );
            }
        }

        /// <summary>
        ///   Get proper schema token.
        /// </summary>
        /// <returns>
        ///   Schema prefix
        /// </returns>
        protected internal string getSchemaPrefix()
        {
            // Schema gis gives gis., and an empty schema gives an empty prefix, so templates
            // starting with %s fall back to an unqualified master table.
            if ( IsStringEmpty( strSchema ) )
                return "";

            return strSchema + ".";
        }

        /// <summary>
        ///   Escape a value for use inside an SQL string literal.
        /// </summary>
        /// <param name="_value">
        ///   value to be escaped
        /// </param>
        /// <returns>
        ///   escaped value
        /// </returns>
        private static string escapeLiteral(
            string _value
        )
        {
            // null passes through unchanged; otherwise each single quote is doubled for use inside
            // an SQL string literal, so it's becomes it''s.
            if ( _value == null )
                return _value;

            return _value.Replace( "'", "''" );
        }
        #endregion

        #region Virtual
        /// <summary>
        ///   SQL query abstract method to get cell.
        /// </summary>
        /// <param name="_name">
        ///   Parameter name
        /// </param>
        /// <returns>
        ///   Stream of binary blob or null of not found
        /// </returns>
        protected internal abstract Stream sqlQueryGetCell(
          string _name
        );

        /// <summary>
        ///   Open table in write mode.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <param name="_filter">
        ///   filter for table
        /// </param>
        protected internal abstract void sqlTableOpenWrite(
            string _table,
            string _filter
        );

        /// <summary>
        ///   Open append request for table in write mode.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        protected internal abstract void sqlTableAppend(
            string _table
        );

        /// <summary>
        ///   Set cell for table in write mode.
        /// </summary>
        /// <param name="_name">
        ///   Parameter that should be set
        /// </param>
        /// <param name="_blob">
        ///   stream of binary blob
        /// </param>
        protected internal abstract void sqlTableSetCell(
            string _name,
            DRAROVEL_MemoryStream _blob
        );

        /// <summary>
        ///   Check if the path points to a supported data source.
        /// </summary>
        /// <param name="_path">
        ///   file path or SQL connection string
        /// </param>
        /// <returns>
        ///   True if the data source is recognized.
        /// </returns>
        public abstract bool Prerecognize(
            string _path
        );

        /// <summary>
        ///   Get SQL parameter by name.
        /// </summary>
        /// <param name="_name">
        ///   name of parameter
        /// </param>
        /// <returns>
        ///   parameter value; if not found empty value is returned
        /// </returns>
        protected internal virtual String fget_SQLParameter(
             String _name
            )
        {
            String result;
            // Returns the value part of the name=value entry; the SQLParameter indexer's getter
            // routes here.
            result = FSQLParameters.get_Values( _name );

            return result;
        }

        /// <summary>
        ///   Set SQL parameter by name.
        /// </summary>
        /// <param name="_name">
        ///   name of parameter
        /// </param>
        /// <param name="_value">
        ///   value of parameter
        /// </param>
        protected internal virtual void fset_SQLParameter(
             String _name,
             String _value
            )
        {
            // A change here does not rebuild FSQLCommands. macroConnect reads parameters only on
            // its next run and fills only empty ones from Path, so a value set here is kept.
            FSQLParameters.set_Values( _name, _value );
        }

        /// <summary>
        ///   Get master table.
        /// </summary>
        protected internal string fget_TableMaster()
        {
            // Returns the master table token after template expansion, so prepareCommandList must
            // have run.
            return getCmd( N_TABLE_MASTER );
        }

        /// <summary>
        ///   Get cell Size.
        /// </summary>
        /// <returns>
        ///   cell size; 512 by default.
        /// </returns>
        protected internal int fget_CellSize()
        {
            // Fixed tile edge in pixels. calculateScope, calculateInsertTile, Write and WriteGrid
            // scale by it, and doCreate sizes the working bitmap and grid to it.
            return 512;
        }

        #endregion

        #region Protected

        /// <summary>
        ///   Get data table.
        /// </summary>
        protected internal string fget_Table()
        {
            // MS Jet tables are never schema-qualified. In other cases, strSchema public with
            // FTable tiles gives public.tiles.
            if ( ( !IsStringEmpty( strSchema ) ) && ( !oGisDb.IsMsJet ) )
                return Format( "%s.%s", strSchema, FTable );
            else
                return FTable;
        }

        /// <summary>
        ///   Actual internal implementation.
        /// </summary>
        protected internal void doCreate()
        {
            // bEof starts true, so Eof() reports no cells until SetScope or setScopeQuad defines a
            // scope.
            bEof = true;

            // The working bitmap and grid are one cell, 512 by 512, and are reused for every tile
            // read or written.
            oBitmap = new DRAROVEL_Bitmap( CellSize, CellSize );
            oGrid = new DRAROVEL_GridClass( CellSize, CellSize );
            FColor = DRAROVEL_Color.Black;
            oResampleCell = new DRAROVEL_PixelStoreCell();
            // The cell register is built with a reference back to this store.
            oCellRegister = new Internal.CellRegister( this );

            FSQLParameters = new TStringList();
            FSQLDialectList = new TStringList();
            FSQLCommands = new TStringList();
            oPasswordList = new DRAROVEL_PasswordList();
            FRelativePath = "";
            // FMaxLevel starts at 1, the level macroTableCreate writes to the master row, so
            // updateFactor writes again only when a higher level is stored.
            FMaxLevel = 1;

            bBatchWrite = false;
            ptCell = Point( 0, 0 );
        }

        /// <summary>
        ///   Release internal objects.
        /// </summary>
        protected internal override void doDestroy()
        {
            // Frees the lists and working objects created in doCreate before the base cleanup
            // runs.
            FreeObject( ref FSQLParameters );
            FreeObject( ref FSQLDialectList );
            FreeObject( ref FSQLCommands );
            FreeObject( ref oBitmap );
            FreeObject( ref oGrid );
            FreeObject( ref oResampleCell );
            FreeObject( ref oCellRegister );
            FreeObject( ref oPasswordList );

            base.doDestroy();
        }

        /// <summary>
        ///   Parse file path.
        /// </summary>
        /// <param name="_path">
        ///   file path
        /// </param>
        /// <returns>
        ///   0      not recognized
        ///   1      ADO based
        ///   2      DriverName based
        ///   3      sqlite
        ///   4      ADO.NET based
        ///   5      oracle OCI
        ///   6      LIBPQ
        ///   7      JDBC
        ///   8      DriverID based
        /// </returns>
        protected internal virtual int doPrerecognize(
          string _path
          )
        {
            string sval = null;
            int nRes;
            int nName;

            // sval receives the Storage value. When GetSQLParamFromPath returns 1 and the path is
            // neither an existing file nor an embedded SQL path, the answer is 1 straight away,
            // without checking Storage.
            nName = __Global.GetSQLParamFromPath( _path, "Storage", ref sval );
            if ( ( nName == 1 ) && ( !__Global.SafeFileExists( _path ) ) && ( !__Global.IsEmbeddedSQLPath( _path ) ) )
                return 1;

            // Storage must equal PixelStore2, compared without case, before any connection key is
            // tried.
            if ( CompareText( sval, "PixelStore2" ) == 0 )
            {
                // Keys are probed in a fixed order: ADO, DriverName, Sqlite, ADONET, LIBPQ, JDBC,
                // DriverID, then OCI. The first non-empty key decides, so a path with both JDBC
                // and DriverID returns 7. OCI, although coded 5, is chosen only when every other
                // key is empty.
                __Global.GetSQLParamFromPath( _path, "ADO", ref sval );
                if ( !IsStringEmpty( sval ) )
                    nRes = 1;
                else
                {
                    __Global.GetSQLParamFromPath( _path, "DriverName", ref sval );
                    if ( !IsStringEmpty( sval ) )
                        nRes = 2;
                    else
                    {
                        __Global.GetSQLParamFromPath( _path, "Sqlite", ref sval );
                        if ( !IsStringEmpty( sval ) )
                            nRes = 3;
                        else
                        {
                            __Global.GetSQLParamFromPath( _path, "ADONET", ref sval );
                            if ( !IsStringEmpty( sval ) )
                                nRes = 4;
                            else
                            {
                                __Global.GetSQLParamFromPath( _path, "LIBPQ", ref sval );
                                if ( !IsStringEmpty( sval ) )
                                    nRes = 6;
                                else
                                {
                                    __Global.GetSQLParamFromPath( _path, "JDBC", ref sval );
                                    if ( !IsStringEmpty( sval ) )
                                        nRes = 7;
                                    else
                                    {
                                        __Global.GetSQLParamFromPath( _path, "DriverID", ref sval );
                                        if ( !IsStringEmpty( sval ) )
                                            nRes = 8;
                                        else
                                        {
                                            __Global.GetSQLParamFromPath( _path, "OCI", ref sval );
                                            if ( !IsStringEmpty( sval ) )
                                                nRes = 5;
                                            else
                                                nRes = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                nRes = 0;

            return nRes;
        }

        /// <summary>
        ///   Prepare command for select form table.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <param name="_filter">
        ///   filter for table
        /// </param>
        /// <returns>
        ///   Query command for selecting from table
        /// </returns>
        protected internal virtual string prepareSelectCommand(
            string _table,
            string _filter
        )
        {
            // An empty filter selects the whole table; otherwise the filter, such as the cell
            // filter from prepareFilterCell, becomes the WHERE clause.
            if ( !IsStringEmpty( _filter ) )
                return Format( getCmd( N_SELECT_TABLE_FILTER ), _table, _filter );
            else
                return Format( getCmd( N_SELECT_TABLE ), _table );
        }

        /// <summary>
        ///   Prepare filter for specific cell.
        /// </summary>
        /// <param name="_level">
        ///   level of pyramid
        /// </param>
        /// <param name="_col">
        ///   column
        /// </param>
        /// <param name="_row">
        ///   row level
        /// </param>
        /// <returns>
        ///   Filter, i.e. SQL query strin without select clause
        /// </returns>
        protected internal virtual string prepareFilterCell(
            int _level, 
            int _col, 
            int _row
        )
        {
            // Arguments go in as level, row, column to match the template. Level 2, column 5, row
            // 3 therefore gives (NLEVEL=2) AND (NROW=3) AND (NCOL=5), using the dialect's column
            // names.
            string result = Format( getCmd( N_QUERY_CELL ), _level, _row, _col );
            return result;
        }

        /// <summary>
        ///   Prepare command for append record into table.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <returns>
        ///   Query command for appending into table
        /// </returns>
        protected internal string prepareAppendCmd(
            string _table
        )
        {
            // The storage field list is lower-cased for both the select and the insert below.
            String fids = LowerCase( getCmd( N_FIELDS_STORAGE ) );
            // Two statements joined by ';'. The first selects the storage fields with the filter
            // for level, row and column -1. The second inserts with positional parameters $1 to $4
            // in the order level, row, column, cell, with no trailing clause.
            String result =
                    Format( getCmd( N_SELECT_FIELD_TABLE_FILTER ), fids, _table, prepareFilterCell( -1, -1, -1 ) ) + ";" +
                    Format( getCmd( N_INSERT_INTO ), _table, fids, "$1,$2,$3,$4", "" );
            
            return result;
        }

        /// <summary>
        ///   Prepare update command for SQL persistence.
        /// </summary>
        /// <param name="_table">
        ///   table Name
        /// </param>
        /// <param name="_filter">
        ///   filter
        /// </param>
        /// <returns>
        ///   Query command for updating
        /// </returns>
        protected internal string prepareUpdateCmd(
            string _table,
            string _filter
        )
        {
            String apars;

            String fids = LowerCase( getCmd( N_FIELDS_STORAGE ) );
            // Always uses the $1 to $4 assignment list, unlike prepareUpdateCommand, which chooses
            // by oGisDb.IsPostgreSql.
            apars = getCmd( N_UPDATE_PARAMS_PSQL );
            // Gives the select of the storage fields for _filter, then ';' and an UPDATE with the
            // same filter, so both statements address the same cell.
            String result =
                   Format( getCmd( N_SELECT_FIELD_TABLE_FILTER ), fids, _table, _filter ) + ";" +
                   Format( getCmd( N_UPDATE_INTO ), _table, apars, _filter );

            return result;
        }

        /// <summary>
        ///   Prepare append command for run.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <returns>
        ///   command for append with properly late convertion list between parameters
        /// </returns>
        protected internal string prepareAppendCommand(
            string _table
        )
        {
            String fids;
            String apars;
            String afields;
            // The field list and the named parameter list come from the templates; their level,
            // row, column, cell order must match.
            fids = getCmd( N_FIELDS_STORAGE );
            apars = getCmd( N_INSERT_PARAMS );

            // Oracle inserts get the returning clause for the cell column as the fourth Format
            // argument; other databases get an empty suffix.
            if ( oGisDb.IsOracle )
                afields = getCmd( N_LATE_INSERT );
            else
                afields = ""; // for not Oracle

            String result =
                 Format( getCmd( N_INSERT_INTO ), _table, fids, apars, afields );
            
            return result;
        }

        /// <summary>
        ///   Prepare append command parameters - oGisDb.sqlTableCreateParam method
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <returns>
        ///   command for append with properly convertion types between parameters
        /// </returns>
        protected internal string prepareAppendParams(
            string _table
        )
        {
            System.Text.StringBuilder writer = new System.Text.StringBuilder();
            System.Text.StringBuilder writer_aliases = new System.Text.StringBuilder();
            try
            {
                // The column list is the raw storage field template. The values are each column
                // name passed through oGisDb.safeParam, joined by commas in the same level, row,
                // column, cell order.
                writer_aliases.Append( getCmd( N_FIELDS_STORAGE ) );

                writer.Append( oGisDb.safeParam( getCmd( N_FIELD_NLEVEL ) ) );
                writer.Append( ',' );
                writer.Append( oGisDb.safeParam( getCmd( N_FIELD_NROW ) ) );
                writer.Append( ',' );
                writer.Append( oGisDb.safeParam( getCmd( N_FIELD_NCOL ) ) );
                writer.Append( ',' );
                writer.Append( oGisDb.safeParam( getCmd( N_FIELD_CELL ) ) );

                // The insert template's last %s is left empty, so no trailing clause is added.
                return Format( getCmd( N_INSERT_INTO ), _table, writer_aliases.ToString(), writer.ToString(), "" );

            }
            finally
            {
                FreeObject( ref writer );
                FreeObject( ref writer_aliases );
            }
        }
        /// <summary>
        ///  Create table for Append parameters
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        protected internal void macroAppendParams(
            string _table
        )
        {
            // Declares four parameters on table slot 0 with the same safeParam names and order as
            // prepareAppendParams. Level, row and column are integers sized 8, and the cell is a
            // blob sized -1.
            oGisDb.sqlTableCreateParam( 0,
                 oGisDb.safeParam( getCmd( N_FIELD_NLEVEL ) ),
                 DRAROVEL_DataType.Integer,
                 DRAROVEL_SubDataType.Unknown,
                 8 );

            oGisDb.sqlTableCreateParam( 0,
                oGisDb.safeParam( getCmd( N_FIELD_NROW ) ),
                DRAROVEL_DataType.Integer,
                DRAROVEL_SubDataType.Unknown,
                8 );

            oGisDb.sqlTableCreateParam( 0,
                oGisDb.safeParam( getCmd( N_FIELD_NCOL ) ),
                DRAROVEL_DataType.Integer,
                DRAROVEL_SubDataType.Unknown,
                8 );

            oGisDb.sqlTableCreateParam( 0,
                oGisDb.safeParam( getCmd( N_FIELD_CELL ) ),
                DRAROVEL_DataType.Blob,
                DRAROVEL_SubDataType.Unknown,
                -1 );
        }

        /// <summary>
        ///   Prepare update command for run.
        /// </summary>
        /// <param name="_table">
        ///   table name
        /// </param>
        /// <param name="_filter">
        ///   filter
        /// </param>
        /// <returns>
        ///   command for update
        /// </returns>
        protected internal string prepareUpdateCommand(
            string _table, string _filter
        )
        {
            String apars = "";

            // PostgreSQL gets positional $1 to $4 assignments; every other dialect uses named
            // :FIELD parameters.
            if ( oGisDb.IsPostgreSql )
                apars = getCmd( N_UPDATE_PARAMS_PSQL );
            else
                apars = getCmd( N_UPDATE_PARAMS );// for not Postgre

            String result =
               Format( getCmd( N_UPDATE_INTO ), _table, apars, _filter );
            
            return result;
        }

        /// <summary>
        ///   Update field in dialect list.
        /// </summary>
        /// <param name="_name">
        ///   name of field
        /// </param>
        /// <param name="_value">
        ///   value of field
        /// </param>
        protected internal void updateDialectList(
            String _name,
            String _value
        )
        {
            // With no NLEVEL entry, the call with NLEVEL and nlevel adds NLEVEL=nlevel, since the
            // comparison is case-sensitive; an existing entry is overwritten in place. Passing
            // identical name and value removes any entry instead of storing an identity mapping.
            int nIndex = FSQLDialectList.IndexOfName( _name );
            if ( nIndex != -1 )
            {
                if ( _name != _value )
                    FSQLDialectList[nIndex] = _name + "=" + _value;
                else
                    FSQLDialectList.Delete( nIndex );
            }
            else
            {
                if ( _name != _value )
                    FSQLDialectList.Add( _name + "=" + _value );
            }
        }

        /// <summary>
        ///   Read actual cell.
        /// </summary>
        protected internal void readCell()
        {
            // When Qqmo on the cell register returns true for this level and position, no query
            // runs. The current bitmap or grid is serialized into the cell stream as it stands.
            if ( ( oCellRegister as Internal.CellRegister ).Qqmo( iCellLevel, ptCell ) )
            {
                CurrentCell().Stream.Clear();
                
                if ( FIsGrid )
                    oGrid.SaveToStream( CurrentCell().Stream );
                else
                    oBitmap.SaveToStream( CurrentCell().Stream );
                
                return;
            }

            // Selects the row for the current level, column and row from Table in query slot 0;
            // the slot is closed in the finally below on every path.
            oGisDb.sqlQueryOpen( prepareSelectCommand( Table, prepareFilterCell( iCellLevel, ptCell.X, ptCell.Y ) ), 0 );

            try
            {
                // A found row has its blob decoded into oBitmap or oGrid; without a row the
                // working tile is blanked at CellSize further down.
                if ( !oGisDb.sqlQueryEof( 0 ) )
                {
                    // The blob stream comes from the subclass's sqlQueryGetCell and is disposed
                    // when this block ends.
                    using ( var stream = sqlQueryGetCell( getCmd( N_FIELD_CELL ) ) )
                    {
                        try
                        {
                            // A zero-length blob counts as a blank tile: the grid is resized and
                            // cleared, or the bitmap is replaced by a new CellSize bitmap.
                            if ( TStreamExtender.Size( stream ) == 0 )
                            {
                                if ( FIsGrid )
                                {
                                    oGrid.Resize( CellSize, CellSize );
                                    oGrid.Clear();
                                }
                                else
                                {
                                    FreeObject( ref oBitmap );
                                    oBitmap = new DRAROVEL_Bitmap( CellSize, CellSize );
                                }
                            }
                            else
                            {
                                // Decoding follows the stored image type. Every bitmap format is
                                // loaded from the start of the stream, while a grid is copied into
                                // memory and inflated through a zlib decompression stream. Other
                                // type values leave the working objects unchanged.
                                switch ( ImageType )
                                {
                                    case DRAROVEL_PixelStoreType.BMP:
                                    case DRAROVEL_PixelStoreType.JPEG8:
                                    case DRAROVEL_PixelStoreType.JPEG24:
                                    case DRAROVEL_PixelStoreType.PNG8:
                                    case DRAROVEL_PixelStoreType.PNG24:
                                    case DRAROVEL_PixelStoreType.PNG32:
                                        {
                                            stream.Position = 0;
                                            oBitmap.LoadFromStream( stream );
                                            break;
                                        }
                                    case DRAROVEL_PixelStoreType.GRID:
                                        {
                                            using ( var ms = new MemoryStream() )
                                            {
                                                // Copies the whole blob so the decompressor reads
                                                // from a memory stream positioned at 0.
                                                TStreamExtender.CopyFrom( ms, stream, TStreamExtender.Size( stream ) );
                                                ms.Position = 0;
                                                using ( var zs = new TZDecompressionStream( ms ) )
                                                {
                                                    oGrid.LoadFromStream( zs );
                                                }
                                            }

                                            break;
                                        }
                                }
                            }
                        }
                        finally
                        {
                            (oCellRegister as Internal.CellRegister).wqmr( iCellLevel, ptCell );
                        }

                    }
                }
                else
                {
                    // No stored tile: the grid is cleared, and the bitmap is replaced only when
                    // its size differs from CellSize, so a same-size bitmap keeps its current
                    // pixels.
                    if ( FIsGrid )
                    {
                        oGrid.Resize( CellSize, CellSize );
                        oGrid.Clear();
                    }
                    else
                    {
                        if ( ( oBitmap.Width != CellSize ) || ( oBitmap.Height != CellSize ) )
                        {
                            FreeObject( ref oBitmap );
                            oBitmap = new DRAROVEL_Bitmap( CellSize, CellSize );
                        }
                    }
                }

                // The decoded or blank tile is serialized again into the shared cell stream, so
                // after a read CurrentCell().Stream matches the working bitmap or grid.
                CurrentCell().Stream.Clear();

                if ( FIsGrid )
                    oGrid.SaveToStream( CurrentCell().Stream );
                else
                    oBitmap.SaveToStream( CurrentCell().Stream );
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }
        }

        /// <summary>
        ///   Calculate scoping rectangle.
        /// </summary>
        /// <param name="_level">
        ///   level of pyramid
        /// </param>
        /// <param name="_extent">
        ///   area extent
        /// </param>
        /// <returns>
        ///   scope
        ///   </returns>
        protected internal System.Drawing.Rectangle calculateScope(
            int _level, DRAROVEL_Extent _extent
        )
        {
            DRAROVEL_Extent ext;
            double factor;
            double res;
            int tileL;
            int tileR;
            int tileT;
            int tileB;
            int tileX;
            bool nearestBorder;

            // Offsets are measured from the layer's top-left corner: X grows right from
            // Extent.XMin and Y grows down from Extent.YMax. ext.YMax therefore holds the area's
            // top-edge offset and ext.YMin its bottom-edge offset.
            ext.XMin = _extent.XMin - Extent.XMin;
            ext.XMax = _extent.XMax - Extent.XMin;
            ext.YMin = Extent.YMax - _extent.YMin;
            ext.YMax = Extent.YMax - _extent.YMax;

            // factor is the border tolerance in tiles. With PixelSize 1 and CellSize 512 it is
            // 1/512, about 0.002, and a tile position within that distance of a whole number
            // counts as lying on a tile border.
            factor = PixelSize / CellSize;

            // Left column: tile position = offset / PixelSize / CellSize / level. With Extent.XMin
            // 0, PixelSize 1 and level 1, an area starting at x=1024 gives res 2 and tileL 2. One
            // starting at x=1177 gives res about 2.3, which rounds to 2 but is off a border, so
            // tileL drops to 1.
            res = ( ext.XMin / PixelSize / CellSize ) / _level;
            tileX = (int)RoundS( res );
            nearestBorder = Abs( res - tileX ) > factor;
            if ( ( nearestBorder ) && ( tileX > 0 ) )
                tileX--;

            tileL = tileX;

            // Right edge: batch writes round, other calls truncate, and a fraction beyond factor
            // adds one column. An area ending at x=2048 gives res 4 and tileR 4, which MoveNext
            // treats as exclusive, so columns 2 and 3 are visited.
            res = ( ext.XMax / PixelSize / CellSize ) / _level;

            if ( bBatchWrite )
                tileX = (int)RoundS( res );
            else
                tileX = (int)TruncS( res );

            nearestBorder = Abs( res - tileX ) > factor;
            if ( ( nearestBorder ) )
                tileX++;

            tileR = tileX;

            // Top row comes from the top-edge offset; non-batch calls use FloorS, and an
            // off-border position moves up one row but never below 0.
            res = ( ext.YMax / PixelSize / CellSize ) / _level;

            if ( bBatchWrite )
                tileX = (int)RoundS( res );
            else
                tileX = FloorS( res );

            nearestBorder = Abs( res - tileX ) > factor;
            if ( ( nearestBorder ) && ( tileX > 0 ) )
                tileX--;

            tileT = tileX;

            // Bottom row comes from the bottom-edge offset, widened by one when off a border. A
            // layer top of 10240 and an area bottom of 8192 give offset 2048, res 4 and tileB 4.
            res = ( ext.YMin / PixelSize / CellSize ) / _level;

            if ( bBatchWrite )
                tileX = (int)RoundS( res );
            else
                tileX = (int)TruncS( res );

            nearestBorder = Abs( res - tileX ) > factor;
            if ( nearestBorder )
                tileX++;

            tileB = tileX;

            // For the area 1024 to 2048 in x and 8192 to 9216 in y, with Extent.YMax 10240, the
            // result is Rect(2, 2, 4, 4).
            return Rect( tileL, tileT, tileR, tileB );
        }

        /// <summary>
        ///   Calculate insert rectangle.
        /// </summary>
        /// <param name="_level">
        ///   level of pyramid
        /// </param>
        /// <param name="_extent">
        ///   area extent
        /// </param>
        /// <returns>
        ///   scope
        ///   </returns>
        protected internal System.Drawing.Rectangle calculateInsertTile(
            int _level, DRAROVEL_Extent _extent
        )
        {
            DRAROVEL_Extent ext;
            double res;

            // Same top-left offsets as calculateScope, but only the area's left and top edges are
            // used.
            ext.XMin = _extent.XMin - Extent.XMin;
            ext.XMax = _extent.XMax - Extent.XMin;
            ext.YMin = Extent.YMax - _extent.YMin;
            ext.YMax = Extent.YMax - _extent.YMax;

            // With Extent.XMin 0, Extent.YMax 10240, PixelSize 1 and level 2, an area starting at
            // x=1024 with its top at 9216 gives res 1 for both, so the tile is column 1, row 1.
            res = ( ext.XMin / PixelSize / CellSize ) / _level;
            int tileL = (int)RoundS( res );

            res = ( ext.YMax / PixelSize / CellSize ) / _level;
            int tileT = (int)RoundS( res );

            // Always one tile wide and high, so the traversal that follows visits a single cell.
            return Rect( tileL, tileT, tileL + 1, tileT + 1 );
        }

        /// <summary>
        ///   Update max level factor.
        /// </summary>
        protected internal void updateFactor()
        {
            // Only a level above the recorded maximum changes anything: with FMaxLevel 1, a write
            // at level 4 raises FMaxLevel to 4.
            if ( iCellLevel <= FMaxLevel )
                return;

            FMaxLevel = Max( FMaxLevel, iCellLevel );
            // Outside batch mode the master row is updated right away; in batch mode FinalizeWrite
            // writes FMaxLevel once at the end.
            if ( !bBatchWrite )
                oGisDb.sqlExec( Format( getCmd( N_MASTER_UPDATE ), getSchemaPrefix(), FMaxLevel, escapeLiteral( Table ) ) );
        }

        /// <summary>
        ///   Manage scope for quad-pyramid.
        /// </summary>
        /// <param name="_pos">
        ///   current tile position
        /// </param>
        /// <param name="_zoom">
        ///   level of detail
        /// </param>
        protected internal void setScopeQuad( System.Drawing.Point _pos, double _zoom )
        {
            // The level factor is the rounded reciprocal of zoom, so zoom 0.25 gives level 4.
            iCellLevel = (int)RoundS( 1 / _zoom );
            // Scope is the 2 by 2 block of tiles under parent tile _pos: pos (3,5) gives Rect(6,
            // 10, 8, 12), so columns 6 and 7 and rows 10 and 11 are visited.
            rctScope = Rect( _pos.X * 2, _pos.Y * 2, _pos.X * 2 + 2, _pos.Y * 2 + 2 );
            // Starts one column left of the scope so the first MoveNext lands on the top-left
            // tile.
            ptCell.X = rctScope.Left; ptCell.Y = rctScope.Top;
            ptCell.X = ptCell.X - 1;

            bEof = false;
        }

        /// <summary>
        ///   Manage password token.
        /// </summary>
        /// <param name="_token">
        ///   password token
        /// </param>
        /// <returns>
        ///   clear password
        /// </returns>
        protected internal string passwordCallBack(
            string _token
        )
        {
            string layer_name;
            // Passwords are keyed by layer Name when it is set, and otherwise by Table.
            if ( !IsStringEmpty( Name ) )
                layer_name = Name;
            else
                layer_name = Table;

            string password = __Global.GisPasswordList().Get( layer_name, _token );

            // On a miss the PasswordEvent supplies the value, or the token itself is used when no
            // handler is attached. The result is then added to the global list under the same
            // layer and token.
            if ( IsStringEmpty( password ) )
            {
                if ( FPasswordEvent != null )
                    password = FPasswordEvent.Invoke( this, new DRAROVEL_TemplateProducerEventArgs( _token ) );
                else
                    password = _token;

                __Global.GisPasswordList().Add( layer_name, _token, password );
            }

            return password;
        }

        /// <summary>
        ///   Prepare command list from language section.
        /// </summary>
        protected internal virtual void prepareCommandList()
        {
            // Events bracket the rebuild; handlers of BeforeDialectChangeEvent can still change
            // the parameter and dialect lists that the expansion below reads.
            if ( FBeforeDialectChangeEvent != null )
                FBeforeDialectChangeEvent.Invoke( this, new EventArgs() );

            // Every slot from 0 to N_LAST is created empty first, so the indexed assignments below
            // stay inside the list.
            FSQLCommands.Clear();

            for ( int i = 0; i <= N_LAST; i++ )
                FSQLCommands.Add( "" );

            // Templates mix two kinds of placeholder. <#TOKEN#> markers are replaced below by
            // TemplateProducer from parameters and dialect entries. %s and %d markers are left for
            // Format at use time, such as the schema prefix in front of the master table name.
            FSQLCommands[N_MASTER_CREATE] =
                    "CREATE TABLE %s<#ttkGISPixelStore2#>"+
                    " ( <#NAME#> <#VARCHAR#>(64),"+
                    "<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,"+ // full image extent
                    "<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,"+
                    "<#PIXELSIZE#> <#DOUBLE#>, <#IMAGETYPE#> <#SMALLINT#>,"+ // PixelSize of the greatest pyramid level
                    "<#NCOMPRESS#> <#SMALLINT#>"+
                        ", <#NLEVEL#> <#SMALLINT#>," + // level of pyramid for resolution
                        "<#SRTEXT#> <#VARCHAR(2048)#>)";

            // Data table layout: three integer key columns and the blob column, in the same order
            // as the storage field list.
            FSQLCommands[N_TABLE_CREATE] = "CREATE TABLE %s (<#NLEVEL#> <#INTEGER#>, <#NROW#> <#INTEGER#>, <#NCOL#> <#INTEGER#>," +
                        "<#CELL#> <#BLOB#> )";

            FSQLCommands[N_TABLE_DROP] = "DROP TABLE <#IF_EXISTS#> %s";

            // Index names are built from the first %s, which callers fill with the bare FTable,
            // while the second %s is the table the index is on.
            FSQLCommands[N_TABLE_INDEX_PRIMARY] = "CREATE UNIQUE INDEX %s<#_IDX_#><#PK#> ON %s (<#NLEVEL#>,<#NROW#>,<#NCOL#>)";
            FSQLCommands[N_MASTER_INDEX] = "CREATE UNIQUE INDEX <#ttkGISPixelStore2#><#_IDX_#><#NAME#> ON %s<#ttkGISPixelStore2#> (<#NAME#>)";
            FSQLCommands[N_TABLE_INDEX_NLEVEL] = "CREATE INDEX %s<#_IDX_#><#NLEVEL#> ON %s (<#NLEVEL#>)";
            FSQLCommands[N_TABLE_INDEX_NROW] = "CREATE INDEX %s<#_IDX_#><#NROW#> ON %s (<#NROW#>)";
            FSQLCommands[N_TABLE_INDEX_NCOL] = "CREATE INDEX %s<#_IDX_#><#NCOL#> ON %s (<#NCOL#>)";

            // Ten values in master-table column order. Name and spatial text are already quoted
            // here, so callers pass them through escapeLiteral.
            FSQLCommands[N_MASTER_INSERT] = "INSERT INTO %s<#ttkGISPixelStore2#> VALUES('%s',%s,%s,%s,%s,%s,%d,%d,%d,'%s')";
            FSQLCommands[N_MASTER_UPDATE] = "UPDATE %s<#ttkGISPixelStore2#> SET <#NLEVEL#>=%D WHERE <#NAME#>='%s'";
            FSQLCommands[N_MASTER_QUERY_LAYER] = "SELECT * FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'";
            FSQLCommands[N_MASTER_SELECT] = "SELECT <#NAME#> FROM %s<#ttkGISPixelStore2#> ";
            FSQLCommands[N_MASTER_DELETE] = "DELETE FROM %s<#ttkGISPixelStore2#> WHERE <#NAME#>='%s'";

            FSQLCommands[N_SELECT_TABLE] = "SELECT * FROM %s";
            FSQLCommands[N_SELECT_FIELD_TABLE] = "SELECT %s FROM %s";
            FSQLCommands[N_SELECT_TABLE_FILTER] = "SELECT * FROM %s WHERE %s";
            FSQLCommands[N_SELECT_FIELD_TABLE_FILTER] = "SELECT %s FROM %s WHERE %s";

            // The level, row, column, cell order here is shared by the named insert parameters,
            // the $1 to $4 lists and macroAppendParams.
            FSQLCommands[N_FIELDS_STORAGE] = "<#NLEVEL#>,<#NROW#>,<#NCOL#>,<#CELL#>";
            FSQLCommands[N_INSERT_PARAMS] = ":<#NLEVEL#>,:<#NROW#>,:<#NCOL#>,<#:CELL#>";

            FSQLCommands[N_INSERT_INTO] = "INSERT INTO %s ( %s ) VALUES ( %s ) %s";
            FSQLCommands[N_IDSS] = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>";
            FSQLCommands[N_UPDATE_PARAMS] = "<#NLEVEL#>=:<#NLEVEL#>,<#NROW#>=:<#NROW#>,<#NCOL#>=:<#NCOL#>,<#CELL#>=:<#CELL#>";
            FSQLCommands[N_UPDATE_PARAMS_PSQL] = "<#NLEVEL#>=$1,<#NROW#>=$2,<#NCOL#>=$3,<#CELL#>=$4";
            FSQLCommands[N_LATE_INSERT] = "returning <#CELL#> into :<#CELL#>";
            FSQLCommands[N_UPDATE_INTO] = "UPDATE %s SET %s WHERE %s";
            // Placeholder order is level, row, column, matching the arguments prepareFilterCell
            // passes.
            FSQLCommands[N_QUERY_CELL] = "(<#NLEVEL#>=%d) AND (<#NROW#>=%d) AND (<#NCOL#>=%d)";

            FSQLCommands[N_TABLE_MASTER] = "<#ttkGISPixelStore2#>";

            FSQLCommands[N_FIELD_NAME] = "<#NAME#>";
            FSQLCommands[N_FIELD_XMIN] = "<#XMIN#>";
            FSQLCommands[N_FIELD_XMAX] = "<#XMAX#>";
            FSQLCommands[N_FIELD_YMIN] = "<#YMIN#>";
            FSQLCommands[N_FIELD_YMAX] = "<#YMAX#>";
            FSQLCommands[N_FIELD_PIXELSIZE] = "<#PIXELSIZE#>";
            FSQLCommands[N_FIELD_IMAGETYPE] = "<#IMAGETYPE#>";
            FSQLCommands[N_FIELD_NCOMPRESS] = "<#NCOMPRESS#>";
            FSQLCommands[N_FIELD_NLEVEL] = "<#NLEVEL#>";
            FSQLCommands[N_FIELD_SRTEXT] = "<#SRTEXT#>";
            FSQLCommands[N_FIELD_NCOL] = "<#NCOL#>";
            FSQLCommands[N_FIELD_NROW] = "<#NROW#>";
            FSQLCommands[N_FIELD_CELL] = "<#CELL#>";

            // Parameters are added before dialect entries into one value list for the expansion.
            var values = new TStringList();
            try
            {
                values.AddStrings( FSQLParameters );
                values.AddStrings( FSQLDialectList );

                
                // Each of the N_LAST + 1 templates is expanded in place, so getCmd returns final
                // SQL apart from the Format placeholders.
                for ( int i = 0; i <= FSQLCommands.Count - 1; i++ )
                {
                    FSQLCommands[i] = __Global.TemplateProducer(
                        FSQLCommands[i],
                        values,
                        null,
                        false
                        );
                }
            }
            finally
            {
                FreeObject( ref values );
            }

            if ( FAfterDialectChangeEvent != null )
                FAfterDialectChangeEvent.Invoke( this, new EventArgs() );
        }

        /// <summary>
        ///   Get SQL command.
        /// </summary>
        /// <param name="_id">SQl command ID</param>
        /// <returns>SQL command string</returns>
        protected internal string getCmd( int _id )
        {
            // No bounds check: _id must be one of the N_ constants, and prepareCommandList must
            // have run, normally through macroConnect.
            String result = FSQLCommands[_id];
            return result;
        }

        /// <summary>
        ///   Prepare capabilities.
        /// </summary>
        protected internal override void prepareCapabilities()
        {
            // After the base sub-formats, adds six more: JPEG at level 90 for RGB and for 8-bit,
            // PNG for RGB, ARGB and 8-bit, and zlib for custom grids.
            base.prepareCapabilities();

            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.JPEG, DRAROVEL_CompressionType.JPEG, 90 ) );
            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.Bit8, true, DRAROVEL_PixelSubFormat.JPEG, DRAROVEL_CompressionType.JPEG, 90 ) );
            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.PNG, DRAROVEL_CompressionType.PNG, 0 ) );
            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.ARGB, false, DRAROVEL_PixelSubFormat.PNG, DRAROVEL_CompressionType.PNG, 0 ) );
            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.Bit8, false, DRAROVEL_PixelSubFormat.PNG, DRAROVEL_CompressionType.PNG, 0 ) );
            Capabilities.Add( new DRAROVEL_LayerPixelSubFormat( DRAROVEL_PixelFormat.Custom, false, DRAROVEL_PixelSubFormat.GRID, DRAROVEL_CompressionType.ZLIB, 0 ) );
        }

        protected internal void doCreateForWrite(
            string            _path,
            DRAROVEL_Extent       _ext,
            int               _width,
            int               _height)
        {
            // Shorthand that passes the default sub-format, 300 ppi and no coordinate system.
            doCreateForWrite(_path, _ext, _width, _height, DRAROVEL_LayerPixelSubFormat.DefaultSubFormat(), 300, null);
        }

        protected internal void doCreateForWrite(
            string            _path,
            DRAROVEL_Extent       _ext,
            int               _width,
            int               _height,
            DRAROVEL_LayerPixelSubFormat _subformat,
            int               _ppi,
            DRAROVEL_CSCoordinateSystem _cs
            )
        {
            // JPEG sub-formats whose GrayScale flag equals this constant are stored as 8-bit JPEG;
            // the others as 24-bit JPEG.
            const bool DO_GRAYJPEG = true;
             // Resets every working object and list, so SQL parameters set before this call are
             // replaced by empty lists.
             doCreate();

            // Tiles are written 512 by 512, the same as CellSize.
            FWriteTileWidth = 512;
            FWriteTileHeight = 512;

            FPixelFormat = SubFormat.PixelFormat;
            // A compression level of 0 or below in the sub-format keeps the current
            // FCompressionLevel.
            if ( SubFormat.CompressionLevel > 0 )
                FCompressionLevel = SubFormat.CompressionLevel;

            // Pixel size is the extent width over the image width: 1000 units across 2000 pixels
            // gives 0.5.
            FPixelSize = ( _ext.XMax - _ext.XMin ) / Width;

            if ( _cs != null )
                FWKT = _cs.FullWKT;

            string path = _path;

            // A custom pixel format creates a grid store. Otherwise compression picks the type:
            // JPEG gives JPEG8 or JPEG24, PNG maps Bit8, RGB and ARGB to PNG8, PNG24 and PNG32,
            // and any other compression gives BMP. A PNG sub-format with another pixel format
            // creates nothing here.
            if ( SubFormat.PixelFormat == DRAROVEL_PixelFormat.Custom )
            {
                macroCreate( ref path, DRAROVEL_PixelStoreType.GRID, _ext, FWKT );
                FIsGrid = true;
            }
            else
            {
                switch ( SubFormat.Compression )
                {
                    case DRAROVEL_CompressionType.JPEG:
                        if ( SubFormat.GrayScale == DO_GRAYJPEG )
                            macroCreate( ref path, DRAROVEL_PixelStoreType.JPEG8, _ext, FWKT );
                        else
                            macroCreate( ref path, DRAROVEL_PixelStoreType.JPEG24, _ext, FWKT );
                        break;

                    case DRAROVEL_CompressionType.PNG:
                        switch ( SubFormat.PixelFormat )
                        {
                            case DRAROVEL_PixelFormat.Bit8:
                                macroCreate( ref path, DRAROVEL_PixelStoreType.PNG8, _ext, FWKT );
                                break;
                            case DRAROVEL_PixelFormat.RGB:
                                macroCreate( ref path, DRAROVEL_PixelStoreType.PNG24, _ext, FWKT );
                                break;
                            case DRAROVEL_PixelFormat.ARGB:
                                macroCreate( ref path, DRAROVEL_PixelStoreType.PNG32, _ext, FWKT );
                                break;
                        }
                        break;

                    default:
                        macroCreate( ref path, DRAROVEL_PixelStoreType.BMP, _ext, FWKT );
                        break;
                }
            }

            // macroCreate receives path by reference; the final value becomes Path, and Open then
            // connects and reads the new master row.
            Path = path;
            Open();
        }

        /// <summary>
        ///   Create new data for define params.
        /// </summary>
        /// <param name="_path">
        ///   file path
        /// </param>
        /// <param name="_ptype">
        ///   type of PStore pixel image file
        /// </param>
        /// <param name="_extent">
        ///   extent of new file
        /// </param>
        /// <param name="_wkt">
        ///   WKT of the coordinate system
        /// </param>
        void macroCreate(
            ref string _path,
            DRAROVEL_PixelStoreType _ptype,
            DRAROVEL_Extent _extent,
            string _wkt
        )
        {
            // create table
            DRAROVEL_FilePixelStoreAbstract obj = null;
            // With a path, tables are created through a temporary instance of the same runtime
            // type connected to that path, leaving this instance's connection alone.
            // Activator.CreateInstance needs a public parameterless constructor on that type.
            if ( !IsStringEmpty( _path ) )
            {
                obj = ( System.Activator.CreateInstance( this.GetType() ) as DRAROVEL_FilePixelStoreAbstract );
                try
                {
                    // Copies the SQL parameters and execute handler so the temporary instance
                    // connects with the same settings; values from its Path fill only parameters
                    // that are still empty.
                    obj.FSQLParameters.Assign( this.FSQLParameters );

                    obj.oGisDb.SQLExecuteEvent = this.oGisDb.SQLExecuteEvent;

                    obj.Path = _path;
                    obj.macroConnect();

                    try
                    {
                        try
                        {
                            // A master-creation error is ignored, so an existing master table does
                            // not stop creation; the drop that follows removes any earlier table
                            // and master row of the same name.
                            obj.macroMasterCreate();
                        }
                        catch ( Exception )
                        {
                        }

                        try
                        {
                            obj.macroTableDrop();
                        }
                        catch ( Exception )
                        {
                        }

                        // The stored compression is at least 1, so a CompressionLevel of 0 is
                        // recorded as 1.
                        obj.macroTableCreate( _extent, _ptype, Max( 1, this.CompressionLevel ), this.FPixelSize, _wkt );
                    }
                    finally
                    {
                        // The temporary connection is closed and the object freed even when table
                        // creation throws.
                        obj.macroDisconnect();
                    }
                }
                finally
                {
                    FreeObject( ref obj );
                }
            }
            else
            {
                // create master table
                macroConnect();

                // Without a path, this instance's own connection is used: only the master-creation
                // error is ignored, no earlier table is dropped, and the compression level is
                // stored as it is.
                try
                {
                    try
                    {
                        macroMasterCreate();
                    }
                    catch ( Exception )
                    {
                    }

                    macroTableCreate( _extent, _ptype, this.FCompressionLevel, this.FPixelSize, _wkt );
                }
                finally
                {
                    // Disconnects even when table creation fails.
                    macroDisconnect();
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        ///  LayerVector reference instance.
        /// </summary>
        protected internal DRAROVEL_Layer FGIS_Layer;

        /// <summary>
        ///   Path of PixelStore.
        /// </summary>
        protected internal string FPath;

        /// <summary>
        ///   Name of PixelStore.
        /// </summary>
        protected internal string FName;

        /// <summary>
        ///   Extent of PixelStore.
        /// </summary>
        protected internal DRAROVEL_Extent FExtent;

        /// <summary>
        ///   PixelSize of PixelStore.
        /// </summary>
        protected internal double FPixelSize;

        /// <summary>
        ///   PixelFormat of PixelStore.
        /// </summary>
        protected internal DRAROVEL_PixelStoreType FImageType;

        /// <summary>
        ///   IsGrid of PixelStore.
        /// </summary>
        protected internal bool FIsGrid;
        /// <summary>
        ///   Level of PixelStore.
        /// </summary>
        protected internal int FLevel;

        /// <summary>
        ///   Max level of PixelStore.
        /// </summary>
        protected internal int FMaxLevel;

        /// <summary>
        ///   Table of PixelStore.
        /// </summary>
        protected internal string FTable;

        /// <summary>
        ///   SQL Catalog.
        /// </summary>
        protected internal string strCatalog;

        /// <summary>
        ///   SQL Schema.
        /// </summary>
        protected internal string strSchema;

        /// <summary>
        ///   SQL Name.
        /// </summary>
        protected internal string strName;

        /// <summary>
        ///   Color of Pixelstore.
        /// </summary>
        protected internal DRAROVEL_Color FColor;

        /// <summary>
        ///    WKT of Pixelstore.
        /// </summary>
        protected internal string FWKT;

        /// <summary>
        ///    SQL Params of Pixelstore.
        /// </summary>
        protected internal TStringList FSQLParameters;

        /// <summary>
        ///    SQL dialect of Pixelstore.
        /// </summary>
        protected internal TStringList FSQLDialectList;

        /// <summary>
        ///    SQL list of all commands.
        /// </summary>
        protected internal TStringList FSQLCommands;

        /// <summary>
        ///   FRelativePath is a path of file with
        ///   relative path for all SQL object paths.
        /// </summary>
        protected internal string FRelativePath;

        /// <summary>
        ///   Before command list preparing event dispatcher.
        /// </summary>
        internal EventHandler FBeforeDialectChangeEvent;

        /// <summary>
        ///   After command list preparing event dispatcher.
        /// </summary>
        internal EventHandler FAfterDialectChangeEvent;

        /// <summary>
        ///   Password event dispatcher.
        /// </summary>
        internal DRAROVEL_TemplateProducerEvent FPasswordEvent;

        /// <summary>
        ///   Is object in read only mode be GIS_Layer.
        /// </summary>
        protected internal bool isReadOnly;

        /// <summary>
        ///   Database object.
        /// </summary>
        protected internal DRAROVEL_DbAbstract oGisDb;

        /// <summary>
        ///   Internal register of processed cells.
        /// </summary>
        internal object oCellRegister;

        /// <summary>
        ///   Instance of bitmap.
        /// </summary>
        internal DRAROVEL_Bitmap oBitmap;

        /// <summary>
        ///   Instance of grid.
        /// </summary>
        internal DRAROVEL_GridClass oGrid;

        /// <summary>
        ///   Internal cell used during cells resampling.
        /// </summary>
        internal DRAROVEL_PixelStoreCell oResampleCell;

        /// <summary>
        ///   Internal rectangle of current scope.
        /// </summary>
        internal System.Drawing.Rectangle rctScope;

        /// <summary>
        ///   Internal location of current cell.
        /// </summary>
        internal System.Drawing.Point ptCell;
        /// <summary>
        ///   Internal level cell used during writing and reading.
        /// </summary>
        internal int iCellLevel;

        /// <summary>
        ///   Internal flag about the end of loop.
        /// </summary>
        internal bool bEof;

        /// <summary>
        ///    Internal password list.
        /// </summary>
        internal DRAROVEL_PasswordList oPasswordList;

        /// <summary>
        ///   Internal global optimization flag.
        /// </summary>
        internal bool bBatchWrite;

        #endregion //Fields

        #region Constructors
        /// <summary>
        ///   Create a PixelStore2 instance.
        /// </summary>
        public DRAROVEL_FilePixelStoreAbstract()
        {
            // The store starts without a layer, so macroConnect takes the database folder from
            // Path.
            FGIS_Layer = null;
            // doCreate allocates the lists and working objects the other methods rely on.
            doCreate();
        }

        /// <summary>
        ///   Creates and opens a file based PixelStore2 instance.
        /// </summary>
        /// <param name="_path">
        ///   File path or SQL connection string.
        /// </param>
        /// <param name="_ext">
        ///   Extent of the new file. Used only for ODBC. For existing files set it to <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GIS_TILE_OPENONLY">GIS_TILE_OPENONLY</see>.
        /// </param>
        /// <param name="_width">
        ///   Width in pixels of the new file. For existing files set it to <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GIS_TILE_OPENONLY">GIS_TILE_OPENONLY</see>.
        /// </param>
        /// <param name="_height">
        ///   Height in pixels of the new file. For existing files set it to <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GIS_TILE_OPENONLY">GIS_TILE_OPENONLY</see>.
        /// </param>
        /// <param name="_subformat">
        ///   Internal format of file to be created:<br />
        ///   Not used for opening existing files. Use only:<br />
        ///   <c>DRAROVEL_LayerPixelSubFormat.RGB</c> for JPEG and PNG file<br />
        ///   <c>DRAROVEL_LayerPixelSubFormat.ARGB</c> for PNG file<br />
        ///   <c>DRAROVEL_LayerPixelSubFormat.Bit8</c> for JPEG and PNG file<br />
        ///   <c>DRAROVEL_LayerPixelSubFormat.Custom</c> for grid file
        /// </param>
        /// <param name="_ppi">
        ///   Resolution in points per inch. Take no effect when reading. For recommended values look into <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GIS_DEFAULT_IMAGE_PPI">GIS_DEFAULT_IMAGE_PPI</see>.
        /// </param>
        /// <param name="_cs">
        ///   CS System of the new layer.
        /// </param>
        public DRAROVEL_FilePixelStoreAbstract(
            string _path,
            DRAROVEL_Extent _ext,
            int _width,
            int _height,
            DRAROVEL_LayerPixelSubFormat _subformat,
            int _ppi,
            DRAROVEL_CSCoordinateSystem _cs
        ) : base( _path, _ext, _width, _height, _subformat, _ppi, _cs )
        {
            // Name parts start empty, so getSchemaPrefix returns an empty prefix until
            // parseConfigLayerName fills them.
            strName = "";
            strSchema = "";
            strCatalog = "";
        }

        /// <summary>
        ///   Open the data source and read its master record.
        /// </summary>
        public void Open()
        {
            // Connects first; the schema prefix and table name in the master query depend on what
            // macroConnect parsed.
            macroConnect();

            oGisDb.sqlQueryOpen( Format( getCmd( N_MASTER_QUERY_LAYER ), getSchemaPrefix(), escapeLiteral( Table ) ), 0 );
            // No master row: the method returns, leaving extent, pixel size, type and level at
            // their current values.
            if ( oGisDb.sqlQueryEof( 0 ) )
                return;

            try
            {
                // Values are read by the dialect's column names from the master query in slot 0.
                FExtent.XMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( N_FIELD_XMIN ), 0 ) );
                FExtent.XMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( N_FIELD_XMAX ), 0 ) );
                FExtent.YMin = VarToDouble( oGisDb.sqlQueryGetField( getCmd( N_FIELD_YMIN ), 0 ) );
                FExtent.YMax = VarToDouble( oGisDb.sqlQueryGetField( getCmd( N_FIELD_YMAX ), 0 ) );
                FPixelSize = VarToDouble( oGisDb.sqlQueryGetField( getCmd( N_FIELD_PIXELSIZE ), 0 ) );
                FCompressionLevel = VarToInt32( oGisDb.sqlQueryGetField( getCmd( N_FIELD_NCOMPRESS ), 0 ) );

                // Stored type codes 0 to 6 map to BMP, JPEG24, JPEG8, PNG24, PNG8, PNG32 and GRID;
                // any other code leaves FImageType unchanged.
                switch ( VarToInt32( oGisDb.sqlQueryGetField( getCmd( N_FIELD_IMAGETYPE ), 0 ) ) )
                {
                    case 0: FImageType = DRAROVEL_PixelStoreType.BMP; break;
                    case 1: FImageType = DRAROVEL_PixelStoreType.JPEG24; break;
                    case 2: FImageType = DRAROVEL_PixelStoreType.JPEG8; break;
                    case 3: FImageType = DRAROVEL_PixelStoreType.PNG24; break;
                    case 4: FImageType = DRAROVEL_PixelStoreType.PNG8; break;
                    case 5: FImageType = DRAROVEL_PixelStoreType.PNG32; break;
                    case 6: FImageType = DRAROVEL_PixelStoreType.GRID; break;
                }

                // FLevel receives the stored level factor, which CalculateLevel starts its search
                // from.
                FLevel = VarToInt32( oGisDb.sqlQueryGetField( getCmd( N_FIELD_NLEVEL ), 0 ) );

                object srtext = oGisDb.sqlQueryGetField( getCmd( N_FIELD_SRTEXT ), 0 );
                // A null or empty spatial text keeps the current WKT.
                if ( !( VarIsNull( srtext ) || VarIsEmpty( srtext ) ) )
                    FWKT = VarToString( srtext );

                // Only sets FIsGrid; a non-grid type does not clear a flag set earlier.
                if ( FImageType == DRAROVEL_PixelStoreType.GRID )
                    FIsGrid = true;
            }
            finally
            {
                oGisDb.sqlQueryClose( 0 );
            }

            oGisDb.GeometryType = DRAROVEL_SubDataType.Native;
        }

        /// <summary>
        ///   Calculate pyramid level for a given zoom.
        /// </summary>
        /// <param name="_zoom">
        ///   zoom; negative value means a pixel size
        /// </param>
        /// <returns>
        ///   pyramid level
        /// </returns>
        public int CalculateLevel(
            double _zoom
        )
        {
            double res;
            int level;

            // A positive zoom gives a resolution of zoom times pixel size, and the search starts
            // at Level. A negative zoom is taken as the resolution directly, and the search starts
            // at twice Level.
            if ( _zoom > 0 )
            {
                level = Level;
                res = _zoom * PixelSize;
            }
            else
            {
                level = Level * 2;
                res = Abs( _zoom );
            }

            // Halves the level until it is no more than 1/res or reaches 1. With Level 8 and
            // PixelSize 0.5, zoom 1 gives 1/res 2, so 8, 4, 2 and the result is 2. Zoom 0.25 gives
            // 8 at once, and zoom -0.25 starts at 16 and stops at 4.
            for ( ; level > 1; level = level / 2 )
            {
                if ( level <= 1 / res )
                    break;
            }

            return level;
        }

        /// <summary>
        ///   Set scope of cells to be traversed.
        /// </summary>
        /// <param name="_extent">
        ///   area extent
        /// </param>
        /// <param name="_zoom">
        ///   zoom
        /// </param>
        public void SetScope(
            DRAROVEL_Extent _extent,
            double _zoom
        )
        {
            // Eof is set first, so an empty extent leaves a finished traversal rather than the
            // previous one.
            bEof = true;
            if ( __Global.GisIsEmptyExtent( _extent ) )
                return;

            // The level factor from zoom drives both the tile scope and the rows readCell fetches.
            iCellLevel = CalculateLevel( _zoom );
            rctScope = calculateScope( iCellLevel, _extent );
            // Starts one column left of the scope; MoveFirst then steps onto the top-left tile.
            ptCell.X = rctScope.Left; ptCell.Y = rctScope.Top;
            ptCell.X = ptCell.X - 1;

            bEof = false;
        }

        /// <summary>
        ///   Move to the first cell in scope.
        /// </summary>
        public void MoveFirst()
        {
            // Same as MoveNext because SetScope, setScopeQuad and the AddCell variants leave the
            // position one column before the first tile.
            MoveNext();
        }

        /// <summary>
        ///   Move to the next cell in scope.
        /// </summary>
        public void MoveNext()
        {
            // Walks row by row with Right and Bottom exclusive. For Rect(2, 2, 4, 4) the cells are
            // (2,2), (3,2), (2,3) and (3,3); then X wraps to 2, Y reaches 4 and Eof becomes true.
            ptCell.X = ptCell.X + 1;
            if ( ptCell.X >= rctScope.Right )
            {
                ptCell.X = rctScope.Left;
                ptCell.Y = ptCell.Y + 1;
            }

            if ( ptCell.Y >= rctScope.Bottom )
                bEof = true;

            // In batch writing no tile is read from the database; otherwise each step loads the
            // tile into the shared bitmap or grid through readCell.
            if ( ( !Eof() ) && ( !bBatchWrite ) )
                readCell();
        }

        /// <summary>
        ///   Check if the end of scope was reached.
        /// </summary>
        /// <returns>
        ///   True if no more cells.
        /// </returns>
        public bool Eof()
        {
            return bEof;
        }

        /// <summary>
        ///   Cell at the current position of the traversal: the store's bitmap and grid at the
        ///   current level, with the stream a cell is written through.
        /// </summary>
        public DRAROVEL_PixelStoreCell CurrentCell()
        {
            // The same cell object is returned every time, refreshed with the current bitmap, grid
            // and level, so a reference taken earlier sees later moves and reads.
            oResampleCell.bitmap = oBitmap;
            oResampleCell.grid = oGrid;
            oResampleCell.level = iCellLevel;
            return oResampleCell;
        }

        /// <summary>
        ///   Write current cell into the database.
        /// </summary>
        public void WriteCell()
        {
            // Read-only layers return before any transaction starts.
            if ( isReadOnly )
                return;

            // Outside batch mode the target cell is looked up first to choose between insert and
            // update. In batch mode no query is opened and the condition below short-circuits on
            // bBatchWrite, so every cell is appended.
            if ( !bBatchWrite )
                oGisDb.sqlQueryOpen( prepareSelectCommand( Table, prepareFilterCell( iCellLevel, ptCell.X, ptCell.Y ) ), 0 );

            oGisDb.sqlTransactUpdateStart();
            try
            {
                if ( bBatchWrite || oGisDb.sqlQueryEof( 0 ) )
                {
                    // New row: sqlTableAppend opens the append on table slot 0, and the key fields
                    // are set to level, column and row.
                    sqlTableAppend( Table );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NLEVEL ), iCellLevel, 1 );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NCOL ), ptCell.X, 1 );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NROW ), ptCell.Y, 1 );
                }
                else
                {
                    // Existing row: the table is opened for writing, filtered to this exact cell,
                    // and the same key values are written back.
                    sqlTableOpenWrite( Table, prepareFilterCell( iCellLevel, ptCell.X, ptCell.Y ) );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NLEVEL ), iCellLevel, 1 );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NCOL ), ptCell.X, 1 );
                    oGisDb.sqlTableSetField( 0, getCmd( N_FIELD_NROW ), ptCell.Y, 1 );
                }

                DRAROVEL_MemoryStream blob = new DRAROVEL_MemoryStream();
                try
                {
                    // Encoding follows the stored image type. Bitmaps go through SaveToStream with
                    // the BMP, JPEG or PNG sub-format and the current compression level. Grids go
                    // through a zlib compression stream that is disposed before the blob is
                    // checked.
                    switch ( ImageType )
                    {
                        case DRAROVEL_PixelStoreType.BMP:
                            oBitmap.SaveToStream( blob, FSubFormat.PixelFormat, DRAROVEL_PixelSubFormat.BMP, CompressionLevel );
                            break;
                        case DRAROVEL_PixelStoreType.JPEG24:
                        case DRAROVEL_PixelStoreType.JPEG8:
                            oBitmap.SaveToStream( blob, FSubFormat.PixelFormat, DRAROVEL_PixelSubFormat.JPEG, CompressionLevel );
                            break;
                        case DRAROVEL_PixelStoreType.PNG24:
                        case DRAROVEL_PixelStoreType.PNG8:
                        case DRAROVEL_PixelStoreType.PNG32:
                            oBitmap.SaveToStream( blob, FSubFormat.PixelFormat, DRAROVEL_PixelSubFormat.PNG, CompressionLevel );
                            break;
                        case DRAROVEL_PixelStoreType.GRID:
                            using ( var zs = new TZCompressionStream( blob ) )
                            {
                                oGrid.SaveToStream( zs );
                            }
                            break;
                    }
                }
                finally
                {
                    (oCellRegister as Internal.CellRegister).wqmr( iCellLevel, ptCell );

                    // An empty blob leaves the cell field unset. wqmr runs for this level and
                    // position before this check, even when encoding threw.
                    if ( TStreamExtender.Size( blob ) > 0 )
                        sqlTableSetCell( getCmd( N_FIELD_CELL ), blob );

                    FreeObject( ref blob );
                }
            }
            finally
            {
                // Post and commit run in finally. Table slot 0 stays open while oGisDb.InBatchMode
                // is set, which InitializeWrite does, and FinalizeWrite closes it. The lookup
                // query is closed only when one was opened.
                oGisDb.sqlTablePost( 0 );
                oGisDb.sqlTransactUpdateCommit();

                if ( !oGisDb.InBatchMode )
                    oGisDb.sqlTableClose( 0 );

                if ( !bBatchWrite )
                    oGisDb.sqlQueryClose( 0 );
            }

            // Raises the recorded maximum level after the tile is committed.
            updateFactor();
        }

        /// <summary>
        ///   Add bitmap cell.
        /// </summary>
        /// <param name="_bmp">
        ///   bitmap of the cell
        /// </param>
        /// <param name="_extent">
        ///   extent of the cell
        /// </param>
        /// <param name="_scale">
        ///   scale
        /// </param>
        public void AddCell(
            DRAROVEL_Bitmap _bmp,
            DRAROVEL_Extent _extent,
            double _scale
        )
        {
            if ( isReadOnly )
                return;

            // The scope comes from the extent and zoom, but only its first cell is written.
            SetScope( _extent, _scale );
            MoveFirst();

            if ( !Eof() )
            {
                // The source bitmap must match the working bitmap's size exactly, CellSize by
                // CellSize after a read; a mismatch raises the wrong-source error.
                if ( ( CurrentCell().Bitmap.Width != _bmp.Width ) || ( CurrentCell().Bitmap.Height != _bmp.Height ) )
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_PIXELSTORE_WRONGSOURCE ), "", 0 );

                // Copies the pixels into the shared bitmap that WriteCell encodes.
                CurrentCell().Bitmap.Assign( _bmp );
                WriteCell();
            }
        }

        /// <summary>
        ///   Add bitmap cell at the current level.
        /// </summary>
        /// <param name="_bmp">
        ///   bitmap of the cell
        /// </param>
        /// <param name="_extent">
        ///   extent of the cell
        /// </param>
        /// <param name="_scale">
        ///   scale
        /// </param>
        public void AddCellEx(
            DRAROVEL_Bitmap _bmp,
            DRAROVEL_Extent _extent,
            double _scale
        )
        {
            if ( isReadOnly )
                return;

            // Same flow as AddCell, but the tile comes from calculateInsertTile at the current
            // Level instead of from a zoom.
            bEof = true;
            if ( __Global.GisIsEmptyExtent( _extent ) )
                return;

            // Level sets the level factor here; Write with a level argument assigns FLevel just
            // before calling this method.
            iCellLevel = Level;
            rctScope = calculateInsertTile( iCellLevel, _extent );
            ptCell.X = rctScope.Left; ptCell.Y = rctScope.Top;
            ptCell.X = ptCell.X - 1;
            bEof = false;

            // Steps from the prepared position onto the single insert tile; outside batch mode
            // this also reads the tile already stored there.
            MoveFirst();

            if ( !Eof() )
            {
                if ( ( CurrentCell().Bitmap.Width != _bmp.Width ) || ( CurrentCell().Bitmap.Height != _bmp.Height ) )
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_PIXELSTORE_WRONGSOURCE ), "", 0 );

                CurrentCell().Bitmap.Assign( _bmp );
                WriteCell();
            }
        }

        /// <summary>
        ///   Add grid cell at the current level.
        /// </summary>
        /// <param name="_grd">
        ///   grid of the cell
        /// </param>
        /// <param name="_extent">
        ///   extent of the cell
        /// </param>
        /// <param name="_scale">
        ///   scale
        /// </param>
        public void AddCellGrid(
            float[][] _grd,
            DRAROVEL_Extent _extent,
            double _scale
        )
        {
            if ( isReadOnly )
                return;

            // Same tile selection as AddCellEx, for grid data.
            bEof = true;
            if ( __Global.GisIsEmptyExtent( _extent ) )
                return;

            iCellLevel = Level;
            rctScope = calculateInsertTile( iCellLevel, _extent );
            ptCell.X = rctScope.Left; ptCell.Y = rctScope.Top;
            ptCell.X = ptCell.X - 1;
            bEof = false;

            MoveFirst();

            if ( !Eof() )
            {
                // The outer array length is compared with the working grid's Width, and the first
                // inner array's length with its Height; any difference raises the wrong-source
                // error.
                int rows = ( _grd != null ) ? _grd.Length : 0;
                bool wrong;
                if ( CurrentCell().Grid.Width != rows )
                    wrong = true;
                else
                {
                    int cols = ( _grd[0] != null ) ? _grd[0].Length : 0;
                    wrong = CurrentCell().Grid.Height != cols;
                }

                if ( wrong )
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_PIXELSTORE_WRONGSOURCE ), "", 0 );

                // Copies the values into the shared grid that WriteCell compresses.
                CurrentCell().Grid.Assign( _grd );
                WriteCell();
            }
        }

        /// <summary>
        /// Writes one pixel block whose top-left corner is at pixel (_x, _y) of the full-resolution
        /// image.
        /// </summary>
        public override void Write(
            int _x,
            int _y,
            int[] _pixels,
            DRAROVEL_PixelFormat _pformat,
            int _width,
            int _height
        )
        {
            DRAROVEL_Bitmap b;
            int[] dest = null;
            if ( isReadOnly )
                return;

            DRAROVEL_Extent ext;
            // Turns the pixel offset into a one-cell extent measured from the layer's top-left
            // corner. With Extent.XMin 0, Extent.YMax 10240, pixel size 1, _x 1024 and _y 512:
            // XMin 1024, XMax 1536, YMin 10240 - 1536 = 8704, YMax 9216.
            ext.XMin = Extent.XMin + FPixelSize * _x;
            ext.XMax = ext.XMin + FPixelSize * CellSize;
            ext.YMin = Extent.YMax - FPixelSize * ( _y + CellSize );
            ext.YMax = ext.YMin + FPixelSize * CellSize;

            b = new DRAROVEL_Bitmap( _width, _height );
            try
            {
                // The pixels are copied into a new bitmap of _width by _height, so _pixels must
                // hold at least _width * _height values.
                b.LockPixels( ref dest, true );

                int lastSize = _width * _height;
                Array.Copy( _pixels, 0, dest, 0, lastSize );

                b.UnlockPixels();

                // Zoom 1 lets CalculateLevel pick the level from Level and the pixel size; the
                // bitmap must be CellSize square to pass AddCell's size check.
                AddCell( b, ext, 1 );
            }
            finally
            {
                FreeObject( ref b );
            }
        }

        /// <summary>
        ///   Write pixel block at a pyramid level.
        /// </summary>
        /// <param name="_ext">
        ///   Extents of a block to be written.
        /// </param>
        /// <param name="_level">
        ///   Level from which block comes.
        /// </param>
        /// <param name="_pixels">
        ///   Pixels of the block.
        /// </param>
        /// <param name="_width">
        ///   Width of the block.
        /// </param>
        /// <param name="_height">
        ///   Height of the block.
        /// </param>
        public void Write(
        DRAROVEL_Extent _ext,
        int _level,
        int[] _pixels,
        int _width,
        int _height
        )
        {
            DRAROVEL_Bitmap b;
            int[] dest = null;
            if ( isReadOnly )
                return;

            b = new DRAROVEL_Bitmap( _width, _height );
            try
            {
                b.LockPixels( ref dest, true );

                int lastSize = _width * _height;
                Array.Copy( _pixels, 0, dest, 0, lastSize );

                b.UnlockPixels();
                // Stores the level as a factor, 2 to the power _level, so level 0 gives 1 and
                // level 3 gives 8; AddCellEx reads it back through Level.
                FLevel = (int)TruncS( Power( 2, _level ) );

                AddCellEx( b, _ext, 1 );
            }
            finally
            {
                FreeObject( ref b );
            }
        }

        /// <summary>
        /// Grid counterpart of the pixel Write: the block at pixel (_x, _y) becomes a one-cell
        /// extent passed to AddCellGrid.
        /// </summary>
        public override void WriteGrid(
            int _x,
            int _y,
            float[][] _grd
        )
        {
            if ( isReadOnly )
                return;

            DRAROVEL_Extent ext;
            // Same extent arithmetic as Write. AddCellGrid then picks the tile at the current
            // Level from the extent's left and top edges.
            ext.XMin = Extent.XMin + FPixelSize * _x;
            ext.XMax = ext.XMin + FPixelSize * CellSize;
            ext.YMin = Extent.YMax - FPixelSize * ( _y + CellSize );
            ext.YMax = ext.YMin + FPixelSize * CellSize;

            AddCellGrid( _grd, ext, 1 );
        }

        /// <summary>
        ///   Write grid block.
        /// </summary>
        /// <param name="_ext">
        ///   Extents of a block to be written.
        /// </param>
        /// <param name="_x">
        ///   X position of the block in grid coordinates.
        /// </param>
        /// <param name="_y">
        ///   Y position of the block in grid coordinates.
        /// </param>
        /// <param name="_level">
        ///   Level from which block comes.
        /// </param>
        /// <param name="_grd">
        ///   The grid block itself.
        /// </param>
        public void WriteGrid(
            DRAROVEL_Extent _ext,
            int _x,
            int _y,
            int _level,
            float[][] _grd
        )
        {
            if ( isReadOnly )
                return;

            // The level factor is 2 to the power _level, so _level 1 gives 2.
            FLevel = (int)TruncS( Power( 2, _level ) );
            DRAROVEL_Extent ext;
            DRAROVEL_Extent ext_b;

            // Counts the pixels across and down at this level and rounds up to whole tiles: width
            // 3000 at pixel size 1 and factor 2 gives 1500 pixels, and 1500 / 512 is 2 with 476
            // left over, so 3 tiles.
            int tileWidth = (int)TruncS( ( Extent.XMax - Extent.XMin ) / ( FPixelSize * FLevel ) );
            int tileHeight = (int)TruncS( ( Extent.YMax - Extent.YMin ) / ( FPixelSize * FLevel ) );

            int tileL = tileWidth / CellSize;
            if ( ( tileWidth % CellSize ) > 0 )
                tileL++;

            int tileB = tileHeight / CellSize;
            if ( ( tileHeight % CellSize ) > 0 )
                tileB++;

            // ext_b spans those whole tiles from the layer's top-left corner; in the example its
            // right edge is XMin + 1 * 512 * 3 * 2 = XMin + 3072.
            ext_b.XMin = Extent.XMin;
            ext_b.XMax = ext_b.XMin + FPixelSize * CellSize * tileL * FLevel;

            ext_b.YMax = Extent.YMax;
            ext_b.YMin = ext_b.YMax - FPixelSize * CellSize * tileB * FLevel;

            // _x and _y are pixel offsets at this level, scaled by the factor. With XMin 0, YMax
            // 3000, pixel size 1, factor 2, _x 512 and _y 0, the block spans x 1024 to 2048 and y
            // 1976 to 3000, which calculateInsertTile maps to column 1, row 0.
            ext.XMin = ext_b.XMin + FPixelSize * _x * FLevel;
            ext.XMax = ext.XMin + FPixelSize * CellSize * FLevel;

            ext.YMin = ext_b.YMax - FPixelSize * ( _y + CellSize ) * FLevel;
            ext.YMax = ext.YMin + FPixelSize * CellSize * FLevel;

            AddCellGrid( _grd, ext, 1 );
        }

        /// <summary>
        ///   Return list of valid tables for defined layer.
        /// </summary>
        /// <returns>
        ///   List of available layers.
        /// </returns>
        public TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            TList<DRAROVEL_LayerInfo> lst = new TList<DRAROVEL_LayerInfo>();
            string table;

            try
            {
                // Opens its own connection for the listing and disconnects in finally, so the
                // instance ends up disconnected.
                macroConnect();
                try
                {
                    // Errors while querying are ignored, and the layers read so far are returned.
                    try
                    {
                        // The first field of each master row is a layer name, reported as a pixel
                        // layer with an unknown shape type.
                        oGisDb.sqlQueryOpen( Format( getCmd( N_MASTER_SELECT ), getSchemaPrefix() ), 0 );

                        while ( !oGisDb.sqlQueryEof( 0 ) )
                        {
                            table = VarToString( oGisDb.sqlQueryGetFieldById( 0, 0 ) );
                            lst.Add( new DRAROVEL_LayerInfo( table, DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_ShapeType.Unknown ) );
                            oGisDb.sqlQueryMoveNext( 0 );
                        }
                    }
                    catch ( Exception )
                    {
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose( 0 );
                    macroDisconnect();
                }
            }
            catch ( EGIS_Exception _exc )
            {
                // Failures raised as EGIS_Exception, which macroConnect uses for connection
                // errors, are logged, and the list built so far is returned.
                DRAROVEL_Logger.AsError( __Global.GetClassName( this ), _exc.Message );
            }

            return lst;
        }
        #endregion //Constructors

        #region Public
        public override void InitializeWrite()
        {
            // Starts one global transaction and batch mode. From here on, WriteCell appends every
            // cell without a lookup, keeps table slot 0 open and defers the master level update,
            // so the call must be paired with FinalizeWrite.
            oGisDb.sqlTransactGlobalUpdateStart();
            oGisDb.InBatchMode = true;
            bBatchWrite = true;
        }

        public override void FinalizeWrite()
        {
            // Commits the global transaction, closes the append table and leaves batch mode, then
            // writes FMaxLevel to the master row in a single update.
            oGisDb.sqlTransactGlobalUpdateCommit();
            oGisDb.sqlTableClose( 0 );
            oGisDb.InBatchMode = false;
            bBatchWrite = false;

            oGisDb.sqlExec( Format( getCmd( N_MASTER_UPDATE ), getSchemaPrefix(), FMaxLevel, escapeLiteral( Table ) ) );
        }

        /// <summary>
        ///   Update current preview sub format.
        /// </summary>
        /// <param name="_sformat">
        ///   new pixel sub format
        /// </param>
        public void UpdateSubFormat(
            DRAROVEL_LayerPixelSubFormat  _sformat
        )
        {
            // Only replaces the sub-format; WriteCell uses its pixel format for the next tile it
            // encodes.
            FSubFormat = _sformat;
        }

        /// <summary>
        ///   SQL Parameter.
        /// </summary>
        [IndexerName( "SQLParameter" )]
        public string this[string _name]
        {
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            get
            {
                // Reads and writes go to FSQLParameters through the virtual accessors, so
                // subclasses can intercept them.
                return fget_SQLParameter( _name );
            }
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            set
            {
                fset_SQLParameter( _name, value );
            }
        }

        /// <summary>
        ///   Dialect list of pixelstore layer.
        /// </summary>
        /// <value>
        ///   Read property. Instance must be thread safe.</value>
        public TStringList SQLDialectList
        {
            // Returns the live list; entries changed after connecting reach the templates only if
            // prepareCommandList runs again.
            get { return FSQLDialectList; }
        }

        /// <summary>
        ///   SQL commands list of pixelstore layer.
        /// </summary>
        /// <value>
        ///   Read property. Instance must be thread safe.</value>
        public TStringList SQLCommands
        {
            // Live list of the expanded commands, in N_ constant order.
            get { return FSQLCommands; }
        }

        /// <summary>
        ///  LayerVector properity;
        /// </summary>
        public DRAROVEL_Layer GIS_Layer
        {
            // When set, macroConnect takes the database folder from oGisDb.sqlBaseFolder for this
            // layer instead of from Path.
            get { return FGIS_Layer; }
            set { FGIS_Layer = value; }
        }

        /// <summary>
        ///    Path to pixelstore layer in format:
        ///    <list type="bullet">
        ///      <item>
        ///        <term>SQLite3</term>
        ///        <description>SQLStringConnection</description>
        ///      </item> 
        ///      <item>
        ///        <term>LIBPQ</term>
        ///        <description>path=<b>database path</b>|LIBPQ=<b>database_name;user_id;pass</b></description>
        ///      </item>
        ///      <item>
        ///        <term>JDBC</term>
        ///        <description>path=<b>database_name</b>|JDBC=<b>database name;user_id;pass</b></description>
        ///      </item>
        ///      <item>
        ///        <term>ODBC</term>
        ///        <description>path=<b>database_name</b>|ODBC{Driver}=<b>driver_name;server_name;database_name;user_id;pass</b></description>
        ///      </item>
        ///      <item>
        ///        <term>ADO</term>
        ///        <description>path=<b>database_path</b>|ADO=Data Source=<b>database_path</b>;Provider=Microsoft.Jet.OLEDB.4.0</description>
        ///      </item>
        ///    </list>
        /// </summary>
        public string Path
        {
            get { return FPath; }
            set { FPath = value; }
        }

        /// <summary>
        ///    Name of  PixelStore.
        /// </summary>
        public string Name
        {
            // When set, Name takes precedence over Table as the key for cached passwords.
            get { return FName; }
            set { FName = value; }
        }

        /// <summary>
        ///    Full extent of the layer.
        /// </summary>
        public DRAROVEL_Extent Extent
        {
            // Read-only; Open fills it from the master row.
            get { return FExtent; }
        }

        /// <summary>
        ///    Master table of  PixelStore.
        /// </summary>
        public string TableMaster
        {
            get { return fget_TableMaster(); }
        }

        /// <summary>
        ///    Data table of  PixelStore.
        /// </summary>
        public string Table
        {
            get { return fget_Table(); }
        }

        /// <summary>
        ///    Data cell size of  PixelStore.
        /// </summary>
        public int CellSize
        {
            get { return fget_CellSize(); }
        }

        /// <summary>
        ///    PixelSize of  PixelStore.
        /// </summary>
        public double PixelSize
        {
            get { return FPixelSize; }
        }

        /// <summary>
        ///    Image type  PixelStore.
        /// </summary>
        public DRAROVEL_PixelStoreType ImageType
        {
            get { return FImageType; }
        }

        /// <summary>
        ///    IsGrid of  PixelStore.
        /// </summary>
        public bool IsGrid
        {
            get { return FIsGrid; }
        }

        /// <summary>
        ///    Level of  PixelStore.
        /// </summary>
        public int Level
        {
            // A level factor such as 1, 2 or 4 rather than an index, as set by Open or by the
            // level-based Write methods.
            get { return FLevel; }
        }

        /// <summary>
        ///    WKT of  PixelStore.
        /// </summary>
        public String WKT
        {
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            get { return FWKT; }
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            set { FWKT = value; }
        }

        /// <summary>
        ///    Fill color of  PixelStore.
        /// </summary>
        public DRAROVEL_Color Color
        {
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            get { return FColor; }
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            set { FColor = value; }
        }

        /// <summary>
        ///    FRelativePath is a path of file with
        ///    relative path for all SQL object paths.
        /// </summary>
        public String RelativePath
        {
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            get { return FRelativePath; }
            [MethodImpl( MethodImplOptions.AggressiveInlining )]
            set { FRelativePath = value; }
        }
        #endregion //Public

        #region Events

        /// <summary>
        ///   Event fired when SQLDialect will be prapere.
        /// </summary>
        public event EventHandler BeforeDialectChangeEvent
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add
            {
                // add and remove are synchronized on the instance, so concurrent subscriptions do
                // not lose handlers; the other two events follow the same pattern.
                FBeforeDialectChangeEvent = System.Delegate.Combine( FBeforeDialectChangeEvent, value ) as System.EventHandler;
            }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove
            {
                FBeforeDialectChangeEvent = System.Delegate.Remove( FBeforeDialectChangeEvent, value ) as System.EventHandler;
            }
        }

        /// <summary>
        ///   Event fired when SQLDialect is prapered.
        /// </summary>
        public event EventHandler AfterDialectChangeEvent
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add
            {
                FAfterDialectChangeEvent = System.Delegate.Combine( FAfterDialectChangeEvent, value ) as System.EventHandler;
            }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove
            {
                FAfterDialectChangeEvent = System.Delegate.Remove( FAfterDialectChangeEvent, value ) as System.EventHandler;
            }
        }

        /// <summary>
        ///   Event fired when Template will be prepare.
        /// </summary>
        public event DRAROVEL_TemplateProducerEvent PasswordEvent
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add
            {
                FPasswordEvent = System.Delegate.Combine( FPasswordEvent, value ) as DRAROVEL_TemplateProducerEvent;
            }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove
            {
                FPasswordEvent = System.Delegate.Remove( FPasswordEvent, value ) as DRAROVEL_TemplateProducerEvent;
            }
        }
        #endregion Events

        #region MetaClass
        public class MetaClass : DRAROVEL_FilePixel.MetaClass
        {
            /// <summary>
            /// Singleton hiding the base Instance; GetMetaClass returns it.
            /// </summary>
            public new static readonly DRAROVEL_FilePixelStoreAbstract.MetaClass Instance = new DRAROVEL_FilePixelStoreAbstract.MetaClass();

            protected internal MetaClass()
            {
            }

            public override Type ActualType()
            {
                return typeof( DRAROVEL_FilePixelStoreAbstract );
            }

            public virtual object @new()
            {
                throw new Exception( "abstract method" );
            }

            public override object @new(
                string _path,
                DRAROVEL_Extent _ext,
                int _width,
                int _height,
                DRAROVEL_LayerPixelSubFormat _subformat,
                int _ppi,
                DRAROVEL_CSCoordinateSystem _cs )
            {
                throw new Exception( "abstract method" );
            }
        }

        #endregion

        public override DRAROVEL_FilePixel.MetaClass GetMetaClass()
        {
            // Returns the shared singleton metaclass for this type.
            return DRAROVEL_FilePixelStoreAbstract.MetaClass.Instance;
        }
    }
}
