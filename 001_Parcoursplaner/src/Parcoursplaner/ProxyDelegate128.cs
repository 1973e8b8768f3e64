/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate128
    { internal static readonly ProxyDelegate128 Target; }
}
