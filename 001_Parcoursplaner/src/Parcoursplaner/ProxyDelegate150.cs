/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate150
    { protected internal static readonly ProxyDelegate150 Target; }
}
