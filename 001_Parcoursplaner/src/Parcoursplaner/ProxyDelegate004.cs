/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate004
    { protected internal static readonly ProxyDelegate004 Target; }
}
