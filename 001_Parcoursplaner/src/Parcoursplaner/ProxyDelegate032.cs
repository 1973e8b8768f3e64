/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate032
    { protected internal static readonly ProxyDelegate032 Target; }
}
