/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate143
    { protected internal static readonly ProxyDelegate143 Target; }
}
