/*
 * Reads a platform's profile, version, name, vendor and extension strings with clGetPlatformInfo,
 * and builds a UaO for each device id from clGetDeviceIDs, all inside the constructor. Each string
 * is queried twice: first with a zero size to learn its byte length, then into an unmanaged buffer
 * of that length, which is copied to a managed string and freed. The space-separated extension
 * string is split in two passes, the first counting the entries and the second copying them.
 * doDestroy frees each device and empties both arrays, and the index getters read the arrays
 * directly.
 */
using System ;
using System .Collections .Generic ;
using System .Text ;
using LorlaRel .RENNORIX .OpenCL ;
using System .Runtime .InteropServices ;
using OpenCLApi = LorlaRel .RENNORIX .OpenCL .__Global ;


namespace Internal {    using LorlaRel.RTL;
     internal class T_OpenCLPlatform : LorlaRel .RTL .DRAROVEL_ObjectDisposable     {
        /// <summary>
        /// OpenCL parameter names passed to clGetPlatformInfo for the five string queries below.
        /// </summary>
        private const uint  CL_PLATFORM_PROFILE    = 0x0900 ;
        private const uint  CL_PLATFORM_VERSION    = 0x0901 ;
        private const uint  CL_PLATFORM_NAME       = 0x0902 ;
        private const uint  CL_PLATFORM_VENDOR     = 0x0903 ;
        private const uint  CL_PLATFORM_EXTENSIONS = 0x0904 ;
        /// <summary>
        /// Device-type mask passed to clGetDeviceIDs so that devices of every type are listed.
        /// </summary>
        private const ulong CL_DEVICE_TYPE_ALL     = 0xFFFFFFFF ;

        internal IntPtr PlatformId ;
        internal LorlaRel .RENNORIX .OpenCL .DRAROVEL_OpenCLPlatformInfo Info ;
        private string FProfile ;
        private string FVersion ;
        private string FName ;
        private string FVendor ;
        /// <summary>
        /// Filled by the count-only clGetDeviceIDs call; doDestroy also relies on it to know how
        /// many devices to free.
        /// </summary>
        private uint FDevCount ;
        private UaO [ ] FDevices ;
        private int FExtCount ;
        private string [ ] FExtensions ;
         /// <summary>
         /// The index goes straight into the array, so it must lie in 0 to DevCount-1.
         /// </summary>
         internal UaO getDevice( int  a )
         {
            UaO b ;
            
             b = FDevices [ a ] ;
             return b ;
         }
         /// <summary>
         /// The index must lie in 0 to ExtensionsCount-1.
         /// </summary>
         internal string getExtension( int  a )
         {
            string b ;
            
             b = FExtensions [ a ] ;
             return b ;
         }
         public T_OpenCLPlatform( IntPtr a )     {
             avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi ();
             cc6.VTki();
             UaN [ ] b = null ;

            PlatformId = a ;
            IntPtr c, d ;
            UInt32 e ;
            int f, h ;
            string g ;

               // The size-only call returns the needed byte count in c, which includes the
               // terminating zero.
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_PROFILE , ( IntPtr )0 , ( IntPtr )0 , out  c ) ;
               f = ( int )c ;
               // c is reused as the buffer pointer, and f bytes are both allocated and passed as
               // the size.
               c = Marshal .AllocHGlobal ( f ) ;
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_PROFILE , ( IntPtr )f ,
                 c , out  d ) ;
               // The ANSI copy stops at the terminating zero, and the buffer is freed straight
               // after.
               FProfile = Marshal .PtrToStringAnsi ( c ) ;
               Marshal .FreeHGlobal ( c ) ;

               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_VERSION , ( IntPtr )0 , ( IntPtr )0 , out  c ) ;
               f = ( int )c ;
               c = Marshal .AllocHGlobal ( f ) ;
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_VERSION , ( IntPtr )f ,
                 c , out  d ) ;
               FVersion = Marshal .PtrToStringAnsi ( c ) ;
               Marshal .FreeHGlobal ( c ) ;

               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_NAME , ( IntPtr )0 , ( IntPtr )0 , out  c ) ;
               f = ( int )c ;
               c = Marshal .AllocHGlobal ( f ) ;
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_NAME , ( IntPtr )f ,
                 c , out  d ) ;
               FName = Marshal .PtrToStringAnsi ( c ) ;
               Marshal .FreeHGlobal ( c ) ;

               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_VENDOR , ( IntPtr )0 , ( IntPtr )0 , out  c ) ;
               f = ( int )c ;
               c = Marshal .AllocHGlobal ( f ) ;
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_VENDOR , ( IntPtr )f ,
                 c , out  d ) ;
               FVendor = Marshal .PtrToStringAnsi ( c ) ;
               Marshal .FreeHGlobal ( c ) ;

               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_EXTENSIONS , ( IntPtr )0 , ( IntPtr )0 , out  c ) ;
               f = ( int )c ;
               c = Marshal .AllocHGlobal ( f ) ;
               OpenCLApi.oclError = OpenCLApi .clGetPlatformInfo (
                 PlatformId , CL_PLATFORM_EXTENSIONS , ( IntPtr )f ,
                 c , out  d ) ;
               g = Marshal .PtrToStringAnsi ( c ) ;
               Marshal .FreeHGlobal ( c ) ;

               FExtCount = 0 ;
               int i;
               i = LorlaRel.RTL.__Global.StringLast(
                   g
                   ) ;
               h = 0 ;
               if ( h  <= i  )   {
                   i = ( i + 1 ) ;
                   do {
                   // A separator is a space whose preceding character is not a space, so "cl_a
                   // cl_b cl_c" counts 2. The first character is skipped because it has no
                   // predecessor.
                   if ( h > 0 ) {
                       if (
                         ( new string( new char[] { g[ h ] } )  == " " ) && !( new string( new char[] { g[ ( h - 1 ) ] } )  == " " ) ) {
                           FExtCount = ( FExtCount + 1 ) ;
                       }
                   }
               	++h ;
                   } while( h != i )  ;
               }
               // Adds one for the text after the last separator, so the example above gives 3
               // entries and an empty string still gives 1.
               FExtCount = ( FExtCount + 1 ) ;

               int j, k ;
               j = 0 ;
               k = 0 ;
               // Array.Resize on a null array creates one of the requested size.
               Array .Resize ( ref FExtensions , FExtCount ) ;

               int l;
               l = LorlaRel.RTL.__Global.StringLast(
                   g
                   ) ;
               h = 0 ;
               if ( h  <= l  )   {
                   l = ( l + 1 ) ;
                   do {
                   if ( h > 0 ) {
                       if (
                         ( new string( new char[] { g[ h ] } )  == " " ) && !( new string( new char[] { g[ ( h - 1 ) ] } )  == " " ) ) {
                           // Copies from j up to the separator: for "cl_a cl_b" the space at 4
                           // gives Copy(g, 0, 4) = "cl_a", and j then moves to 5.
                           FExtensions [ k ] = LorlaRel.RTL.__Global.Copy(
                             g,
                             j, ( h - j ) ) ;
                           j = ( h + 1 ) ;
                           k = ( k + 1 ) ;
                       }
                   }
               	++h ;
                   } while( h != l )  ;
               }
               // The last entry runs from j to the end; with a trailing space, as in "cl_a ", it
               // is an empty string.
               FExtensions [ k ] = LorlaRel.RTL.__Global.Copy(
                 g, j, ( ( ( g!=null)?( g.Length ):(0) ) - j + 0 ) ) ;

               // Count-only call, with zero entries and no array, that sets FDevCount.
               OpenCLApi.oclError = OpenCLApi .clGetDeviceIDs (
                 PlatformId , CL_DEVICE_TYPE_ALL ,0,null,
                 out  FDevCount ) ;

               // With no devices, FDevices is never allocated and both arrays stay null.
               if ( FDevCount > 0 ) {
                   l = ( int )FDevCount ;
                   // b receives one entry per device, and each entry's CsB value is handed to a
                   // new UaO.
                   Array .Resize ( ref b , l ) ;
                   l = ( int )FDevCount ;
                   Array .Resize ( ref FDevices , l ) ;

                   OpenCLApi.oclError = OpenCLApi .clGetDeviceIDs (
                     PlatformId , CL_DEVICE_TYPE_ALL , FDevCount , b,
                     out e ) ;

                   l = ( int )( FDevCount - 1 ) ;
                   h = 0 ;
                   if ( h  <= l  )   {
                   l = ( l + 1 ) ;
                   do {
                   	FDevices [ h ] = new UaO(  b[ h ].CsB );
                     ++h ;
                   } while( h != l )  ;
                   }

                   // Resizing to 0 drops the temporary id array once the UaO objects exist.
                   Array .Resize ( ref b , 0 ) ;
               }
         }

        protected internal override void doDestroy() {
            Array .Resize ( ref FExtensions , 0 ) ;
            // Devices are freed only when some were created; a count of 0 skips the loop, because
            // FDevices was never allocated.
            if ( FDevCount > 0 ) {
                int l;
                l = ( int )( FDevCount - 1 ) ;
                int a;
                a = 0 ;
                if ( a  <= l  )   {
                     l = ( l + 1 ) ;
                     do {
                     	object __temp_obj = FDevices [ a ];
                     	LorlaRel.RTL.__Global.FreeObject( ref __temp_obj ) ;
                     FDevices [ a ] = (UaO )__temp_obj;
                     ++a ;
                     } while( a != l )  ;
                }
            }
            Array .Resize ( ref FDevices , 0 ) ;
            base .doDestroy() ;
        } // doDestroy

        /// <summary>
        /// Platform profile.
        /// </summary>
        public string Profile { get{ return  FProfile ; } }

        /// <summary>
        /// Version.
        /// </summary>
        public string Version { get{ return  FVersion ; } }

        /// <summary>
        /// Platform name.
        /// </summary>
        public string Name { get{ return  FName ; } }

        /// <summary>
        /// Vendor.
        /// </summary>
        public string Vendor { get{ return  FVendor ; } }

        /// <summary>
        /// Devices count.
        /// </summary>
        public uint DevCount { get{ return  FDevCount ; } }

        /// <summary>
        /// Device at given position.
        /// </summary>
        public UaO Device( int _idx ) { return getDevice( _idx ) ; }

        /// <summary>
        /// Extensions count.
        /// </summary>
        public int ExtensionsCount { get{ return  FExtCount ; } }

        /// <summary>
        /// Extension at given position.
        /// </summary>
        public string Extension( int _idx ) { return getExtension( _idx ) ; }
     }
}
