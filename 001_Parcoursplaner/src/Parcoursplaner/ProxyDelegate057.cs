/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate057
    { protected internal static readonly ProxyDelegate057 Target; }
}
