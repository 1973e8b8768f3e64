/*
 * Wraps one internal OpenCL platform: name, vendor, version, profile and extensions are read
 * through oclPriv on each access, while the device wrappers are kept in a list the engine fills
 * during its first enumeration. The constructor only creates the empty device list, oclPriv must
 * be assigned before any property is read, and doDestroy frees the device list.
 */
using System ;

using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX.OpenCL
{
    /// <summary>
    ///   Information about an OpenCL platform and its devices.
    /// </summary>
    public class DRAROVEL_OpenCLPlatformInfo : DRAROVEL_Object
    {
        /// <summary>
        /// Holds the Internal.oclPlatform; while it is null or of another type, the getters throw
        /// NullReferenceException on the cast result.
        /// </summary>
        internal object oclPriv ;

        /// <summary>
        /// Filled by the engine with one wrapper per device in index order, so position j matches
        /// the internal platform's device j.
        /// </summary>
        internal TList<DRAROVEL_OpenCLDeviceInfo> devices;

        internal string fget_Profile()
        {
            string strPf = (oclPriv as Internal.oclPlatform).PlatformProfile() ;

            return strPf ;
        }

        internal string fget_Version()
        {
            string strV = (oclPriv as Internal.oclPlatform).Version ;

            return strV ;
        }

        internal string fget_Name()
        {
            string strV = (oclPriv as Internal.oclPlatform).Name ;

            return strV ;
        }

        internal string fget_Vendor()
        {
            string strV = (oclPriv as Internal.oclPlatform).Vendor() ;

            return strV ;
        }

        /// <summary>
        /// The count comes from the internal platform, not from the devices list, so the two agree
        /// only after the engine has filled the list.
        /// </summary>
        internal uint fget_DeviceCount()
        {
            uint uiV = (oclPriv as Internal.oclPlatform).DeviceCount() ;

            return uiV ;
        }

        internal DRAROVEL_OpenCLDeviceInfo fget_Device(int _idx)
        {
            // An index outside 0 to DeviceCount-1 gives null, so with two devices index 2 returns
            // null; comparing the int index with the uint count promotes both to long, so no
            // wrap-around occurs.
            if (_idx < 0 || _idx >= DeviceCount)
                return null;

            DRAROVEL_OpenCLDeviceInfo dvc = devices[_idx];

            return dvc;
        }

        internal int fget_ExtensionCount()
        {
            int intV = (oclPriv as Internal.oclPlatform).getExtensionCount() ;

            return intV ;
        }

        internal string fget_Extensions(int _idx)
        {
            // Bad indices give an empty string; ExtensionCount is queried from the platform on
            // every call.
            if (_idx < 0 || _idx >= ExtensionCount)
                return "";

            string strV = (oclPriv as Internal.oclPlatform).getExtension(_idx) ;

            return strV ;
        }

        #region .ctor

            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_OpenCLPlatformInfo()
                : base()
            {
                devices = new TList<DRAROVEL_OpenCLDeviceInfo>();
            }
        #endregion

        #region Dispose
            /// <inheritdoc/>
            protected internal override void doDestroy()
            {
                // The device list goes through a local object reference so FreeObject can take it
                // by ref, and is written back before the base cleanup.
                object obj = devices;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                devices = (TList<DRAROVEL_OpenCLDeviceInfo>)obj;

                base.doDestroy();
            }
        #endregion // Dispose


        // Public properties -------------------------------------------------

        /// <summary>
        ///   Platform name.
        /// </summary>
        public string Name
        {
            get
            {
                return fget_Name();
            }
        }

        /// <summary>
        ///   Implementation vendor.
        /// </summary>
        public string Vendor
        {
            get
            {
                return fget_Vendor();
            }
        }

        /// <summary>
        ///   OpenCL version string.
        /// </summary>
        public string Version
        {
            get
            {
                return fget_Version();
            }
        }

        /// <summary>
        ///   Profile name.
        /// </summary>
        public string Profile
        {
            get {
                return fget_Profile();
            }
        }

        /// <summary>
        ///   Number of available devices.
        /// </summary>
        public uint DeviceCount
        {
            get {
                return fget_DeviceCount();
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
        [System.Runtime.CompilerServices.IndexerName("Devices")]
        public DRAROVEL_OpenCLDeviceInfo this[ int _idx ]
        {
            get {
                return fget_Device( _idx );
            }
        }

        /// <summary>
        ///   Number of support extensions.
        /// </summary>
        public int ExtensionCount
        {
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
        public string get_Extensions( int _idx )
        {
            // Extensions are reached through a method rather than an indexer because this class's
            // int indexer already serves the devices, and C# allows only one indexer per parameter
            // signature.
            return fget_Extensions( _idx );
        }

    }
}
//==================================== END =====================================
