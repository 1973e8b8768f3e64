/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate018
    { protected internal static readonly ProxyDelegate018 Target; }
}
