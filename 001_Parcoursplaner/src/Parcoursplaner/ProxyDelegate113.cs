/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate113
    { protected internal static readonly ProxyDelegate113 Target; }
}
