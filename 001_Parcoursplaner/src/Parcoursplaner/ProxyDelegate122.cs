/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate122
    { protected internal static readonly ProxyDelegate122 Target; }
}
