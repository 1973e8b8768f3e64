/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate135
    { internal static readonly ProxyDelegate135 Target; }
}
