/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate086
    { internal static readonly ProxyDelegate086 Target; }
}
