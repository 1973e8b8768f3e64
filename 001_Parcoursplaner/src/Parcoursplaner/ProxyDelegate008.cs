/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate008
    { protected internal static readonly ProxyDelegate008 Target; }
}
