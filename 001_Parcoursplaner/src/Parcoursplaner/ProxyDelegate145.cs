/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate145
    { protected internal static readonly ProxyDelegate145 Target; }
}
