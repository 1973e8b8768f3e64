/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate075
    { protected internal static readonly ProxyDelegate075 Target; }
}
