/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate036
    { internal static readonly ProxyDelegate036 Target; }
}
