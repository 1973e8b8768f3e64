/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate119
    { protected internal static readonly ProxyDelegate119 Target; }
}
