/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate088
    { internal static readonly ProxyDelegate088 Target; }
}
