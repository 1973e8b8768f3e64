/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate100
    { protected internal static readonly ProxyDelegate100 Target; }
}
