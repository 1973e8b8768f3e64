// The kernel's layer-provider registry: the list class (q8f) and the provider base (p9N) that
// __Global.GetRegistry, GetPrimaryProvider and GetSecondaryProvider hand out. The providers that
// filled it (about fifty classes) are lost with their data and are not rebuilt: those routines
// raise EGIS_Exception.
namespace LorlaRel.RENNORIX.Internal
{
    using LorlaRel.RTL;

    /// <summary>
    ///   A layer provider of the registry; its own members are lost.
    /// </summary>
    internal abstract class p9N
    {
    }

    /// <summary>
    ///   Registry of layer providers, filled by __Global.GetRegistry.
    /// </summary>
    internal class q8f
    {
        internal TList<p9N> items = new TList<p9N>();

        /// <summary>
        ///   Adds a provider to the registry.
        /// </summary>
        internal void Me3(p9N _provider)
        {
            items.Add(_provider);
        }
    }
}
