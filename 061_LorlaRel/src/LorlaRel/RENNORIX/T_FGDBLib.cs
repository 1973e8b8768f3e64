/*
 * Declares the native entry points of ttkFileGDB.dll through P/Invoke and tracks an explicit load
 * of that library. Each import uses the cdecl convention and is bound by file name on its first
 * call. LoadDLL separately loads a module from a given path and records its handle in shared
 * static fields, which _get then uses to look up exports by name. The imports are grouped by the
 * opaque handle they take: an instance from FGDB_initialize, layer handles used with integer
 * cursor numbers for reading, and table handles for schema edits and row writes. All text
 * parameters are Byte[], so the caller picks the encoding.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    //:-------------------------------------------------------------------------
    internal static class T_FGDBLib
    //:-------------------------------------------------------------------------
    {
        #region WinAPI

        // Thw DLL module.
        internal static IntPtr DLLHandle;
        // True if the library is already loaded.
        internal static bool   DLLLoaded;

        #endregion // WinAPI

        #region constructors

        //:---------------------------------------------------------------------
        static T_FGDBLib
        //:---------------------------------------------------------------------
        (
        ) {
            // Static fields already start as false and zero. This line makes the unloaded starting
            // state explicit before any LoadDLL call.
            DLLLoaded = false ;
        }

        #endregion // constructors

        #region dll methods

        /// <summary>
        /// Returns the opaque handle passed as _instance to the other instance-level imports.
        /// TFGDBConnection stores it in FDB and later hands it to FGDB_disconnect and
        /// FGDB_finalize.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_initialize
        (
        ) ;

        /// <summary>
        /// The connection calls this after FGDB_disconnect and then zeroes its stored handle, so
        /// the same pointer is not passed again.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_finalize
        (
          IntPtr _instance
        ) ;

        /// <summary>
        /// Open formats the returned double and compares it with the formatted 1.2 before
        /// connecting. Any other text makes Open throw.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern double FGDB_version
        (
          IntPtr _instance
        ) ;

        /// <summary>
        /// Returns a raw pointer rather than a marshalled string, so the marshaller copies and
        /// frees nothing. The connection's check converts it with PtrToUtf8String right after a
        /// failing status.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_errmsg
        (
          IntPtr _instance
        ) ;

        /// <summary>
        /// A Byte[] argument is pinned for the call and passed as a pointer to its first element.
        /// The marshaller appends no terminating zero, so native code sees exactly the bytes in the
        /// array. Open passes the UTF-8 bytes of Server here and treats any nonzero result as
        /// failure through check.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_connect
        (
          IntPtr        _instance,
          Byte[]        _params
        ) ;

        /// <summary>
        /// Has the same shape as FGDB_connect: an instance handle, a byte-array parameter block and
        /// an Int32 result. Mixing the two up still compiles.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_new
        (
          IntPtr        _instance,
          Byte[]        _params
        ) ;

        /// <summary>
        /// Close calls this before FGDB_finalize, and any exception it raises is swallowed there.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_disconnect
        (
          IntPtr _instance
        ) ;

        /// <summary>
        /// Returns a layer handle for an integer index. FGDB_getlayerbyname returns the same IntPtr
        /// type for a name given as bytes.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_getlayer
        (
          IntPtr    _instance,
          Int32     _index
        ) ;

        /// <summary>
        /// Takes only the instance and returns void, so it reports neither a count nor a status to
        /// the caller.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_getalllayers
        (
          IntPtr _instance
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_getlayerbyname
        (
          IntPtr        _instance,
          Byte[]        _name
        ) ;

        /// <summary>
        /// Returns the count as a plain Int32, with no separate status value.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_getlayerscount
        (
          IntPtr    _instance
        ) ;

        /// <summary>
        /// Returns a pointer rather than a string. Converting it is left to the caller.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_layer_info
        (
          IntPtr    _layerh
        ) ;

        /// <summary>
        /// Fills four doubles through ref pointers in the order xmin, xmax, ymin, ymax, not corner
        /// by corner. C# requires each ref variable to be assigned before the call.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_layer_extent
        (
          IntPtr    _layerh,
          ref Double _xmin,
          ref Double _xmax,
          ref Double _ymin,
          ref Double _ymax
        ) ;

        /// <summary>
        /// FGDB_createlayer and FGDB_createdataset share the exact signature of instance,
        /// definition bytes and path bytes. Swapping one for the other compiles silently, so check
        /// the function name at each call.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_createlayer
        (
          IntPtr        _instance,
          Byte[]        _defn,
          Byte[]        _path
        ) ;

        /// <summary>
        /// Takes only the instance and the path bytes, so the path is the sole identifier passed.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_deletelayer
        (
          IntPtr        _instance,
          Byte[]        _path
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_createdataset
        (
          IntPtr        _instance,
          Byte[]        _defn,
          Byte[]        _path
        ) ;

        /// <summary>
        /// Returns the kind of IntPtr that the _tableh parameters of the table and row-setter
        /// imports below take.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_gettable
        (
          IntPtr        _instance,
          Byte[]        _name
        ) ;

        /// <summary>
        /// The spatial reference id crosses as a plain Int32 and the result as a pointer, so no
        /// text encoding is involved.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_findspatialref
        (
          IntPtr    _instance,
          Int32     _srid
        ) ;

        /// <summary>
        /// The field definition crosses as bytes against a table handle. FGDB_table_deletefield
        /// takes the field name the same way.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_createfield
        (
          IntPtr        _tableh,
          Byte[]        _defn
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_deletefield
        (
          IntPtr        _tableh,
          Byte[]        _field
        ) ;

        /// <summary>
        /// Neither this nor FGDB_table_insertrow takes row data. The FGDB_row_set imports write
        /// values against the same table handle, so the current row is held on the native side
        /// between these calls.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_createrow
        (
          IntPtr        _tableh
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_insertrow
        (
          IntPtr        _tableh
        ) ;

        /// <summary>
        /// The object id comes back through the ref Int32, while the Int32 return value is separate
        /// from it.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_getlastrowoid
        (
          IntPtr _tableh,
          ref Int32 _oid
        ) ;

        /// <summary>
        /// The query is passed as raw bytes with no terminator added.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_getrow
        (
          IntPtr        _tableh,
          Byte[]        _query
        ) ;

        /// <summary>
        /// Takes only the table handle, so the row it acts on is whatever native state that handle
        /// holds.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_updaterow
        (
          IntPtr        _tableh
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_deleterow
        (
          IntPtr        _tableh
        ) ;

        /// <summary>
        /// Has a pair, FGDB_table_endtransaction, which takes the same table handle.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_starttransaction
        (
          IntPtr    _tableh
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_endtransaction
        (
          IntPtr    _tableh
        ) ;

        /// <summary>
        /// Takes the same table handle that the other table calls use.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_table_close
        (
          IntPtr    _tableh
        ) ;

        /// <summary>
        /// The row setters return IntPtr rather than the Int32 the table functions return, and they
        /// name the field by bytes.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setinteger
        (
          IntPtr        _tableh,
          Byte[]        _field,
          Int32         _value
        ) ;

        /// <summary>
        /// Passes a 4-byte Single, whereas FGDB_row_setdouble passes a Double.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setfloat
        (
          IntPtr        _tableh,
          Byte[]        _field,
          Single        _value
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setdouble
        (
          IntPtr        _tableh,
          Byte[]        _field,
          Double        _value
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setstring
        (
          IntPtr        _tableh,
          Byte[]        _field,
          Byte[]        _value
        ) ;

        /// <summary>
        /// The datetime value crosses as a byte array like strings do, not as a numeric type.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setdatetime
        (
          IntPtr        _tableh,
          Byte[]        _field,
          Byte[]        _value
        ) ;

        /// <summary>
        /// Takes only the field bytes, with no value argument.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setnull
        (
          IntPtr        _tableh,
          Byte[]        _field
        ) ;

        /// <summary>
        /// The geometry is a raw pointer plus an explicit size instead of a Byte[], so the
        /// marshaller pins nothing. If the buffer is managed memory, the caller must keep it fixed
        /// and alive during the call.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_setgeometry
        (
          IntPtr        _tableh,
          IntPtr        _value,
          Int32         _size
        ) ;

        /// <summary>
        /// Cursors are identified by an Int32 number on a layer handle, not by a returned handle.
        /// Opening, positioning, reads and closing are tied together only by passing the same layer
        /// and number.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_cursor_open
        (
          IntPtr    _layerh,
          Int32 _cursor
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_cursor_close
        (
          IntPtr    _layerh,
          Int32 _cursor
        ) ;

        /// <summary>
        /// The window is passed by value in the same xmin, xmax, ymin, ymax order as
        /// FGDB_layer_extent, followed by the query bytes.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_cursor_first
        (
          IntPtr             _layerh,
          Int32          _cursor,
          Double             _xmin,
          Double             _xmax,
          Double             _ymin,
          Double             _ymax,
          Byte[]             _query
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FGDB_cursor_next
        (
          IntPtr        _layerh,
          Int32         _cursor
        ) ;

        /// <summary>
        /// Reports end of data as an Int32, not as a marshalled bool.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_cursor_eof
        (
          IntPtr    _layerh,
          Int32     _cursor
        ) ;

        /// <summary>
        /// Returns a pointer to the shape bytes and writes their length through _size. That
        /// pointer-and-size pair matches the arguments of FGDB_row_setgeometry.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_cursor_shape
        (
          IntPtr    _layerh,
          Int32     _cursor,
          ref Int32 _size
        ) ;

        /// <summary>
        /// Reads take a layer handle plus a cursor number, while the setters take a table handle.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_row_getoid
        (
          IntPtr    _layerh,
          Int32     _cursor
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Int32 FGDB_row_getinteger
        (
          IntPtr        _layerh,
          Int32         _cursor,
          Byte[]        _field
        ) ;

        /// <summary>
        /// float is Single here, so the value returns as a 4-byte float under cdecl.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern float FGDB_row_getfloat
        (
          IntPtr        _layerh,
          Int32         _cursor,
          Byte[]        _field
        ) ;

        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern Double FGDB_row_getdouble
        (
          IntPtr        _layerh,
          Int32         _cursor,
          Byte[]        _field
        ) ;

        /// <summary>
        /// Returns a pointer to native text rather than a string, so the caller must convert it, as
        /// check does with PtrToUtf8String for FGDB_errmsg.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_getstring
        (
          IntPtr        _layerh,
          Int32         _cursor,
          Byte[]        _field
        ) ;

        /// <summary>
        /// Like FGDB_row_getstring, this returns a pointer rather than a marshalled value.
        /// </summary>
        [DllImport("ttkFileGDB.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FGDB_row_getdatetime
        (
          IntPtr        _layerh,
          Int32         _cursor,
          Byte[]        _field
        ) ;
        #endregion // dll methods

        //:---------------------------------------------------------------------
        public static Boolean LoadDLL
        //:---------------------------------------------------------------------
        (
          String _dllPath
        ) {
          // If a handle is already recorded, this returns the stored flag without loading again,
          // so this method loads a module at most once.
          if ( DLLLoaded || ( DLLHandle != IntPtr.Zero ) )
            return DLLLoaded ;

          // Loads by the path given, not by the DllImport name, so DLLHandle refers to whichever
          // file that path names.
          DLLHandle = __Global.LoadLibraryWithinHinstance( _dllPath ) ;
          DLLLoaded = ( DLLHandle != IntPtr.Zero ) ;
          // On failure, the exception carries the path and the system error text. DLLHandle stays
          // zero and DLLLoaded false, so a later call tries again.
          if ( !DLLLoaded )
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ),
                                      _dllPath + "\r\n" + __Global.SystemErrorMessage(),
                                      0
                                    ) ;

          DLLLoaded = true ;
          return DLLLoaded ;
        }

        //:---------------------------------------------------------------------
        internal static void _get(ref IntPtr _fnc, String _name)
        //:---------------------------------------------------------------------
        {
	        // Resolves an export by name from DLLHandle into _fnc. It relies on LoadDLL having set
	        // the handle first.
	        _fnc = LorlaRel.RTL.__Global.GetProcAddress( DLLHandle, _name ) ;
        }

        //:---------------------------------------------------------------------
        //:---------------------------------------------------------------------
    }
}
