/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate114
    { protected internal static readonly ProxyDelegate114 Target; }
}
