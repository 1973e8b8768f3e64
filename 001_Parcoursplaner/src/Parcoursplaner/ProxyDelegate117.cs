/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate117
    { protected internal static readonly ProxyDelegate117 Target; }
}
