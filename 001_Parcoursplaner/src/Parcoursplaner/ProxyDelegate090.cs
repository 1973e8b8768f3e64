/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate090
    { protected internal static readonly ProxyDelegate090 Target; }
}
