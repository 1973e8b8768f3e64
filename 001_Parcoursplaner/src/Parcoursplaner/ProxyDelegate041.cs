/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate041
    { protected internal static readonly ProxyDelegate041 Target; }
}
