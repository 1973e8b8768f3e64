using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Method.
    /// </summary>
    /// <param name="_arg">
    /// method parameters
    /// </param>
    /// <param name="_count">
    /// number of parameters passed
    /// </param>
    internal delegate object MethodProc(object[] _arg, int _count);
}
