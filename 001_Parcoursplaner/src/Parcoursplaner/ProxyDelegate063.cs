/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate063
    { protected internal static readonly ProxyDelegate063 Target; }
}
