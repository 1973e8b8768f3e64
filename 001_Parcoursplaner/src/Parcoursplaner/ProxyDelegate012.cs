/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate012
    { protected internal static readonly ProxyDelegate012 Target; }
}
