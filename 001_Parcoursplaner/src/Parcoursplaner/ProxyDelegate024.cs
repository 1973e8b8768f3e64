/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate024
    { protected internal static readonly ProxyDelegate024 Target; }
}
