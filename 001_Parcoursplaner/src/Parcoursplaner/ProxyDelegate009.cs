/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate009
    { internal static readonly ProxyDelegate009 Target; }
}
