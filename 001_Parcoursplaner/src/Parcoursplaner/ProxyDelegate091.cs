/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate091
    { internal static readonly ProxyDelegate091 Target; }
}
