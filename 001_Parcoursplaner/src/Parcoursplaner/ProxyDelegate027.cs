/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate027
    { protected internal static readonly ProxyDelegate027 Target; }
}
