/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate096
    { protected internal static readonly ProxyDelegate096 Target; }
}
