using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Callback function for custom task.
    /// </summary>
    /// <param name="_data">
    /// pointer to control
    /// </param>
    internal unsafe delegate void CustomTaskCallback(void* _data);
}
