/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate064
    { protected internal static readonly ProxyDelegate064 Target; }
}
