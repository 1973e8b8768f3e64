/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate071
    { protected internal static readonly ProxyDelegate071 Target; }
}
