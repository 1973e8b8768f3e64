/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate013
    { protected internal static readonly ProxyDelegate013 Target; }
}
