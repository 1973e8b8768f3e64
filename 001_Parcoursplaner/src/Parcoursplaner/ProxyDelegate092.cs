/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate092
    { internal static readonly ProxyDelegate092 Target; }
}
