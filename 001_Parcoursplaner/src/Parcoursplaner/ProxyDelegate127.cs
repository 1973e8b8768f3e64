/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate127
    { protected internal static readonly ProxyDelegate127 Target; }
}
