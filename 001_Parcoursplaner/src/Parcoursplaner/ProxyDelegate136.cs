/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate136
    { protected internal static readonly ProxyDelegate136 Target; }
}
