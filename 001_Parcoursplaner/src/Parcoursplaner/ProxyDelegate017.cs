/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate017
    { protected internal static readonly ProxyDelegate017 Target; }
}
