/*
 * Binds the native assimp library. Extern declarations call its import, release, error-string and
 * extension-list entry points, and a static loader maps the library once and caches its handle so
 * further entry points can be resolved by name. LoadAssimpAction must succeed before
 * GisAiProcAddress is used, because the lookup reads the stored handle. GIS_AiString mirrors the
 * library's fixed-size string record for marshalling.
 */
namespace Internal
{
    #region Using directives

    using System ;
    using System.Diagnostics.CodeAnalysis ;
    using System.Runtime.InteropServices ;

    #endregion

    #pragma warning disable 1591

    /// <summary>
    /// Internal Assimp Wrapper.
    /// </summary>
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
    internal static class GIS_AssimpDLL
    {
        /// <summary>
        /// Stays zero until LoadAssimpAction maps the library, and every lookup in GisAiProcAddress
        /// uses it.
        /// </summary>
        private static IntPtr   ASSIMPdllHandle = IntPtr.Zero;
        private static bool     bassimpLoaded   = false;

        #region Dll Wrapper

            #region Util Methods

            /// <summary>
            /// Releases the specified object.
            /// </summary>
            /// <param name="p0">
            /// The p0.
            /// </param>
            [DllImport( @"assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "aiReleaseImport" )]
            [System.Security.SuppressUnmanagedCodeSecurity]
            public static extern void ReleaseImport(
                IntPtr p0
            ) ;

            /// <summary>
            /// Gets the error string.
            /// </summary>
            /// <returns>
            /// The error string.
            /// </returns>
            [DllImport( @"assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "aiGetErrorString" )]
            [System.Security.SuppressUnmanagedCodeSecurity]
            public static extern IntPtr GetErrorString() ;

            /// <summary>
            /// Gets the extension list.
            /// </summary>
            /// <param name="p0">
            /// The p0.
            /// </param>
            [DllImport( @"assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "aiGetExtensionList" )]
            [System.Security.SuppressUnmanagedCodeSecurity]
            public static extern void GetExtensionList(
                ref GIS_AiString p0
            ) ;
            #endregion

            #region Import Methods

            /// <summary>
            /// Refer: http://assimp.sourceforge.net/lib_html/index.html
            /// </summary>
            /// <param name="p0">
            /// The filename.
            /// </param>
            /// <param name="p1">
            /// The flags.
            /// </param>
            /// <returns>
            /// The import file.
            /// </returns>
            [DllImport( @"assimp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint="aiImportFile")]
            [System.Security.SuppressUnmanagedCodeSecurity]
            public static extern IntPtr aiImportFile(
                [In][MarshalAs( UnmanagedType.LPStr )] string p0,
                int p1
            ) ;
            #endregion

        #endregion // Dll Wrapper

        static GIS_AssimpDLL() {
            bassimpLoaded = false;
        }

        /// <summary>
        /// Returns the cached flag at once when the flag is set or a handle already exists, so a
        /// later call with another path loads nothing. The handle becomes non-zero only together
        /// with the flag being set to true. A failed load throws EGIS_Exception with the path and
        /// the system error text, so callers get either true or an exception.
        /// </summary>
        public static bool LoadAssimpAction(
               string _path
        )
        {
            bool res ;

            if( bassimpLoaded || ( ASSIMPdllHandle != IntPtr.Zero ) )
              return bassimpLoaded ;

            ASSIMPdllHandle = LorlaRel.RENNORIX.__Global.LoadLibraryWithinHinstance( _path );
            res = ASSIMPdllHandle!=IntPtr.Zero ;

            bassimpLoaded = false ;
            if( !res )
              throw new LorlaRel.RENNORIX.EGIS_Exception(
                LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING ),
                _path + "\r\n" + LorlaRel.RENNORIX.__Global.SystemErrorMessage(), 0
              ) ;
            else {
              bassimpLoaded = true ;
              return bassimpLoaded ;
            }
        }

        /// <summary>
        /// Writes the address of the named export into procAddress, using the handle stored by
        /// LoadAssimpAction; before a successful load that handle is IntPtr.Zero.
        /// </summary>
        internal static void GisAiProcAddress(
               ref IntPtr procAddress, string name
            )
        {
            procAddress = LorlaRel.RTL.__Global.GetProcAddress( ASSIMPdllHandle, name ) ;
        }
    }

    #pragma warning restore 1591
}

namespace Internal
{
    #region Using directives

    using System;
    using System.Runtime.InteropServices;

    #endregion

    #pragma warning disable 1591

    ///<summary>
    /// Assimp string.
    ///</summary>
    [CLSCompliant(false)]
    internal struct  GIS_AiString
    {
        /// <summary>
        /// Number of meaningful bytes at the start of data; GetString decodes only this many.
        /// </summary>
        internal uint   length                      ;
        /// <summary>
        /// Marshalled inline as MAXLEN - 1 bytes (1023) right after length, so field order here
        /// fixes the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,
        SizeConst = GIS_AssimpConsts.MAXLEN - 1)]
        internal byte[] data                        ;

        public GIS_AiString(
        )
        {
            // Allocates MAXLEN (1024) bytes, so data is not null when the struct is built through
            // this constructor.
            data = new byte[GIS_AssimpConsts.MAXLEN] ;
        }

    }

    #pragma warning restore 1591
}
