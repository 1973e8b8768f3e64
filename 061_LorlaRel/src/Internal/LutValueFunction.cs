using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Pointer to the function which create the value to be passed to the LUT entry.
    /// </summary>
    /// <param name="_val">
    /// value to be calculated
    /// </param>
    /// <returns>
    /// function result based on <paramref name="_val"/> passed
    /// </returns>
    /// <remarks>
    /// <paramref name="_val"/> and the result are normalized to [0 1].
    /// </remarks>
    internal delegate float LutValueFunction(float _val);
}
