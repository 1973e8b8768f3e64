/*
 * A COM-visible, dispatch-only interface for a SQL map layer. Its Guid and DispIds 100, 200 and
 * 300 fix its identity for late-bound callers.
 */
using System;
using System.Runtime.InteropServices;

namespace VELVATEC.Roadsoft.Core
{
    [Guid("0D1D58A5-EFA3-4c2d-B842-3889D21EBF45")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRSSqlMapLayer
    {
        [DispId(100)]
        string DisplayName
        {
            get;
        }

        [DispId(200)]
        bool IsEmpty();

        [DispId(300)]
        String LegacyName
        {
            get;
        }
    }
}
