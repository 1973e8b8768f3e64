/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate034
    { protected internal static readonly ProxyDelegate034 Target; }
}
