/*
 * Declares the callback that receives one contour at a level, with a point count, X and Y float
 * arrays and the ContourInfo context, and returns a bool.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal delegate bool ContourWriter( double _level,
                                int _points,
                                float[] _adfX,
                                float[] _adfY,
                                ContourInfo _info
                               );
}
