/*
 * Plain holder of version and size numbers. The constructor fills mode_write and read_version, and
 * stores the uint handle parameter, widened, in dwg_version. The other fields stay zero.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class Plw  {

        public Plw(
           long mode,
           ulong version,
           uint handle
        ) {
            mode_write = mode;
            read_version = version;
            dwg_version = handle;
        }

        public long mode_write;
        public ulong read_version;
        public ulong dwg_version;
        public ulong other_version;
        public ulong section_size;
        public ulong succ_file_size;
        public ulong decoded_byte_count;
    }
}
