/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate028
    { protected internal static readonly ProxyDelegate028 Target; }
}
