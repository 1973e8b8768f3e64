using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    /// <summary>
    /// Base record type. The -1 from both methods marks a length that is not known.
    /// </summary>
    internal class DataRecord
    {
        public virtual int GetLength(                   // get length of object
                            ) { return -1 ; }
        public virtual int GetStoredLength(             // get stored length of object
                            ) { return -1 ; }
    } // eof Class DataRecord
}
