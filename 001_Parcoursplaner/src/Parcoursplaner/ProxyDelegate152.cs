/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate152
    { protected internal static readonly ProxyDelegate152 Target; }
}
