using System;

namespace Internal
{
    /// <summary>
    /// Monitor information.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct MonitorInfo
    {
        /// <summary>
        /// Monitor's id.
        /// </summary>
        public
      uint Id;

        /// <summary>
        /// Geometry.
        /// </summary>
        public
      nint Geometry;

        /// <summary>
        /// Descriptor.
        /// </summary>
        public
      nint Descriptor;
    }

}
