/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate052
    { protected internal static readonly ProxyDelegate052 Target; }
}
