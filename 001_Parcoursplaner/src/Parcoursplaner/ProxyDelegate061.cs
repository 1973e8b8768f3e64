/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate061
    { protected internal static readonly ProxyDelegate061 Target; }
}
