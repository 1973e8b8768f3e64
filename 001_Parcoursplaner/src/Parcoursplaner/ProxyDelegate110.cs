/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate110
    { protected internal static readonly ProxyDelegate110 Target; }
}
