/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate132
    { protected internal static readonly ProxyDelegate132 Target; }
}
