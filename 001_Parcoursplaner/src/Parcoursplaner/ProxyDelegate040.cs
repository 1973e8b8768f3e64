/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate040
    { protected internal static readonly ProxyDelegate040 Target; }
}
