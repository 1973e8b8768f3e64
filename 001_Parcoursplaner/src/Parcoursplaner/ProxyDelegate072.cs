/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate072
    { protected internal static readonly ProxyDelegate072 Target; }
}
