/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate042
    { internal static readonly ProxyDelegate042 Target; }
}
