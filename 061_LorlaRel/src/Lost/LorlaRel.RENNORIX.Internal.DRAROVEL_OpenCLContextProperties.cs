using System;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL <c>cl_context_properties (an intptr_t entry of a zero-terminated property list)</c>, as passed to and from the imports of
    /// LorlaRel.RENNORIX.OpenCL.__Global; an opaque pointer-sized handle.
    /// </summary>
    internal struct DRAROVEL_OpenCLContextProperties
    {
        public IntPtr handle;
    }
}
