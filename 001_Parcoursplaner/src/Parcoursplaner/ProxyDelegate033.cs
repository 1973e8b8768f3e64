/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate033
    { protected internal static readonly ProxyDelegate033 Target; }
}
