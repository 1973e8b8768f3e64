/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate125
    { protected internal static readonly ProxyDelegate125 Target; }
}
