/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate123
    { protected internal static readonly ProxyDelegate123 Target; }
}
