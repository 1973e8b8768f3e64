/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate105
    { protected internal static readonly ProxyDelegate105 Target; }
}
