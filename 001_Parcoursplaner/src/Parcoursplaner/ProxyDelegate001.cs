/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate001
    { protected internal static readonly ProxyDelegate001 Target; }
}
