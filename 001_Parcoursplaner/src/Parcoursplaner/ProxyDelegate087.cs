/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate087
    { protected internal static readonly ProxyDelegate087 Target; }
}
