using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Event notification.
    /// </summary>
    internal delegate void NotifyEventC();
}
