/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate106
    { protected internal static readonly ProxyDelegate106 Target; }
}
