/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate002
    { internal static readonly ProxyDelegate002 Target; }
}
