/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate141
    { protected internal static readonly ProxyDelegate141 Target; }
}
