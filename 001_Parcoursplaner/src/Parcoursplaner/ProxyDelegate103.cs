/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate103
    { protected internal static readonly ProxyDelegate103 Target; }
}
