/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate007
    { protected internal static readonly ProxyDelegate007 Target; }
}
