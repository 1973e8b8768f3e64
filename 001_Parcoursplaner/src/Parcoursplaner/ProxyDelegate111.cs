/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate111
    { internal static readonly ProxyDelegate111 Target; }
}
