/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate148
    { protected internal static readonly ProxyDelegate148 Target; }
}
