using VELVATEC.Roadsoft;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Shared, process-wide hook through which every lookup in this library gets its database
    /// connection.
    /// </summary>
    public static class DAL
    {
        static IBridgeOMDataAccessLayer _BridgeOMDAL;
        /// <summary>
        /// Data access layer for the Bridge.OM database  
        /// <para>
        /// Set this if you need the Bridge.OM classes to interact with a different IBridgeOMDataAccessLayer 
        /// </para>
        /// </summary>
        public static IBridgeOMDataAccessLayer OMDAL
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _BridgeOMDAL; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Assigning the current instance again leaves the field unchanged.
                if( _BridgeOMDAL != value )
                {
                    _BridgeOMDAL = value;
                }
            }
        }
    }
}
