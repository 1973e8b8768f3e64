/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate054
    { protected internal static readonly ProxyDelegate054 Target; }
}
