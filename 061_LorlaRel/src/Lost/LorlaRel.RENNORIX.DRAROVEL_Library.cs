using System;
using System.Runtime.InteropServices;
using System.Security;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Binding of the kernel's native File Geodatabase library (ttkFileGDB.dll) used by
  ///   DRAROVEL_FileFGDB, written from that caller: the entry points it calls, with the argument
  ///   types it passes (handles, UTF-8 names as byte arrays, status codes where 0 is success),
  ///   declared as the built binding of the same library (T_FGDBLib) declares its own: Cdecl,
  ///   Ansi. The library is an outside native one; where it can not be loaded LoadDLL returns
  ///   false and the driver reports that it can not open the file.
  /// </summary>
  internal static class DRAROVEL_Library
  {
    /// <summary>
    ///   Module handle of the loaded library; zero until LoadDLL succeeds.
    /// </summary>
    internal static IntPtr DLLHandle ;

    /// <summary>
    ///   Makes ready the binding. The entry points are bound on their first call, so there is
    ///   nothing to set up before LoadDLL.
    /// </summary>
    public static void Initialize()
    {
    }

    /// <summary>
    ///   Loads the library _dllPath once; false when it can not be loaded.
    /// </summary>
    /// <param name="_dllPath">
    ///   library file name
    /// </param>
    public static bool LoadDLL(
      String _dllPath
    )
    {
      if ( DLLHandle != IntPtr.Zero )
        return true ;
      try
      {
        DLLHandle = __Global.LoadLibraryWithinHinstance( _dllPath ) ;
      }
      catch ( Exception )
      {
        DLLHandle = IntPtr.Zero ;
      }
      return DLLHandle != IntPtr.Zero ;
    }

    /// <summary>
    ///   Text of the last error of dataset _dataset (native UTF-8 text).
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBGetLastError(
      IntPtr _dataset
    ) ;

    /// <summary>
    ///   Creates a dataset handle.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBdatasetCreate(
    ) ;

    /// <summary>
    ///   Creates the geodatabase _path (UTF-8) on dataset _dataset; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBCreateDataset(
      IntPtr _dataset,
      byte[] _path
    ) ;

    /// <summary>
    ///   Frees dataset _dataset.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBDelete(
      IntPtr _dataset
    ) ;

    /// <summary>
    ///   Creates the feature dataset _name with spatial reference _spref (UTF-8) in dataset _dataset; 0 on success, 2 when it exists.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddField(
      IntPtr _dataset,
      byte[] _spref,
      byte[] _name
    ) ;

    /// <summary>
    ///   Opens the layer _name (UTF-8) of dataset _dataset; zero when there is none.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBdatasetReturnSchema(
      IntPtr _dataset,
      byte[] _name
    ) ;

    /// <summary>
    ///   Opens the table _name (UTF-8) of dataset _dataset for writing; zero when there is none.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBtableReturnSchema(
      IntPtr _dataset,
      byte[] _name
    ) ;

    /// <summary>
    ///   Closes table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableClose(
      IntPtr _table
    ) ;

    /// <summary>
    ///   XML definition of layer _layer (native UTF-8 text).
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBLayerInfo(
      IntPtr _layer
    ) ;

    /// <summary>
    ///   Extent of layer _layer; NaN when it is empty or unknown.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBLayerExtent(
      IntPtr _layer,
      ref double _xmin,
      ref double _xmax,
      ref double _ymin,
      ref double _ymax
    ) ;

    /// <summary>
    ///   Creates the layer of XML definition _definition under path _path (UTF-8); 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBCreateLayer(
      IntPtr _dataset,
      byte[] _definition,
      byte[] _path
    ) ;

    /// <summary>
    ///   Deletes the layer at path _path (UTF-8); 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBDeleteLayer(
      IntPtr _dataset,
      byte[] _path
    ) ;

    /// <summary>
    ///   Opens cursor _cursor on layer _layer.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBCursorOpen(
      IntPtr _layer,
      Int32 _cursor
    ) ;

    /// <summary>
    ///   Closes cursor _cursor of layer _layer.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBCursorClose(
      IntPtr _layer,
      Int32 _cursor
    ) ;

    /// <summary>
    ///   1 when cursor _cursor is past its last row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBCursorEof(
      IntPtr _layer,
      Int32 _cursor
    ) ;

    /// <summary>
    ///   Starts cursor _cursor on the rows within the extent that match the query _query (UTF-8).
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBCursorFirst(
      IntPtr _layer,
      Int32 _cursor,
      double _xmin,
      double _xmax,
      double _ymin,
      double _ymax,
      byte[] _query
    ) ;

    /// <summary>
    ///   Moves cursor _cursor to the next row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBCursorNext(
      IntPtr _layer,
      Int32 _cursor
    ) ;

    /// <summary>
    ///   Shape of the current row as a shapefile record; _size gets its length.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBCursorShape(
      IntPtr _layer,
      Int32 _cursor,
      ref Int32 _size
    ) ;

    /// <summary>
    ///   Object id of the current row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBGetOID(
      IntPtr _layer,
      Int32 _cursor
    ) ;

    /// <summary>
    ///   Integer value of field _field (UTF-8) of the current row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBGetInteger(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field
    ) ;

    /// <summary>
    ///   Double value of field _field (UTF-8) of the current row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern double FGDBGetDouble(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field
    ) ;

    /// <summary>
    ///   Single value of field _field (UTF-8) of the current row.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern float FGDBGetFloat(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field
    ) ;

    /// <summary>
    ///   Text of field _field (UTF-8) of the current row, at most _size characters (native UTF-8 text).
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBGetString(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field,
      Int32 _size
    ) ;

    /// <summary>
    ///   Date of field _field (UTF-8) of the current row as text (native UTF-8 text).
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBGetDateTime(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field
    ) ;

    /// <summary>
    ///   1 when field _field (UTF-8) of the current row is null.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBGetIsNull(
      IntPtr _layer,
      Int32 _cursor,
      byte[] _field
    ) ;

    /// <summary>
    ///   Deletes field _name (UTF-8) of table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBDeleteField(
      IntPtr _table,
      byte[] _name
    ) ;

    /// <summary>
    ///   Starts a new record of table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableCreateRecord(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Inserts the new record of table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableInsertRecord(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Object id of the last inserted record of table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableGetLastOID(
      IntPtr _table,
      ref Int32 _oid
    ) ;

    /// <summary>
    ///   Reads the record of table _table that matches _query (UTF-8) for update; 0 when found.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableGetRecord(
      IntPtr _table,
      byte[] _query
    ) ;

    /// <summary>
    ///   Writes the read record of table _table back; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableUpdateRecord(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Deletes the read record of table _table; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBTableDeleteRecord(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Sets field _name (UTF-8) of the record to an integer; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddInteger(
      IntPtr _table,
      byte[] _name,
      Int32 _value
    ) ;

    /// <summary>
    ///   Sets field _name (UTF-8) of the record to a single; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddFloat(
      IntPtr _table,
      byte[] _name,
      float _value
    ) ;

    /// <summary>
    ///   Sets field _name (UTF-8) of the record to a double; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddDouble(
      IntPtr _table,
      byte[] _name,
      double _value
    ) ;

    /// <summary>
    ///   Sets field _name of the record to text _value (both UTF-8); 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddString(
      IntPtr _table,
      byte[] _name,
      byte[] _value
    ) ;

    /// <summary>
    ///   Sets field _name of the record to the date given as text _value (both UTF-8); 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddDateTime(
      IntPtr _table,
      byte[] _name,
      byte[] _value
    ) ;

    /// <summary>
    ///   Sets field _name (UTF-8) of the record to null; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBAddNull(
      IntPtr _table,
      byte[] _name
    ) ;

    /// <summary>
    ///   Sets the shape of the record from a shapefile record of _size bytes; 0 on success.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBSetGeometry(
      IntPtr _table,
      IntPtr _geometry,
      Int32 _size
    ) ;

    /// <summary>
    ///   Starts a bulk save on table _table.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBSaveStart(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Ends the bulk save on table _table.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBSaveEnd(
      IntPtr _table
    ) ;

    /// <summary>
    ///   Lists the layers of dataset _dataset.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FGDBCatalogQuery(
      IntPtr _dataset
    ) ;

    /// <summary>
    ///   Number of layers listed by FGDBCatalogQuery.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern Int32 FGDBCatalogGetCount(
      IntPtr _dataset
    ) ;

    /// <summary>
    ///   Layer _index of the list of FGDBCatalogQuery; zero when it can not be opened.
    /// </summary>
    [DllImport( "ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl )]
    [SuppressUnmanagedCodeSecurity]
    public static extern IntPtr FGDBCatalogGetItem(
      IntPtr _dataset,
      Int32 _index
    ) ;
  }
}
