/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate038
    { protected internal static readonly ProxyDelegate038 Target; }
}
