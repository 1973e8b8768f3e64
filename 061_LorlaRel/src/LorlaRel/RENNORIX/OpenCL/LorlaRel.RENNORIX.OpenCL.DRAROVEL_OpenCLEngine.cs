/*
 * Manages process-wide OpenCL state: the first read of Available loads and initializes OpenCL,
 * wraps every platform and device, picks the default and active device and creates the binary
 * cache, all kept in __Global. Later reads, from this or another engine, only copy the global
 * platform wrappers into the instance's own list. An initialized CUDA engine blocks OpenCL, making
 * Available false and forcing Enabled off. PlatformCount and the Platforms indexer see nothing
 * until Available has been read on the same instance.
 */
using System ;

using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX.OpenCL
{
    /// <summary>
    ///   OpenCL engine giving access to platforms, devices and state.
    /// </summary>
    public class DRAROVEL_OpenCLEngine : DRAROVEL_BaseObjectDisposable
    {
        /// <summary>
        /// Per-instance list of platform wrappers; null until Available runs on this instance, and
        /// freed in doDestroy.
        /// </summary>
        internal TList<DRAROVEL_OpenCLPlatformInfo> platforms;

        /// <summary>
        /// Enumerates platforms and devices once and stores them in global state; later calls
        /// take this instance's platform list from that state and return true while OpenCL stays
        /// marked available.
        /// </summary>
        internal bool fget_Available()
        {
            Internal.oclPlatform oclPlatform;
            DRAROVEL_OpenCLPlatformInfo oclPlatformInfo;
            Internal.oclDevice oclDevice;
            DRAROVEL_OpenCLDeviceInfo oclDeviceInfo;

            // The CUDA check comes first, so even an already loaded OpenCL reports unavailable
            // while the CUDA engine is initialized.
            if (CUDA.__Global.GisCUDAEngine().Initialized)
                return false;

            if (__Global.oclAvailable)
            {
                // Fast path once OpenCL is loaded: each internal platform carries its wrapper in
                // oclPlInf, set during the first enumeration below, so this instance reuses the
                // same wrappers instead of building new ones; it returns true even when the global
                // platform list is null.
                if (platforms == null && __Global.oclPlatforms != null)
                {
                    platforms = new TList<DRAROVEL_OpenCLPlatformInfo>();
                    for( int i = 0 ; i < __Global.oclPlatforms.PlatformCount() ; ++i )
                        platforms.Add( __Global.oclPlatforms.getByIdx( i ).oclPlInf );
                }
                return true;
            }
            // Success of loadOpenCL is judged only by the oclAvailable flag read after it; if that
            // is false, the library state is freed before returning false.
            __Global.loadOpenCL();
    
            if (!__Global.oclAvailable)
            {
                __Global.freeOpenCL();
                return false;
            }
            try
            {
                // Any exception from initialization unloads OpenCL and clears oclAvailable, so the
                // next call starts again at loadOpenCL.
                __Global.initOpenCL(0, false);
            }
            catch ( System.Exception )
            {
                __Global.freeOpenCL();
                __Global.oclAvailable = false;
                return false;
            }

            __Global.oclPlatforms = new Internal.oclPlatformList();
            // With no platforms, the list is released through FreeObject, whose ref argument is
            // copied back into the global field, and OpenCL is unloaded and marked unavailable.
            if ( __Global.oclPlatforms.PlatformCount() == 0 || __Global.oclPlatforms.Count == 0 )
            {
                object obj = __Global.oclPlatforms;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                __Global.oclPlatforms = (Internal.oclPlatformList)obj;
                __Global.freeOpenCL();
                __Global.oclAvailable = false;
                return false;
            }

            platforms = new TList<DRAROVEL_OpenCLPlatformInfo>();
            for( int i = 0 ; i < __Global.oclPlatforms.PlatformCount() ; ++i )
            {
                oclPlatform = __Global.oclPlatforms.getByIdx( i );
                oclPlatformInfo = new DRAROVEL_OpenCLPlatformInfo();
                // oclPriv must be set before the device loop because DeviceCount reads through it;
                // the reverse link in oclPlInf is what the fast path above relies on.
                oclPlatformInfo.oclPriv = oclPlatform;
                oclPlatform.oclPlInf = oclPlatformInfo;

                for( int j = 0 ; j < oclPlatformInfo.DeviceCount ; ++j )
                {
                    oclDevice = oclPlatform.getDevice( j );
                    oclDeviceInfo = new DRAROVEL_OpenCLDeviceInfo();
                    oclDeviceInfo.oclPriv = oclDevice;
                    // This back-reference lets getDefaultDevice below yield the wrapper rather
                    // than the internal device.
                    oclDevice.oclDvInf = oclDeviceInfo;

                    oclPlatformInfo.devices.Add( oclDeviceInfo );
                }

                platforms.Add( oclPlatformInfo );
            }

            // The active device starts as the default one, and the binary cache is created here,
            // so the ActiveDevice setter depends on this path having completed.
            __Global.oclDefaultDevice = __Global.oclPlatforms.getDefaultDevice().oclDvInf;
            __Global.oclActiveDevice = __Global.oclDefaultDevice;
            __Global.oclBinaries = new Internal.oclBinaryCache();

            __Global.oclInitialized = true;
            return true;                 
        }

        internal bool fget_Initialized()
        {
            return __Global.oclInitialized;
        }

        internal bool fget_Enabled()
        {
            if (CUDA.__Global.GisCUDAEngine().Initialized)
            {
                // The false is written to the global flag, so Enabled stays off until the setter
                // turns it on again at a time when Available is true.
                __Global.oclEnabled = false;
            }

            return __Global.oclEnabled;
        }

        internal void fset_Enabled( bool _value )
        {
            // Reading Available here may trigger the full load and enumeration; when OpenCL is
            // unavailable the new value is dropped without notice.
            if( Available )
                __Global.oclEnabled = _value;
        }

        internal int fget_PlatformCount()
        {
            if (platforms != null)
                return platforms.Count;
            else
                return 0;
        }

        internal DRAROVEL_OpenCLPlatformInfo fget_Platform(int _idx)
        {
            // A null list (Available not yet read on this instance) or an index outside 0 to
            // PlatformCount-1 yields null; with two platforms, index 2 gives null.
            if (platforms == null)
                return null;

            if (_idx < 0 || _idx >= PlatformCount)
                return null;

            DRAROVEL_OpenCLPlatformInfo pfm = platforms[_idx];
            
            return pfm;
        }

        internal DRAROVEL_OpenCLDeviceInfo fget_ActiveDevice()
        {
            DRAROVEL_OpenCLDeviceInfo o = __Global.oclActiveDevice;

            return o;
        }

        internal void fset_ActiveDevice( DRAROVEL_OpenCLDeviceInfo _value )
        {
            // Null restores the default device and clears the program cache; oclBinaries must
            // already exist, which needs Available to have finished initialization.
            if( _value == null )
            {
                __Global.oclActiveDevice = __Global.oclDefaultDevice;
                __Global.oclBinaries.resetProgramCache();
                return;
            }

            // A device reporting unavailable is ignored, leaving the active device and the cache
            // unchanged.
            if( !_value.Available )
                return;

            __Global.oclActiveDevice = _value;
            __Global.oclBinaries.resetProgramCache();
        }

        #region .ctor

            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_OpenCLEngine()
                : base()
            {
            }
        #endregion

        #region Dispose
            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // The field goes through a local object reference so FreeObject can take it by
                // ref, and the result is copied back before the base cleanup.
                object obj = platforms;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                platforms = (TList<DRAROVEL_OpenCLPlatformInfo>)obj;
                base.doDestroy();
            }
        #endregion // Dispose


        // Public properties -------------------------------------------------

        /// <summary>
        ///   True in OpenCL framework is available.
        /// </summary>
        public bool Available
        {
            get 
            {
                return fget_Available();
            }
        }

        /// <summary>
        ///   True if OpenCL framework is initialized.
        /// </summary>
        public bool Initialized
        {
            get 
            {
                return fget_Initialized();
            }
        }

        /// <summary>
        ///   True in OpenCL framework is enabled.
        /// </summary>
        public bool Enabled
        {
            get 
            {
                return fget_Enabled();
            }
            set
            {
                fset_Enabled( value );
            }
        }
        
        /// <summary>
        ///   Number of available platforms.
        /// </summary>
        public int PlatformCount
        {
            get 
            {
                return fget_PlatformCount();
            }
        }

        /// <summary>
        ///   Property Getter.
        /// </summary>
        /// <param name="_idx">
        ///   index of the property
        /// </param>
        /// <returns>
        ///   value
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("Platforms")]
        public DRAROVEL_OpenCLPlatformInfo this[ int _idx ]
        {
            get {
                return fget_Platform( _idx );
            }
        }

        /// <summary>
        ///   Active device.
        /// </summary>
        public DRAROVEL_OpenCLDeviceInfo ActiveDevice
        {
            get 
            {
                return fget_ActiveDevice();
            }
            set 
            {
                fset_ActiveDevice( value );
            }
        }

    }
}
//==================================== END =====================================
