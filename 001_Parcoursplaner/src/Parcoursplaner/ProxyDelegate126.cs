/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate126
    { protected internal static readonly ProxyDelegate126 Target; }
}
