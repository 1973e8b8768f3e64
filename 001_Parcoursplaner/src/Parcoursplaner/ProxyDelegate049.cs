/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate049
    { protected internal static readonly ProxyDelegate049 Target; }
}
