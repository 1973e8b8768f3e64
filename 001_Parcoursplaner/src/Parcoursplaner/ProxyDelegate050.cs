/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate050
    { internal static readonly ProxyDelegate050 Target; }
}
