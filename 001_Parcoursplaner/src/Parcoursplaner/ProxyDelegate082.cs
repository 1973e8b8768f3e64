/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate082
    { protected internal static readonly ProxyDelegate082 Target; }
}
