/*
 * Wraps the OpenCL platforms and devices found at run time in read-only info objects and exposes
 * them through an engine that loads and initializes OpenCL on first use. Reading the engine's
 * Available property does the setup: it loads the library, lists the platforms, builds one
 * platform info per platform and one device info per device, links each raw object back to its
 * wrapper, picks a default and active device, and creates the binaries cache. That state lives in
 * shared globals, so a later engine instance only rebuilds its own platform list from the stored
 * wrappers. The info classes pass each property through to the raw platform or device object held
 * in an untyped field, which must be set before any property is read. OpenCL is reported
 * unavailable, and is disabled, whenever the CUDA engine has been initialized.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel
{
    namespace OpenCL
    {

        /// <summary>
        /// Information about an OpenCL device.
        /// </summary>
        public class DRAROVEL_OpenCLDeviceInfo : DRAROVEL_Object
        {
            #region properties

            /// <summary>
            /// Name of device.
            /// </summary>
            public string Name
            {
                get { return fget_Name(); }
            }
            internal string fget_Name()
            {
                // Every getter in this class casts oDevice with as. If the field is unset or holds
                // another type, the cast yields null and the member access throws a
                // NullReferenceException, so the engine must assign oDevice before handing the
                // object out.
                return (oDevice as T_clDevice).Name;
            }

            /// <summary>
            /// Vendor name of device.
            /// </summary>
            public string Vendor
            {
                get { return fget_Vendor(); }
            }
            internal string fget_Vendor()
            {
                return (oDevice as T_clDevice).Vendor;
            }

            /// <summary>
            /// Version of device.
            /// </summary>
            public string Version
            {
                get { return fget_Version(); }
            }
            internal string fget_Version()
            {
                return (oDevice as T_clDevice).Version;
            }

            /// <summary>
            /// Profile of device.
            /// </summary>
            public string Profile
            {
                get { return fget_Profile(); }
            }
            internal string fget_Profile()
            {
                return (oDevice as T_clDevice).Profile;
            }

            /// <summary>
            /// OpenCL C version of device.
            /// </summary>
            public string OpenCLCVersion
            {
                get { return fget_OpenCLCVersion(); }
            }
            internal string fget_OpenCLCVersion()
            {
                return (oDevice as T_clDevice).OpenCLCVersion;
            }

            /// <summary>
            /// Version of driver.
            /// </summary>
            public string DriverVersion
            {
                get { return fget_DriverVersion(); }
            }
            internal string fget_DriverVersion()
            {
                return (oDevice as T_clDevice).DriverVersion;
            }

            /// <summary>
            /// Maximum number of work-items in a work-group executing on a device. This value is at least 1.
            /// </summary>
            public System.UIntPtr WorkGroupSize
            {
                get { return fget_WorkGroupSize(); }
            }
            internal System.UIntPtr fget_WorkGroupSize()
            {
                // UIntPtr is a pointer-sized unsigned value, so its width follows the bitness of
                // the process.
                return (oDevice as T_clDevice).MaxWorkGroupSize;
            }

            /// <summary>
            /// Maximum configured clock frequency, in MHz.
            /// </summary>
            public uint ClockFrequency
            {
                get { return fget_ClockFrequency(); }
            }
            internal uint fget_ClockFrequency()
            {
                return (oDevice as T_clDevice).MaxClockFrequency;
            }

            /// <summary>
            /// Max size of memory object allocation in bytes. The minimum value is.<br />
            /// max(min(1024 × 1024 × 1024, 1/4th of CL_DEVICE_GLOBAL_MEM_SIZE), 32 × 1024 × 1024) for devices that are not of type CL_DEVICE_TYPE_CUSTOM.
            /// </summary>
            public ulong MemoryAllocationSize
            {
                get { return fget_MemoryAllocationSize(); }
            }
            internal ulong fget_MemoryAllocationSize()
            {
                return (oDevice as T_clDevice).MaxMemAllocSize;
            }

            /// <summary>
            /// The number of parallel compute cores on the OpenCL device. The minimum value is 1.
            /// </summary>
            public uint ComputeUnits
            {
                get { return fget_ComputeUnits(); }
            }
            internal uint fget_ComputeUnits()
            {
                return (oDevice as T_clDevice).MaxComputeUnits;
            }


            /// <summary>
            /// Is the device available.
            /// </summary>
            public bool Available
            {
                get { return fget_Available(); }
            }
            internal bool fget_Available()
            {
                return (oDevice as T_clDevice).IsAvailable;
            }

            /// <summary>
            /// Returns device type.
            /// </summary>
            public DRAROVEL_OpenCLDeviceType DeviceType
            {
                get { return fget_DeviceType(); }
            }
            internal DRAROVEL_OpenCLDeviceType fget_DeviceType()
            {
                return (oDevice as T_clDevice).DeviceType;
            }

            /// <summary>
            /// Count of supported extensions.
            /// </summary>
            public int ExtensionCount
            {
                get { return fget_ExtensionCount(); }
            }
            internal int fget_ExtensionCount()
            {
                return (oDevice as T_clDevice).ExtensionCount;
            }

            /// <summary>
            /// Extension at index position.
            /// </summary>
            /// <param name="_idx">
            /// Index of the extension</param>
            /// <returns>
            /// Extension at _idx index position.</returns>
            [System.Runtime.CompilerServices.IndexerName("Extensions")]
            public string this[int _idx]
            {
                get { return fget_Extensions(_idx); }
            }
            internal string fget_Extensions(int _idx)
            {
                // An out-of-range index gives an empty string instead of throwing. For example,
                // with ExtensionCount 3, both _idx 3 and _idx -1 return "" and never reach the
                // device object.
                return ((_idx < 0) || (_idx >= ExtensionCount)) ? "" : (oDevice as T_clDevice)[_idx];
            }
            #endregion


            public DRAROVEL_OpenCLDeviceInfo()
                : base()
            {
                
            }

            #region private variables
            /// <summary>
            /// Holds the raw T_clDevice. The engine sets it while enumerating devices, and every
            /// property above depends on it.
            /// </summary>
            internal Object oDevice;
            #endregion

            /// <summary>
            /// Only the base cleanup runs. oDevice is not freed here; the raw device was obtained
            /// by indexing its raw platform object.
            /// </summary>
            protected internal override void doDestroy()
            {
                
                base.doDestroy();
            }

        };




        /// <summary>
        /// Information about an OpenCL platform.
        /// </summary>
        public class DRAROVEL_OpenCLPlatformInfo : DRAROVEL_Object
        {
            #region properties

            /// <summary>
            /// Profile of platform.
            /// </summary>
            public string Profile
            {
                get { return fget_Profile(); }
            }
            internal string fget_Profile()
            {
                return (oPlatform as T_clPlatform).Profile;
            }

            /// <summary>
            /// Version of platform.
            /// </summary>
            public string Version
            {
                get { return fget_Version(); }
            }
            internal string fget_Version()
            {
                return (oPlatform as T_clPlatform).Version;
            }

            /// <summary>
            /// Name of platform.
            /// </summary>
            public string Name
            {
                get { return fget_Name(); }
            }
            internal string fget_Name()
            {
                return (oPlatform as T_clPlatform).Name;
            }

            /// <summary>
            /// Vendor name of the platform.
            /// </summary>
            public string Vendor
            {
                get { return fget_Vendor(); }
            }
            internal string fget_Vendor()
            {
                return (oPlatform as T_clPlatform).Vendor;
            }

            /// <summary>
            /// Returns a count of supported devices.
            /// </summary>
            public uint DeviceCount
            {
                get { return fget_DeviceCount(); }
            }
            internal uint fget_DeviceCount()
            {
                return (oPlatform as T_clPlatform).DeviceCount;
            }

            /// <summary>
            /// Returns device at index positions.
            /// </summary>
            /// <param name="_idx">
            /// Index of the device</param>
            /// <returns>
            /// Device at _idx index position.</returns>
            [System.Runtime.CompilerServices.IndexerName("Devices")]
            public DRAROVEL_OpenCLDeviceInfo this[int _idx]
            {
                get { return fget_Devices(_idx); }
            }
            internal DRAROVEL_OpenCLDeviceInfo fget_Devices(int _idx)
            {
                // The int index is compared with the uint DeviceCount after both are widened to
                // long, so a negative index fails the first test and never wraps.
                if (_idx<0 || _idx>= DeviceCount) return null;
                // The bound comes from the raw platform while the list is FDevices. The two agree
                // because the engine adds exactly one device info per raw device, in the same
                // order.
                return this.FDevices[_idx];
            }

            /// <summary>
            /// Count of supported extensions
            /// </summary>
            public int ExtensionCount
            {
                get { return fget_ExtensionCount(); }
            }
            internal int fget_ExtensionCount()
            {
                return (oPlatform as T_clPlatform).ExtensionCount;
            }

            /// <summary>
            /// Extension at index position.
            /// </summary>
            /// <param name="_idx">
            /// Index of the extension</param>
            /// <returns>
            /// Extension at _idx index position.</returns>
            public string get_Extensions(int _idx)
            {
                // A method is used because this class's only int indexer already returns devices,
                // and C# allows just one indexer per parameter signature.
                return fget_Extensions(_idx);
            }
            #endregion
            internal string fget_Extensions(int _idx)
            {
                // Follows the same out-of-range rule as device extensions: the result is an empty
                // string, not an exception.
                return ((_idx < 0) || (_idx >= ExtensionCount)) ? "" : (oPlatform as T_clPlatform).get_Extensions(_idx);
            }
            #region private variables
            /// <summary>
            /// Holds the raw T_clPlatform, assigned by the engine before any device infos are
            /// created, because DeviceCount reads through it.
            /// </summary>
            internal Object oPlatform;
            /// <summary>
            /// Filled by the engine in raw device order and read by the Devices indexer.
            /// </summary>
            internal TList<DRAROVEL_OpenCLDeviceInfo> FDevices;
            #endregion

            //------------------------------------------------------------------------------//

            public DRAROVEL_OpenCLPlatformInfo()
                : base()
            {
                // Created here so the engine can add devices directly after construction.
                FDevices = new TList<DRAROVEL_OpenCLDeviceInfo>();
            }

            protected internal override void doDestroy()
            {
                // Frees the list that held the device infos; oPlatform itself is not released
                // here.
                object o = FDevices;
                LorlaRel.RTL.__Global.FreeObject(ref o);
                FDevices = (TList<DRAROVEL_OpenCLDeviceInfo>)o;
                base.doDestroy();
            }
        };




        /// <summary>
        /// OpenCL engine.
        /// </summary>
        public class DRAROVEL_OpenCLEngine : DRAROVEL_BaseObjectDisposable
        {
            #region properties
            /// <summary>
            /// Is OpenCL available?
            /// </summary>
            public bool Available
            {
                get { return fget_Available(); }
            }
            internal bool fget_Available()
            {
                // CUDA and OpenCL are kept exclusive. Once the CUDA engine is initialized, this
                // reports false even if OpenCL was set up earlier.
                if (LorlaRel.CUDA.__Global.GisCUDAEngine().Initialized) return false;
                if (__Global.oclAvailable)
                {
                    // OpenCL was already initialized, possibly by another engine instance. This
                    // instance fills its own FPlatforms from the wrappers that the first setup
                    // stored on each raw platform.
                    if (FPlatforms == null && __Global.oclPlatforms != null)
                    {
                        FPlatforms = new TList<DRAROVEL_OpenCLPlatformInfo>();
                        for (int k = 0; k < (int)__Global.oclPlatforms.PlatformCount; k++)
                            FPlatforms.Add(__Global.oclPlatforms[k].oPlatformInfo as DRAROVEL_OpenCLPlatformInfo);
                    }
                    return true;
                }
                // First-time path. The check below depends on loading to report success through
                // oclAvailable, and a failed load is undone before returning.
                __Global.loadOpenCL();
                if (!__Global.oclAvailable)
                {
                    __Global.freeOpenCL();
                    return false;
                }
                // Any exception during initialization is treated as "not available": the library
                // is freed and the flag cleared, so the next call retries from scratch.
                try
                {
                    __Global.initOpenCL(T_OpenCLVersion.OpenCL_1_0, false);
                }
                catch (Exception)
                {
                    __Global.freeOpenCL();
                    __Global.oclAvailable = false;
                    return false;
                }
                // A machine with no platform, or with platforms but no available device, counts as
                // unavailable. The platform list is freed again and OpenCL is unloaded.
                __Global.oclPlatforms = new T_clPlatforms();
                if (__Global.oclPlatforms.PlatformCount == 0 || __Global.oclPlatforms.AvailableDeviceCount == 0)
                {
                    object o = __Global.oclPlatforms;
                    LorlaRel.RTL.__Global.FreeObject(ref o);
                    __Global.oclPlatforms = (T_clPlatforms)o;
                    __Global.freeOpenCL();
                    __Global.oclAvailable = false;
                    return false;
                }
                // Built only after the zero-platform check, so PlatformCount - 1 below is never
                // computed on an empty platform list.
                FPlatforms = new TList<DRAROVEL_OpenCLPlatformInfo>();
                int i, j;
                for (i = 0; i <= (int)(__Global.oclPlatforms.PlatformCount - 1); i++)
                {
                    T_clPlatform t_platform = __Global.oclPlatforms[i];
                    var oclPlatform = new DRAROVEL_OpenCLPlatformInfo();
                    // This must come before the inner loop, because DeviceCount reads through
                    // oPlatform.
                    oclPlatform.oPlatform = t_platform;
                    t_platform.oPlatformInfo = oclPlatform;
                    // A platform with no devices gives 0u - 1, which wraps to 4294967295; in the
                    // default unchecked context the int cast yields -1, so the loop is skipped.
                    for (j = 0; j <= (int)(oclPlatform.DeviceCount - 1); j++)
                    {
                        T_clDevice t_device = t_platform[j];
                        var oclDevice = new DRAROVEL_OpenCLDeviceInfo();
                        oclDevice.oDevice = t_device;
                        // This back-link lets GetBestAvailableDevice's result and later engine
                        // instances reach the wrapper from the raw object.
                        t_device.oDeviceInfo = oclDevice;
                        oclPlatform.FDevices.Add(oclDevice);
                    }
                    FPlatforms.Add(oclPlatform);
                }
                // Must run after the loops, since oDeviceInfo is only set while wrapping devices.
                // The best device becomes both the default and the active one.
                __Global.oclDefaultDevice = __Global.oclPlatforms.GetBestAvailableDevice().oDeviceInfo;
                __Global.oclActiveDevice = __Global.oclDefaultDevice;
                // The cache exists only after successful setup. ActiveDevice's setter clears it,
                // so that setter needs Available to have succeeded first.
                __Global.oclBinaries = new T_clBinariesCache();

                // Set last, so Initialized stays false on every failure path above.
                __Global.oclInitialized = true;
                return true;
            }

            /// <summary>
            /// Was engine initialized.
            /// </summary>
            public bool Initialized
            {
                get { return fget_Initialized(); }
            }
            internal bool fget_Initialized()
            {
                return __Global.oclInitialized;
            }

            /// <summary>
            /// Is use of OpenCL allowed.
            /// </summary>
            public bool Enabled
            {
                get { return fget_Enabled(); }
                set { fset_Enabled(value); }
            }
            internal bool fget_Enabled()
            {
                // Writing false into the shared flag means CUDA use switches OpenCL off until
                // Enabled is set again.
                if (LorlaRel.CUDA.__Global.GisCUDAEngine().Initialized)
                    __Global.oclEnabled = false;
                return __Global.oclEnabled;
            }
            internal void fset_Enabled(bool _val)
            {
                // Reading Available here may trigger full OpenCL initialization. When OpenCL is
                // unavailable, the assignment is silently ignored, even for false.
                if (Available) __Global.oclEnabled = _val;
            }

            /// <summary>
            /// Count of supported platforms.
            /// </summary>
            public int PlatformCount
            {
                get { return fget_PlatformCount(); }
            }
            internal int fget_PlatformCount()
            {
                // This is 0 until Available has been read on this instance, because only that
                // getter builds FPlatforms.
                return FPlatforms != null ? FPlatforms.Count : 0;
            }
            /// <summary>
            /// Platform at index position.
            /// </summary>
            /// <param name="_idx">
            /// Index of the platform</param>
            /// <returns>
            /// Platform at _idx index position.</returns>
            [System.Runtime.CompilerServices.IndexerName("Platforms")]
            public DRAROVEL_OpenCLPlatformInfo this[int _idx]
            {
                get { return fget_Platforms(_idx); }
            }
            internal DRAROVEL_OpenCLPlatformInfo fget_Platforms(int _idx)
            {
                if (FPlatforms == null) 
                    return null;

                // Out-of-range indexes return null instead of throwing, matching the device
                // indexer on platforms.
                if ((_idx < 0) || (_idx >= PlatformCount))
                    return null;

                return FPlatforms[_idx];
            }


            /// <summary>
            /// Device which is used to execute the kernels.
            /// </summary>
            public DRAROVEL_OpenCLDeviceInfo ActiveDevice
            {
                get { return fget_ActiveDevice(); }
                set { fset_ActiveDevice(value); }
            }
            internal DRAROVEL_OpenCLDeviceInfo fget_ActiveDevice()
            {
                return __Global.oclActiveDevice;
            }
            internal void fset_ActiveDevice(DRAROVEL_OpenCLDeviceInfo _val)
            {
                // Null resets to the default device. Both branches clear the binaries cache, so
                // nothing cached for the previous device is reused.
                if (_val == null)
                {
                    __Global.oclActiveDevice = __Global.oclDefaultDevice;
                    __Global.oclBinaries.Clear();
                }
                else
                {
                    // An unavailable device is ignored without error, and the current device and
                    // its cache remain unchanged.
                    if (_val.Available)
                    {
                        __Global.oclActiveDevice = _val;
                        __Global.oclBinaries.Clear();
                    }
                }
            }
            #endregion


            #region private variables

            /// <summary>
            /// Each engine instance has its own list, but the wrappers it holds are shared through
            /// the raw platforms' back-links.
            /// </summary>
            internal TList<DRAROVEL_OpenCLPlatformInfo> FPlatforms;
            #endregion


            //------------------------------------------------------------------------------//
            public DRAROVEL_OpenCLEngine()
                : base()
            {
            }

            protected internal override void doDestroy()
            {
                // Only this instance's list is freed. The global platforms, devices and binaries
                // cache remain for other instances.
                object o = FPlatforms;
                LorlaRel.RTL.__Global.FreeObject(ref o);
                FPlatforms = (TList<DRAROVEL_OpenCLPlatformInfo>)o;
                base.doDestroy();
            }
        };
    }
}
