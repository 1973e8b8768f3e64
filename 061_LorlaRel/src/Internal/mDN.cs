/*
 * Value type grouping an object count, a ulong start offset and a uint handle offset. The
 * constructor sets all three, and assignment copies the whole struct.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal struct mDN  {

        public mDN(
           uint numobjects,
           ulong startoffset,
           uint handleoffset
        ) {
            this.numobjects = numobjects;
            this.startoffset = startoffset;
            this.handleoffset = handleoffset;
        }

        public uint numobjects;

        public ulong startoffset;

        public uint handleoffset;
    }
}
