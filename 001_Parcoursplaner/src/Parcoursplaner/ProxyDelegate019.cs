/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate019
    { protected internal static readonly ProxyDelegate019 Target; }
}
