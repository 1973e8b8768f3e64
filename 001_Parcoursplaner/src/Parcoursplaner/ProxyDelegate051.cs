/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate051
    { internal static readonly ProxyDelegate051 Target; }
}
