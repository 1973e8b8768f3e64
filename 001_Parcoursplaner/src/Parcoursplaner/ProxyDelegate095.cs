/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate095
    { protected internal static readonly ProxyDelegate095 Target; }
}
