/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate089
    { protected internal static readonly ProxyDelegate089 Target; }
}
