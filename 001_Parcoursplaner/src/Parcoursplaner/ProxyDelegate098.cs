/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate098
    { protected internal static readonly ProxyDelegate098 Target; }
}
