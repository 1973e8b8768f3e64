using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// MapDownload based function prototype.
    /// </summary>
    /// <param name="_offset">
    /// shift
    /// </param>
    internal delegate void OffsetProc(  int _offset
                              );
}
