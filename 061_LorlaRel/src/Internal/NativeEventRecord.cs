#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

namespace Internal
{
  /// <summary>
  /// Pack = 1 removes padding, so Type follows Header at byte offset 4 and each field sits where
  /// the native record expects it.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1) ]
  internal struct NativeEventRecord
  {
    internal UInt32   Header;
    /// <summary>
    /// UIntPtr is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so the total size of
    /// this record depends on process bitness.
    /// </summary>
    internal UIntPtr  Type;              /* type, subtype, user */

    internal UIntPtr  ObjectId;          /* object (within type scope) */
    internal UIntPtr  ReferenceId;       /* reference (within type scope)*/

    internal UIntPtr  Owner;             /* owner (viz inspc widget) */
    internal UIntPtr  Parent;            /* parent */

    internal UIntPtr  Source;            /* source (eg reorder widget) */
    internal UInt32   ChainFlag;         /* flag for chained events */

    internal UInt32   Count;             /* count of events on list */
    /// <summary>
    /// Whether this holds a window or a list is not recorded here; the reader must know which from
    /// the event type.
    /// </summary>
    internal IntPtr   WindowOrList;      /* either window or list */
  }
}
