/*
 * Describes a block by a uint offset and a uint size; with sequential layout and 1-byte packing,
 * the struct takes exactly 8 bytes with Offset first.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Dictionary descriptor.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct DictionaryDescriptor
    {
        internal uint Offset;

        internal uint Size;
    }
}
