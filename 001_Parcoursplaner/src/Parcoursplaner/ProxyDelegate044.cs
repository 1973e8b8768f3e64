/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate044
    { internal static readonly ProxyDelegate044 Target; }
}
