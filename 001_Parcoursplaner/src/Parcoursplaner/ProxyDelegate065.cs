/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate065
    { protected internal static readonly ProxyDelegate065 Target; }
}
