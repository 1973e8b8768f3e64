/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate142
    { internal static readonly ProxyDelegate142 Target; }
}
