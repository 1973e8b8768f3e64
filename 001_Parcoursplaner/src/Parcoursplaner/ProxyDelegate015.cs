/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate015
    { protected internal static readonly ProxyDelegate015 Target; }
}
