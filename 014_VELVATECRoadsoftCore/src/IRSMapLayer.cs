/*
 * A COM-visible, dispatch-only map layer interface. The Guid and DispIds fix its identity for
 * late-bound callers, so changing them breaks existing clients.
 */
using System;
using System.Runtime.InteropServices;

namespace VELVATEC.Roadsoft.Core
{
    [Guid("730BD7A3-6869-443c-8F4D-E422936807AB")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRSMapLayer
    {
        [DispId(200)]
        string DisplayName
        {
            get;
        }

        [DispId(350)]
        bool IsEmpty();

        [DispId(1400)]
        String LegacyName
        {
            get;
        }
    }
}
