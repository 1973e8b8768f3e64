/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate060
    { protected internal static readonly ProxyDelegate060 Target; }
}
