/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate020
    { protected internal static readonly ProxyDelegate020 Target; }
}
