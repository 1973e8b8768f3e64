/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate053
    { internal static readonly ProxyDelegate053 Target; }
}
