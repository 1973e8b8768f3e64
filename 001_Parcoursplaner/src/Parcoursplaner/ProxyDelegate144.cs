/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate144
    { protected internal static readonly ProxyDelegate144 Target; }
}
