/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate081
    { internal static readonly ProxyDelegate081 Target; }
}
