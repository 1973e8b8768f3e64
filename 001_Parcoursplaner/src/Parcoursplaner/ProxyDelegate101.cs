/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate101
    { protected internal static readonly ProxyDelegate101 Target; }
}
