// The kernel's layer-provider registry: the list class (LayerProviderRegistry) and the provider base (LayerProvider) that
// __Global.GetRegistry, GetPrimaryProvider and GetSecondaryProvider hand out. The providers that
// filled it (about fifty classes) are lost with their data and are not rebuilt: those routines
// raise EGIS_Exception.
namespace LorlaRel.RENNORIX.Internal
{
    using LorlaRel.RTL;

    /// <summary>
    ///   A layer provider of the registry; its own members are lost.
    /// </summary>
    internal abstract class LayerProvider
    {
    }

    /// <summary>
    ///   Registry of layer providers, filled by __Global.GetRegistry.
    /// </summary>
    internal class LayerProviderRegistry
    {
        internal TList<LayerProvider> items = new TList<LayerProvider>();

        /// <summary>
        ///   Adds a provider to the registry.
        /// </summary>
        internal void Me3(LayerProvider _provider)
        {
            items.Add(_provider);
        }
    }
}
