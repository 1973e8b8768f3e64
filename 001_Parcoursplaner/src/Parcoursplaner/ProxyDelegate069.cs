/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate069
    { internal static readonly ProxyDelegate069 Target; }
}
