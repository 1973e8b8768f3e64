/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate030
    { internal static readonly ProxyDelegate030 Target; }
}
