/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate129
    { protected internal static readonly ProxyDelegate129 Target; }
}
