/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate139
    { protected internal static readonly ProxyDelegate139 Target; }
}
