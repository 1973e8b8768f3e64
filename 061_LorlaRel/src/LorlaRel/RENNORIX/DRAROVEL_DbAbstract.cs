using System;
using System.IO;
using System.Text;
using System.Collections.Concurrent;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
#pragma warning disable 1591

  /// <summary>
  /// Database storage management.
  /// </summary>
  public abstract class DRAROVEL_DbAbstract : DRAROVEL_ObjectDisposable
  {

    #region Variables
      /// <summary>
      /// Set only through fset_CurrentSQLDialect, which also rewrites every Fis* dialect flag below
      /// and FUseTextParameters.
      /// </summary>
      protected internal string                       FDialect       ;
      protected internal bool                         FisPostgreSql  ;
      protected internal bool                         FisOracle      ;
      protected internal bool                         FisMySql       ;
      protected internal bool                         FisMsSql       ;
      protected internal bool                         FisMsJet       ;
      protected internal bool                         FisDb2         ;
      protected internal bool                         FisInterbase   ;
      protected internal bool                         FisSqlite      ;
      protected internal bool                         FisInformix    ;
      protected internal bool                         FisSybase      ;
      /// <summary>
      /// fset_CurrentSQLDialect never touches this flag, so JDBC mode survives a dialect change.
      /// </summary>
      protected internal bool                         FIsJDBC        ;
      protected internal int                          FiCodePage     ;
      protected internal int                          FiJoinCodePage ;
      /// <summary>
      /// Value keeps the raw integer; the bool fields are decoded from bits 1, 2, 4, 8 and 16 by
      /// fset_EngineOptions.
      /// </summary>
      protected internal T_optionsDB                  options        ;
      protected internal DRAROVEL_MultiUser               FMultiUserMode ;
      protected internal bool                         FIsInitializedProvider;
      protected internal String                       FParameterPrefix  ;
      /// <summary>
      /// The constructor leaves this at 0 until sqlInitialize reads MAX_NAMELENGTH; safeParam
      /// truncates every parameter name to this length when it is positive.
      /// </summary>
      protected internal int                          FNameMaxLength    ;
      protected internal bool                         FUseTextParameters;
      protected internal bool                         FInBatchMode      ;
      protected internal int                          FRowsetSize       ;
      /// <summary>
      /// When false, safeParam returns only the prefix, so parameters are told apart by position
      /// alone.
      /// </summary>
      protected internal bool                         FFullSafeParam    ;
      protected internal DRAROVEL_SubDataType             FGeometryType     ;
      protected internal bool                         FReuseQuery       ;
      protected internal TGetStrProc                  FOnSQLExecute     ;

    #endregion //Variables

    #region Constructor

      /// <summary>
      /// <para>
      ///  Create an instance of SQL database provider class.
      /// </para>
      /// </summary>
      public DRAROVEL_DbAbstract(
      ) : base()
      {
        // Default prefix ":", so safeParam("UID") gives ":UID" until a provider sets another
        // prefix.
        FParameterPrefix   = new string (':',1);
        FUseTextParameters = false;
        FInBatchMode       = false;
        // Full names are on by default; see safeParam for the prefix-only alternative.
        FFullSafeParam     = true;
        FIsJDBC            = false;
        FRowsetSize        = 0;
        FGeometryType      = DRAROVEL_SubDataType.Unknown;
      }

    #endregion //Constructor

    #region Abstract methods declaration
      public abstract void sqlConnect               ( String      _folder,
                                                      TStrings    _sqlParameters
                                                    );
      public abstract void sqlDisconnect            (
                                                    );
      public abstract void sqlTransactUpdateStart   (
                                                    );
      public abstract void sqlTransactUpdateCommit  (
                                                    );
      public abstract void sqlTransactGlobalUpdateStart(
                                                      );
      public abstract void sqlTransactGlobalUpdateCommit(
                                                        );
      public abstract void sqlTransactRestructStart (
                                                    );
      public abstract void sqlTransactRestructCommit(
                                                    );
      public abstract void sqlTransactRollback      (
                                                    );
      public abstract void sqlQueryClose            ( Int32       _cursor
                                                    );
      public abstract void sqlTableClose            ( Int32       _id
                                                    );
      public abstract void sqlTablePost             ( Int32       _id
                                                    );
      public abstract void sqlTableExec             ( Int32       _id
                                                    );
      public abstract void sqlTableOpenRead         ( Int32       _id  ,
                                                      String      _query
                                                    );
      public abstract void sqlTableOpenWrite        ( Int32       _id  ,
                                                      String      _query
                                                    );
      public abstract void sqlTableAppend           ( Int32       _id  ,
                                                      String      _query
                                                    );
      public abstract Boolean sqlTablePrepared      ( Int32       _id
                                                    );
      public abstract void sqlQueryOpen             ( String      _query,
                                                      Int32       _cursor
                                                    );
      public abstract void sqlQueryReset            ( Int32       _cursor
                                                    );
      public abstract void sqlExec                  ( String      _command
                                                    );
      public abstract void sqlQueryMoveFirst        ( Int32       _cursor
                                                    );
      public abstract void sqlQueryMoveNext         ( Int32       _cursor
                                                    );
      public abstract Boolean sqlQueryEof           ( Int32       _cursor
                                                    );
      public abstract Boolean sqlTableEof           ( Int32       _id
                                                    );
      public abstract Int32 sqlQueryGetFieldIndex   ( String      _name  ,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetField       ( String      _name  ,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetFieldById   ( Int32       _id    ,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlTableGetField       ( Int32       _id    ,
                                                      String      _name
                                                    );
      public abstract Object sqlTableGetParam       ( Int32       _id    ,
                                                      String      _name
                                                    );
      public abstract void sqlTableSetField         ( Int32       _id    ,
                                                      String      _name  ,
                                                      Object      _val   ,
                                                      Int32       _defSize
                                                    );
      public abstract Object sqlGetBindedField      ( Int32       _field,
                                                      Boolean     _rebindFields,
                                                      Int32       _cursor
                                                    );
      public abstract void sqlQueryStructure        ( String      _tableName,
                                                      String      _uidName,
                                                      DRAROVEL_LayerAddFieldEvent _addFieldEvent
                                                    );
      public abstract Int32 sqlQueryNameGEOUID      ( String      _field,
                                                      String      _fieldEx,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetGEOUID      ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetGEOUID      ( Int32       _index,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetSHAPETYPE   ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetXMIN        ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetYMIN        ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract Object sqlQueryGetGeomVAR     ( String      _field ,
                                                      String      _fieldEx ,
                                                      Int32       _cursor,
                                                      Boolean     _forceValue = false
                                                    );
      public abstract Stream sqlQueryGetBlob        ( String      _name  ,
                                                      Int32       _cursor
                                                    );
      public abstract DRAROVEL_Bytes sqlQueryGetGeomPtr ( String      _field,
                                                      String      _fieldEx,
                                                      Int32       _cursor,
                                                  ref Int32       _size
                                                    );
      public abstract Byte[] sqlQueryGetGeomPtr     ( String      _field,
                                                      Int32       _cursor,
                                                  ref Int32       _size
                                                    );
      public abstract Object sqlQueryGetGeomObj     ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract void sqlTableSetGeometry      ( Int32       _id    ,
                                                      String      _name  ,
                                                      Object      _data  ,
                                                      DRAROVEL_MemoryStream _blob
                                                    );
      public abstract void sqlTableSetGeometry      ( Int32       _id    ,
                                                      String      _name  ,
                                                      Object      _data
                                                    );
      public abstract void sqlTableSetBlob          ( Int32       _id    ,
                                                      String      _name  ,
                                                      Object      _data  ,
                                                      DRAROVEL_MemoryStream _blob
                                                    );
      public abstract void sqlQueryUnPrepareGetGeom ( Int32       _cursor
                                                    );
      public abstract Int32 sqlBindField            ( String      _field,
                                                      Int32       _cursor
                                                    );
      public abstract void sqlBuild                 ( String      _path,
                                                      DRAROVEL_Extent _extent,
                                                      DRAROVEL_ShapeType _type,
                                                      String      _storage,
                                                      String      _layerName
                                                    );
      public abstract void sqlUpdateStart           ( Int32       _id,
                                                      String      _table
                                                    );
      public abstract TStringList sqlGetParams      ( Int32       _idx
                                                    );
      public abstract void sqlTableCreateParam      ( Int32       _id   ,
                                                      String      _name ,
                                                      DRAROVEL_DataType _type,
                                                      DRAROVEL_SubDataType _subtype,
                                                      Int32       _size
                                                    );
      public abstract Boolean sqlQueryGeometryIsText( Int32       _cursor
                                                    );
      public abstract void cursorOpen               ( Int32       _cursor
                                                    );
      public abstract void cursorClose              ( Int32       _cursor
                                                    );
      public abstract Int32 getLastCursor           (
                                                    );
    #endregion //Abstract methods declaration

    #region Protected set methods

      /// <summary>
      /// Specifies a dialect of SQL to be used for query building.
      /// </summary>
      /// <param name="_dialect">
      /// dialect dialect name
      /// </param>
      protected internal void fset_CurrentSQLDialect( String _dialect )
      {
        // Matching runs on the upper-cased name, so "sqlite" and "SQLite" both set FisSqlite. An
        // unknown name leaves every flag false.
        FDialect       = UpperCase( _dialect );
        FisOracle      = ( FDialect == "ORACLE"     ) ;
        FisMySql       = ( FDialect == "MYSQL"      ) ;
        FisPostgreSql  = ( FDialect == "POSTGRESQL" ) ;
        FisMsSql       = ( FDialect == "MSSQL"      ) ;
        FisMsJet       = ( FDialect == "MSJET"      ) ;
        FisDb2         = ( FDialect == "DB2"        ) ;
        FisInterbase   = ( FDialect == "INTERBASE"  ) ;
        FisInformix    = ( FDialect == "INFORMIX"   ) ;
        FisSqlite      = ( FDialect == "SQLITE"     ) ;
        FisSybase      = ( FDialect == "SYBASE"     ) ;
        // This is recomputed on every dialect change, so a UseTextParameters value set earlier is
        // overwritten. Only DB2 and PostgreSQL switch it on.
        FUseTextParameters = FisDb2                  ||
                             FisPostgreSql           ;
      }

      /// <summary>
      /// Sets Engine options as encoded integer.
      /// </summary>
      /// <param name="_option">Encoded integer.</param>
      protected internal void fset_EngineOptions( Int32 _option )
      {
        // Bits above 16 stay in Value but set no flag.
        options.Value                  = _option;
        // Example: 5 (1 + 4) turns on UpdateTransact and RestructTransact and leaves the other
        // three off.
        options.UpdateTransact         = ( options.Value & 1  ) != 0 ;
        options.Requery                = ( options.Value & 2  ) != 0 ;
        options.RestructTransact       = ( options.Value & 4  ) != 0 ;
        options.ServerCursor           = ( options.Value & 8  ) != 0 ;
        options.GlobalUpdateTransact   = ( options.Value & 16 ) != 0 ;
      }

      /// <summary>
      /// Sets SubDataType.
      /// </summary>
      /// <param name="_type">
      /// new geometry type
      /// </param>
      protected internal virtual void fset_GeometryType(
        DRAROVEL_SubDataType _type
      )
      {
        FGeometryType = _type;
      }

    #endregion // Protected set methods

    #region Public methods

      /// <summary>
      /// Initialize. Must be called before any other operation on DB.
      /// </summary>
      /// <param name="_sqlParameters">
      ///   unique database connection parameters
      /// </param>
      /// <param name="_sqlDialectList">
      ///   list of dialect Parameters
      /// </param>
      public virtual void sqlInitialize( TStrings _sqlParameters,
                                         TStrings _sqlDialectList )
      {
        string oEngineOptions;
        string sEngineOptions ;
        int    iEngineOptions ;
        String sEngine       ;
        String sMultiUser    ;
        string sReuseQuery   ;

        // The dialect list supplies the default. A per-connection ENGINEOPTIONS then overrides it,
        // and 0 applies when neither gives a value.
        oEngineOptions = _sqlDialectList.Values["ENGINEOPTIONS"];
        iEngineOptions = ParamInteger( oEngineOptions, 0 );
        sEngineOptions = _sqlParameters.Values["ENGINEOPTIONS"];
        EngineOptions  = ParamInteger( sEngineOptions, iEngineOptions );

        sEngine        = _sqlDialectList.Values["ENGINE"];
        // Assigning through the property also resets FUseTextParameters, so this must run before
        // any provider override of that flag.
        CurrentSQLDialect = UpperCase(sEngine);

        sMultiUser     = _sqlParameters.Values["MultiUserMode"];
        // Falls back to DRAROVEL_MultiUser.Default when MultiUserMode is absent or cannot be parsed.
        FMultiUserMode = ParamMultiUser( sMultiUser, DRAROVEL_MultiUser.Default );

        oEngineOptions = _sqlDialectList.Values["MAX_NAMELENGTH"];
        // MAX_NAMELENGTH comes only from the dialect list, with no per-connection override, and 0
        // when missing.
        FNameMaxLength = ParamInteger( oEngineOptions, 0 );

        sReuseQuery      = _sqlParameters.Values["REUSEQUERY"];
        // A connection value wins. When it is empty, the global metadata key decides, and true
        // applies when that is unset as well.
        if( IsStringEmpty( sReuseQuery ) )
          FReuseQuery = GisMetadataAsBoolean("DRAROVEL_DbAbstract.REUSEQUERY", true);
        else
          FReuseQuery = ParamBoolean( sReuseQuery, true );
      }

      /// <summary>
      /// Registers a user function in DBMS.
      /// </summary>
      /// <param name="_name">
      ///   unique procedure name
      /// </param>
      /// <param name="_nArgs">
      ///   count of arguments or set to -1 for any count
      /// </param>
      /// <param name="_fnc">
      ///   callback procedure
      /// </param>
      public virtual void sqlCreateFunction( string _name,
                                             Int32  _nArgs,
                                             DRAROVEL_DbFunction _fnc )
      {

      }

      /// <summary>
      /// Returns the rowid of the most recent successful INSERT into the database from
      /// the database connection in the first argument.
      /// </summary>
      /// <returns>
      /// an ID number
      /// </returns>
      public virtual Int64 sqlLastInsertId()
      {
        // The base returns -1 as "no id". Providers that can report the last inserted row override
        // this.
        Int64 result = -1;
        return result;
      }

      /// <summary>
      /// Prepare safe form of a parameter.
      /// </summary>
      /// <param name="_param">
      ///   equation</param>
      /// <returns>
      ///   prepared string</returns>
      public virtual String safeParam( String _param )
      {
        String result;

        // Example: prefix ":", _param "GEOUID" and FNameMaxLength 4 give ":GEO".
        if ( FFullSafeParam ) {
          result = Format("%s%s", FParameterPrefix, _param );
          if ( FNameMaxLength > 0 )
            result = Copy( result, 0, FNameMaxLength );
        }
        else {
          // _param is ignored here, so every call yields the same bare marker.
          result = FParameterPrefix;
        }

        return result;
      }

      /// <summary>
      /// Folder to which relative paths of a layer are resolved.
      /// </summary>
      /// <param name="_layer">
      /// layer</param>
      /// <returns>
      /// folder or empty string</returns>
      public String sqlBaseFolder( DRAROVEL_Layer _layer )
      {
        String result = "";

        if( _layer == null )
          return result;

        // An embedded SQL path has no file of its own, so the project file's folder serves as the
        // base. Without a viewer or a project file the result stays empty.
        if( IsEmbeddedSQLPath( _layer.Path ) )
        {
          if( ( _layer.Viewer != null ) && ( _layer.Viewer.Ref.ProjectFile != null ) )
            result = GetFileDir( _layer.Viewer.Ref.ProjectName );
        }
        else if( !IsStringEmpty( _layer.Path ) && LorlaRel.RENNORIX.__Global.SafeFileExists( _layer.Path ) )
        {
          result = GetFilePath( GetPathAbsolute( "", _layer.Path ) );
        }

        return result;
      }

      /// <summary>
      /// Prepares a connection part before its path is resolved. The routine is lost
      /// (nothing in the tree tells what it did); it raises EGIS_Exception naming it.
      /// </summary>
      internal static String Ox( String _connection )
      {
        throw new EGIS_Exception( "lost routine DRAROVEL_DbAbstract.Ox", "", 0 ) ;
      }

      /// <summary>
      /// Prepare final absolute path.
      /// </summary>
      /// <param name="_folder">
      /// context folder</param>
      /// <param name="_connection">
      /// equation</param>
      /// <param name="_jdbc">
      /// true - JDBC mode</param>
      /// <returns>
      /// prepared string</returns>
      public String sqlPathAbsolute( String _folder,
                                     String _connection,
                                     Boolean _jdbc = false )
      {
        string absPath;
        string sPath;

        // Returned unchanged whenever the resolved file does not exist or resolution throws.
        sPath = _connection;
        try {
        absPath = GetPathAbsolute( _folder,
                                   Ox(_connection) );

         // The path is rewritten only when the target exists, so server names and DSNs pass
         // through untouched.
         if( FileExists(absPath) ) // path found
         {
           if(_jdbc)
           {
             // JDBC expects a URL-style path: C:\data\a.db becomes //C:/data/a.db.
             absPath = "//" + absPath;
             absPath = StringReplace( absPath,
                                      new string('\\',1),
                                      new string('/',1),
                                      DefReplaceFlags( new TReplaceFlag[]{ TReplaceFlag.rfReplaceAll } )
                                    );
           }

           sPath = absPath;
         }
        }
        catch (Exception) {}

        return sPath;
      }

      /// <summary>
      /// Prepare final absolute path.
      /// </summary>
      /// <param name="_folder">
      /// context folder</param>
      /// <param name="_connection">
      /// equation</param>
      /// <param name="_separator">
      /// equation</param>
      /// <param name="_jdbc">
      /// true - JDBC mode</param>
      /// <returns>
      /// prepared string</returns>
      public String sqlPathAbsolute( String _folder,
                                     String _connection,
                                     Char _separator,
                                     Boolean _jdbc = false )
      {
        int i;
        String sPath      ;
        DRAROVEL_Tokenizer lst;
        StringBuilder res ;
        object obj        ;
        sPath = _connection;

        // A value that already contains "//" counts as converted, which keeps repeated calls from
        // adding a second prefix.
        if(_jdbc && ( Pos("//", _connection) > 0) ) // simply return unchanged
          return sPath;

        lst = new DRAROVEL_Tokenizer();
        res = new StringBuilder();
        try
        {
          // Each separated part is resolved on its own. The separator goes back between parts, so
          // "a.db;b.db" with ';' keeps its shape.
          lst.ExecuteEx( Ox( _connection), _separator );

          for( i = 0 ; i <= lst.Result.Count - 1 ; i++ )
          {
            if( i > 0 )
              res.Append( _separator );
            res.Append(sqlPathAbsolute( _folder,
                                        lst.Result[i],
                                        _jdbc));
          }

        }
        finally
        {
          sPath = res.ToString();
          obj = lst;
          FreeObject( ref obj );
        }

        return sPath;
      }

      /// <summary>
      /// Prepare final absolute path.
      /// </summary>
      /// <param name="_folder">
      /// context folder</param>
      /// <param name="_connection">
      /// equation</param>
      /// <param name="_delimiter">
      /// equation</param>
      /// <param name="_key">
      /// equation</param>
      /// <param name="_separator">
      /// equation</param>
      /// <returns>
      /// prepared string</returns>
      public String sqlPathAbsolute( String _folder,
                                     String _connection,
                                     Char _separator,
                                     String _key,
                                     Char _delimiter )
      {
        int i           ;
        DRAROVEL_Tokenizer lst = new DRAROVEL_Tokenizer();
        DRAROVEL_Tokenizer key;
        StringBuilder res = new StringBuilder();
        String sPath      ;
        object obj        ;

        try
        {
          // Only "key<delimiter>value" parts whose key matches _key are rewritten. Example:
          // "Database=a.db;User=x" with ';', "Database" and '=' becomes
          // "Database=<folder>\a.db;User=x".
          lst.ExecuteEx( Ox(_connection), _separator );

          for( i = 0 ; i <= lst.Result.Count - 1 ; i++ ) {
            if( i > 0 )
              res.Append( _separator );

            key = new DRAROVEL_Tokenizer();
            try {
              key.ExecuteEx( lst.Result[i], _delimiter );
              // A part that does not split into exactly two pieces, or whose key differs, is
              // copied as is. The key match ignores case.
              if( (key.Result.Count == 2  ) &&
                  (CompareText( key.Result[0], _key ) == 0 ) ) {
                  // The key is kept as written in the input, not as passed in _key.
                  res.Append(key.Result[0]);
                  res.Append(_delimiter);
                  // Values resolved through a key always use non-JDBC mode, so no "//" prefix is
                  // added here.
                  res.Append(sqlPathAbsolute(_folder, (String)key.Result[1], false));
              }
              else
              {
                res.Append( lst.Result[i] );
              }
            }
            finally
            {
              obj = key;
              FreeObject( ref obj );
            }
          }

        }
        finally
        {
          sPath = res.ToString();
          obj = res;
          FreeObject( ref obj );
          obj = lst;
          FreeObject( ref obj );
        }

        return sPath;
      }
    #endregion //Public methods

		/// <inheritdoc/>
    protected internal override void doDestroy()
    {
      base.doDestroy();
    }

    /// <summary>
    /// Pre-recognize a layer.
    /// </summary>
    /// <param name="_path">Layer path</param>
    /// <param name="_storage">Sotrage type</param>
    /// <param name="_sqlType">SQL type</param>
    /// <returns>True if pre-regognized.</returns>
    public virtual bool PreRecognize( string _path, string _storage, int _sqlType)
    {
        var result = false;

        var path = new T_path();
        string openGis = null;

        // The SQL type comes from the path and must equal _sqlType before the storage is compared
        // at all.
        var type = GetSQLParamFromPath(_path, "Storage", ref path.storage);

        // With no explicit Storage parameter, the OpenGIS code picks it: 1 gives OpenGisBlob, 2
        // gives OpenGisNormalized, 3 gives Geomedia, and anything else, including absent, gives
        // Native.
        if (IsStringEmpty(path.storage))
        {
            GetSQLParamFromPath(_path, "OpenGIS", ref openGis);
            if (openGis == "1")
                path.storage = "OpenGisBlob";
            else if (openGis == "2")
                path.storage = "OpenGisNormalized";
            else if (openGis == "3")
                path.storage = "Geomedia";
            else
                path.storage = "Native";
        }

        if (type == _sqlType)
        {
          // The storage comparison ignores case; see sameStorage.
          result = sameStorage( ref path, _storage );
        }

        return result;
    }

    /// <summary>
    /// Should be overriden to create all the necessary allocations
    /// needed to connect to database. This method will be called
    /// only once by the <see cref="DRAROVEL_DataManager"/>.
    /// <returns>
    /// False on any critical error which prevents processing.
    /// </returns>
    /// </summary>
    public virtual Boolean InitializeProvider(
    )
    {
      Boolean result = true;
      // The base needs no allocations and always reports success. Overrides that allocate should
      // keep setting this flag.
      FIsInitializedProvider = true;
      return result;
    }

    /// <summary>
    /// Should be overriden to destroy all the necessary allocations
    /// needed to connect to database. This method will be called
    /// only once by the <see cref="DRAROVEL_DataManager"/>.
    /// </summary>
    public virtual void FinalizeProvider(
    )
    {
      // Clears the flag that IsProviderInitialized reports.
      FIsInitializedProvider = false;
    }

    /// <summary>
    /// Prepare message for last error.
    /// </summary>
    /// <returns>
    /// last error message</returns>
    public virtual String GetLastErrorMessage()
    {
      Object result = "";
      return (string)result;

    }

    #region Properties

      /// <summary>
      /// Name of current SQL dialect.
      /// </summary>
      public String CurrentSQLDialect
      {
        get
        {
          return FDialect;
        }

        set
        {
          // Routed through fset_CurrentSQLDialect so the dialect flags and text-parameter mode
          // stay consistent with the name.
          fset_CurrentSQLDialect(value);
        }
      }

      /// <summary>
      /// Set Engine options as encoded integer.
      /// </summary>
      public Int32 EngineOptions
      {
        // Write-only; the decoded flags are read from options.
        set
        {
          fset_EngineOptions(value);
        }
      }

      /// <summary>
      /// True if PostgreSQL dialect is active.
      /// </summary>
      public Boolean IsPostgreSql
      {
        get { return FisPostgreSql; }
        // This setter changes only the flag. FDialect and FUseTextParameters keep their values, so
        // CurrentSQLDialect may then disagree with it.
        set { FisPostgreSql = value; }
      }

      /// <summary>
      /// True if Oracle dialect is active.
      /// </summary>
      public Boolean IsOracle
      {
        get { return FisOracle; }
      }

      /// <summary>
      /// True if MySQL dialect is active.
      /// </summary>
      public Boolean IsMySql
      {
        get { return FisMySql; }
      }

      /// <summary>
      /// True if MsSql dialect is active.
      /// </summary>
      public Boolean IsMsSql
      {
        get { return FisMsSql; }
      }

      /// <summary>
      /// True if MsJet dialect is active.
      /// </summary>
      public Boolean IsMsJet
      {
        get { return FisMsJet; }
      }

      /// <summary>
      /// True if Db2 dialect is active.
      /// </summary>
      public Boolean IsDb2
      {
        get { return FisDb2; }
      }

      /// <summary>
      /// True if Interbase dialect is active.
      /// </summary>
      public Boolean IsInterbase
      {
        get { return FisInterbase; }
      }

      /// <summary>
      /// True if Informix dialect is active.
      /// </summary>
      public Boolean IsInformix
      {
        get { return FisInformix; }
      }

      /// <summary>
      /// True if Sybase dialect is active.
      /// </summary>
      public Boolean IsSybase
      {
        get { return FisSybase; }
      }

      /// <summary>
      /// True if Sqlite dialect is active.
      /// </summary>
      public Boolean IsSqlite
      {
        get { return FisSqlite; }
      }

      /// <summary>
      /// JDBC mode
      /// </summary>
      public Boolean IsJDBC
      {
        get { return FIsJDBC; }
        set { FIsJDBC = value; }
      }

      /// <summary>
      /// Input code page override.
      /// </summary>
      public Int32 iCodePage
      {
        get { return FiCodePage; }
        set { FiCodePage = value; }
      }

      /// <summary>
      /// Cursor code page override.
      /// </summary>
      public Int32 iJoinCodePage
      {
        get { return FiJoinCodePage; }
        set { FiJoinCodePage = value; }
      }

      /// <summary>
      /// Multi-user connection.
      /// </summary>
      public DRAROVEL_MultiUser MultiUserMode
      {
        get { return FMultiUserMode; }
      }

      /// <summary>
      /// If true then provier is initialized with InitializeProvider.
      /// </summary>
      public Boolean IsProviderInitialized
      {
        get   { return FIsInitializedProvider; }
      }

      /// <summary>
      /// Parameter prefix char.
      /// </summary>
      public String ParameterPrefix
      {
        get { return FParameterPrefix; }
        set { FParameterPrefix = value; }
      }

      /// <summary>
      /// Maximal possible name length.
      /// </summary>
      public Int32 NameMaxLength
      {
        get { return FNameMaxLength; }
      }

      /// <summary>
      /// Are parameters strongly typed.
      /// </summary>
      public Boolean UseTextParameters
      {
        get { return FUseTextParameters; }
        set { FUseTextParameters = value; }
      }

      /// <summary>
      /// Enable the batch mode.
      /// </summary>
      public Boolean InBatchMode
      {
        get { return FInBatchMode; }
        set { FInBatchMode = value; }
      }

      /// <summary>
      /// True, if safe parametrization mode is enabled.
      /// </summary>
      public Boolean FullSafeParam
      {
        get { return FFullSafeParam; }
        set { FFullSafeParam = value; }
      }

      /// <summary>
      /// Size of a rowset.
      /// </summary>
      public Int32 RowsetSize
      {
        get { return FRowsetSize; }
        set { FRowsetSize  = value; }
      }

       /// <summary>
       /// Get SubDataType.
       /// </summary>
       public DRAROVEL_SubDataType GeometryType
       {
          get { return FGeometryType; }
          // Goes through the virtual fset_GeometryType so providers can react to a type change.
          set { fset_GeometryType( value ); }
       }

      /// <summary>
      /// Event used to log all executed SQL queries.
      /// </summary>
      public TGetStrProc SQLExecuteEvent
      {
        get { return FOnSQLExecute;  }
        set { FOnSQLExecute = value; }
      }

    #endregion //Properties

    #region metaClass
		
	  /// <summary>
	  /// Equivalent of this class's class but in child's scope.
	  /// </summary>
	  /// <returns>
	  /// Class equivalent to DRAROVEL_DbAbstract but in child scope.
	  /// </returns>
	  public virtual MetaClass GetMetaClass() 
    {
      // Descendants override this to return their own MetaClass, giving a class reference that can
      // be passed around.
      return MetaClass.Instance;
    }

    public class MetaClass
    {
      public static readonly MetaClass Instance = new MetaClass();
      protected internal MetaClass(  ) {}
  		
      public virtual Type ActualType ()
      { 
        return typeof(DRAROVEL_DbAbstract); 
      }

      /// <summary>
      /// Lets a MetaClass be used wherever a Type is expected.
      /// </summary>
      public static implicit operator Type( MetaClass aInst)
      { 
        return aInst.ActualType(); 
      }
  		
      public virtual object @new()
      { 
        // The base type is abstract and cannot be created; descendant meta classes override this
        // to construct their own provider.
        throw new System.Exception("abstract method");
      } 
    }
  		

  #endregion metaClass

    /// <summary>
    /// True if the storage of a path matches the given storage name.
    /// </summary>
    internal static bool sameStorage( ref T_path _path, string _storage )
    {
      // Case-insensitive, so "native" matches "Native".
      return CompareText( _path.storage, _storage ) == 0;
    }

    /// <summary>
    /// Bit layout of Value: 1 UpdateTransact, 2 Requery, 4 RestructTransact, 8 ServerCursor, 16
    /// GlobalUpdateTransact.
    /// </summary>
    public struct T_optionsDB
    {
      public int Value;  
      public bool UpdateTransact;
      public bool Requery;
      public bool RestructTransact;
      public bool ServerCursor;
      public bool GlobalUpdateTransact;
    };

    /// <summary>
    /// Path struct.
    /// </summary>
    internal struct T_path
    {
      public string  storage;        // native, geomedia, openGis blob, openGis normalized
    }
  }

#pragma warning restore 1591
}
