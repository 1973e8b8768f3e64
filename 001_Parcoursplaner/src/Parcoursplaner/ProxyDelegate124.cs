/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate124
    { protected internal static readonly ProxyDelegate124 Target; }
}
