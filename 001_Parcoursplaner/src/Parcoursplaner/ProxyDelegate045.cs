/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate045
    { protected internal static readonly ProxyDelegate045 Target; }
}
