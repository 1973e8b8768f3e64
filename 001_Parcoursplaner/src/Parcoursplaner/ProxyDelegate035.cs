/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate035
    { protected internal static readonly ProxyDelegate035 Target; }
}
