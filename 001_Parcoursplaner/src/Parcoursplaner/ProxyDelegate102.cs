/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate102
    { protected internal static readonly ProxyDelegate102 Target; }
}
