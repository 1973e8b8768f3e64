/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate059
    { internal static readonly ProxyDelegate059 Target; }
}
