/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate010
    { protected internal static readonly ProxyDelegate010 Target; }
}
