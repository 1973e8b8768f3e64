namespace LorlaRel.RTL
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Structured-storage entry points of ole32 used by the DGN storage helper (Internal.DgnStorageReader).
    /// </summary>
    public static partial class __Global
    {
        /// <summary>
        /// S_OK (0) when the file is a compound document.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern int StgIsStorageFile(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName
        );

        /// <summary>
        /// Opens the root storage of a compound document.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern int StgOpenStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
            IStorage pstgPriority,
            STGM grfMode,
            IntPtr snbExclude,
            uint reserved,
            out IStorage ppstgOpen
        );
    }
}
