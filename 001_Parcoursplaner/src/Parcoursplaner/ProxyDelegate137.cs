/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate137
    { protected internal static readonly ProxyDelegate137 Target; }
}
