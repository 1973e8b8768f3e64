/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate062
    { protected internal static readonly ProxyDelegate062 Target; }
}
