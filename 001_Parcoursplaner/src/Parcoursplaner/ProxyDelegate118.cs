/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate118
    { protected internal static readonly ProxyDelegate118 Target; }
}
