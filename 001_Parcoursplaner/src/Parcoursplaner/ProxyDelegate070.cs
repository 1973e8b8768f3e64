/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate070
    { protected internal static readonly ProxyDelegate070 Target; }
}
