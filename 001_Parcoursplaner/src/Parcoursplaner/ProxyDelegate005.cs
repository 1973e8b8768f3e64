/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate005
    { internal static readonly ProxyDelegate005 Target; }
}
