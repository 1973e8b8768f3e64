using System;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL <c>cl_event</c>, as passed to and from the imports of
    /// LorlaRel.RENNORIX.OpenCL.__Global; an opaque pointer-sized handle.
    /// </summary>
    internal struct DRAROVEL_OpenCLEvent
    {
        public IntPtr handle;
    }
}
