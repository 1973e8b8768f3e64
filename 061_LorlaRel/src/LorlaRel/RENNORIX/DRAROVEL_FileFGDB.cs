using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
#pragma warning disable SA1402
#pragma warning disable SA1649
#pragma warning disable SA1201

/// <summary>
///   File Geodatabase driver (.gdb).
/// </summary>
public partial class DRAROVEL_FileFGDB : DRAROVEL_ObjectDisposable
{

   #region private

   internal Boolean fileloadErr;
   internal IntPtr dsrc;
   internal IntPtr layer;
   internal IntPtr table;
   internal string _tio_info;
   internal DRAROVEL_Extent _layer_extent;
   internal TStringList _layerMeta;
   internal Object _connection;
   internal string _layerName;
   internal string _tablename;
   internal string _tablePath;
   internal string _path;

   /// <summary>
   /// Loads the native library once. The flag name reads as an error, but it marks a successful
   /// load, so later calls return true without loading again.
   /// </summary>
   internal Boolean fileLoad(
    )
   {
      string s_libName;
      Boolean result;

      result = false;

      if ( fileloadErr )
         return true ;

      s_libName = "ttkFileGDB.dll";
      if ( LorlaRel.RENNORIX.DRAROVEL_Library.LoadDLL( s_libName ) == false )
         return result;


      result = true;
      fileloadErr = true;
      return result;
   }
   /// <summary>
   /// A nonzero code throws an exception that includes the library's last error message. Zero
   /// returns and does nothing.
   /// </summary>
   internal void raiseReadException(
      Int32 _res
    )
   {
      string emsg ;
      if ( _res != 0 )
      {
         emsg = __Global.QNp(DRAROVEL_Library.FGDBGetLastError( dsrc )) ;
         throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD  ) + "\r\n" +
                                   LorlaRel.RTL.__Global.Format( "%s", new object[] { emsg} ) ,
                                   _path, 0
                                  );
      }
   }
   
   /// <summary>
   /// Same as raiseReadException, but reports a file write error.
   /// </summary>
   internal void raiseWriteException(
      Int32 _res
    )
   {
      string emsg ;
      if ( _res != 0 )
      {
         emsg = __Global.QNp(DRAROVEL_Library.FGDBGetLastError( dsrc )) ;
         throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE ) + "\r\n" +
                                   LorlaRel.RTL.__Global.Format( "%s", new object[] { emsg } ) ,
                                   _path, 0
                                 );
      }
   }
   
   internal Boolean isConnected(
      IntPtr _ptr
   )
   {
      Boolean result = !(_ptr == new IntPtr(0));
      return result;
   }
   internal void createDataset(
      String _name,
      String _spref
    )
   {
      int res = 0;
      Byte[] bUserVal = Encoding.UTF8.GetBytes( _spref );
      Byte[] bUserKey = Encoding.UTF8.GetBytes( _name );
      // With no dataset handle res stays 0, so the call does nothing and raises no error.
      if ( isConnected(dsrc) ){
       res = DRAROVEL_Library.FGDBAddField(dsrc, bUserVal, bUserKey);
      }
      if ( res == 2 ) return;
      raiseWriteException( res );
   }
   /// <summary>
   /// Fills _layerMeta and splits the layer name into _tablePath, _layerName and _tablename. A
   /// ".ttkls" or ".ttklayer" file supplies its own Path and Layer, and any other path is used as
   /// the database path itself.
   /// </summary>
   internal void ReadSQLParamsFromPath(string _path, string _name)
   {
      _layerMeta.Clear();
      string tmpPath;
      // An empty name defaults to the table "LAYER".
      if(LorlaRel.RTL.__Global.IsStringEmpty(_name))
         tmpPath = "LAYER";
      else
      {
         // A name that contains a backslash is kept as written, because it already carries a
         // dataset path.
         if (LorlaRel.RTL.__Global.Pos(new string('\\', 1), _name) >= 0) { tmpPath = _name; }
         else
         tmpPath = __Global.GisCanonicalSQLName(_name);
      }

      if(LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".ttkls") == 0 || LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".ttklayer") == 0)
      {
         __Global.ReadSQLParamsFromPath(_path, _layerMeta);
         _layerMeta.set_Values("Config", _path);
         this._path = _layerMeta.get_Values("Path");
      }
      else
      {
         _layerMeta.set_Values("Path", _path);
         _layerMeta.set_Values("Config", _path);
         _layerMeta.set_Values("Layer", tmpPath);
         this._path = _path;
      }
      tmpPath = _layerMeta.get_Values("Layer");
      // A config file with no Layer entry falls back to the canonical form of the given name.
      if(LorlaRel.RTL.__Global.IsStringEmpty(tmpPath)) { tmpPath = __Global.GisCanonicalSQLName(_name); }
      DRAROVEL_Tokenizer tmpTokens = new DRAROVEL_Tokenizer();
      try
      {
         tmpTokens.ExecuteEx(tmpPath, '\\');
         // For "roads", _tablename and _tablePath are "roads" and _layerName is "\roads". For
         // "ds\roads", _tablePath is "ds", _layerName is "\ds" and _tablename is "roads". Any
         // other count leaves all three fields as they were.
         if(tmpTokens.Result.Count == 1) { _tablename = tmpTokens.Result[0]; _layerName = "\\" + tmpPath; _tablePath = tmpPath; }
         else if(tmpTokens.Result.Count == 2)
         {
            _tablePath = tmpTokens.Result[0];
            _layerName = "\\" + _tablePath;
            _tablename = tmpTokens.Result[1];
         }
      }
      finally { object obj = tmpTokens; LorlaRel.RTL.__Global.FreeObject(ref obj); tmpTokens = (DRAROVEL_Tokenizer)obj; }
   }
   /// <summary>
   /// These add helpers give no error and no effect while no table is open. A failure always
   /// throws, so the return value is always 0.
   /// </summary>
   internal Int32 addInteger( string _name, Int32 _value )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddInteger(table, Encoding.UTF8.GetBytes( _name ), _value);
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 addFloat( string _name, Single _value )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddFloat(table, Encoding.UTF8.GetBytes( _name ), _value);
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 addDouble( string _name, Double _value )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddDouble(table, Encoding.UTF8.GetBytes( _name ), _value);
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 addString( string _name, String _value )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddString(table, Encoding.UTF8.GetBytes( _name ), Encoding.UTF8.GetBytes(LorlaRel.RTL.__Global.VarToString(_value)));
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 addDateTime( string _name, String _value )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddDateTime(table, Encoding.UTF8.GetBytes( LorlaRel.RTL.__Global.VarToString(_name) ), Encoding.UTF8.GetBytes(LorlaRel.RTL.__Global.VarToString(_value)));
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 addNull( string _name )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBAddNull(table, Encoding.UTF8.GetBytes( _name ));
      }
      raiseWriteException(res);
      return 0;
   }
   internal Int32 setGeometry( IntPtr _geom, Int32 _size )
   {
      int res = 0;
      if ( isConnected(table) ){
       res = DRAROVEL_Library.FGDBSetGeometry(table, _geom, _size);
      }
      raiseWriteException( res );
      return 0;
   }
   #endregion //private
    
   internal struct TLayerDef
   {
      public DRAROVEL_ShapeType ltype;
   }

   /// <copydoc cref="DRAROVEL_ObjectDisposable:doDestroy"/>
   protected internal override void doDestroy(  )
   {
      --__Global.FGDBh;
      {
         Object __o = _layerMeta ;
         LorlaRel.RTL.__Global.FreeObject( ref __o );
         _layerMeta = (LorlaRel.RTL.TStringList)__o ;
      }
      if ( __Global.FGDBh <= 0 )
      {
         {
            Object __o = __Global.FGDBc ;
            LorlaRel.RTL.__Global.FreeObject( ref __o );
            __Global.FGDBc = __o ;
         }
      }
      base.doDestroy();
   }

   #region Constructor

   /// <summary>
   ///   Constructor.
   /// </summary>
   public DRAROVEL_FileFGDB(
      ) : base()
   {
      #region -> allocation

      // Every instance raises the shared counter. doDestroy lowers it again, so each instance must
      // be disposed.
      LorlaRel.RENNORIX.DRAROVEL_Library.Initialize(  );

      ++__Global.FGDBh;
      _layerMeta = new LorlaRel.RTL.TStringList() ;
      _connection = null;
      layer = new IntPtr(0);
      table = new IntPtr(0);
      dsrc = new IntPtr(0);
      _tablename = "";
      _tablePath = "";
      _path = "";
      _layerName = "";
      #endregion -> allocation
   }

   #endregion Constructor
   #region public 

   /// <summary>
   ///   Open data source.
   /// </summary>
   /// <param name="_path">
   ///   path for data source
   /// </param>
   /// <param name="_name">
   ///   name of the layer
   /// </param>
   /// <returns>
   ///   Returns True if data source was open.
   /// </returns>
   public bool OpenDatabase(
      string _path,
      string _name
   )
   {
      DRAROVEL_FileFGDB self = this;

      bool result = self.fileLoad();

      if (!result)
        return result;

      self.ReadSQLParamsFromPath(_path, _name);
      // Opens the database through the shared connection pool. The native dataset handle is taken
      // from the pooled connection.
      _connection = __Global.SharedConnections().OpenAny("", "", _layerMeta.get_Values("Path"), "", _layerMeta, TFGDBConnection.MetaClass.Instance) ;
      if ( _connection != null )
         dsrc = (_connection as TFGDBConnection).DB ;

      // Returns true even when no connection was opened. In that case dsrc stays zero and later
      // calls do nothing.
      result = true;
      return result;
   }

   /// <summary>
   ///   Open table.
   /// </summary>
   /// <param name="_path">
   ///   path for data source
   /// </param>
   /// <param name="_name">
   ///   name of the layer
   /// </param>
   /// <returns>
   ///   Returns True if table was open.
   /// </returns>
   public bool OpenTable(
      string _path,
      string _name
      )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cSrc = Encoding.UTF8.GetBytes( _tablename);
      table = DRAROVEL_Library.FGDBtableReturnSchema( dsrc , cSrc );
      if ( !self.isConnected(table) ){
       self.raiseWriteException(-1);
      }
      bool result = true;
      return result;
   }

   /// <summary>
   ///   Close the table handle.
   /// </summary>
   public void CloseTable(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){self.raiseWriteException( DRAROVEL_Library.FGDBTableClose(table) );}
   }

   /// <summary>
   ///   Create new data source.
   /// </summary>
   /// <param name="_path">
   ///   path for data source
   /// </param>
   /// <param name="_name">
   ///   name of the layer
   /// </param>
   /// <returns>
   ///   Returns True if table was created.
   /// </returns>
   public bool NewDatabase(
      string _path,
      string _name
      )
   {
      DRAROVEL_FileFGDB self = this;
      bool result = self.fileLoad();
      if (!result)
        return result;

      self.ReadSQLParamsFromPath(_path, _name);
      // The dataset handle is made before the directory check, so dsrc is set even when an
      // existing database is reused.
      dsrc = DRAROVEL_Library.FGDBdatasetCreate( );
      // this._path was just set by ReadSQLParamsFromPath, and a relative path resolves against the
      // folder of the _path argument.
      String _fgdbPath = __Global.GetPathAbsolute( __Global.GetFileDir(_path), this._path );
      Byte[] cDst1 = Encoding.UTF8.GetBytes( _fgdbPath );
      // An existing directory is taken to be an existing database, so FGDBCreateDataset runs only
      // for a new one.
      if ( !__Global.SafeDirectoryExists( _fgdbPath ) )
      self.raiseWriteException(DRAROVEL_Library.FGDBCreateDataset(dsrc, cDst1 ));
      
      result = true;
      return result;
   }

   /// <summary>
   ///   Close all connections.
   /// </summary>
   public void CloseDatabase(
   )
   {
      DRAROVEL_FileFGDB self = this;
      // A pooled connection is given back to the pool. Only a dataset made by NewDatabase is
      // deleted directly.
      if ( self._connection != null )
          __Global.SharedConnections().CloseAny( self._connection as TFGDBConnection ) ;
      else
      if ( self.isConnected(dsrc) )
         {DRAROVEL_Library.FGDBDelete(dsrc);}
      // All handles are cleared so that the isConnected guards turn later calls into no-ops.
      self._connection = null;
      self.layer = new IntPtr(0);
      self.table = new IntPtr(0);
      self.dsrc = new IntPtr(0);
   }

   /// <summary>
   ///   Build data source from scratch.
   /// </summary>
   /// <param name="_path">
   ///   path to database
   /// </param>
   /// <param name="_name">
   ///   layer name
   /// </param>
   /// <param name="_extent">
   ///   initial layer extension
   /// </param>
   /// <param name="_type">
   ///   shape type
   /// </param>
   /// <param name="_dim">
   ///   shape dimension
   /// </param>
   /// <param name="_cs">
   ///   coordinate system
   /// </param>
   public void Build(
     string _path,
     string _name,
     DRAROVEL_Extent _extent,
     DRAROVEL_ShapeType _type,
     DRAROVEL_DimensionType _dim,
     DRAROVEL_CSCoordinateSystem _cs
  )
   {
      // Needs ReadSQLParamsFromPath, through NewDatabase or OpenDatabase, to have set _layerName,
      // _tablePath and _tablename already. The _path and _name arguments are not read here.
      DRAROVEL_FileFGDB self = this;
      string tmpSpRef = self.GenerateSpatialReference( _layerName, _tablePath, _cs, _extent );
      // A result of 2 from the library is not treated as an error here, so the dataset may already
      // exist.
      self.createDataset( _layerName, tmpSpRef );

      // Any existing table of the same name is dropped first. A failure, such as a missing table,
      // is ignored so the layer can still be created.
      try
      {
         self.DeleteLayer(_tablename);
      }
      catch (Exception)
      {
      }
      string tmpDef = self.GenerateLayerDefn( _layerName, _tablename, _cs ,_extent, _type, _dim);
      self.CreateLayer( tmpDef, _layerName );
   }

   /// <summary>
   ///   Get the layer from the source.
   /// </summary>
   /// <returns>
   ///   returns true if operation succeed
   /// </returns>
   public bool GetLayer(
   )
   {
      DRAROVEL_FileFGDB self = this;
      // Looks the layer up by the Layer value in _layerMeta and reads its XML info and extent. A
      // missing layer throws a read error.
      Byte[] cName = Encoding.UTF8.GetBytes( _layerMeta.get_Values("Layer") );
      layer = DRAROVEL_Library.FGDBdatasetReturnSchema(dsrc, cName);
      if ( self.isConnected(layer) ){
         _tio_info = __Global.QNp(DRAROVEL_Library.FGDBLayerInfo( layer )) ;
         _layer_extent = __Global.GisNoWorld();
         DRAROVEL_Library.FGDBLayerExtent(layer, ref _layer_extent.XMin,
                     ref _layer_extent.XMax,
                     ref _layer_extent.YMin,
                     ref _layer_extent.YMax);
         // The library leaves NaN for an empty or unknown extent, and GisNoWorld marks it as
         // having no extent.
         if ( LorlaRel.RTL.__Global.IsNan(_layer_extent.XMin)  ) _layer_extent = __Global.GisNoWorld();
      }
      else
         self.raiseReadException(-1);

      bool result = true;
      return result;
   }

   /// <summary>
   ///   Create the layer with a given definition.
   /// </summary>
   /// <param name="_defn">
   ///   layer definition
   /// </param>
   /// <param name="_path">
   ///   path to table
   /// </param>
   public void CreateLayer(
     String _defn,
     String _path
  )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cDef = Encoding.UTF8.GetBytes( _defn );
      Byte[] cPath = Encoding.UTF8.GetBytes( _path );
      self.raiseWriteException( DRAROVEL_Library.FGDBCreateLayer(dsrc, cDef, cPath) ) ;
   }

   /// <summary>
   ///   Delete information about layer.
   /// </summary>
   /// <param name="_path">
   ///   path to table
   /// </param>
   public void DeleteLayer(
     String _path
  )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cStr = Encoding.UTF8.GetBytes( _path );
      if ( self.isConnected(dsrc) ){self.raiseWriteException(DRAROVEL_Library.FGDBDeleteLayer(dsrc, cStr));}
   }

   /// <summary>
   ///   Perform opening cursor.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   public void CursorOpen(
      Int32 _cursor
  )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(layer) ){DRAROVEL_Library.FGDBCursorOpen(layer, _cursor);}
   }

   /// <summary>
   ///   Perform closing cursor.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   public void CursorClose(
      Int32 _cursor
  )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(layer) ){DRAROVEL_Library.FGDBCursorClose(layer, _cursor);}
   }

   /// <summary>
   ///   Return information about cursor end.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <returns>
   ///   returns true if cursor internal pointer is at end
   /// </returns>
   public bool CursorEof(
     Int32 _cursor
  )
   {
      DRAROVEL_FileFGDB self = this;
      // With no layer handle these readers return false, 0, 0.0 or "" instead of failing.
      bool result = self.isConnected(layer)?DRAROVEL_Library.FGDBCursorEof(layer, _cursor) == 1:false;
      return result;
   }

   /// <summary>
   ///   Move internal cursor to the first position.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_xmin">
   ///   ignored for FGDB
   /// </param>
   /// <param name="_xmax">
   ///   ignored for FGDB
   /// </param>
   /// <param name="_ymin">
   ///   ignored for FGDB
   /// </param>
   /// <param name="_ymax">
   ///   ignored for FGDB
   /// </param>
   /// <param name="_query">
   ///   query to perform
   /// </param>
   public void CursorFirst(
      Int32 _cursor,
      Double _xmin,
      Double _xmax,
      Double _ymin,
      Double _ymax,
      String _query
  )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cPath = Encoding.UTF8.GetBytes( _query );
      if ( self.isConnected(layer) ){DRAROVEL_Library.FGDBCursorFirst(layer, _cursor, _xmin, _xmax, _ymin, _ymax, cPath);}
   }

   /// <summary>
   ///  Move internal cursor to the next position.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   public void CursorNext(
   Int32 _cursor
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(layer) ){DRAROVEL_Library.FGDBCursorNext(layer, _cursor);}
   }

   /// <summary>
   ///   Get shape at a current cursor position.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_size">
   ///   return the size of shape in bytes
   /// </param>
   /// <returns>
   ///   returns byte buffer SHP representatin of a shape
   /// </returns>
   public IntPtr CursorShape(
      int _cursor,
      ref int _size
  )
   {
      DRAROVEL_FileFGDB self = this;
      IntPtr result =  self.isConnected(layer)? DRAROVEL_Library.FGDBCursorShape(layer, _cursor, ref _size) : new IntPtr(0);
      return result;
   }

   /// <summary>
   ///   Get OID at a current cursor position.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <returns>
   ///   returns OID
   /// </returns>
   public Int32 GetOID(
     Int32 _cursor
  )
   {
      DRAROVEL_FileFGDB self = this;
      Int32 result = self.isConnected(layer)? DRAROVEL_Library.FGDBGetOID(layer, _cursor) : 0 ;
      return result;
   }

   /// <summary>
   ///   Return field value as integer.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <returns>
   ///   return integer value
   /// </returns>
   public Int32 GetInteger(
     Int32 _cursor,
     String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      int result = self.isConnected(layer) ? DRAROVEL_Library.FGDBGetInteger(layer, _cursor, cField) : 0;
      return result;
   }

   /// <summary>
   ///   Return field value as double.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <returns>
   ///   return double value
   /// </returns>
   public Double GetDouble(
     Int32 _cursor,
     String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      double result = self.isConnected(layer) ? DRAROVEL_Library.FGDBGetDouble(layer, _cursor, cField) : 0.0 ;
      return result;
   }

   /// <summary>
   ///   Return field value as string.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <param name="_size">
   ///   field string max size
   /// </param>
   /// <returns>
   ///   return string
   /// </returns>
   public String GetString(
   Int32 _cursor,
   String _field,
   Int32 _size
  )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      string result = self.isConnected(layer)? __Global.QNp(DRAROVEL_Library.FGDBGetString(layer, _cursor, cField, _size)) : "";
      return result;
   }

   /// <summary>
   ///   Return field value as DateTime.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <returns>
   ///   return DateTime
   /// </returns>
   public String GetDateTime(
     Int32 _cursor,
     String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      string result = self.isConnected(layer)? __Global.QNp(DRAROVEL_Library.FGDBGetDateTime(layer, _cursor, cField)) : "" ;
      return result;
   }

   /// <summary>
   ///   Return true if field is NULL.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <returns>
   ///   returns true if field is NULL
   /// </returns>
   public Boolean GetIsNull(
      Int32 _cursor,
      String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      int tmpRes;
      bool result;
      if ( self.isConnected(layer) ){
         tmpRes = DRAROVEL_Library.FGDBGetIsNull(layer, _cursor, cField) ;
         result = tmpRes == 1;
      }
      else
         result = false;

      return result;
   }

   /// <summary>
   ///   Return field value as single.
   /// </summary>
   /// <param name="_cursor">
   ///   cursor handle
   /// </param>
   /// <param name="_field">
   ///   field name
   /// </param>
   /// <returns>
   ///   return single value
   /// </returns>
   public Single GetFloat(
     Int32 _cursor,
     String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cField = Encoding.UTF8.GetBytes( _field );
      Single result = self.isConnected(layer) ? DRAROVEL_Library.FGDBGetFloat(layer, _cursor, cField) : 0.0f ;
      return result;
   }
   
   #region fgdbProvider

   /// <summary>
   ///   Delete field from a table.
   /// </summary>
   /// <param name="_table">
   ///   name of the table
   /// </param>
   /// <param name="_field">
   ///   name of the field
   /// </param>
   public void DeleteField(
     String _table,
     String _field
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cUserId = Encoding.UTF8.GetBytes( _field );
      if ( self.isConnected(table) ){self.raiseWriteException( DRAROVEL_Library.FGDBDeleteField(table, cUserId));}
   }
   
   /// <summary>
   ///   Create new record.
   /// </summary>
   public void CreateRecord(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){self.raiseWriteException(DRAROVEL_Library.FGDBTableCreateRecord(table));}
   }

   /// <summary>
   ///   Insert record.
   /// </summary>
   public void InsertRecord(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){self.raiseWriteException(DRAROVEL_Library.FGDBTableInsertRecord(table));}
   }

   /// <summary>
   ///   Get the autonumber (OID) of the inserted record.
   /// </summary>
   /// <returns>
   ///   returns OID of the inserted record
   /// </returns>
   public Int64 GetLastRecordOID(
   )
   {
      DRAROVEL_FileFGDB self = this;
      // If no table is open, -1 is returned.
      int oid = -1;
      if ( self.isConnected(table) ){self.raiseReadException(DRAROVEL_Library.FGDBTableGetLastOID(table, ref oid));}
      long result = oid;
      return result;
   }

   /// <summary>
   ///   Set current record.
   /// </summary>
   /// <param name="_query">
   ///   valid SQL expression
   /// </param>
   /// <returns>
   ///   return true if query selects any record
   /// </returns>
   public Boolean GetRecord(
     String _query
 )
   {
      DRAROVEL_FileFGDB self = this;
      Byte[] cQuery;
      bool result = false;
      cQuery = Encoding.UTF8.GetBytes( _query );
      // A nonzero library code means no record matched, so the result is false and nothing is
      // thrown.
      if ( self.isConnected(table) )
         result = (DRAROVEL_Library.FGDBTableGetRecord(table, cQuery)==0);
      return result;
   }

   /// <summary>
   ///   Update record
   /// </summary>
   public void UpdateRecord(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){self.raiseWriteException(DRAROVEL_Library.FGDBTableUpdateRecord(table));}
   }

   /// <summary>
   ///   Delete current record.
   /// </summary>
   public void DeleteRecord(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){self.raiseWriteException(DRAROVEL_Library.FGDBTableDeleteRecord(table));}
   }

   /// <summary>
   ///   Set value for a field.
   /// </summary>
   /// <param name="_name">
   ///   name of a field
   /// </param>
   /// <param name="_type">
   ///   type of a field
   /// </param>
   /// <param name="_size">
   ///   size of a field
   /// </param>
   /// <param name="_scale">
   ///   scale of a field
   /// </param>
   /// <param name="_val">
   ///   value to set
   /// </param>
   public void RecordSetField(
      String _name,
      DRAROVEL_FieldType _type,
      Int32 _size,
      Int32 _scale,
      Object _val
 )
   {
      DRAROVEL_FileFGDB self = this;
      // A value of type Nothing is written as NULL, whatever the field type.
      if ( __Global.GetVariantType( _val ) == DRAROVEL_VariantType.Nothing  ) {
          self.addNull(_name);
      } else {
      UInt16 year, month, day;
      UInt16 hour, minute, second, time_ms;
      string f_time;
      switch (_type)
      {
          case DRAROVEL_FieldType.String :
              self.addString(_name, LorlaRel.RTL.__Global.VarToString( _val ));
              break;
          // Booleans are stored as integers 1 or 0.
          case DRAROVEL_FieldType.Boolean :
              if (LorlaRel.RTL.__Global.VarToBoolean( _val ))
                self.addInteger(_name, 1);
              else
                self.addInteger(_name, 0);
              break;
          case DRAROVEL_FieldType.Float :
              self.addDouble(_name, LorlaRel.RTL.__Global.VarToDouble( _val ));
              break;
          case DRAROVEL_FieldType.Number :
              // A Number field with scale 0 is stored as an integer, and any other scale is stored
              // as a double.
              if (_scale == 0)
                self.addInteger(_name, LorlaRel.RTL.__Global.VarToInt32( _val ));
              else
                self.addDouble(_name, LorlaRel.RTL.__Global.VarToDouble( _val ));
              break;
          case DRAROVEL_FieldType.Date :
              LorlaRel.RTL.__Global.DecodeDate( LorlaRel.RTL.__Global.VarToDateTime( _val ), out year, out month, out day );
              LorlaRel.RTL.__Global.DecodeTime( LorlaRel.RTL.__Global.VarToDateTime( _val ), out hour, out  minute, out  second, out time_ms );
              System.DateTime dateVal = LorlaRel.RTL.__Global.VarToDateTime( _val );
              int len;
              // The length of the value's default text decides the format: longer than 10
              // characters includes the time, and 10 or fewer gives the date only. Milliseconds
              // are always dropped.
              if (dateVal.ToString() != null)
                len = dateVal.ToString().Length;
              else
                len = 0;
              if (len > 10)
                f_time = "yyyy-MM-dd hh:nn:ss";
              else
                f_time = "yyyy-MM-dd";
              self.addDateTime(_name, LorlaRel.RTL.__Global.FormatDateTime(f_time, LorlaRel.RTL.__Global.EncodeDate( year, month, day ).AddHours( hour ).AddMinutes( minute ).AddSeconds( second ) ));
              break;
      }
      }
   }

   /// <summary>
   ///   Set geometry to a field.
   /// </summary>
   /// <param name="_geom">
   ///   shape to store in ttkSHPFile-Format
   /// </param>
   public void RecordSetGeometry(
     Object _geom
 )
   {
      DRAROVEL_FileFGDB self = this;
      IntPtr tmpGeom;
      int tmpSize;
      // The byte count is the array's high bound plus 1, for example 100 for bounds 0 to 99. The
      // bytes are copied to unmanaged memory, which is always freed.
      tmpSize = LorlaRel.RTL.__Global.VarArrayHighBound( _geom, 1 ) + 1;
      tmpGeom = System.Runtime.InteropServices.Marshal.AllocHGlobal( tmpSize );
      try
      {
         System.Byte[] __bytes = _geom as System.Byte[];
         System.Runtime.InteropServices.Marshal.Copy(__bytes, 0, tmpGeom, tmpSize);
         self.setGeometry( tmpGeom, tmpSize );
      }
      finally{System.Runtime.InteropServices.Marshal.FreeHGlobal( tmpGeom );}
   }

   /// <summary>
   ///   Start bulk transaction.
   /// </summary>
   public void StartBulkTransaction(
   )
   {
      DRAROVEL_FileFGDB self = this;
      if ( self.isConnected(table) ){DRAROVEL_Library.FGDBSaveStart(table);}
   }

   /// <summary>
   ///   End bulk transaction.
   /// </summary>
   public void EndBulkTransaction(
   )
   {
      DRAROVEL_FileFGDB self = this;
      // Errors from ending the bulk save are ignored.
      try
      {
         if ( self.isConnected(table) ){DRAROVEL_Library.FGDBSaveEnd(table);}
      }
      catch (Exception)
      {
      }
   }
   #endregion
   /// <summary>
   /// Return an array of the available layers.
   /// </summary>
   /// <param name="_path">
   /// path to data source
   /// </param>
   /// <returns>
   /// Return an array containing all the available layers.
   /// </returns>
   public TList<LorlaRel.RENNORIX.DRAROVEL_LayerInfo> GetAvailableLayers(
   String _path
   )
   {
      DRAROVEL_FileFGDB self = this;
      LorlaRel.XML.IXMLDocument _catalog;
      LorlaRel.XML.IXMLNode _xml, _xmlChild;
      string layerPath, layerName;
      int i, count;
      bool isFeature;
      TLayerDef layerDef = default(TLayerDef);
      layerName = null;
      layerPath = null;
      TList<LorlaRel.RENNORIX.DRAROVEL_LayerInfo> result = new TList<LorlaRel.RENNORIX.DRAROVEL_LayerInfo>();
      try
         {
            if ( !self.fileLoad() )
               return result;
            self.OpenDatabase(_path,"");
            _catalog = new LorlaRel.XML.DRAROVEL_XMLDocument();

            try
            {
            _catalog.Active = true;
            _catalog.Version = "1.0";
            _catalog.Encoding = "utf-8";

            DRAROVEL_Library.FGDBCatalogQuery(self.dsrc);
            count = DRAROVEL_Library.FGDBCatalogGetCount(self.dsrc);
            i=0;
            // Items whose handle is zero are skipped, but i still advances so the loop always
            // ends.
            while(i<=count-1){
               self.layer=DRAROVEL_Library.FGDBCatalogGetItem(self.dsrc,i);
               if ( self.isConnected(self.layer) ){
                  self._tio_info = __Global.QNp(DRAROVEL_Library.FGDBLayerInfo( self.layer )) ;
                  _catalog.LoadFromXML(self._tio_info);

                  _xml = _catalog.DocumentElement;
                  // Reset for each item. layerPath, layerName and layerDef are not reset, so an
                  // item that lacks a tag keeps the value from the item before it.
                  isFeature = false;
                  for (int j = 0; j <= _xml.ChildNodes.Count-1; j++)
                  {
                        if (_xml.ChildNodes[j].NodeName=="CatalogPath")
                           layerPath = LorlaRel.RTL.__Global.VarToString(_xml.ChildNodes[j].Text) ;
                        else if (_xml.ChildNodes[j].NodeName=="Name")
                           layerName = LorlaRel.RTL.__Global.VarToString(_xml.ChildNodes[j].Text);
                        else if (_xml.ChildNodes[j].NodeName=="DatasetType")
                           isFeature = LorlaRel.RTL.__Global.VarToString(_xml.ChildNodes[j].Text) == "esriDTFeatureClass";
                        else if (_xml.ChildNodes[j].NodeName=="Fields"){
                           // Under a "Fields" node the field list is the first child, while a
                           // "FieldArray" node holds the fields itself.
                           _xmlChild = _xml.ChildNodes[j].ChildNodes[0];
                           ParseFields(ref layerDef, _xmlChild);
                        }
                        else if (_xml.ChildNodes[j].NodeName=="FieldArray")
                           ParseFields( ref layerDef, _xml.ChildNodes[j] );
                  }

                  // A layer at the root is named "\" + Name, for example "\roads". Any other layer
                  // takes its CatalogPath as its name.
                  if ( layerPath==@"\" )
                     layerName=layerPath+layerName;
                  else
                     layerName = layerPath;
                  // Only feature classes are listed, as vector layers with the shape type read
                  // from their GeometryDef.
                  if ( isFeature )
                     result.Add( new DRAROVEL_LayerInfo(layerName, DRAROVEL_RegisteredLayerType.Vector, layerDef.ltype ) );
               }
            ++i;
            }
            }
            finally
            {
            Object __o = _catalog ;
            LorlaRel.RTL.__Global.FreeObject( ref __o );
            _catalog = (LorlaRel.XML.IXMLDocument)__o ;
            // Runs on success and on failure, so the connection opened above is always released.
            self.CloseDatabase();
            }

         }
         catch(EGIS_Exception ex)
         {
            // Only EGIS_Exception is caught here, and any other exception reaches the caller.
            DRAROVEL_Logger.AsError( __Global.GetClassName(this), ex.Message );
         }
      return result;
   }

   #endregion //public

   #region properties internal
   /// <summary>
   ///   Layer handle.
   /// </summary>
   public IntPtr LayerH
   {
      get
      {
         return layer;
      }
   }

   /// <summary>
   ///   Table handle.
   /// </summary>
   public IntPtr TableH
   {
      get
      {
         return table;
      }
   }

   /// <summary>
   ///   Layer info.
   /// </summary>
   public String LayerInfo
   {
      get
      {
         return _tio_info;
      }
   }

   /// <summary>
   ///   Get the extent of the layer.
   /// </summary>
   public DRAROVEL_Extent LayerExtent
   {
      get
      {
         return _layer_extent;
      }
   }
   #endregion

   #region static
   /// <summary>
   /// Reads the first GeometryType node. Line and polyline both map to Arc, and any other or
   /// missing value gives Unknown.
   /// </summary>
   internal static void ParseGeom( ref TLayerDef _def, LorlaRel.XML.IXMLNodeList _nodeList )
   {
      string tioGeomType = null;
      for (int i = 0; i <= _nodeList.Count-1; i++)
      {
            if ( _nodeList[i].NodeName == "GeometryType")
            {
               tioGeomType = LorlaRel.RTL.__Global.VarToString(_nodeList[i].NodeValue);
               break;
            }
      }
      if ( tioGeomType == "esriGeometryPoint" )
         _def.ltype = DRAROVEL_ShapeType.Point;
      else if ( tioGeomType == "esriGeometryMultipoint" )
         _def.ltype = DRAROVEL_ShapeType.MultiPoint;
      else if ( tioGeomType == "esriGeometryLine" )
         _def.ltype = DRAROVEL_ShapeType.Arc;
      else if ( tioGeomType == "esriGeometryPolyline" )
         _def.ltype = DRAROVEL_ShapeType.Arc;
      else if ( tioGeomType == "esriGeometryPolygon" )
         _def.ltype = DRAROVEL_ShapeType.Polygon;
      else if ( tioGeomType == "esriGeometryMultiPatch" )
         _def.ltype = DRAROVEL_ShapeType.MultiPatch;
      else
         _def.ltype = DRAROVEL_ShapeType.Unknown;

   }
   internal static void ParseFields(ref TLayerDef _def,
                                          LorlaRel.XML.IXMLNode _xml
                                         )
   {
      LorlaRel.XML.IXMLNode _xmlChild, _xmlNode;
      for (int i = 0; i <= _xml.ChildNodes.Count-1; i++)
      {
            _xmlChild = _xml.ChildNodes[i];
            if (_xmlChild.NodeName == "Field")
            {
               for (int j = 0; j <= _xmlChild.ChildNodes.Count-1; j++)
               {
                  _xmlNode = _xmlChild.ChildNodes[j];
                  if (_xmlNode.NodeName == "GeometryDef")
                      ParseGeom( ref _def, _xmlNode.ChildNodes );
               }
            }

      }
   }
   #endregion
   }
#pragma warning restore SA1649
#pragma warning restore SA1402
#pragma warning restore SA1201
}
