/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate068
    { protected internal static readonly ProxyDelegate068 Target; }
}
