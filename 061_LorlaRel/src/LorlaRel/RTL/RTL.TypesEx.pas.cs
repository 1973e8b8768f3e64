/*
 * Declares managed mirrors of Win32 structures (bitmap header, window message, brush, pen, palette
 * entry, gesture and touch input) and of the COM structured-storage interfaces, for passing data
 * across interop. The structs hold no logic, so their field order and field widths must match the
 * native layout exactly. Reordering or retyping a field silently shifts every later field.
 * IStorage.EnumElements hands out an IEnumSTATSTG whose Next fills STATSTG records, and STGM
 * values select the access mode for OpenStream and OpenStorage. Every storage method except Clone
 * returns its HRESULT as an int, which callers must check themselves.
 */
namespace LorlaRel.RTL {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using ComTypes = System.Runtime.InteropServices.ComTypes;


    /// <summary>
    /// Representation of a bitmap image structure.
    /// </summary>
    public struct TBitmapInfoHeader  {
#pragma warning disable 1591
      public uint    biSize;
      public int     biWidth;
      /// <summary>
      /// A positive height means a bottom-up image (the first row in memory is the bottom row), and
      /// a negative height means top-down.
      /// </summary>
      public int     biHeight;
      public ushort  biPlanes;
      public ushort  biBitCount;
      public uint    biCompression;
      public uint    biSizeImage;
      public int     biXPelsPerMeter;
      public int     biYPelsPerMeter;
      public uint    biClrUsed;
      public uint    biClrImportant;
#pragma warning restore 1591
    } // TBitmapInfoHeader


    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    /// <summary>
    /// Representation of a Message structure.
    /// </summary>
    public struct TMsg {
#pragma warning disable 1591
      public IntPtr hwnd;
      public uint message;
      public IntPtr wParam;
      public IntPtr lParam;
      public uint time;
      /// <summary>
      /// System.Drawing.Point is two 32-bit ints, which matches the native POINT that ends the
      /// message record.
      /// </summary>
      public Point pt;
#pragma warning restore 1591
    } // TMsg


    [StructLayout(LayoutKind.Sequential)]
    /// <summary>
    /// Representation of a Message structure.
    /// </summary>
    public struct TLogBrush
    {
#pragma warning disable 1591
        public uint lbStyle;
        public uint lbColor;
        public IntPtr lbHatch;
#pragma warning restore 1591
    } // TLogBrush

    [StructLayout(LayoutKind.Sequential)]
    /// <summary>
    /// Representation of a Pen structure.
    /// </summary>
    public struct TLogPen
    {
#pragma warning disable 1591
        public uint lopnStyle;
        /// <summary>
        /// Only X carries the pen width; Y is present to keep the native size.
        /// </summary>
        public Point lopnWidth;
        public uint lopnColor;
#pragma warning restore 1591
    } // TLogPen

    [StructLayout(LayoutKind.Sequential)]
    /// <summary>
    /// Representation of a RGBBuad structure.
    /// </summary>
    public struct TRGBQuad
    {
#pragma warning disable 1591
      /// <summary>
      /// Blue comes first, so the four bytes match the in-memory order of a 32-bit BGRA pixel.
      /// </summary>
      public byte rgbBlue; 
      public byte rgbGreen; 
      public byte rgbRed; 
      public byte rgbReserved; 
#pragma warning restore 1591
    } // TRGBQuad

    /// <summary>
    /// Duplicates option for sets.
    /// </summary>
    public enum TDuplicates {
      /// <summary>
      /// Ignore.
      /// </summary>
      dupIgnore,

      /// <summary>
      /// Accept.
      /// </summary>
      dupAccept,

      /// <summary>
      /// Error.
      /// </summary>
      dupError 
    } // TDuplicates

    /// <summary>
    /// Representation of a gesture configuration structure.
    /// </summary>
    public struct GESTURECONFIG {
#pragma warning disable 1591
      public int dwID;
      public int dwWant;
      public int dwBlock;
#pragma warning restore 1591
    } // GESTURECONFIG

    /// <summary>
    /// Representation of a gesture information structure.
    /// </summary>
    public struct GESTUREINFO {
#pragma warning disable 1591
      /// <summary>
      /// Must hold the structure's byte size before the record is handed to the native gesture
      /// query.
      /// </summary>
      public int cbSize;
      public int dwFlags;
      public int dwID;
      public IntPtr hwndTarget;
      [MarshalAs(UnmanagedType.Struct)]
      public TSmallPoint ptsLocation;
      public int dwInstanceID;
      public int dwSequenceID;
      /// <summary>
      /// A 64-bit field, so it stays long on both 32- and 64-bit processes, unlike the
      /// pointer-sized fields above it.
      /// </summary>
      public long ullArguments;
      public int cbExtraArgs;
#pragma warning restore 1591
    } // GESTUREINFO

    /// <summary>
    /// Representation of a touch input structure.
    /// </summary>
    public struct TOUCHINPUT {
#pragma warning disable 1591
      /// <summary>
      /// Touch coordinates arrive in hundredths of a physical screen pixel, so divide by 100 to get
      /// pixels; for example, 12345 is about pixel 123.
      /// </summary>
      public int x;
      public int y;
      public IntPtr hSource;
      public int dwID;
      public int dwFlags;
      public int dwMask;
      public int dwTime;
      /// <summary>
      /// UIntPtr keeps this field pointer-sized, which changes the struct size between 32- and
      /// 64-bit processes.
      /// </summary>
      public UIntPtr dwExtraInfo;
      public int cxContact;
      public int cyContact;
#pragma warning restore 1591
    } // TOUCHINPUT

    /// <summary>
    /// Storage access modes.
    /// </summary>
    public enum STGM {
#pragma warning disable 1591
      /// <summary>
      /// DIRECT, READ and FAILIFTHERE all equal 0, so they are the implied defaults and cannot be
      /// detected with a bitwise test. Modes are combined with OR, for example READWRITE |
      /// SHARE_EXCLUSIVE gives 18.
      /// </summary>
      STGM_DIRECT           = 0,
      STGM_TRANSACTED       = 65536,
      STGM_SIMPLE           = 134217728,
      STGM_READ             = 0,
      STGM_WRITE            = 1,
      STGM_READWRITE        = 2,
      STGM_SHARE_DENY_NONE  = 64,
      STGM_SHARE_DENY_READ  = 48,
      STGM_SHARE_DENY_WRITE = 32,
      STGM_SHARE_EXCLUSIVE  = 16,
      STGM_PRIORITY         = 262144,
      STGM_DELETEONRELEASE  = 67108864,
      STGM_NOSCRATCH        = 1048576,
      STGM_CREATE           = 4096,
      STGM_CONVERT          = 131072,
      STGM_FAILIFTHERE      = 0
#pragma warning restore 1591
    } // STGM

    /// <summary>
    /// Enumerator of structured storage elements.
    /// </summary>
    [ComImport]
    [Guid("0000000d-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG {
#pragma warning disable 1591
      /// <summary>
      /// SizeParamIndex 0 makes the marshaller size rgelt from celt. pceltFetched reports how many
      /// entries were actually filled, and a result of 1 (S_FALSE) means fewer than celt remained.
      /// </summary>
      [PreserveSig]
      int Next(
        [In] uint celt,
        [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] ComTypes.STATSTG[] rgelt,
        out uint pceltFetched
      );
      [PreserveSig]
      int Skip(
        [In] uint celt
      );
      [PreserveSig]
      int Reset();
      /// <summary>
      /// Without PreserveSig, a failing HRESULT here surfaces as an exception rather than a return
      /// value.
      /// </summary>
      void Clone(
        [MarshalAs(UnmanagedType.Interface)] out IEnumSTATSTG ppEnum
      );
#pragma warning restore 1591
    } // IEnumSTATSTG

    /// <summary>
    /// Structured storage object.
    /// </summary>
    [ComImport]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage {
#pragma warning disable 1591
      /// <summary>
      /// grfMode is a plain int here but STGM in OpenStream, so STGM values need a cast when
      /// creating a stream.
      /// </summary>
      [PreserveSig]
      int CreateStream(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        int grfMode,
        int reserved1,
        int reserved2,
        out ComTypes.IStream stm
      );
      [PreserveSig]
      int OpenStream(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        IntPtr reserved1,
        STGM grfMode,
        int reserved2,
        out ComTypes.IStream stm
      );
      [PreserveSig]
      int CreateStorage(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        int grfMode,
        int dwStgFmt,
        int reserved2,
        out IStorage stg
      );
      [PreserveSig]
      int OpenStorage(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        [MarshalAs(UnmanagedType.Interface)] IStorage stgPriority,
        STGM grfMode,
        IntPtr snbExclude,
        int reserved,
        out IStorage stg
      );
      /// <summary>
      /// ciidExclude gives how many interface IDs to skip; LPStruct passes rgiidExclude as a
      /// pointer to a single GUID.
      /// </summary>
      [PreserveSig]
      int CopyTo(
        int ciidExclude,
        [MarshalAs(UnmanagedType.LPStruct)] Guid rgiidExclude,
        IntPtr snbExclude,
        [MarshalAs(UnmanagedType.Interface)] IStorage stgDest
      );
      [PreserveSig]
      int MoveElementTo(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        [MarshalAs(UnmanagedType.Interface)] IStorage stgDest,
        [MarshalAs(UnmanagedType.BStr)] string pwcsNewName,
        int grfFlags
      );
      /// <summary>
      /// In transacted mode, changes reach the parent storage only after Commit; Revert discards
      /// everything done since the last Commit.
      /// </summary>
      [PreserveSig]
      int Commit(
        int grfCommitFlags
      );
      [PreserveSig]
      int Revert();
      /// <summary>
      /// The three reserved arguments are passed through as given; the enumerator comes back
      /// through enm.
      /// </summary>
      [PreserveSig]
      int EnumElements(
        int reserved1,
        IntPtr reserved2,
        int reserved3,
        [MarshalAs(UnmanagedType.Interface)] out IEnumSTATSTG enm
      );
      [PreserveSig]
      int DestroyElement(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName
      );
      [PreserveSig]
      int RenameElement(
        [MarshalAs(UnmanagedType.BStr)] string pwcsOldName,
        [MarshalAs(UnmanagedType.BStr)] string pwcsNewName
      );
      [PreserveSig]
      int SetElementTimes(
        [MarshalAs(UnmanagedType.BStr)] string pwcsName,
        ref ComTypes.FILETIME ctime,
        ref ComTypes.FILETIME atime,
        ref ComTypes.FILETIME mtime
      );
      [PreserveSig]
      int SetClass(
        [MarshalAs(UnmanagedType.LPStruct)] Guid clsid
      );
      [PreserveSig]
      int SetStateBits(
        int grfStateBits,
        int grfMask
      );
      [PreserveSig]
      int Stat(
        out ComTypes.STATSTG statstg,
        int grfStatFlag
      );
#pragma warning restore 1591
    } // IStorage
} // namespace LorlaRel.RTL
