/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate131
    { protected internal static readonly ProxyDelegate131 Target; }
}
