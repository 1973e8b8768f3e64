/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate074
    { internal static readonly ProxyDelegate074 Target; }
}
