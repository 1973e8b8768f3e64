/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate097
    { protected internal static readonly ProxyDelegate097 Target; }
}
