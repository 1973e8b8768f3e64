/*
 * Exposes read-only details of one OpenCL device by forwarding each public property to an internal
 * getter that casts the stored oclPriv object to Internal.oclDevice and reads the value from it.
 * Nothing is cached here, so every property read queries the internal device again. The engine's
 * availability check creates these objects, assigns oclPriv and links the internal device back to
 * the wrapper, so a wrapper is usable only after that step.
 */
using System ;

using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX.OpenCL
{
    /// <summary>
    ///   Information about an OpenCL device.
    /// </summary>
    public class DRAROVEL_OpenCLDeviceInfo : DRAROVEL_Object
    {
        /// <summary>
        /// Holds the Internal.oclDevice this wrapper reads from; it stays null after the public
        /// constructor until the engine assigns it, and while it is null or of another type every
        /// getter below throws NullReferenceException on the cast result.
        /// </summary>
        internal Object oclPriv ;

        /// <summary>
        /// The argument-free fget_ methods all follow this pattern: an as-cast of oclPriv to
        /// Internal.oclDevice and a single read, with no check of the returned value.
        /// </summary>
        internal string fget_Name()
        {
            string strV = (oclPriv as Internal.oclDevice).Name ;

            return strV ;
        }

        internal string fget_Vendor()
        {
            string strV = (oclPriv as Internal.oclDevice).oc_Vendor() ;

            return strV ;
        }

        internal string fget_Version()
        {
            string strV = (oclPriv as Internal.oclDevice).Version ;

            return strV ;
        }

        internal string fget_Profile()
        {
            string strV = (oclPriv as Internal.oclDevice).oc_Profile() ;

            return strV ;
        }

        internal string fget_OpenCLCVersion()
        {
            string strV = (oclPriv as Internal.oclDevice).oc_OpenCLCVersion() ;

            return strV ;
        }

        internal string fget_DriverVersion()
        {
            string strV = (oclPriv as Internal.oclDevice).oc_DriverVersion() ;

            return strV ;
        }

        internal nuint fget_WorkGroupSize()
        {
            nuint lV = (oclPriv as Internal.oclDevice).oc_WorkGroupSize() ;

            return lV ;
        }

        internal uint fget_ClockFrequency()
        {
            uint lV = (oclPriv as Internal.oclDevice).oc_ClockFrequency() ;

            return lV ;
        }

        internal ulong fget_MemoryAllocationSize()
        {
            ulong lV = (oclPriv as Internal.oclDevice).oc_MemoryAllocationSize() ;

            return lV ;
        }

        internal uint fget_ComputeUnits()
        {
            uint lV = (oclPriv as Internal.oclDevice).oc_ComputeUnits() ;

            return lV ;
        }

        /// <summary>
        /// Availability comes from the internal device on each call, so it can differ between
        /// reads; the engine's ActiveDevice setter checks it before accepting a device.
        /// </summary>
        internal bool fget_Available()
        {
            bool strV = (oclPriv as Internal.oclDevice).isAvailable() ;

            return strV ;
        }

        internal DRAROVEL_OpenCLDeviceType fget_DeviceType()
        {
            DRAROVEL_OpenCLDeviceType opdT = (oclPriv as Internal.oclDevice).getType() ;

            return opdT ;
        }

        internal int fget_ExtensionCount()
        {
            int intV = (oclPriv as Internal.oclDevice).getExtensionCount() ;

            return intV ;
        }

        /// <summary>
        /// Indices outside 0 to ExtensionCount-1 give an empty string instead of an exception; with
        /// three extensions, index 3 or -1 returns "" and index 2 reads the last one.
        /// </summary>
        internal string fget_Extensions(int _idx)
        {
            if (_idx < 0 || _idx >= ExtensionCount)
                return "";

            string strV = (oclPriv as Internal.oclDevice).getExtension(_idx) ;

            return strV ;
        }

        #region .ctor

            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_OpenCLDeviceInfo()
                : base()
            {
            }
        #endregion

        #region Dispose
            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // Only the base cleanup runs; oclPriv is neither freed nor cleared here.
                base.doDestroy();
            }
        #endregion // Dispose


        // Public properties -------------------------------------------------

        /// <summary>
        ///   Device name.
        /// </summary>
        public string Name
        {
            get
            {
                return fget_Name();
            }
        }

        /// <summary>
        ///   Vendor name.
        /// </summary>
        public string Vendor
        {
            get
            {
                return fget_Vendor();
            }
        }

        /// <summary>
        ///   Version of the device.
        /// </summary>
        public string Version
        {
            get
            {
                return fget_Version();
            }
        }

        /// <summary>
        ///   Type of profile.
        /// </summary>
        public string Profile
        {
            get {
                return fget_Profile();
            }
        }

        /// <summary>
        ///   Version of OpenCL C supported.
        /// </summary>
        public string OpenCLCVersion
        {
            get {
                return fget_OpenCLCVersion();
            }
        }

        /// <summary>
        ///   Driver version.
        /// </summary>
        public string DriverVersion
        {
            get {
                return fget_DriverVersion();
            }
        }

        /// <summary>
        ///   Maximum work-items in a work-group.
        /// </summary>
        public nuint WorkGroupSize
        {
            // The value is an nuint, so its width follows the pointer size of the process.
            get {
                return fget_WorkGroupSize();
            }
        }

        /// <summary>
        ///   Clock frequency in MHz.
        /// </summary>
        public uint ClockFrequency
        {
            get {
                return fget_ClockFrequency();
            }
        }

        /// <summary>
        ///   Memory allocation size in bytes.
        /// </summary>
        public ulong MemoryAllocationSize
        {
            get {
                return fget_MemoryAllocationSize();
            }
        }

        /// <summary>
        ///   Number of units devoted for computation.
        /// </summary>
        public uint ComputeUnits
        {
            get {
                return fget_ComputeUnits();
            }
        }

        /// <summary>
        ///   True if available for computation.
        /// </summary>
        public bool Available
        {
            get {
                return fget_Available();
            }
        }

        /// <summary>
        ///   Device type.
        /// </summary>
        public DRAROVEL_OpenCLDeviceType DeviceType
        {
            get {
                return fget_DeviceType();
            }
        }

        /// <summary>
        ///   Number of support extensions.
        /// </summary>
        public int ExtensionCount
        {
            // Each read calls the internal device, and fget_Extensions uses this property for its
            // bound check, so one indexed read queries the count first and then the extension.
            get {
                return fget_ExtensionCount();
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
        [System.Runtime.CompilerServices.IndexerName("Extensions")]
        public string this[ int _idx ]
        {
            // Exposed as Extensions through IndexerName and mapped straight to fget_Extensions, so
            // bad indices give an empty string here too.
            get {
                return fget_Extensions( _idx );
            }
        }

    }
}
//==================================== END =====================================
