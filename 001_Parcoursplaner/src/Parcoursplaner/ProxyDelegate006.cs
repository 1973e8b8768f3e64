/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate006
    { protected internal static readonly ProxyDelegate006 Target; }
}
