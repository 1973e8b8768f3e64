/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate022
    { protected internal static readonly ProxyDelegate022 Target; }
}
