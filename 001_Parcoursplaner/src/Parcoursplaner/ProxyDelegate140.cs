/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate140
    { internal static readonly ProxyDelegate140 Target; }
}
