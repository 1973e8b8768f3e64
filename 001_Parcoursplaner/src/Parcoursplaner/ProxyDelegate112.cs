/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate112
    { protected internal static readonly ProxyDelegate112 Target; }
}
