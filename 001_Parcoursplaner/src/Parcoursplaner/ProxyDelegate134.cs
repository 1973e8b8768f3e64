/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate134
    { protected internal static readonly ProxyDelegate134 Target; }
}
