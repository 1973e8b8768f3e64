/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate078
    { internal static readonly ProxyDelegate078 Target; }
}
