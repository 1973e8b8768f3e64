/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate121
    { protected internal static readonly ProxyDelegate121 Target; }
}
