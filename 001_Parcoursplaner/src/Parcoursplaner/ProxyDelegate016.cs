/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate016
    { protected internal static readonly ProxyDelegate016 Target; }
}
