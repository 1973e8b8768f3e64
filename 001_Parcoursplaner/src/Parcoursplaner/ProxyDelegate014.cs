/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate014
    { protected internal static readonly ProxyDelegate014 Target; }
}
