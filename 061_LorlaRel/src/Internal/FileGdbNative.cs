/*
 * Declares P/Invoke entry points into ttkFileGDB.dll for a handle-based native API: lifecycle,
 * layers and tables, schema and row edits, transactions, cursors, and typed field reads and
 * writes. Every extern uses the cdecl convention and PreserveSig, so native results come back
 * unchanged. Many return an int, lookups return IntPtr handles, and text goes in as byte arrays.
 * FileGdbConnection drives the lifecycle calls and throws on nonzero results. Separately, LoadDll
 * loads the library through a helper and LoadProc looks up exports by name, both using static
 * state shared by every caller in the process.
 */
using System;

using LorlaRel.RENNORIX;

namespace Internal
{
    internal static class FileGdbNative
    {

        /// <summary>
        /// Module handle from LoadLibraryWithinHinstance. It stays IntPtr.Zero until LoadDll
        /// succeeds, and LoadProc reads it. The DllImport externs below are bound by the runtime
        /// from the DLL name on first call and do not use this field.
        /// </summary>
        private static IntPtr libraryHandle;
        /// <summary>
        /// Set only after a successful load. Together with libraryHandle it stops LoadDll from
        /// loading the library twice.
        /// </summary>
        private static bool libraryLoaded;

        #region externs

        /// <summary>
        /// Takes no arguments and returns the handle that FileGdbConnection keeps and passes as p0
        /// to the version, error-message, connect, disconnect and finalize calls.
        /// SuppressUnmanagedCodeSecurity on each extern skips the runtime's security stack walk on
        /// every call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_initialize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbInitialize();

        /// <summary>
        /// Releases the handle. FileGdbConnection.Close calls it only after FgdbDisconnect and then
        /// zeroes its own copy, so the handle is never passed again.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_finalize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbFinalize(System.IntPtr p0);

        /// <summary>
        /// Returns a plain double. Open formats it with DotFloatToStr and refuses to connect unless
        /// it matches 1.3 formatted the same way.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_version", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern double FgdbVersion(System.IntPtr p0);

        /// <summary>
        /// Returns a pointer to native text, not a managed string. Because the return type is
        /// IntPtr, the marshaller neither copies nor frees it. fFgdb_error converts it with QNp.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_errmsg", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbErrMsg(System.IntPtr p0);

        /// <summary>
        /// Each byte[] marked LPArray of I1 reaches native code as a pointer to the array's first
        /// byte. Open passes the UTF-8 bytes of the absolute path here, and fFgdb_error treats any
        /// nonzero result as failure.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_connect", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbConnect(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Same signature as FgdbConnect: a handle, a byte array and an int result. fFgdb_error can
        /// check that result only where zero means success.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_new", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbNew(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Returns nothing, so no failure can be read back. Close calls it inside a try block, just
        /// before FgdbFinalize.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_disconnect", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbDisconnect(System.IntPtr p0);

        /// <summary>
        /// Takes a handle and an int and returns a pointer, not a status, so fFgdb_error cannot
        /// check it. Any check has to be made on the returned IntPtr.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_getlayer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbGetLayer(System.IntPtr p0, int p1);

        /// <summary>
        /// Takes only a handle and returns void. Nothing comes back from the call itself.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_getalllayers", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbGetAllLayers(System.IntPtr p0);

        /// <summary>
        /// The name goes in as a byte array, using the same pointer-to-first-byte marshalling as
        /// FgdbConnect, and a pointer comes back.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_getlayerbyname", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbGetLayerByName(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Returns a plain int. Passing it to fFgdb_error would throw for every nonzero value, so
        /// it is read directly.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_getlayerscount", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbGetLayersCount(System.IntPtr p0);

        /// <summary>
        /// Maps one pointer to another. The result is an IntPtr, so the marshaller does not
        /// interpret or free what it points to.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_layer_info", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbLayerInfo(System.IntPtr p0);

        /// <summary>
        /// All four doubles are passed by ref, so native code receives a pointer to each and can
        /// write through it. C# requires each argument to be assigned before the call, for example
        /// to 0.0, and the values are read after it returns.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_layer_extent", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbLayerExtent(System.IntPtr p0, ref double p1, ref double p2, ref double p3, ref double p4);

        /// <summary>
        /// Takes two byte arrays, each marshalled as a pointer to its first byte. Native code gets
        /// no separate length for either.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_createlayer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbCreateLayer(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// One byte array and an int result, the same shape as FgdbConnect.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_deletelayer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbDeleteLayer(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Same two-array shape as FgdbCreateLayer, with an int result.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_createdataset", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbCreateDataset(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// A byte array in, a pointer out. The table operations below take a pointer as their first
        /// argument.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_gettable", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbGetTable(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Takes a handle and an int and returns a pointer. Nothing in the signature reports
        /// failure apart from the returned IntPtr.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_findspatialref", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbFindSpatialRef(System.IntPtr p0, int p1);

        /// <summary>
        /// Creating and deleting fields both take one byte array after the pointer and return an
        /// int.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_createfield", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableCreateField(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_deletefield", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableDeleteField(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Creating, inserting, updating and deleting rows take only a single pointer. Row values
        /// reach native code through the FgdbRowSet* calls, not through these signatures.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_createrow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableCreateRow(System.IntPtr p0);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_insertrow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableInsertRow(System.IntPtr p0);

        /// <summary>
        /// The int after the pointer is passed by ref, so the native call can write a value into
        /// the caller's variable. That variable must be assigned before the call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_getlastrowoid", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableGetLastRowOid(System.IntPtr p0, ref int p1);

        /// <summary>
        /// Unlike the other row operations, this one also takes a byte array, marshalled as a
        /// pointer to its first byte.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_getrow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableGetRow(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_updaterow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableUpdateRow(System.IntPtr p0);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_deleterow", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableDeleteRow(System.IntPtr p0);

        /// <summary>
        /// Starting and ending a transaction each take only a pointer and return an int. Nothing in
        /// these declarations makes a caller pair the two calls.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_starttransaction", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableStartTransaction(System.IntPtr p0);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_endtransaction", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableEndTransaction(System.IntPtr p0);

        /// <summary>
        /// Takes a single pointer and returns an int, like the other table operations.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_table_close", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbTableClose(System.IntPtr p0);

        /// <summary>
        /// The row setters return an IntPtr rather than an int. Their results therefore cannot go
        /// to fFgdb_error, which takes an int.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setinteger", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetInteger(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, int p2);

        /// <summary>
        /// The value is a 32-bit float. A double source needs an explicit cast in C#, which can
        /// lose precision before the call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setfloat", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetFloat(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, float p2);

        /// <summary>
        /// Passes a 64-bit double by value, after the byte array.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setdouble", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetDouble(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, double p2);

        /// <summary>
        /// Both the second and third arguments are byte arrays, so the value text must be encoded
        /// into bytes before the call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setstring", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetString(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// The value is a byte array, not a .NET DateTime, so the caller must format the date-time
        /// into bytes first.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setdatetime", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetDateTime(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// Takes only the pointer and one byte array, with no value argument.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setnull", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetNull(System.IntPtr p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p1);

        /// <summary>
        /// Takes a raw IntPtr and an int instead of a byte array. The caller supplies unmanaged
        /// memory, which the marshaller does not pin or copy, and must keep it valid for the whole
        /// call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_setgeometry", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowSetGeometry(System.IntPtr p0, System.IntPtr p1, int p2);

        /// <summary>
        /// Every cursor and row-reading call from here on takes a pointer followed by an int. Open
        /// and close return nothing.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_open", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbCursorOpen(System.IntPtr p0, int p1);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_close", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbCursorClose(System.IntPtr p0, int p1);

        /// <summary>
        /// The four doubles go by value, unlike the by-ref doubles of FgdbLayerExtent. They are
        /// followed by a byte array marshalled as a pointer to its first byte.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_first", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbCursorFirst(System.IntPtr p0, int p1, double p2, double p3, double p4, double p5, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p6);

        /// <summary>
        /// Returns void, so moving the cursor reports nothing. The end of the rows is tested
        /// separately with FgdbCursorEof.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_next", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern void FgdbCursorNext(System.IntPtr p0, int p1);

        /// <summary>
        /// The end test is returned as an int, not a bool, so the caller compares it numerically.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_eof", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbCursorEof(System.IntPtr p0, int p1);

        /// <summary>
        /// Returns a pointer and also writes an int into the caller's variable through the ref
        /// parameter. That variable must be assigned before the call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_cursor_shape", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbCursorShape(System.IntPtr p0, int p1, ref int p2);

        /// <summary>
        /// Returns an int directly and takes no byte array, unlike the typed getters that follow.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getoid", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbRowGetOid(System.IntPtr p0, int p1);

        /// <summary>
        /// Each typed getter returns its value directly and takes a byte array third, marshalled
        /// the same way as in the setters.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getinteger", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbRowGetInteger(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// The float result is 32-bit. Widening it to double in C# is implicit and exact.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getfloat", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern float FgdbRowGetFloat(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getdouble", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern double FgdbRowGetDouble(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// Returns a pointer, not a managed string, and takes an extra int after the byte array.
        /// The result still needs converting, as QNp does for FgdbErrMsg.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getstring", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowGetString(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2, int p3);

        /// <summary>
        /// Like FgdbRowGetString, the result is an IntPtr that the marshaller leaves unconverted.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getdatetime", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern System.IntPtr FgdbRowGetDateTime(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        /// <summary>
        /// Returns a plain int for the null test, using the same pointer, int and byte-array
        /// argument shape as the other getters.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurity, System.Runtime.InteropServices.DllImport("ttkFileGDB.dll", EntryPoint = "FGDB_row_getnull", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl), System.Runtime.InteropServices.PreserveSig]
        internal static extern int FgdbRowGetNull(System.IntPtr p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 1)] byte[] p2);

        #endregion externs

        /// <summary>
        /// Loads the DLL once per process. If the library is already loaded it returns the current
        /// flag; otherwise it loads the library and returns true, or throws. For example, the first
        /// call loads the DLL and returns true, and a second call returns true at once without
        /// reloading.
        /// </summary>
        public static bool LoadDll(string dllName)
        {
            bool result = libraryLoaded;
            // Returns early if either piece of static state shows an earlier load. The returned
            // value is libraryLoaded as it stood on entry.
            if (libraryLoaded || libraryHandle != IntPtr.Zero)
                return result;

            libraryHandle = LorlaRel.RENNORIX.__Global.LoadLibraryWithinHinstance(dllName);
            bool ok = libraryHandle != IntPtr.Zero;
            // Cleared before the success check, so the flag stays false if the exception below is
            // thrown.
            libraryLoaded = false;

            // On failure the message joins the file-mapping resource text, the DLL name, CRLF and
            // the system error text. libraryHandle is still zero at that point, so a later call
            // tries the load again.
            if (!ok)
                throw new EGIS_Exception(
                    LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING),
                    dllName + "\r\n" + LorlaRel.RENNORIX.__Global.SystemErrorMessage(), 0);

            // Reached only after a nonzero handle, so both fields now record the load.
            libraryLoaded = true;
            result = libraryLoaded;
            return result;
        }

        /// <summary>
        /// Looks up an export in the module loaded by LoadDll and writes its address into proc.
        /// LoadDll must have succeeded first, because this reads libraryHandle and does no checking
        /// of its own.
        /// </summary>
        internal static void LoadProc(ref IntPtr proc, string procName)
        {
            proc = LorlaRel.RTL.__Global.GetProcAddress(libraryHandle, procName);
        }

    }

} // namespace Internal
