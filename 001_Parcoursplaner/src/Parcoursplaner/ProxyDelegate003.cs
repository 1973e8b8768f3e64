/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate003
    { protected internal static readonly ProxyDelegate003 Target; }
}
