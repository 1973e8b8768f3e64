using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Native event callback.
    /// </summary>
    /// <param name="_event">
    /// event handle
    /// </param>
    /// <param name="_cl_int">
    /// status value
    /// </param>
    /// <param name="_p">
    /// caller data
    /// </param>
    internal unsafe delegate void NativeEventCallback(  nint _event,
                                        int  _cl_int,
                                        void*  _p
                                        );
}
