/*
 * Enumerates OpenCL platforms and their devices and picks a preferred device. T_clPlatforms asks
 * the runtime for platform handles and builds one T_clPlatform per handle. Each T_clPlatform
 * constructor reads its profile, version, name, vendor and extension strings and wraps every
 * device handle in a T_clDevice. Containers own their arrays and free them in doDestroy, with
 * platforms freeing their devices. GetBestAvailableDevice searches the whole tree by calling
 * checkDevices, which fills a shared T_SearchState list with matching available devices, and then
 * selectBest, which picks one entry from that list; the two must run in that order on the same
 * state.
 */
using System ;
using System.Runtime.InteropServices ;

namespace LorlaRel.OpenCL
{
    /// <summary>
    ///   OpenCL platform object.
    /// </summary>
    internal class T_clPlatform : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Raw platform handle from the runtime, passed unchanged to every info and device query
        /// below.
        /// </summary>
        internal IntPtr                 pPlatform ;
        internal DRAROVEL_OpenCLPlatformInfo oPlatformInfo ;
        internal String                 FProfile ;
        internal String                 FVersion ;
        internal String                 FName ;
        internal String                 FVendor ;
        /// <summary>
        /// Count reported by the runtime and the length of FDevices once filled; doDestroy and the
        /// T_clPlatforms loops use it as their bound.
        /// </summary>
        internal uint                   FDeviceCount ;
        internal T_clDevice[]           FDevices ;
        internal int                    FExtensionCount ;
        /// <summary>
        /// Holds FExtensionCount entries, cut from the single space-separated extension string in
        /// the constructor.
        /// </summary>
        internal String[]               FExtensions ;

        /// <summary>
        /// No range check beyond the array's own: an index outside 0..FDeviceCount-1 throws, and so
        /// does any index when FDevices was never allocated.
        /// </summary>
        internal T_clDevice fget_Devices( int _idx )
        {
            T_clDevice Result = FDevices[_idx] ;
            return Result ;
        }

        internal String fget_Extensions( int _idx )
        {
            String Result = FExtensions[_idx] ;
            return Result ;
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public  T_clPlatform( IntPtr _id ) : base()
        {
            TCL_device_id[] dd ;
            IntPtr size ;
            IntPtr p ;
            UInt64 tsize ;
            uint cnt ;
            int i ;
            int j ;
            int first ;
            int last ;
            String exts ;

            dd = null ;
            pPlatform = _id ;

			// Two-call pattern: the first call passes zero size and no buffer to learn the byte
			// length including the terminating NUL, then that much unmanaged memory is allocated
			// and filled by the second call. PtrToStringAnsi reads up to the NUL and the buffer is
			// freed at once; the next four blocks repeat this for the other strings.
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0900u, IntPtr.Zero, IntPtr.Zero, out size) ;
            // The size comes back as a native-sized IntPtr; it is widened through long to UInt64
            // and converted back for the allocation and the second call.
            tsize = (UInt64)(long)size ;
			p = Marshal.AllocHGlobal((IntPtr)(long)tsize) ;
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0900u, (IntPtr)(long)tsize, p, out size) ;
            FProfile = Marshal.PtrToStringAnsi(p) ;
            Marshal.FreeHGlobal(p) ;

			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0901u, IntPtr.Zero, IntPtr.Zero, out size) ;
            tsize = (UInt64)(long)size ;
			p = Marshal.AllocHGlobal((IntPtr)(long)tsize) ;
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0901u, (IntPtr)(long)tsize, p, out size) ;
            FVersion = Marshal.PtrToStringAnsi(p) ;
            Marshal.FreeHGlobal(p) ;

			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0902u, IntPtr.Zero, IntPtr.Zero, out size) ;
            tsize = (UInt64)(long)size ;
			p = Marshal.AllocHGlobal((IntPtr)(long)tsize) ;
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0902u, (IntPtr)(long)tsize, p, out size) ;
            FName = Marshal.PtrToStringAnsi(p) ;
            Marshal.FreeHGlobal(p) ;

			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0903u, IntPtr.Zero, IntPtr.Zero, out size) ;
            tsize = (UInt64)(long)size ;
			p = Marshal.AllocHGlobal((IntPtr)(long)tsize) ;
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0903u, (IntPtr)(long)tsize, p, out size) ;
            FVendor = Marshal.PtrToStringAnsi(p) ;
            Marshal.FreeHGlobal(p) ;

			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0904u, IntPtr.Zero, IntPtr.Zero, out size) ;
            tsize = (UInt64)(long)size ;
			p = Marshal.AllocHGlobal((IntPtr)(long)tsize) ;
			__Global.oclError =
				__Global.clGetPlatformInfo(pPlatform, 0x0904u, (IntPtr)(long)tsize, p, out size) ;
            exts = Marshal.PtrToStringAnsi(p) ;
            Marshal.FreeHGlobal(p) ;

            // First pass only counts separators: a space counts when the character before it is
            // not a space, so a run of spaces counts once, and index 0 is never tested. Adding one
            // for the final token, "a b" has one counted space and yields a count of 2.
            FExtensionCount = 0 ;
            first = 0 ;
            i = 0 ;
            for( j = 0; j <= LorlaRel.RTL.__Global.StringLast( exts ); j++ )
            {
                if( j > 0 )
                {
                    if( ( exts[j] == ' ' ) && ( exts[j - 1] != ' ' ) )
                    {
                        FExtensionCount++ ;
                    }
                }
            }
            FExtensionCount++ ;

            first = 0 ;
            i = 0 ;

            // Sized exactly from the first pass; the second pass applies the same test, so i
            // reaches at most FExtensionCount-1 before the final store.
            System.Array.Resize<String>( ref FExtensions, FExtensionCount ) ;
            for( j = 0; j <= LorlaRel.RTL.__Global.StringLast( exts ); j++ )
            {
                if( j > 0 )
                {
                    if( ( exts[j] == ' ' ) && ( exts[j - 1] != ' ' ) )
                    {
                        // The token runs from first up to the character before the space; first
                        // then moves past the space.
                        FExtensions[i] = LorlaRel.RTL.__Global.Copy( exts, first, j - first ) ;
                        first = j + 1 ;
                        i++ ;
                    }
                }
            }
            // Whatever follows the last counted space becomes the last entry; a null string is
            // treated as length 0.
            FExtensions[i] = LorlaRel.RTL.__Global.Copy( exts, first, ( exts != null ? exts.Length : 0 ) - first + 0 ) ;


            // Same count-then-fill pattern for devices: a null array with zero entries returns
            // only the count, and the same type mask is passed to both calls so the count matches
            // the filled array.
            __Global.oclError =
                __Global.clGetDeviceIDs( pPlatform,
                              0xFFFFFFFFul,
                              0,
                              null,
                              out FDeviceCount
                            ) ;

            // With no devices FDevices stays null and DeviceCount reports 0.
            if( FDeviceCount > 0 )
            {
                last = (Int32)( FDeviceCount - 1 ) ;
                System.Array.Resize<TCL_device_id>( ref dd, last + 1 ) ;
                last = (Int32)( FDeviceCount - 1 ) ;
                System.Array.Resize<T_clDevice>( ref FDevices, last + 1 ) ;
                __Global.oclError =
                    __Global.clGetDeviceIDs( pPlatform,
                            0xFFFFFFFFul,
                            FDeviceCount,
                            dd,
                            out cnt
                        ) ;
                last = (Int32)( FDeviceCount - 1 ) ;
                for (i = 0; i <= last; i++)
                {
                    // Each T_clDevice is built from the raw handle and is owned by this platform,
                    // which frees it in doDestroy.
                    FDevices[i] = new T_clDevice(dd[i].handle);
                }
                // The temporary handle array is emptied once every handle has been wrapped.
                System.Array.Resize<TCL_device_id>( ref dd, 0 ) ;
            }
        }

        /// <summary>
        ///   Destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
            int i ;
            int last ;

            // Frees each owned device, writes back whatever FreeObject leaves in the reference,
            // then shrinks both arrays before the base class runs its own cleanup.
            System.Array.Resize<String>( ref FExtensions, 0 ) ;
            if( FDeviceCount > 0 )
            {
                last = (Int32)( FDeviceCount - 1 );
                for (i = 0; i <= last; i++)
                {
                    var o = (object)FDevices[i] ;
                    LorlaRel.RTL.__Global.FreeObject( ref o ) ;
                    FDevices[i] = (T_clDevice) o ;
                }
            }
            System.Array.Resize<T_clDevice>( ref FDevices, 0 ) ;
            base.doDestroy();
        }
        /// <summary>
        ///  Platform profile.
        /// </summary>
        public  String Profile
        {
            get
            {
               return   FProfile ;
            }
        }

        /// <summary>
        ///  Platform version.
        /// </summary>
        public  String Version
        {
            get
            {
               return   FVersion ;
            }
        }

        /// <summary>
        ///  Platform name.
        /// </summary>
        public  String Name
        {
            get
            {
               return   FName ;
            }
        }

        /// <summary>
        ///  Platform vendor name.
        /// </summary>
        public  String Vendor
        {
            get
            {
               return   FVendor ;
            }
        }

        /// <summary>
        ///  Number of devices.
        /// </summary>
        public  uint DeviceCount
        {
            get
            {
               return   FDeviceCount ;
            }
        }

        /// <summary>
        ///   Get device by its id.
        /// </summary>
        /// <param name="_idx">
        ///   device number
        /// </param>
        [System.Runtime.CompilerServices.IndexerName("Devices")]
        public  T_clDevice this[ int _idx ]
        {
            get { return fget_Devices( _idx ) ; }
        }

        /// <summary>
        ///  Number of extensions supported.
        /// </summary>
        public  int ExtensionCount
        {
            get
            {
               return   FExtensionCount ;
            }
        }

        /// <summary>
        ///   Get extension by its id.
        /// </summary>
        /// <param name="_idx">
        ///   extension number
        /// </param>
        public  String get_Extensions( int _idx )
        {
            return fget_Extensions( _idx ) ;
        }

    }

    /// <summary>
    ///   OpenCL platforms set.
    /// </summary>
    internal class T_clPlatforms : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Out value of the first clGetPlatformIDs call; FPlatforms is allocated only when that
        /// call returns 0 and this count is non-zero.
        /// </summary>
        internal uint        FPlatformCount ;
        internal T_clPlatform [] FPlatforms ;

        internal T_clPlatform fget_Platforms( int _idx )
        {
            T_clPlatform Result = FPlatforms[_idx] ;
            return Result ;
        }

        /// <summary>
        /// Counts devices whose IsAvailable is true across all platforms. The bound FPlatformCount
        /// - 1 is computed in uint: with 0 it wraps to 0xFFFFFFFF, which in the default unchecked
        /// context casts to Int32 -1, so the loop body never runs; the inner loop over DeviceCount
        /// behaves the same way.
        /// </summary>
        internal int fget_AvailableDeviceCount()
        {
            T_clPlatform lpPlatform ;
            T_clDevice lpDevice ;

            int Result = 0 ;
            int i ;
            int j ;

            for (i = 0; i <= (Int32)( FPlatformCount - 1 ); i++)
            {
                lpPlatform = FPlatforms[i];
                for (j = 0; j <= (Int32)( lpPlatform.DeviceCount - 1 ); j++)
                {
                    lpDevice = lpPlatform[j];
                    if( lpDevice.IsAvailable )
                    {
                        Result++ ;
                    }
                }
            }

            return Result;
        }


        /// <summary>
        ///   Constructor.
        /// </summary>
        public  T_clPlatforms() : base()
        {
            TCL_platform_id[] pp ;

            int i;
            uint dummy;

            pp = null ;
            // Count-only call: zero entries and a null array.
            __Global.oclError =
                __Global.clGetPlatformIDs( 0,
                                 null,
                                 out FPlatformCount
                                       ) ;

            // Any non-zero status returns early, leaving FPlatforms null.
            if (__Global.oclError != 0/* OpenCL.CL_OK */)
            {
                // OpenCL is not installed
                return;
            }

            if (FPlatformCount == 0)
            {
                return;
            }

            System.Array.Resize<TCL_platform_id>( ref pp, (Int32)FPlatformCount ) ;
            System.Array.Resize<T_clPlatform>( ref FPlatforms, (Int32)FPlatformCount ) ;

            // Fills pp with the handles; dummy receives the count again and is not read.
            __Global.oclError =
                          __Global.clGetPlatformIDs( FPlatformCount,
                              pp,
                              out dummy
                                          ) ;

            for (i = 0; i <= (Int32)( FPlatformCount - 1 ); i++)
            {
                // Each platform constructor runs its own string and device queries, so building
                // this set enumerates every device as well.
                FPlatforms[i] = new T_clPlatform(pp[i].handle);
            }
        }

        /// <summary>
        ///   Destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
            int i ;

            // Freeing a platform also frees its devices through its own doDestroy.
            if( FPlatformCount > 0 )
            {
                for (i = 0; i <= (Int32)( FPlatformCount - 1 ); i++)
                {
                    var o = (object)FPlatforms[i] ;
                    LorlaRel.RTL.__Global.FreeObject( ref o ) ;
                    FPlatforms[i] = (T_clPlatform)o ;
                }
            }
            System.Array.Resize<T_clPlatform>( ref FPlatforms, 0 ) ;
            base.doDestroy();
        }

        /// <summary>
        ///   Returns best possible platform/device pair basing on some internal logic.
        /// </summary>
        public  T_clDevice GetBestAvailableDevice(  )
        {
            // The candidate list created here is freed in the finally block, which also runs on
            // each early return below.
            T_SearchState s_do = new T_SearchState() ;
            s_do.Owner = this ;
            T_clDevice Result = null ;
            s_do.devs = new LorlaRel.RTL.TList<T_clDevice>() ;
            try
            {
                // Priority order: Nvidia GPUs, then AMD GPUs, then accelerators of any vendor
                // (Unknown disables the vendor filter), then the final step; the first step that
                // finds a candidate decides. The first three rank candidates by MaxWorkGroupSize,
                // the last by MaxClockFrequency.
                if( checkDevices( ref s_do, T_clDeviceVendor.Nvidia, DRAROVEL_OpenCLDeviceType.GPU ) ) {
                    Result = selectBest( ref s_do, true ) ;
                    return Result;
                }

                if( checkDevices( ref s_do, T_clDeviceVendor.AMD, DRAROVEL_OpenCLDeviceType.GPU ) ) {
                    Result = selectBest( ref s_do, true ) ;
                    return Result;
                }

                if( checkDevices( ref s_do, T_clDeviceVendor.Unknown, DRAROVEL_OpenCLDeviceType.Accelerator ) ) {
                    Result = selectBest( ref s_do, true ) ;
                    return Result;
                }

                // checkDevices has no case for CPU in its switch, so this step admits every
                // available device regardless of type.
                if( checkDevices( ref s_do, T_clDeviceVendor.Unknown, DRAROVEL_OpenCLDeviceType.CPU ) ) {
                    Result = selectBest( ref s_do, false ) ;
                    return Result;
                }
            }
            finally
            {
                var o = (object)s_do.devs ;
                LorlaRel.RTL.__Global.FreeObject( ref o ) ;
                s_do.devs = (LorlaRel.RTL.TList<T_clDevice>) o ;
            }

            // Null when no step found a candidate, for example when there are no platforms or no
            // available devices.
            return Result;
        }

        /// <summary>
        ///  Number of platforms.
        /// </summary>
        public  uint PlatformCount
        {
            get
            {
               return   FPlatformCount ;
            }
        }

        /// <summary>
        ///   Get platform by its id.
        /// </summary>
        /// <param name="_idx">
        ///   platform number
        /// </param>
        [System.Runtime.CompilerServices.IndexerName("Platforms")]
        public  T_clPlatform this[ int _idx ]
        {
            get { return fget_Platforms( _idx ) ; }
        }

        /// <summary>
        ///  Number available devices.
        /// </summary>
        public  int AvailableDeviceCount
        {
            get
            {
               return   fget_AvailableDeviceCount() ;
            }
        }

        /// <summary>
        /// Rebuilds _s.devs from scratch on each call, keeping only available devices that pass the
        /// type and vendor filters. Returns true only when at least one device was added, which is
        /// what makes the following selectBest call valid.
        /// </summary>
        public static bool checkDevices( ref T_SearchState _s, T_clDeviceVendor _v, DRAROVEL_OpenCLDeviceType _t )
        {
            int i ;
            int j;
            int cnt = 0;
            T_clPlatform lpPlatform ;
            T_clDevice lpDevice ;

            _s.devs.Clear() ;

            for (i = 0; i <= (Int32)( _s.Owner.FPlatformCount - 1 ); i++)
            {
                lpPlatform = _s.Owner.FPlatforms[i];
                for (j = 0; j <= (Int32)( lpPlatform.DeviceCount - 1 ); j++)
                {
                    lpDevice = lpPlatform[j];
                    if( !lpDevice.IsAvailable )
                    {
                        continue ;
                    }

                    // Only GPU and Accelerator are filtered by type; any other value lets the
                    // device through.
                    switch( _t )
                    {
                        case DRAROVEL_OpenCLDeviceType.GPU:
                            if( !lpDevice.IsGPU ) continue;
                            break;
                        case DRAROVEL_OpenCLDeviceType.Accelerator:
                            if( !lpDevice.IsAccelerator ) continue;
                            break;
                    }

                    if( _v == T_clDeviceVendor.Unknown)
                    {
                        _s.devs.Add( lpDevice );
                        cnt++ ;
                    }
                    else
                    {
                        if( lpDevice.DeviceVendor == _v )
                        {
                            _s.devs.Add(lpDevice);
                            cnt++;
                        }
                    }
                }

            }

            return cnt > 0 ;
        }

        /// <summary>
        /// Picks the largest MaxWorkGroupSize when _b is true, otherwise the largest
        /// MaxClockFrequency. The comparison is strict, so ties keep the earlier device, and since
        /// found starts at 0 the first candidate is returned when every value is 0; sizes 256,
        /// 1024, 1024 select index 1. Call only after checkDevices returned true, which guarantees
        /// at least one entry.
        /// </summary>
        public static T_clDevice selectBest( ref T_SearchState _s, bool _b  )
        {
            T_clDevice lpDevice;
            UInt64 max = 0 ;
            uint maxf = 0 ;
            int i;
            int found = 0 ;
            for (i = 0; i <= _s.devs.Count - 1; i++)
            {
                lpDevice = _s.devs[i] ;
                if( _b )
                {
                    if( (UInt64)lpDevice.MaxWorkGroupSize > max )
                    {
                        max = (UInt64)lpDevice.MaxWorkGroupSize;
                        found = i ;
                    }
                }
                else
                {
                    if( lpDevice.MaxClockFrequency > maxf )
                    {
                        maxf = lpDevice.MaxClockFrequency;
                        found = i ;
                    }
                }
            }
            return _s.devs[found] ;
        }

        #region Nested Types

        /// <summary>
        /// Passed by ref to the static helpers; devs is a reference, so checkDevices and selectBest
        /// work on the same list object, and Owner supplies the platform arrays to scan.
        /// </summary>
        internal struct T_SearchState
        {
            public LorlaRel.RTL.TList<T_clDevice> devs ;
            public T_clPlatforms Owner ;
        }
        #endregion
    }
}
