/*
 * Record whose constructor sets instance to 1, n to -1, and ownerhandle and offset_unknown to 0,
 * and creates an empty uint-keyed dictionaries map. zm and the other offsets keep their default
 * null or zero.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class Plz  {
        public Plz(
        ) {
            instance           = 1;
            ownerhandle        = 0;
            offset_unknown     = 0;
            n                  = -1;
            dictionaries       = new LorlaRel.RTL.TDictionary<uint, object>()  ;
        }

        public int n;
        public string zm;
        public uint instance;
        public uint ownerhandle;
        public ulong offset_unknown;
        public ulong offset_val1;
        public ulong offset_val2;
        public ulong section_size;
        public LorlaRel.RTL.TDictionary<uint, object> dictionaries;
    }
}
