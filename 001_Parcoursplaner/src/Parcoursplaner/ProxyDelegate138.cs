/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate138
    { protected internal static readonly ProxyDelegate138 Target; }
}
