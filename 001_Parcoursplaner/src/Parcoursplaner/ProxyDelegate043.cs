/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate043
    { protected internal static readonly ProxyDelegate043 Target; }
}
