/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate120
    { protected internal static readonly ProxyDelegate120 Target; }
}
