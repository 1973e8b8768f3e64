using System;
using System.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// UI READER callback procedure.
    /// </summary>
    /// <param name="_buffer">
    /// returned raster data
    /// </param>
    /// <param name="_offset">
    /// return offset
    /// </param>
    /// <param name="_linenr">
    /// sequential line number from top
    /// </param>
    internal delegate void LineReaderCallback( float[] _buffer,
                                int _offset,
                                int _linenr,
                                Object _obj
                              );
}
