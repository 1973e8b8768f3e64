/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate109
    { protected internal static readonly ProxyDelegate109 Target; }
}
