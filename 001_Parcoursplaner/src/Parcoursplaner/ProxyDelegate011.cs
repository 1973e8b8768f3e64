/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate011
    { protected internal static readonly ProxyDelegate011 Target; }
}
