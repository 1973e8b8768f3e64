/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate116
    { protected internal static readonly ProxyDelegate116 Target; }
}
