/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate099
    { protected internal static readonly ProxyDelegate099 Target; }
}
