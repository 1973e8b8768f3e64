/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate108
    { protected internal static readonly ProxyDelegate108 Target; }
}
