/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate079
    { protected internal static readonly ProxyDelegate079 Target; }
}
