/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate146
    { protected internal static readonly ProxyDelegate146 Target; }
}
